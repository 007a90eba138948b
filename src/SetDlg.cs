/*
 * Shows the settings dialog with three toggles for music, sound effects and vibration. OnShow
 * copies the current flags from SoundManager and AppData into the toggles. OnBtnListener, wired to
 * the toggles and the hide button, dispatches on the sender's GameObject name, writes the toggle's
 * new isOn back to the matching flag and plays the On or Off animation on an Animator in that
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SetDlg : BaseDlg
{
    [SerializeField]
    private Toggle music;//音乐开关
    [SerializeField]
    private Toggle power;//音效开关
    [SerializeField]
    private Toggle shock;//震动开关

    void Start()
    {
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);

        power.isOn = MonoSingleton<SoundManager>.Instance.isEffectOn;
        music.isOn = MonoSingleton<SoundManager>.Instance.isMusicOn;
        shock.isOn = AppData.Instance.isShock;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    /// <param name="obj">按钮对象</param>
    public void OnBtnListener(GameObject obj)
    {
        // Events arriving while the dialog is inactive in the hierarchy are dropped, with no sound
        // and no setting change.
        if (!gameObject.activeInHierarchy)
            return;
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);

       
        //隐藏界面
        if (obj.name == "HideBtn")
        {
            OnHide();
        }
        else if (obj.name == "MusicToggle")
        {
            //音乐
            if (obj.GetComponent<Toggle>().isOn)
            {
                Debug.Log(2);
                MonoSingleton<SoundManager>.Instance.isMusicOn = true;
                // For the toggle branches to run, the sender must carry a Toggle, plus an Animator
                // on itself or a child.
                obj.GetComponentInChildren<Animator>().Play("To_On");
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.isMusicOn = false;
                obj.GetComponentInChildren<Animator>().Play("To_Off");

            }
        }
        else if (obj.name == "PowerToggle")
        {
            //音效
            if (obj.GetComponent<Toggle>().isOn)
            {
                MonoSingleton<SoundManager>.Instance.isEffectOn = true;
                obj.GetComponentInChildren<Animator>().Play("To_On");

            }
            else
            {
                MonoSingleton<SoundManager>.Instance.isEffectOn = false;
                obj.GetComponentInChildren<Animator>().Play("To_Off");
            }
        }
        else if (obj.name == "ShockToggle")
        {
            //震动
            if (obj.GetComponent<Toggle>().isOn)
            {
                AppData.Instance.isShock = true;
                obj.GetComponentInChildren<Animator>().Play("To_On");

            }
            else
            {
                AppData.Instance.isShock = false;
                obj.GetComponentInChildren<Animator>().Play("To_Off");
            }
        }

    }

    /// <summary>
    /// Adds nothing to the base behaviour; HideBtn reaches it through OnBtnListener.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
    }
}
