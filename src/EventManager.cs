/*
 * Routes keyed events to subscribers: each EventKey maps to one multicast delegate stored as
 * System.Delegate. The delegate's concrete CallBack shape, with zero to three typed arguments, is
 * fixed by whichever handler arrives while the slot is empty. AddEvent and DelEvent first ask the
 * matching Check method, which logs and refuses a handler of a different delegate type, and then
 * combine or remove it. TriggerEvent looks up the key, casts the stored delegate to the expected
 * shape and invokes every handler in the order they were added.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoSingleton<EventManager> {

    //****定义代理和事件****
    public delegate void CallBack();

    public delegate void CallBack<T>(T arg0);

    public delegate void CallBack<T, U>(T arg0, U arg1);

    public delegate void CallBack<T, U, V>(T arg0, U arg1, V arg2);

    //定义事件存储在字典（统一管理）中

    private readonly Dictionary<EventKey, System.Delegate> eventDic = new Dictionary<EventKey, System.Delegate>();

    /// <summary>
    /// 添加事件[给事件本身添加内容]
    /// </summary>
    /// <param name="key"></param>
    /// <param name="callBack"></param>
    public void AddEvent(EventKey key, CallBack callBack)
    {
        if (CheckAddDelegate(key, callBack))
        {
            //添加事件内容
            eventDic[key] = (CallBack)eventDic[key] + callBack;
        }
    }
    /// <summary>
    /// The generic overloads follow the same pattern; CallBack&lt;int&gt; and CallBack&lt;float&gt;
    /// are different types, so a key subscribed with one cannot take the other.
    /// </summary>
    public void AddEvent<T>(EventKey key, CallBack<T> callBack)
    {
        if (CheckAddDelegate(key, callBack))
        {
            //添加事件内容
            eventDic[key] = (CallBack<T>)eventDic[key] + callBack;
        }
    }

    public void AddEvent<T, U>(EventKey key, CallBack<T, U> callBack)
    {
        if (CheckAddDelegate(key, callBack))
        {
            //添加事件内容
            eventDic[key] = (CallBack<T, U>)eventDic[key] + callBack;
        }
    }

    public void AddEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack)
    {
        if (CheckAddDelegate(key, callBack))
        {
            //添加事件内容
            eventDic[key] = (CallBack<T, U, V>)eventDic[key] + callBack;
        }
    }

    /// <summary>
    /// Removing the last handler leaves null under the key rather than deleting it, so the next
    /// AddEvent may register any delegate shape for that key.
    /// </summary>
    public void DelEvent(EventKey key, CallBack callBack)
    {
        if (CheckDelDelegate(key, callBack))
        {
            //删除事件内容
            eventDic[key] = (CallBack)eventDic[key] - callBack;
        }
    }

    public void DelEvent<T>(EventKey key, CallBack<T> callBack)
    {
        if (CheckDelDelegate(key, callBack))
        {
            //删除事件内容
            eventDic[key] = (CallBack<T>)eventDic[key] - callBack;
        }
    }

    public void DelEvent<T, U>(EventKey key, CallBack<T, U> callBack)
    {
        if (CheckDelDelegate(key, callBack))
        {
            //删除事件内容
            eventDic[key] = (CallBack<T, U>)eventDic[key] - callBack;
        }
    }

    public void DelEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack)
    {
        if (CheckDelDelegate(key, callBack))
        {
            //删除事件内容
            eventDic[key] = (CallBack<T, U, V>)eventDic[key] - callBack;
        }
    }

    /// <summary>
    /// 检测添加代理
    /// </summary>
    private bool CheckAddDelegate(EventKey key, System.Delegate callBack)
    {
        // A new key is stored with null first, so the combine in AddEvent reads an existing entry;
        // combining null with the handler yields just the handler.
        if (!eventDic.ContainsKey(key))
        {
            eventDic.Add(key, null);
        }
        System.Delegate stored = eventDic[key];
        if (stored != null)
        {
            // For example, adding a CallBack<string> to a key that already holds a CallBack<int>
            // logs this error and leaves the stored chain unchanged.
            if (stored.GetType() != callBack.GetType())
            {
                Debug.LogError("callBack type is error: type must" + stored.GetType());
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检测删除代理
    /// </summary>
    private bool CheckDelDelegate(EventKey key, System.Delegate callBack)
    {
        // Deletion never creates a key; an unknown key, a key whose handlers are all removed, and
        // a handler of another shape are each logged and ignored.
        if (!eventDic.ContainsKey(key))
        {
            Debug.LogError("not find this type:" + key);
            return false;
        }

        System.Delegate stored = eventDic[key];
        if (stored == null)
        {
            Debug.LogError("this event list is null:" + key);
            return false;
        }

        if (stored.GetType() != callBack.GetType())
        {
            Debug.LogError("callBack type is error: type must" + stored.GetType());
            return false;
        }

        return true;
    }

    //触发事件，通过key查找对吃给调用该key事件的对象进行发送消息
    /// <summary>
    /// 触发事件
    /// </summary>
    public void TriggerEvent(EventKey key)
    {
        System.Delegate stored;
        // An unknown key is skipped silently, while a known key whose value is null or of another
        // shape fails the cast and logs the same null message.
        if (eventDic.TryGetValue(key, out stored))
        {
            // Handlers run synchronously in subscription order, and an exception thrown by one
            // stops the ones after it from running.
            CallBack callBack = stored as CallBack;
            if (callBack != null)
            { callBack(); }
            else
            {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }

    public void TriggerEvent<T>(EventKey key, T arg0)
    {
        System.Delegate stored;
        if (eventDic.TryGetValue(key, out stored))
        {
            CallBack<T> callBack = stored as CallBack<T>;
            if (callBack != null)
            {
                callBack(arg0);
            }
            else
            {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }

    public void TriggerEvent<T, U>(EventKey key, T arg0, U arg1)
    {
        System.Delegate stored;
        if (eventDic.TryGetValue(key, out stored))
        {
            CallBack<T, U> callBack = stored as CallBack<T, U>;
            if (callBack != null)
            {
                callBack(arg0, arg1);
            }
            else
            {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }

    public void TriggerEvent<T, U, V>(EventKey key, T arg0, U arg1, V arg2)
    {
        System.Delegate stored;
        if (eventDic.TryGetValue(key, out stored))
        {
            CallBack<T, U, V> callBack = stored as CallBack<T, U, V>;
            if (callBack != null)
            {
                callBack(arg0, arg1, arg2);
            }
            else
            {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }
}
