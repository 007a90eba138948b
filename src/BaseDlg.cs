/*
 * Base class for dialogs: OnShow stores the caller's argument in _param for subclasses and
 * activates the object, and OnHide only deactivates it.
 */
using UnityEngine;

/// <summary>
/// 弹窗基类
/// </summary>
public class BaseDlg : MonoBehaviour {

    // 弹窗类型
    public Enums.DlgId id;

    // 弹窗参数
    protected object _param;

    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }

    public virtual void OnHide()
    {
        gameObject.SetActive(false);
    }
}
