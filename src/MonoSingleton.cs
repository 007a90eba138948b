using UnityEngine;

/// <summary>
    /// 单例的MonoBehaviour二次封装
    /// </summary>
    /// <typeparam name="T">The type of the t.</typeparam>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Set in the inspector to keep the object bound to its scene; left false, it survives
        /// scene loads.
        /// </summary>
        [SerializeField] private bool _isDestory;
        /// <summary>
        /// 当前的单例
        /// </summary>
        public static T Instance;

        /// <summary>
        /// MonoBehaviour.Awake消息。
        /// <para>当脚本被驱动是这个函数被调用。总是保证在其它脚本的<see cref="M:UnityEngine.MonoBehaviour.Start" />之前被调用</para>
        /// <para>当在检视面板里检视一个对象时，Awake函数不会被执行。因为这样用户就可以启用或禁用一个组件</para>
        /// 在任何游戏对象被实例化后它会被立即调用（使用Instantiate）,Awake函数在所有对象被初始化之后被调用。特别是当Awake被调用时，一个对象 可以确信所有的<see cref="M:UnityEngine.Component.GetComponent" />，或者<see cref="M:UnityEngine.GameObject.FindWithTag" />可以正常运转
        /// 在一个对象的生命周期里，Awake只会被调用一次。
        /// <para>小心！如果你从script中销毁一个MonoBehaviour，不要访问该实例直到你离开这个script已保证不会返回已销毁的实例。通过 <see cref="M:UnityEngine.Object.Destroy" />销毁，脚本将在帧的末尾调用OnDestroy()方法。</para>
        /// </summary>
        public virtual void Awake()
        {
            // The first awakened copy becomes Instance; a later copy, e.g. from loading its scene
            // again, is destroyed. Instance stays null until some Awake has run, and subclasses
            // that override Awake must call base.Awake to register.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this as T;
            if(!_isDestory)
            {
                DontDestroyOnLoad(this.gameObject);
            }
        }
    }
