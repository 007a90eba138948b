/*
 * Drives the in-level skill button: it shows the stored skill count, fires the skill from stock or
 * through a rewarded ad, runs a cooldown overlay and plays the button's in and out animations.
 * SkillBtn and Prohibit decide whether the skill may fire. AdSkillBack does the firing: it asks
 * PlayerControl to create the skill and starts the cooldown that Update counts down. animType
 * remembers the last animation so PlayAnim does not replay it, and SkillTeach's teaching overlays
 * are hidden when the skill is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillInfo : MonoBehaviour
{
    public static SkillInfo _instance;
    [Header("技能数量")]
    public Text skillNum;
    private int cdFrames;
    [Header("处于CD状态")]
    private bool cdBool;
    [Header("CD背景")]
    public Image cdImg;
    private float cdStep;
    [Header("按钮动画")]
    public Animation anim;
    [Header("当局是否已经点击过大招")]
    public bool useSkillBool;

    [Header("大招教学")]
    public List<GameObject> teachSkillBGList;

    [Header("按钮教学")]
    public GameObject feidieTeach;

    [Header("是否可以点击按钮")]
    public bool clickBool = true;
    [Header("播放的状态")]
    private string animType = string.Empty;
    private void Awake()
    {
        _instance = this;
    }
    private void OnEnable()
    {
        feidieTeach.SetActive(false);
        teachSkillBGList[0].SetActive(false);
        teachSkillBGList[1].SetActive(false);
        useSkillBool = false;
        animType = string.Empty;
        cdStep = 1.0f / 60;
        cdImg.gameObject.SetActive(false);
        cdBool = false;
        cdFrames = 0;

        clickBool = true;

        Refresh();
        PlayAnim("SkillBtnIn");
    }
    /// <summary>
    /// 播放大招的动画
    /// </summary>
    /// <param name="animName"></param>
    public void PlayAnim(string animName)
    {
        // SkillBtnIn is skipped once the skill has been used this round, or when it was already
        // the last animation. Any other name is skipped only when the last one was SkillBtnInOut,
        // and animType changes only when an animation actually plays.
        if (animName == "SkillBtnIn")//大招出现的动画
        {
            //如果点击过了就不再继续函数
            if (useSkillBool)
            {
                return;
            }

            if (animType == "SkillBtnIn")
            {
                return;
            }
            anim.Play(animName);
        }
        else//播放大招突然消失的动画
        {
            if(animType=="SkillBtnInOut")
            {
                return;
            }
            //这个函数主动调用 不受影响
            anim.Play(animName);
        }
        animType = animName;
    }

    /// <summary>
    /// 刷新大招次数
    /// </summary>
    void Refresh()
    {
        if (AppData.Instance.R_propNum > 0)
        {
            skillNum.text = AppData.Instance.R_propNum.ToString();
        }
        else
        {
            skillNum.text = "0";
        }
    }

    // Update is called once per frame
    void Update()
    {
        CDTimeIng();
    }
    /// <summary>
    /// 当点击技能按钮
    /// </summary>
    public void SkillBtn()
    {
        if (!clickBool)
        {
            return;
        }
        if (cdBool)
        {
            return;
        }

        if (AppData.Instance.R_propNum > 0)
        {
            SDKTool._instan.UMStatistics(66, "闯关模式大招使用次数");
            // AdSkillBack runs before the decrement, so its R_propNum <= 0 check sees stock left
            // and logs the ad statistic only on the ad path.
            AdSkillBack();
            AppData.Instance.R_propNum--;
            Refresh();
        }
        else
        {
            // Forward movement stops while the ad plays; the success and failure callbacks both
            // turn it back on.
            PlayerControl._instance.moveZ = false;
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", AdSkillBack, FailAdSkillBack);
        }
    }

    void AdSkillBack()
    {
        if (AppData.Instance.R_propNum <= 0)
        {
            SDKTool._instan.UMStatistics(67, "闯关模式广告获取大招使用次数");
        }
        feidieTeach.SetActive(false);
        useSkillBool = true;
        PlayAnim("SkillBtnInOut");
        cdImg.fillAmount = 1;
        cdImg.gameObject.SetActive(true);
        cdBool = true;
        PlayerControl._instance.moveZ = true;
        PlayerControl._instance.CreateSkill();
        // When CurrentPoint is -1, the two teaching backgrounds shown by SkillTeach are hidden as
        // well.
        if(AppData.Instance.CurrentPoint==-1)
        {
            PlayerControl._instance.moveZ = true;
            teachSkillBGList[0].SetActive(false);
            teachSkillBGList[1].SetActive(false);
        }
    }

    void FailAdSkillBack()
    {
        PlayerControl._instance.moveZ = true;
    }

    /// <summary>
    /// CD倒计时
    /// </summary>
    void CDTimeIng()
    {
        // The cooldown is frame-based: cdStep is 1/60, so 60 updates empty fillAmount from 1 to 0,
        // which takes one second at 60 fps and two at 30.
        if (cdBool)
        {
            cdImg.fillAmount -= cdStep;
            cdFrames++;
            if (cdFrames >= 60)
            {
                cdImg.gameObject.SetActive(false);
                cdFrames = 0;
                cdBool = false;
            }
        }
    }

    /// <summary>
    /// true不允许使用技能 flase允许使用技能
    /// </summary>
    /// <param name="_prohibit"></param>
    public void Prohibit(bool _prohibit)
    {

        // Clearing cdBool ends any running cooldown count. Lifting the ban re-creates the skill if
        // it was already used this round; otherwise it brings the button back in and allows
        // clicks.
        cdBool = false;
        if (_prohibit)
        {
            PlayAnim("SkillBtnInOut");
        }
        else
        {
            if (useSkillBool)
            {
                PlayerControl._instance.CreateSkill();
            }
            else
            {
                PlayAnim("SkillBtnIn");
                cdImg.gameObject.SetActive(false);
                clickBool = true;
            }
        }
    }

    public void SkillTeach()
    {
        PlayerControl._instance.moveZ = false;
        teachSkillBGList[0].SetActive(true);
        // The second background and the button hint appear 0.2 seconds after the first.
        StartCoroutine(OutTime());
    }

    IEnumerator OutTime()
    {
        yield return new WaitForSeconds(0.2f);
        feidieTeach.SetActive(true);
        teachSkillBGList[1].SetActive(true);
    }
}
