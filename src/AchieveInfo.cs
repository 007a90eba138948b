using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references for one achievement row; the logic that fills them lives elsewhere.
/// </summary>
public class AchieveInfo : MonoBehaviour
{
    /// <summary>
    /// Index used to identify which achievement this row shows.
    /// </summary>
    [Header("成就ID")]
    public int achieveIndex;

    [Header("成就ID显示")]
    public Text achieveID;

    [Header("成就信息")]
    public Text achieveInfo;

    [Header("成就进度")]
    public Image achieveSlider;

    [Header("成就进度比例显示")]
    public Text achievePercent;

    [Header("奖励数量")]
    public Text rewardNum;

    [Header("领取按钮")]
    public Button GetBtn;

    [Header("前往按钮")]
    public Button GoBtn;

    [Header("已领显示")]
    public GameObject Got;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
}
