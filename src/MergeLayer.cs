using System.Collections.Generic;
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

    private void Awake()
    {
        _instance = this;
    }

    public void ShowballParks()
    {
    }

    public void CreatePark()
    {
    }

    public void CreateGift()
    {
    }

    public void CreateOrRefresh()
    {
    }

    public void RefreshGetSpeed()
    {
    }

    public void onScaleDes()
    {
    }

    public void offScaleDes()
    {
    }

    /// <summary>
    /// AdvancedDlg declined: a ball is still given.
    /// </summary>
    public void CreateBall2()
    {
    }

    /// <summary>
    /// AdvancedDlg after a completed video ad: the better ball.
    /// </summary>
    public void CreateBall3()
    {
    }

    /// <summary>
    /// Animation event, through AnimaControl.OpenCallback1.
    /// </summary>
    public void OpenCallback()
    {
    }

    public void CloseSliderBarUI()
    {
    }

    public void RefreshDailyMaskNum()
    {
    }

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
                MonoSingleton<UIMgr>.Instance.ShowLayer<CheckLayer>();
                break;
            case "PointBtn"://关卡列表
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                break;
            case "WarBtn"://对战，与结算界面的再来一局相同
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
        }
    }
}
