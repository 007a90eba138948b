using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The merge screen: the ball board with its parks, income, level and experience, the gift box,
/// the boosts and the merge and level-up panels; Awake publishes the single instance through
/// _instance.
/// </summary>
public class MergeLayer : BaseLayer
{
    public static MergeLayer _instance;

    [Header("球球预设")]
    public GameObject ball;

    [Header("礼物盒预设")]
    public GameObject gift;

    [Header("显示的车位")]
    public List<Park> showParks;

    [Header("车位上的球")]
    public List<DragOnPic> drags;

    [Header("购买按钮")]
    public Button PayBtn;

    [Header("退出宝箱界面按钮")]
    public Button ExitBoxUIBtn;

    [Header("关闭合成界面按钮")]
    public Button CloseMergeBtn;

    [Header("选择皮肤按钮")]
    public Button ChooseBtn;

    [Header("已选择显示")]
    public GameObject YixuanObj;

    [Header("存储创建的皮肤预制")]
    public List<GameObject> skinInfoList;

    [Header("皮肤名字显示")]
    public Text _ballName;

    [Header("皮肤描述显示")]
    public Text _ballWord;

    [Header("五倍金币特效")]
    public GameObject AddEffect;

    [Header("双倍速度特效")]
    public GameObject SpeedEffect;

    [Header("五倍金币标记")]
    public GameObject fiveAdd;

    [Header("双倍速度标记")]
    public GameObject doubleAdd;

    [Header("加成动画")]
    public Animation AddAnima;

    [Header("奖励提示")]
    public GameObject rewardTip;

    [Header("合成教学")]
    public GameObject TeachMerge;

    [Header("拖动时左边")]
    public Image left;
    [Header("拖动时右边")]
    public Image right;

    [Header("新等级合成界面")]
    public GameObject MergeUI;
    [Header("合成位置")]
    public Transform mergePos;
    [Header("合成图片1")]
    public Image image1;
    [Header("合成图片2")]
    public Image image2;
    [Header("合成图片3")]
    public Image image3;
    [Header("合成图片4")]
    public Image image4;
    [Header("合成中特效")]
    public GameObject mergingEffect;
    [Header("合成结束特效")]
    public List<GameObject> overMergeEffects;
    [Header("合成前磁力")]
    public Text mergeCili;
    [Header("合成后磁力")]
    public Text mergeCiliNew;
    [Header("合成前收益")]
    public Text mergeGet;
    [Header("合成后收益")]
    public Text mergeGetNew;
    [Header("合成球名字")]
    public Text mergeName;
    [Header("合成球描述")]
    public Text mergeWord;

    [Header("经验特效")]
    public GameObject expEffect;
    [Header("经验特效终点")]
    public Transform endPos;
    [Header("等级")]
    public Text myLevel;
    [Header("经验值")]
    public Image exp;
    [Header("扭蛋界面等级")]
    public Text GashaponLv;
    [Header("扭蛋界面经验值")]
    public Image GashaponSlider;
    [Header("宝箱界面等级")]
    public Text BoxLv;
    [Header("宝箱界面经验值")]
    public Image BoxSlider;

    [Header("升级界面")]
    public GameObject LvUpUI;
    [Header("升级后等级")]
    public Text upLv;
    [Header("升级增加车位")]
    public Text upPark;
    [Header("升级获得金币")]
    public Text upCoin;
    [Header("升级获得钻石")]
    public Text upDiamond;
    [Header("升级获得金币数量")]
    public int getCoin;
    [Header("升级获得钻石数量")]
    public int getDiamond;
    [Header("是否升级")]
    public bool isUp;

