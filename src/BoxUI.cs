/*
 * Screen that lays out boxInfo entries and shows key icons and ad buttons from the key count in
 * UserData. Each enable resets the ad counters, copies percent1 into two dictionaries keyed by
 * list position, creates the nine children once and then calls Init. Init decides the icons,
 * prompt and buttons; a finished video ad adds three keys in AdBack and calls Init again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxUI : MonoBehaviour
{
    public static BoxUI _instance;
    [Header("宝箱预设")]
    public GameObject boxInfo;
    [Header("父节点")]
    public Transform parent;

    [Header("钥匙显示")]
    public List<GameObject> keys;

    [Header("提示语")]
    public Text tip;

    [Header("关闭box界面按钮")]
    public Button CloseBoxUIBtn;
    [Header("看视频获得三把钥匙")]
    public Button WatchKeyBtn;
    [Header("是否看过一次视频")]
    public bool isWatch;
    [Header("看了多少次视频")]
    public int watchAdNum;

    [Header("关闭按钮")] 
    public GameObject closeBtn;

    [Header("奖励物品的概率")]
    public List<int> percent1;
    [Header("奖励物品的概率,过度变量,不用赋值")]
    public Dictionary<int, int> haveDic1 = new Dictionary<int, int>();
    [Header("奖励物品的概率,过度变量,不用赋值")]
    public Dictionary<int, int> haveDic2 = new Dictionary<int, int>();

    [Header("图片")]
    public List<Sprite> imgList;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        if (closeBtn != null)
        {
            closeBtn.SetActive(false);
        }

        haveDic1 = new Dictionary<int, int>();
        haveDic2 = new Dictionary<int, int>();
        for (int i = 0; i < percent1.Count; i++)
        {
            haveDic1.Add(i,percent1[i]);
            haveDic2.Add(i, percent1[i]);
        }
        watchAdNum = 0;
        isWatch = false;
        // Children are made only while parent is empty, so re-enabling does not add nine more.
        if (parent.childCount == 0) {
            for (int i = 0; i < 9; i++){
                Instantiate(boxInfo,parent);
            }
        }

        // Both ad buttons are hidden before Init, which shows them again when there is no key.
        CloseBoxUIBtn.gameObject.SetActive(false);
        WatchKeyBtn.gameObject.SetActive(false);
        Init();
    }

    private void Update()
    {
    }

    public void Init()
    {
        for (int i = 0; i < keys.Count; i++)
        {
            // Icons follow the count: with _keyNum 2 and three icons, icons 0 and 1 show and icon
            // 2 hides.
            if (i >= UserData._instance._keyNum)
            {
                keys[i].SetActive(false);
            }
            else
            {
                keys[i].SetActive(true);
            }
        }

        if (UserData._instance._keyNum <= 0)
        {
            tip.text = string.Empty;
        }
        else
        {
            tip.text = "选择一个宝箱";
        }

        // With no key left, the ad and close buttons show until watchAdNum reaches 2; from then on
        // only closeBtn shows.
        if (UserData._instance._keyNum <= 0)
        {
            if (watchAdNum >= 2)
            {
                closeBtn.SetActive(true);
            }
            else
            {
                CloseBoxUIBtn.gameObject.SetActive(true);
                WatchKeyBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            CloseBoxUIBtn.gameObject.SetActive(false);
            WatchKeyBtn.gameObject.SetActive(false);
        }
    }


    public void WatchForKey()
    {
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", AdBack);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    //广告回调
    void AdBack()
    {
        UserData._instance._keyNum += 3;
        watchAdNum += 1;
        // After the second reward WatchKeyBtn hides for good in this session; Init then sees at
        // least three keys when the count was zero or more, and hides both ad buttons.
        if (watchAdNum >= 2)
        {
            WatchKeyBtn.gameObject.SetActive(false);
        }
        Init();
        isWatch = true;
    }
}
