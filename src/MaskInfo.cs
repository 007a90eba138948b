/*
 * Holds the UI parts of one task row for other code to fill: icon, text, progress bar and percent,
 * reward count, claim and go buttons, and claimed mark.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单条任务信息(贴图，进度等)
/// </summary>
public class MaskInfo : MonoBehaviour
{
    [Header("任务信息ID")]
    public int maskIndex;
    [Header("任务信息贴图")]
    public Image maskTarget;
    [Header("任务信息")]
    public Text maskInfo;
    [Header("任务进度")]
    public Image maskSlider;
    [Header("任务进度比例显示")]
    public Text maskPercent;
    [Header("奖励数量")]
    public Text rewardNum;
    [Header("领取按钮")]
    public Button GetBtn;
    [Header("前往按钮")]
    public Button GoBtn;
    [Header("已领显示")]
    public GameObject Got;

    void Start()
    {
    }

    void Update()
    {

    }
}