    [Header("宝箱界面")]
    public BoxUI boxUI;
    [Header("任务界面")]
    public GameObject MaskUI;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 等级和经验条
    /// </summary>
    private void ShowLevel()
    {
        myLevel.text = UserData._instance.MyLevel.ToString();
        GashaponLv.text = UserData._instance.MyLevel.ToString();
        BoxLv.text = UserData._instance.MyLevel.ToString();
        exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
        GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
        BoxSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        ShowLevel();
        ShowballParks();
        CreateOrRefresh();
        RefreshGetSpeed();
        // Three keys were collected in a run (ResultLayer): the chest screen opens on the way back.
        if (UserData._instance.isOpenBoxUI)
        {
            UserData._instance.isOpenBoxUI = false;
            boxUI.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows one park per ballLv entry (a park shows ballLv[park.index]) and lays them out.
    /// </summary>
    public void ShowballParks()
    {
        showParks.Clear();
        for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
        {
            Park park = LayoutPark._instance.parks[i];
            park.gameObject.SetActive(park.index < AppData.Instance.ballLv.Count);
            if (park.gameObject.activeSelf)
            {
                showParks.Add(park);
            }
        }
        LayoutPark._instance.RefreshLayout();
    }

    /// <summary>
    /// Level-up below 12 parks: one more, empty.
    /// </summary>
    public void CreatePark()
    {
        AppData.Instance.ballLv.Add(0);
        ShowballParks();
    }

    /// <summary>
    /// Stored drops (UserData.giftNum, one per purchase) go into free parks as gift boxes, which open
    /// into a ball (GiftBox).
    /// </summary>
    public void CreateGift()
    {
        for (int i = 0; i < showParks.Count && UserData._instance.giftNum > 0; i++)
        {
            if (showParks[i].ballParent.childCount == 0)
            {
                GiftBox box = Instantiate(gift, showParks[i].ballParent).GetComponent<GiftBox>();
                box.transform.localPosition = Vector3.zero;
                box._index = showParks[i].index;
                UserData._instance.giftNum--;
            }
        }
    }

    /// <summary>
    /// Creates the balls that ballLv holds and a park lacks, refreshes the others, and shows the ball
    /// the buy button buys (the level a gift box opens into) with its price.
    /// </summary>
    public void CreateOrRefresh()
    {
        drags.Clear();
        for (int i = 0; i < showParks.Count; i++)
        {
            DragOnPic drag = showParks[i].ballParent.GetComponentInChildren<DragOnPic>();
            if (drag == null && AppData.Instance.ballLv[showParks[i].index] > 0)
            {
                drag = Instantiate(ball, showParks[i].ballParent).GetComponent<DragOnPic>();
                drag.transform.localPosition = Vector3.zero;
                drag.id = AppData.Instance.ballLv[showParks[i].index];
            }
            if (drag != null)
            {
                drag.Refresh();
                drags.Add(drag);
            }
        }
        BallInfo info = PayBtn.GetComponent<BallInfo>();
        info._id = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2;
        // The price is the sell price of DragOnPic, raised by each purchase of the level.
        double price = info._id == 1 ? 100 * Mathf.Pow(AppData.Instance.growth1, AppData.Instance.coinRatesDic[info._id]) : Mathf.Pow(3.1f, info._id - 2) * 1600 * Mathf.Pow(AppData.Instance.growth2, AppData.Instance.coinRatesDic[info._id]);
        info._lv.text = info._id.ToString();
        info._name.text = UserData._instance.ballInfoNames[info._id - 1];
        info._ballColor.sprite = UserData._instance.ballInfoSprites[info._id - 1];
        info._coinNum.text = UserData._instance.SetNumGUI(price);
    }

    /// <summary>
    /// The board's income per second, by the per-second figure the merge panel shows for each ball.
    /// </summary>
    public void RefreshGetSpeed()
    {
        double speed = 0;
        foreach (int lv in AppData.Instance.ballLv)
        {
            if (lv > 0)
            {
                speed += (Mathf.Pow(2, lv - 1) * 25) / ((50.4f / (lv + 8.6f)) + 1) / 2;
            }
        }
        UserData._instance.getSpeed = speed;
    }

    /// <summary>
    /// While a ball is dragged the sell area (tag "des") grows.
    /// </summary>
    public void onScaleDes()
    {
        GameObject.FindWithTag("des").transform.DOScale(1.2f, 0.2f);
    }

    public void offScaleDes()
    {
        GameObject.FindWithTag("des").transform.DOScale(1f, 0.2f);
    }

    /// <summary>
    /// AdvancedDlg declined: a ball is still given.
    /// </summary>
    public void CreateBall2()
    {
        for (int i = 0; i < showParks.Count; i++)
        {
            if (showParks[i].ballParent.childCount == 0)
            {
                AppData.Instance.ballLv[showParks[i].index] = MonoSingleton<UIMgr>.Instance.nowId;
                break;
            }
        }
        CreateOrRefresh();
        RefreshGetSpeed();
        AppData.Instance.SaveData();
    }

    /// <summary>
    /// AdvancedDlg after a completed video ad: the better ball.
    /// </summary>
    public void CreateBall3()
    {
        for (int i = 0; i < showParks.Count; i++)
        {
            if (showParks[i].ballParent.childCount == 0)
            {
                AppData.Instance.ballLv[showParks[i].index] = AppData.Instance.MaxBallLv;
                break;
            }
        }
        CreateOrRefresh();
        RefreshGetSpeed();
        AppData.Instance.SaveData();
    }

    /// <summary>
    /// Animation event, through AnimaControl.OpenCallback1: the level-up panel has opened, and its
    /// coins and diamonds fly into the player's figures.
    /// </summary>
    public void OpenCallback()
    {
        MonoSingleton<UIMgr>.Instance.CollectCoin(upCoin.transform, MonoSingleton<UIMgr>.Instance.coinEnd, 10, getCoin, 0);
        MonoSingleton<UIMgr>.Instance.CollectCoin(upDiamond.transform, MonoSingleton<UIMgr>.Instance.diamondEnd, 5, getDiamond, 1);
    }

    /// <summary>
    /// After the check-in reward is claimed (RewardDlg). Nothing in the code names the bar this closes.
    /// </summary>
    public void CloseSliderBarUI()
    {
    }

    /// <summary>
    /// Fills the daily task rows. Each counter is named after its target in dailyMask: merges,
    /// a first place in war, boxes, videos, diamond uses. A reached task's GetBtn pays its diamonds
    /// once (isGetMask).
    /// </summary>
    public void RefreshDailyMaskNum()
    {
        int[] nums = { AppData.Instance.mergeTimes_20, AppData.Instance.war_Rank, AppData.Instance.getBoxes, AppData.Instance.getADTimes_5, AppData.Instance.useDiaTimes_5 };
        foreach (MaskInfo mask in GetComponentsInChildren<MaskInfo>(true))
        {
            int index = mask.maskIndex;
            int num = System.Math.Min(nums[index], UserData._instance.dailyMask[index]);
            bool got = AppData.Instance.isGetMask[index] == 1;
            mask.maskTarget.sprite = UserData._instance.dailySprites[index];
            mask.maskInfo.text = UserData._instance.dailyInfo[index];
            mask.maskSlider.fillAmount = (float)num / UserData._instance.dailyMask[index];
            mask.maskPercent.text = num + "/" + UserData._instance.dailyMask[index];
            mask.rewardNum.text = UserData._instance.dailyReward[index].ToString();
            mask.Got.SetActive(got);
            mask.GetBtn.gameObject.SetActive(!got && num >= UserData._instance.dailyMask[index]);
            mask.GoBtn.gameObject.SetActive(!got && num < UserData._instance.dailyMask[index]);
            mask.GetBtn.onClick.RemoveAllListeners();
            mask.GetBtn.onClick.AddListener(() =>
            {
                AppData.Instance.isGetMask[index] = 1;
                MonoSingleton<UIMgr>.Instance.CollectCoin(mask.GetBtn.transform, MonoSingleton<UIMgr>.Instance.diamondEnd, 5, UserData._instance.dailyReward[index], 1);
                RefreshDailyMaskNum();
            });
        }
    }

    /// <summary>
    /// The code names no counter for any row of achieveMask (the counters _MergeTimes and
    /// _GetADTimes are raised beside these calls, but no row is tied to them), so no row is filled.
    /// </summary>
    public void RefreshAchieveNum()
    {
    }

    /// <summary>
    /// 合成界面是通往其他界面的入口
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
        switch (btn.name)
        {
            case "MoreBtn"://更多玩法
                if (AppData.Instance.isOpenMore) MonoSingleton<UIMgr>.Instance.ShowLayer<CheckLayer>();
                break;
            case "PointBtn"://关卡列表
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                break;
            case "WarBtn"://对战，与结算界面的再来一局相同
                if (!AppData.Instance.isOpenWar) break;
                GameInfo.Instance._gameMode = GameMode.WarMode;
                PlayerControl._instance.Init();
                GameInfo.Instance.isPlaying = false;
                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                RoadPool._instance.CreateOne(RoadPool._instance.transform, RoadPool._instance.warID % 3);
                RoadPool._instance.warID++;
                GameInfo.Instance.ShowPoint();
                GameInfo.Instance.ShowAI();
                UIMgr.Instance.ShowLayer<MatchLayer>();
                break;
            case "RewardBtn"://签到
                MonoSingleton<UIMgr>.Instance.ShowDlg<RewardDlg>();
                break;
            case "SetBtn"://设置
                MonoSingleton<UIMgr>.Instance.ShowDlg<SetDlg>();
                break;
            case "RankBtn"://排行
                MonoSingleton<UIMgr>.Instance.RankingPageShowHide(true);
                break;
            case "BoxBtn"://宝箱
                boxUI.gameObject.SetActive(true);
                break;
            case "ExitBoxUIBtn"://退出宝箱界面，球的收益显示跟上宝箱的加成
                boxUI.gameObject.SetActive(false);
                CreateOrRefresh();
                break;
            case "MaskBtn"://任务
                MaskUI.SetActive(true);
                RefreshDailyMaskNum();
                RefreshAchieveNum();
                break;
            case "CloseMaskBtn":
                MaskUI.SetActive(false);
                break;
            case "PayBtn"://购买：空投的礼物盒落到空车位
                {
                    BallInfo info = PayBtn.GetComponent<BallInfo>();
                    double price = info._id == 1 ? 100 * Mathf.Pow(AppData.Instance.growth1, AppData.Instance.coinRatesDic[info._id]) : Mathf.Pow(3.1f, info._id - 2) * 1600 * Mathf.Pow(AppData.Instance.growth2, AppData.Instance.coinRatesDic[info._id]);
                    if (UserData._instance.CoinNum >= price)
                    {
                        UserData._instance.CoinNum -= price;
                        AppData.Instance.coinRatesDic[info._id]++;
                        UserData._instance.giftNum++;
                        CreateGift();
                        CreateOrRefresh();
                        AppData.Instance.SaveData();
                    }
                }
                break;
            case "CloseMergeBtn"://关闭新球界面
                MergeUI.SetActive(false);
                foreach (var item in overMergeEffects)
                {
                    item.SetActive(false);
                }
                // The new ball's experience reached the next level (isUp, DragOnPic): the level-up
                // follows the new ball's panel, as the plain merge does it.
                if (isUp)
                {
                    isUp = false;
                    UserData._instance.MyLevel++;
                    var overExp = UserData._instance.currentExp - UserData._instance.upExp;
                    UserData._instance.upExp = (int)(6f * Mathf.Pow(2.2f, UserData._instance.MyLevel - 1));
                    UserData._instance.currentExp = overExp;
                    ShowLevel();
                    if (AppData.Instance.ballLv.Count < 12)
                    {
                        CreatePark();
                        upPark.text = "球坪+1";
                        getCoin = 0;
                        upCoin.text = "金币+0";
                        upCoin.gameObject.SetActive(false);
                        upPark.gameObject.SetActive(true);
                    }
                    else
                    {
                        upPark.text = "球坪+0";
                        getCoin = (int)(400000 * Mathf.Pow(3.3f, UserData._instance.MyLevel - 10));
                        upCoin.text = "金币+" + UserData._instance.SetNumGUI(getCoin);
                        upCoin.gameObject.SetActive(true);
                        upPark.gameObject.SetActive(false);
                    }
                    upLv.text = UserData._instance.MyLevel.ToString();
                    upDiamond.gameObject.SetActive(true);
                    getDiamond = (int)Mathf.Ceil(UserData._instance.MyLevel / 4f) + 3;
                    upDiamond.text = "钻石+" + UserData._instance.SetNumGUI(getDiamond);
                    LvUpUI.SetActive(true);
                    MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UpLv);
                }
                break;
            case "CloseLvUpBtn"://关闭升级界面
                LvUpUI.SetActive(false);
                break;
        }
    }
}
