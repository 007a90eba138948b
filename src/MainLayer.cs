/*
 * Configures the home screen's hints on each OnShow from AppData.Instance.CurrentPoint and
 * forwards button, slider and toggle events to SoundManager. At CurrentPoint 0 the finger
 * animation starts hidden and tip2 shows, while Update drives CountFingerDelay until the animation
 * is revealed; at other values it shows at once. At CurrentPoint -1 the tip and a target label
 * read from the box config are shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 首页
/// </summary>
public class MainLayer : BaseLayer {
    [Header("教学关收集目标显示")]
    public Text target;
    [Header("八字动画")]
    public GameObject fingerImgAnim;
    [Header("教学关提示")]
    public Animation tip;
    [Header("体验关文字提示")]
    public GameObject tip2;

    private int fingerDelay;
    private bool isFingerDelay;
    public override void OnShow(object obj) {
        base.OnShow(obj);
        tip2.SetActive(false);
        //第一关提示出现倒计时
        isFingerDelay = false;
        if (AppData.Instance.CurrentPoint == 0) {
            isFingerDelay = true;
            fingerDelay = 0;
            tip2.SetActive(true);
            fingerImgAnim.SetActive(false);
        }
        else {
            fingerImgAnim.SetActive(true);
        }

        PlayerControl._instance.Init();

        //第二关提示
        if (AppData.Instance.CurrentPoint == -1) {
            tip.gameObject.SetActive(true);
            target.gameObject.SetActive(true);
            //需求目标数量
            target.text = "收集目标:" + ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[0];
        }
        else {
            tip.gameObject.SetActive(false);
            target.gameObject.SetActive(false);
        }

    }


    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        switch(btn.name)
        {
            case "StartBtn":
                break;
            
                
        }
    }

    public void OnSliderChange(float value)
    {
        MonoSingleton<SoundManager>.Instance.volume = value;
    }

    public void OnToggleChange(bool isSelect)
    {
        Debug.Log(isSelect);
        // Flips the current music flag on every change event; isSelect is only logged.
        MonoSingleton<SoundManager>.Instance.isMusicOn = !MonoSingleton<SoundManager>.Instance.isMusicOn;
    }

    void Update() {
        CountFingerDelay();
    }

    void CountFingerDelay() {
        if (isFingerDelay) {
            fingerDelay += 1;
            // Counts Update calls, not seconds: 90 frames is about 1.5 seconds at 60 fps, after
            // which the flag clears so the animation is switched on once.
            if (fingerDelay >= 90) {
                fingerDelay = 0;
                isFingerDelay = false;
                fingerImgAnim.SetActive(true);
            }
        }
    }
}
