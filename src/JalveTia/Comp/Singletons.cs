/*
 * Maps each string key to one component, creating a GameObject that holds it on demand.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Comp {
    /// <summary>
    /// 按名字取单例组件：第一次取时新建一个带 T 的 GameObject，之后返回同一个（被销毁后重新创建）。
    /// </summary>
    public static class Singletons {
        private static readonly Dictionary<string, Component> _instances = new Dictionary<string, Component>();

        public static T Get<T>(string key) where T : Component {
            Component comp;
            // A destroyed component compares equal to null in Unity, and one of another type fails
            // the is test; in both cases a fresh object takes the key.
            if (_instances.TryGetValue(key, out comp) && comp != null && comp is T) {
                return (T)comp;
            }
            T created = new GameObject(key).AddComponent<T>();
            _instances[key] = created;
            return created;
        }
    }
}
