/*
 * Base class for layers, shaped like the dialog base, except that OnHide takes an optional
 * callback that runs after the object is deactivated, so the callback already sees the layer
 * hidden.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面基类
/// </summary>
public class BaseLayer : MonoBehaviour
{
    // 界面类型
    public Enums.LayerId id;

    // 界面参数
    protected object _param;

    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }
    public virtual void OnHide(Action callback = null)
    {
        gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

}
