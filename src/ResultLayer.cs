/*
 * Builds the results screen shown after a round, for several game modes. OnShow resets the panels,
 * sets them up for the current GameMode, handles the ad logic, and then calls Init. Init is
 * skipped in EndlessGame because OnShow has already finished that screen. Init dispatches to a
 * per-mode routine, which sets the labels and rewards and then waits for LoadResultAnima through
 * GameInfo.AnimListener. That callback plays the win or lose clip and passes the score to
 * CheckStar. CheckStar records any star improvement and starts ShowStar, which animates the stars,
 * fills the star bar, grants keys and finally enables the claim buttons. OnBtnListener pays out
 * coinNum or diaNum and returns to MergeLayer.
 */
using System.Collections;
using System.Collections.Generic;
using Enums;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Results layer driven by BaseLayer's OnShow. All public fields are scene references assigned in
/// the inspector. coinNum, diaNum and _stars carry values from the result routines to the star
/// sequence and the button handler.
/// </summary>
public class ResultLayer : BaseLayer
{
    #region UI
    /// <summary>
    /// Kept inactive by OnShow and activated either by a mode branch or by ShowStar after the star
    /// clips have played.
    /// </summary>
    [Header("领取按钮在星星显示完毕再出现")]
    public GameObject BtnList;

    [Header("体验关结算显示")]
    public Text ExpResultT;
    [Header("失败结算显示修改")]
    public Text failedShow;

    [Header("结算奖励钻石")]
    public Text diaNumT;
    [Header("结算奖励金币")]
    public Text coinNumT;
    /// <summary>
    /// Coin reward. It is set from getCoinNumOnce in the EndlessGame and JumpGame branches, or
    /// rolled in CheckPointResult on coin levels. The claim buttons read it, and double claim pays
    /// twice this amount.
    /// </summary>
    private double coinNum;
    /// <summary>
    /// Diamond reward. It is fixed at 2 in Shoot mode; otherwise it is 2 for level numbers up to 10
    /// and 4 above that. Double claim pays twice this amount.
    /// </summary>
    private int diaNum;
    //结算奖励钻石金币
    
    [Header("领取按钮")]
    public Button GetBtn;
    [Header("双倍领取按钮")]
    public Button DoubleGetBtn;

    /// <summary>
    /// Fill fraction is the saved new-star count over 9. ShowStar animates it upward as stars are
    /// added.
    /// </summary>
    [Header("过关结算新加星星进度条变化")]
    public Image newStarSlider;
    /// <summary>
    /// Init shows the first _keyNum entries. ShowStar indexes entries 0 and 1 directly, so the list
    /// needs at least two items.
    /// </summary>
    [Header("结算钥匙列表")]
    public List<GameObject> keyList;
    [Header("结算宝箱动画")]
    public Animation BoxAnima;
    /// <summary>
    /// Static box art. ShowStar hides it and activates BoxAnima when the star count reaches nine or
    /// ends on an even nonzero value.
    /// </summary>
    [Header("结算宝箱显示")]
    public GameObject boxShow;
    #endregion

    #region GoldCoinLevel
    [Header("关卡模式结算金币收集位置")]
    public GameObject coinPos;
    [Header("关卡模式结算钻石收集位置")]
    public GameObject diamondPos;
    [Header("关卡模式结算金币奖励位置")]
    public Transform _coin;
    [Header("关卡模式结算钻石奖励位置")]
    public Transform _diamond;
    [Header("金币显示")]
    public Text coinShow;
    [Header("钻石显示")]
    public Text diamondShow;

    #endregion

    #region Success
    [Header("成功显示")]
    public GameObject Success;

    [Header("金币关过关显示")]
    public GameObject Coin_Success;
    [Header("普通关过关显示")]
    public GameObject Normal_Success;

    [Header("失败显示")]
    public GameObject Failed;
    #endregion

    #region CurrentPoint
    [Header("金币关卡当前关卡")]
    public Text currentPoint;
    [Header("普通关卡当前关卡")]
    public Text normalPoint;
    #endregion

    #region Animation
    /// <summary>
    /// Intro clip watched by AnimListener. The win and lose clips play only after it completes.
    /// </summary>
    public Animation LoadResultAnima;
    public Animation winAnima;
    public Animation loseAnima;
    #endregion
    
    //获得星星数
    private int _stars;
    /// <summary>
    /// ShowStar activates the first _stars entries in order, one every 0.65 seconds.
    /// </summary>
    [Header("星星动画")]
    public List<Animation> starAnima;
    
    #region Endless
    [Header("无尽模式的结算")]
    public GameObject endlessUi;
    [Header("无尽模式的文字")]
    public Text text2;
    [Header("无尽模式打破记录")]
    public GameObject endlessSuccess;
    [Header("无尽模式没打破记录")]
    public GameObject endlessFailed;
    [Header("无尽模式中获得的金币")]
    public Text endlessCoinNum;
    #endregion
    
    /// <summary>
    /// The mode checks below are separate ifs, not else-ifs, so each one layers its panel states on
    /// top of the reset done first. The method then runs Init, either directly or from an ad
    /// callback.
    /// </summary>
    public override void OnShow(object obj)
    {
        // Both claim buttons start disabled so nothing can be claimed before the reward and the
        // star bookkeeping are settled. Endless and Shoot re-enable them at once; the other modes
        // re-enable them at the end of the animation chain.
        GetBtn.enabled = false;
        DoubleGetBtn.enabled = false;
        MonoSingleton<GameInfo>.Instance.isPlaying = false;
        BtnList.SetActive(false);
        endlessUi.SetActive(false);
        currentPoint.gameObject.SetActive(false);
        endlessFailed.SetActive(false);
        endlessSuccess.SetActive(false);
        // Checkpoint and Goal both start with the coin-level panel and the level label visible.
        // Their result routines later choose between Coin_Success and Normal_Success.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            Coin_Success.SetActive(true);
            currentPoint.gameObject.SetActive(true);
        }

        // JumpGame reads endlessNewRecord as it currently stands in UserData. This method assigns
        // that flag only in the EndlessGame branch below.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            Coin_Success.SetActive(false);
            endlessUi.SetActive(false);
            Normal_Success.SetActive(true);
            Failed.SetActive(false);
            Success.SetActive(true);
            if (UserData._instance.endlessNewRecord)
            {
                //展示无尽模式的记录，无尽模式是米数，完美通关是星星数
                endlessSuccess.SetActive(true);
                
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                {
                    AppData.Instance.endlessMax = G_EndlessPlayer.Instance.score;
                    text2.text = "新记录";
                }

                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                {
                    text2.text = "完美通关";
                }
            }
            else
            {
                //没有记录，保持不变
                endlessFailed.SetActive(true);
                text2.text = "继续加油";
            }


            // The reward shown on the endless panel is the single-round coin total, formatted by
            // SetNumGUI.
            coinNum = UserData._instance.getCoinNumOnce;
            endlessCoinNum.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
        }

        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {
            Coin_Success.SetActive(true);
            currentPoint.gameObject.SetActive(true);
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            // Endless distance is bucketed in steps of 1000, and a score of 1000 or less reports
            // nothing. For example, a score of 2500 fails the first two tests, lands in the "≤
            // 3000" branch and reports event 289. Any score above 4000 reports 291.
            if (G_EndlessPlayer.Instance.score <= 1000)
            {
            }else if (G_EndlessPlayer.Instance.score <= 2000)
            {
                SDKTool._instan.UMStatistics(288, "左右滑球结算超过1000m");
            }
            else if (G_EndlessPlayer.Instance.score <= 3000)
            {
                SDKTool._instan.UMStatistics(289, "左右滑球结算超过2000m");
            }
            else if (G_EndlessPlayer.Instance.score <= 4000)
            {
                SDKTool._instan.UMStatistics(290, "左右滑球结算超过3000m");
            }
            else 
            {
                SDKTool._instan.UMStatistics(291, "左右滑球结算超过4000m");
            }
            // The buttons are enabled immediately because Init returns early for this mode and no
            // star sequence will enable them later.
            GetBtn.enabled = true;
            DoubleGetBtn.enabled = true;
            BtnList.SetActive(true);
            Coin_Success.SetActive(false);
            endlessUi.SetActive(true);
            Normal_Success.SetActive(false);
            Failed.SetActive(false);
            Success.SetActive(true);
            // The comparison is strict and runs before endlessMax is overwritten. With a stored
            // max of 1500, a score of 1500 is not a record, while 1501 is, and 1501 then becomes
            // the new max.
            UserData._instance.endlessNewRecord = G_EndlessPlayer.Instance.score > AppData.Instance.endlessMax;
            if (UserData._instance.endlessNewRecord)
            {
                //展示无尽模式的记录，无尽模式是米数，完美通关是星星数
                endlessSuccess.SetActive(true);  
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                {
                    AppData.Instance.endlessMax = G_EndlessPlayer.Instance.score;
                    text2.text = "新记录";
                }

                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                {
                    text2.text = "完美通关";
                }
            }
            else
            {
                //没有记录，保持不变
                endlessFailed.SetActive(true);
                text2.text = "继续加油";
            }

            
            // This is the same coin figure later claimed through the coin path of both buttons.
            coinNum = UserData._instance.getCoinNumOnce;
            endlessCoinNum.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
        }

        // Shoot has no routine in Init and so gets no star sequence. It pays a fixed 2 diamonds,
        // and its buttons are live straight away.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Shoot)
        {
            GetBtn.enabled = true;
            DoubleGetBtn.enabled = true;
            BtnList.SetActive(true);
            Coin_Success.SetActive(false);
            Normal_Success.SetActive(true);
            Failed.SetActive(false);
            Success.SetActive(true);
            diaNum = 2;
        }

        // The base layer handling runs only after the mode-specific panel states are in place.
        base.OnShow(obj);
        failedShow.text = "合成<color=#FFEB10><size=23>球球等级越高</size></color>，闯关越容易！";
        // Resets the box visuals that a previous ShowStar run may have swapped to the animated
        // box.
        boxShow.SetActive(true);
        BoxAnima.gameObject.SetActive(false);
        // When isNoXin_Relive is set, a rewarded video is requested and Init runs from whichever
        // of the two callbacks fires, so the results wait for the ad. The flag is cleared right
        // after the request rather than inside the callbacks.
        if (UserData._instance.isNoXin_Relive)
        {
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
            {
                Init();
            }, () =>
            {
                Init();
            });
            UserData._instance.isNoXin_Relive = false;
        }
        else
        {
            // Otherwise AdNum counts results screens. When it reaches gkcp, an interstitial is
            // requested and the counter restarts; with gkcp at 3, every third screen shows one.
            // Init runs immediately here without waiting for the ad.
            AppData.Instance.AdNum++;
            if (AppData.Instance.AdNum >= AppData.Instance.gkcp)
            {
                SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "2", null, null);
                AppData.Instance.AdNum = 0;
            }
            Init();
        }

        
    }


    /// <summary>
    /// Sets up the shared star, key and totals display, then dispatches to the routine for the
    /// current mode. EndlessGame returns at once because OnShow has already built its panel and
    /// enabled its buttons.
    /// </summary>
    void Init()
    {
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            return;
        }
        ExpResultT.gameObject.SetActive(false);
        // A TeachMergeTimes value of 1 with MaxBallLv still at 1 moves the stored value to 2 and
        // reports event 3. A value of 3 reports event 5 without changing what is stored.
        if (GameData._instance.GetInt("TeachMergeTimes",0)==1&&AppData.Instance.MaxBallLv==1)
        {
            GameData._instance.SetInt("TeachMergeTimes", 2);
            SDKTool._instan.UMStatistics(3, "新手引导教学关通关成功");
        }
        if (GameData._instance.GetInt("TeachMergeTimes", 0) == 3 && AppData.Instance.MaxBallLv == 1)
        {
            SDKTool._instan.UMStatistics(5, "新手引导高等级球体验关通关成功");
        }
        // Shows one key per collected key. With _keyNum 2 and three entries, entries 0 and 1 are
        // shown and entry 2 is hidden.
        for (int i = 0; i < keyList.Count; i++)
        {
            if (i < UserData._instance._keyNum)
            {
                keyList[i].SetActive(true);
            }
            else
            {
                keyList[i].SetActive(false);
            }
        }

        // The bar holds nine stars. A saved count of 4 gives a fill of 4/9, about 0.444.
        newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
        // Must be reset here because CheckStar leaves _stars unchanged when the score is below
        // every threshold, so a failed threshold check means zero stars.
        _stars = 0;
        //初始化星星
        for (int i = 0; i < starAnima.Count; i++)
        {
            starAnima[i].gameObject.SetActive(false);
        }
        // Update keeps refreshing these same two labels every frame while the layer is active.
        coinShow.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondShow.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);

        //普通关卡模式
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            // Only Checkpoint, Goal and JumpGame have result routines. Shoot falls through with no
            // star sequence.
            CheckPointResult();
        }
        //接灌篮结算
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {
            GaolResult();
        } 
        //跳桶结算
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            JumpResult();
        }
    }


    #region ResultCheckPoint
    //普通关卡模式结算

    void CheckPointResult()
    {
        // On success, the level shown, recorded and reported is CurrentPoint - 1. On failure,
        // CurrentPoint itself is used.
        if (PlayerControl._instance.isPass)
        {
            SDKTool._instan.UMFinishLevel((AppData.Instance.CurrentPoint - 1).ToString());
            // Levels from 1 upward report event 70 plus the level number; level 5 only gets a
            // different label. For example, CurrentPoint 6 gives level 5 and event 75.
            if (AppData.Instance.CurrentPoint - 1 >= 1)
            {
                if (AppData.Instance.CurrentPoint - 1 != 5)
                {
                    SDKTool._instan.UMStatistics(70 + (AppData.Instance.CurrentPoint - 1), (AppData.Instance.CurrentPoint - 1)+"关（非金币关）通关成功结算展示");
                }
                else
                {
                    SDKTool._instan.UMStatistics(70 + (AppData.Instance.CurrentPoint - 1),
                        (AppData.Instance.CurrentPoint - 1) + "关（金币关）通关成功结算展示");
                }
            }

            Debug.LogError(AppData.Instance.CurrentPoint);
            // CurrentPoint 50 together with isThreePoint is handled as a coin level labelled 第50关,
            // ahead of the normal coin-level test.
            if (AppData.Instance.CurrentPoint == 50 && PlayerControl._instance.isThreePoint)
            {
                // _passPoint only moves forward, so replaying an earlier level never lowers it.
                if (AppData.Instance.CurrentPoint - 1 > AppData.Instance._passPoint)
                {
                    Debug.LogError("过关+1...");
                    AppData.Instance._passPoint = AppData.Instance.CurrentPoint - 1;
                }

                Coin_Success.SetActive(true);
                // The int overload of Random.Range excludes its maximum, so the base is 18 to 22,
                // scaled by getSpeed. For example, a base of 20 at a speed of 1.5 gives 30 coins.
                coinNum = Random.Range(18, 23) * UserData._instance.getSpeed;
                coinNumT.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
                Normal_Success.SetActive(false);
            }
            else
            {
                if (AppData.Instance.CurrentPoint - 1 > AppData.Instance._passPoint)
                {
                    Debug.LogError("过关+1...");
                    AppData.Instance._passPoint = AppData.Instance.CurrentPoint - 1;
                }

                Debug.LogError(AppData.Instance.CurrentPoint);
                // && binds tighter than ||, so a coin level is any nonzero multiple of 5, or level
                // -1. CurrentPoint 11 gives level 10, a coin level. CurrentPoint 1 gives level 0,
                // which is not. CurrentPoint 0 gives level -1, which is. The same test is repeated
                // in the animation callback and must stay in step with this one.
                if ((AppData.Instance.CurrentPoint - 1) % 5 == 0 &&
                    (AppData.Instance.CurrentPoint - 1 != 0) || AppData.Instance.CurrentPoint - 1 == -1)
                {
                    Coin_Success.SetActive(true);
                    coinNum = Random.Range(18, 23) * UserData._instance.getSpeed;
                    coinNumT.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
                    Normal_Success.SetActive(false);
                }
                else
                {
                    Coin_Success.SetActive(false);
                    Normal_Success.SetActive(true);
                    // Level 10 pays 2 diamonds and level 11 pays 4.
                    diaNum = AppData.Instance.CurrentPoint - 1 <= 10 ? 2 : 4;
                    diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);
                }
            }

            Success.SetActive(true);
            Failed.SetActive(false);
            // Level -1 is labelled as the teaching level. Level 0 is the trial level, which also
            // reveals ExpResultT; Init hid it before calling this routine.
            if (AppData.Instance.CurrentPoint - 1 == -1)
            {
                currentPoint.text = "教学关";
                normalPoint.text = "教学关";
            }
            else if (AppData.Instance.CurrentPoint - 1 == 0)
            {
                currentPoint.text = "体验关";
                normalPoint.text = "体验关";
                ExpResultT.gameObject.SetActive(true);
            }
            else if (AppData.Instance.CurrentPoint == 50 && PlayerControl._instance.isThreePoint)
            {
                currentPoint.text = "第" + 50 + "关";
                normalPoint.text = "第" + 50 + "关";
            }
            else
            {
                currentPoint.text = "第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关";
                normalPoint.text = "第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关";
            }
        }
        else
        {
            // Failure reports CurrentPoint unchanged and labels that same number.
            SDKTool._instan.UMFailLevel((AppData.Instance.CurrentPoint).ToString());
            Success.SetActive(false);
            Failed.SetActive(true);
            currentPoint.text = "第" + AppData.Instance.CurrentPoint.ToString() + "关";
            normalPoint.text = "第" + AppData.Instance.CurrentPoint.ToString() + "关";
        }

        //等时间计算完毕，开始显示结算动画...
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(LoadResultAnima, "LoadResultAnima", () =>
        {
            // This callback runs through GameInfo.AnimListener together with LoadResultAnima. Win
            // or lose clips and all star work are deferred to it, so the stars appear only after
            // the intro clip.
            if (PlayerControl._instance.isPass)
            {
                winAnima.Play("winAnima");
                //钻石或者金币结算
                if (AppData.Instance.CurrentPoint == 50 && PlayerControl._instance.isThreePoint)
                {
                    // Coin levels award no stars, so the buttons are enabled here. Star levels
                    // leave that to the end of ShowStar.
                    GetBtn.enabled = true;
                    DoubleGetBtn.enabled = true;
                    BtnList.SetActive(true);
                }
                else
                {
                    if (((AppData.Instance.CurrentPoint - 1) % 5 == 0 && (AppData.Instance.CurrentPoint - 1 != 0)) ||
                        AppData.Instance.CurrentPoint - 1 == -1)
                    {
                        GetBtn.enabled = true;
                        DoubleGetBtn.enabled = true;
                        BtnList.SetActive(true);
                    }
                    else
                    {
                        //星星
                        int AllBox = PlayerControl._instance.AllBox;
                        // Thresholds come from starNum_CheckPoint for level index CurrentPoint -
                        // 1. Indices 0, 1 and 2 are the one-, two- and three-star minimums, and
                        // the score compared against them is AllBox.
                        int threeStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.CurrentPoint - 1).starNum_CheckPoint[2];
                        int twoStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.CurrentPoint - 1).starNum_CheckPoint[1];
                        int oneStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.CurrentPoint - 1).starNum_CheckPoint[0];
                        CheckStar(AllBox, oneStar, twoStar, threeStar);
                    }
                }
            }
            else
            {
                // A loss enables the buttons straight away, since no stars are computed.
                loseAnima.Play("failedAnima");
                GetBtn.enabled = true;
                DoubleGetBtn.enabled = true;
            }
        }));
    }
    #endregion


    #region GoalResult
    //接灌篮结算
    void GaolResult()
    {
        // Success labels GoalCurrentID itself, while failure labels GoalCurrentID + 1. Diamonds
        // follow GoalCurrentID - 1: an ID of 11 gives 10, so 2 diamonds; an ID of 12 gives 4.
        if (GoalControl._instance.isPass)
        {
            //钻石或者金币结算
            Coin_Success.SetActive(false);
            Normal_Success.SetActive(true);
            diaNum = AppData.Instance.GoalCurrentID - 1 <= 10 ? 2 : 4;
            diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);

            Success.SetActive(true);
            Failed.SetActive(false);
            Debug.LogError(AppData.Instance.GoalCurrentID);
            currentPoint.text = "第" + AppData.Instance.GoalCurrentID.ToString() + "关";
            normalPoint.text = "第" + AppData.Instance.GoalCurrentID.ToString() + "关";
        }
        else
        {
            Success.SetActive(false);
            Failed.SetActive(true);
            currentPoint.text = "第" + (AppData.Instance.GoalCurrentID + 1).ToString() + "关";
            normalPoint.text = "第" + (AppData.Instance.GoalCurrentID + 1).ToString() + "关";
        }

        //等时间计算完毕，开始显示结算动画...
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(LoadResultAnima, "LoadResultAnima", () =>
        {
            if (GoalControl._instance.isPass)
            {
                winAnima.Play("winAnima");


                //星星
                int score = GoalControl._instance._score;
                // Goal thresholds come from starNum_Goal at index GoalCurrentID - 1, compared
                // against _score.
                int threeStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                       .GetStarNumInfo(AppData.Instance.GoalCurrentID - 1).starNum_Goal[2];
                int twoStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.GoalCurrentID - 1).starNum_Goal[1];
                int oneStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.GoalCurrentID - 1).starNum_Goal[0];
                CheckStar(score, oneStar, twoStar, threeStar);
                Debug.LogError("???");
            }
            else
            {
                loseAnima.Play("failedAnima");
                GetBtn.enabled = true;
                DoubleGetBtn.enabled = true;
            }
        }));
    }
    #endregion

    #region JumpResultColor
    // 跳跳桶结算
    void JumpResult()
    {
        // Success labels jumpCheckpointId, or jumpCheckpointId + 1 when the ID equals the last
        // index of _jumpInfo. With 20 entries, ID 19 shows 第20关 and ID 7 shows 第7关. Failure always
        // shows ID + 1.
        if (JumpBallInfo._instance.isPass)
        {
            //钻石或者金币结算
            Coin_Success.SetActive(false);
            Normal_Success.SetActive(true);
            diaNum = AppData.Instance.jumpCheckpointId - 1 <= 10 ? 2 : 4;
            diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);

            Success.SetActive(true);
            Failed.SetActive(false);
            if (AppData.Instance.jumpCheckpointId == MonoSingleton<ConfigManager>.Instance.jumpConfig._jumpInfo.Count - 1)
            {
                currentPoint.text = "第" + (AppData.Instance.jumpCheckpointId+1).ToString() + "关";
                normalPoint.text = "第" + (AppData.Instance.jumpCheckpointId+1).ToString() + "关";
            }
            else
            {
                currentPoint.text = "第" + (AppData.Instance.jumpCheckpointId-1+1).ToString() + "关";
                normalPoint.text = "第" + (AppData.Instance.jumpCheckpointId-1+1).ToString() + "关";
            }
        }
        else
        {
            Success.SetActive(false);
            Failed.SetActive(true);
            currentPoint.text = "第" + (AppData.Instance.jumpCheckpointId+1).ToString() + "关";
            normalPoint.text = "第" + (AppData.Instance.jumpCheckpointId+1).ToString() + "关";
        }

        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(LoadResultAnima, "LoadResultAnima", () =>
        {
            if (JumpBallInfo._instance.isPass)
            {
                Debug.LogError(AppData.Instance.jumpCheckpointId);
                winAnima.Play("winAnima");
                //星星
                int score = JumpBallInfo._instance._Allnum;
                // Jump thresholds come from starNum_Jump at index jumpCheckpointId - 1, compared
                // against _Allnum.
                int threeStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                       .GetStarNumInfo(AppData.Instance.jumpCheckpointId-1).starNum_Jump[2];
                int twoStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.jumpCheckpointId-1).starNum_Jump[1];
                int oneStar = MonoSingleton<ConfigManager>.Instance.starsInfoConfig
                                      .GetStarNumInfo(AppData.Instance.jumpCheckpointId-1).starNum_Jump[0];
                CheckStar(score, oneStar, twoStar, threeStar);
            }
            else
            {
                loseAnima.Play("failedAnima");
                GetBtn.enabled = true;
                DoubleGetBtn.enabled = true;
            }
        }));
    }
    
    //判断应该几星
    void CheckStar(int score, int s1, int s2, int s3)
    {
        // Thresholds are checked from highest to lowest, and reaching a threshold exactly counts.
        // With s1=10, s2=20 and s3=30, a score of 25 gives 2 stars, 30 gives 3, and 9 leaves the 0
        // set by Init.
        if (score >= s3)
        {
            _stars = 3;
        }
        else if (score >= s2)
        {
            _stars = 2;
        }
        else if (score >= s1)
        {
            _stars = 1;
        }

        
        // Checkpoint reserves three event IDs per level: 135 + (level - 1) * 3 + stars. For
        // example, CurrentPoint 5 is level 4, and with 2 stars that gives 135 + 9 + 2 = 146. Level
        // 0 and the tutorial level report nothing.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            if ((AppData.Instance.CurrentPoint - 1) >= 1)
            {
                SDKTool._instan.UMStatistics(135 + (AppData.Instance.CurrentPoint -2)*3+_stars, "第"+ (AppData.Instance.CurrentPoint - 1).ToString() +"关"+ _stars.ToString()+"星通关");
                Debug.LogError((135 + (AppData.Instance.CurrentPoint - 2) * 3+_stars)+"----第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关" + _stars.ToString() + "星通关");
            }
            
            
            // Only an improvement over the stored best counts. If the stored value is 1 and this
            // run earns 3, newStar is 2 and the stored value becomes 3; a later run with 2 stars
            // gives 0. The index CurrentPoint - 1 must lie inside pointStarList.
            int newStar = (_stars-AppData.Instance.pointStarList[AppData.Instance.CurrentPoint-1]);

            if (newStar <= 0)
            {
                newStar = 0;
            }
            else
            {
                //赋值之前过关的星星
                AppData.Instance.pointStarList[AppData.Instance.CurrentPoint-1] += newStar;
            }
            
            // ShowStar still animates all _stars stars, but adds only newStar to the star bar and
            // the totals.
            StartCoroutine(ShowStar(newStar));
        }


        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {
            // Goal reserves four event IDs per level, and isToNext picks the base. With
            // GoalCurrentID 3 and 2 stars, isToNext gives 271 + 8 + 2 = 281; otherwise 271 + 12 +
            // 2 = 285. The log line uses the first formula in both cases.
            if (GoalControl._instance.isToNext)
            {
                SDKTool._instan.UMStatistics(271 + (AppData.Instance.GoalCurrentID - 1) * 4 + _stars,
                    "左右灌篮第"+AppData.Instance.GoalCurrentID.ToString()+"关" + _stars.ToString()+"星通关");
                Debug.LogError(271 + (AppData.Instance.GoalCurrentID - 1) * 4+_stars +
                               "-------左右灌篮第"+AppData.Instance.GoalCurrentID.ToString()+"关" + (_stars).ToString() +
                               "星通关");
            }
            else
            {
                SDKTool._instan.UMStatistics(271 + AppData.Instance.GoalCurrentID * 4 + _stars,
                    "左右灌篮第"+(AppData.Instance.GoalCurrentID+1).ToString()+"关" + _stars.ToString()+"星通关");
                Debug.LogError(271 + (AppData.Instance.GoalCurrentID - 1) * 4+_stars +
                               "-------左右灌篮第"+AppData.Instance.GoalCurrentID.ToString()+"关" + (_stars).ToString() +
                               "星通关");
            }
            // The best-star slot is GoalCurrentID - 1 whatever isToNext is. It keeps the same
            // improvement-only rule as Checkpoint.
            int newStar = (_stars - AppData.Instance.goalStarList[AppData.Instance.GoalCurrentID-1]);
            if (newStar <= 0)
            {
                newStar = 0;
            }
            else
            {
                //赋值之前过关的星星
                AppData.Instance.goalStarList[AppData.Instance.GoalCurrentID-1] += newStar;
            }

            StartCoroutine(ShowStar(newStar));
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            // For JumpGame, isToNext picks both the event base and the star slot. With ID 5 and 3
            // stars, true gives event 294 + 16 + 3 = 313 and slot 4; false gives 294 + 20 + 3 =
            // 317 and slot 5.
            if (JumpBallInfo._instance.isToNext)
            {
                SDKTool._instan.UMStatistics(294 + (AppData.Instance.jumpCheckpointId -1) * 4 + _stars,
                    "左右滑球第"+AppData.Instance.jumpCheckpointId.ToString()+"关" + _stars.ToString()+"星通关");
                Debug.LogError(294 + (AppData.Instance.jumpCheckpointId - 1) * 4+_stars +
                               "-------左右滑球第"+AppData.Instance.jumpCheckpointId.ToString()+"关" + (_stars).ToString() +
                               "星通关");
                int newStar = (_stars - AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId-1]);
                if (newStar <= 0)
                {
                    newStar = 0;
                }
                else
                {
                    //赋值之前过关的星星
                    AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId-1] += newStar;
                    Debug.LogError(AppData.Instance.jumpCheckpointId-1);
                }

                StartCoroutine(ShowStar(newStar));
            }
            else
            {
                SDKTool._instan.UMStatistics(294 + AppData.Instance.jumpCheckpointId * 4 + _stars,
                    "左右灌篮第"+(AppData.Instance.jumpCheckpointId+1).ToString()+"关" + _stars.ToString()+"星通关");
                Debug.LogError(294 + AppData.Instance.jumpCheckpointId * 4+_stars +
                               "-------左右灌篮第"+(AppData.Instance.jumpCheckpointId+1).ToString()+"关" + (_stars).ToString() +
                               "星通关");
                int newStar = (_stars - AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId]);
                if (newStar <= 0)
                {
                    newStar = 0;
                }
                else
                {
                    //赋值之前过关的星星
                    AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId] += newStar;
                    Debug.LogError(AppData.Instance.jumpCheckpointId-1);
                }

                StartCoroutine(ShowStar(newStar));
            }
            
        }
    }

    /// <summary>
    /// Coroutine that reveals the earned stars, then adds the new stars to the bar one at a time
    /// and grants keys at every third star. It enables the claim buttons only at the very end. For
    /// example, 3 stars with 2 new takes about 3 × 0.65 + 2 × 10 × 0.02 = 2.35 seconds.
    /// </summary>
    IEnumerator ShowStar(int _newNum)
    {
        //播放动画
        for (int i = 0; i < starAnima.Count; i++)
        {
            // Only the first _stars animations are shown, each followed by a 0.65-second wait.
            // Sounds exist only for indices 0 to 2.
            if (i < _stars)
            {
                starAnima[i].gameObject.SetActive(true);
                if (i == 0)
                {
                    MonoSingleton<SoundManager>.Instance.Play(SoundId.Star1);
                }
                else if (i == 1)
                {
                    MonoSingleton<SoundManager>.Instance.Play(SoundId.Star2);
                }
                else if (i == 2)
                {
                    MonoSingleton<SoundManager>.Instance.Play(SoundId.Star3);
                }
                yield return new WaitForSeconds(0.65f);
            }
        }

        BtnList.SetActive(true);

        Debug.Log("_newNum..." + _newNum);
        
        
        //星星填充
        for (int i = 0; i < _newNum; i++)
        {
            // Each new star raises both the bar counter and the lifetime total before its slice of
            // the bar is animated.
            UserData._instance._newStarNum++;
            AppData.Instance.AllStarNum++;
            // Each star adds 1/9 of the bar in ten 0.02-second steps, 0.2 seconds in all. The fill
            // is then snapped to the exact count / 9 so rounding in the steps cannot build up.
            float fillStep = (1f / 9) / 10;
            for (int j = 0; j < 10; j++)
            {
                yield return new WaitForSeconds(0.02f);
                newStarSlider.fillAmount += fillStep;
            }

            newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
            // Every multiple of 3 passes the % 3 test, so the tests run from 9 down to 3. Nine
            // stars set the key count to 3, which sets isOpenBoxUI, plays the box clip, shows a
            // full bar and resets the counter to 0. A counter moving from 5 to 7 grants the second
            // key when it passes through 6.
            if (UserData._instance._newStarNum >= 9 && UserData._instance._newStarNum % 3 == 0)
            {
                Debug.Log("加钥匙1...");
                boxShow.SetActive(false);
                BoxAnima.gameObject.SetActive(true);
                BoxAnima.Play("BoxBtnAnima");
                UserData._instance._keyNum = 3;
                if (UserData._instance._keyNum >= 3)
                {
                    UserData._instance.isOpenBoxUI = true;
                }

                newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
                UserData._instance._newStarNum = 0;
            }
            else if (UserData._instance._newStarNum >= 6 && UserData._instance._newStarNum % 3 == 0)
            {
                Debug.Log("加钥匙2...");
                keyList[1].SetActive(true);
                UserData._instance._keyNum = 2;
                if (UserData._instance._keyNum >= 3)
                {
                    UserData._instance.isOpenBoxUI = true;
                }

                newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
            }
            else if (UserData._instance._newStarNum >= 3 && UserData._instance._newStarNum % 3 == 0)
            {
                Debug.Log("加钥匙3...");
                keyList[0].SetActive(true);
                UserData._instance._keyNum = 1;
                if (UserData._instance._keyNum >= 3)
                {
                    UserData._instance.isOpenBoxUI = true;
                }

                newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
            }
        }

        // After the loop, an even nonzero counter switches to the animated box with the
        // BoxBtnAnima1 clip. A counter of 4 triggers it; 3 does not.
        if (UserData._instance._newStarNum % 2 == 0 && UserData._instance._newStarNum != 0)
        {
            boxShow.SetActive(false);
            BoxAnima.gameObject.SetActive(true);
            BoxAnima.Play("BoxBtnAnima1");
        }

        
        
        
        // Enabled only after all star and key bookkeeping is done, so a claim cannot start while
        // the bar is still filling.
        GetBtn.enabled = true;
        DoubleGetBtn.enabled = true;
    }


    /// <summary>
    /// Redraws the coin and diamond totals every frame, so any change to the stored totals shows
    /// while the layer is active.
    /// </summary>
    void Update()
    {
        coinShow.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondShow.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
    }

    /// <summary>
    /// Stops the intro wait and ShowStar when the layer is hidden. Stars and keys already added by
    /// an interrupted ShowStar stay added.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    #endregion
    /// <summary>
    /// Button handler that dispatches on the clicked GameObject's name, so the scene names must
    /// match these cases. Every path that leaves the layer clears BoxPool and RoadPool,
    /// reinitialises PlayerControl, clears isPlaying and shows MergeLayer.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(SoundId.Btn);
        switch (btn.name)
        {
            case "GetBtn":
                // The clicked button stays disabled until the collection callback re-enables it,
                // which blocks a second claim during the collection.
                btn.GetComponent<Button>().enabled = false;
                //金币结算
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                {
                    // In Checkpoint, the visible panel decides the currency: coins when
                    // Coin_Success is active, otherwise diamonds. This matches the reward the
                    // result routine chose.
                    if (Coin_Success.activeInHierarchy)
                    {
                        MonoSingleton<UIMgr>.Instance.CollectCoin(_coin, coinPos, 10, coinNum, 0, () =>
                        {
                            Debug.LogError("收集完毕...");
                            BoxPool._instance.DesObjAll();
                            RoadPool._instance.DesObjAll();
                            PlayerControl._instance.Init();
                            MonoSingleton<GameInfo>.Instance.isPlaying = false;
                            btn.GetComponent<Button>().enabled = true;

                            // Returning from CurrentPoint 0 also resets the mode to Checkpoint and
                            // opens PointLayer on top of MergeLayer.
                            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                            }
                            else
                            {
                                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                            }

                            MonoSingleton<GameInfo>.Instance.HideEndless();
                        });
                    }
                    else
                    {
                        // The checkpoint diamond claim passes 2 as the third CollectCoin argument,
                        // where the other paths pass 10.
                        MonoSingleton<UIMgr>.Instance.CollectCoin(_diamond, diamondPos, 2, diaNum, 1, () =>
                        {
                            Debug.LogError("收集完毕...");
                            BoxPool._instance.DesObjAll();
                            RoadPool._instance.DesObjAll();
                            PlayerControl._instance.Init();
                            MonoSingleton<GameInfo>.Instance.isPlaying = false;
                            btn.GetComponent<Button>().enabled = true;
                            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                            }
                            else
                            {
                                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                            }
                            MonoSingleton<GameInfo>.Instance.HideEndless();
                        });
                    }
                }
                else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                {
                    // EndlessGame always pays coins, using the coinNum taken from getCoinNumOnce
                    // in OnShow.
                    MonoSingleton<UIMgr>.Instance.CollectCoin(_coin, coinPos, 10, coinNum, 0, () =>
                    {
                        Debug.LogError("收集完毕...");
                        BoxPool._instance.DesObjAll();
                        RoadPool._instance.DesObjAll();
                        PlayerControl._instance.Init();
                        MonoSingleton<GameInfo>.Instance.isPlaying = false;
                        btn.GetComponent<Button>().enabled = true;
                        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                        {
                            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                            MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                            MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                        }
                        else
                        {
                            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                        }

                        MonoSingleton<GameInfo>.Instance.HideEndless();
                    });
                }
                else
                {
                    // Goal, JumpGame and Shoot pay diaNum in diamonds.
                    MonoSingleton<UIMgr>.Instance.CollectCoin(_diamond, diamondPos, 10,
                        diaNum, 1, () =>
                        {
                            Debug.LogError("收集完毕...");
                            BoxPool._instance.DesObjAll();
                            RoadPool._instance.DesObjAll();
                            PlayerControl._instance.Init();
                            MonoSingleton<GameInfo>.Instance.isPlaying = false;
                            btn.GetComponent<Button>().enabled = true;
                            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                            }
                            else
                            {
                                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                            }
                            MonoSingleton<GameInfo>.Instance.HideEndless();
                        });
                }
                break;
            case "DoubleGetBtn":
                // Reports a mode-specific event for Goal, EndlessGame and JumpGame before
                // requesting the video. Checkpoint and Shoot report nothing here.
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
                {
                    SDKTool._instan.UMStatistics(284,"左右灌篮结算翻倍领取");
                }
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                {
                    SDKTool._instan.UMStatistics(293, "左右滑球结算翻倍领取");
                }
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                {
                    SDKTool._instan.UMStatistics(343, "左右弹球翻倍领取");
                }
                // The first ad callback pays double the reward and disables the button until
                // collection ends. The second callback only re-enables the button. The button
                // stays clickable while the ad request is pending.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1",
                    () =>
                    {
                        btn.GetComponent<Button>().enabled = false;
                        //金币结算
                        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint || MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                        {
                            // EndlessGame takes the coin path whatever the panel state. Checkpoint
                            // follows Coin_Success as in the single claim.
                            if (Coin_Success.activeInHierarchy || MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                            {
                                MonoSingleton<UIMgr>.Instance.CollectCoin(_coin, coinPos, 10,
                                    coinNum*2, 0, () =>
                                    {
                                        Debug.LogError("收集完毕...");
                                        BoxPool._instance.DesObjAll();
                                        RoadPool._instance.DesObjAll();
                                        PlayerControl._instance.Init();
                                        MonoSingleton<GameInfo>.Instance.isPlaying = false;
                                        btn.GetComponent<Button>().enabled = true;
                                        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                                        {
                                            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                            MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                                            MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                                        }
                                        else
                                        {
                                            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                        }
                                        MonoSingleton<GameInfo>.Instance.HideEndless();
                                    });
                            }
                            else
                            {
                                MonoSingleton<UIMgr>.Instance.CollectCoin(_diamond, diamondPos, 10,
                                    diaNum*2, 1, () =>
                                    {
                                        Debug.LogError("收集完毕...");
                                        BoxPool._instance.DesObjAll();
                                        RoadPool._instance.DesObjAll();
                                        PlayerControl._instance.Init();
                                        MonoSingleton<GameInfo>.Instance.isPlaying = false;
                                        btn.GetComponent<Button>().enabled = true;
                                        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                                        {
                                            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                            MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                                            MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                                        }
                                        else
                                        {
                                            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                        }
                                        MonoSingleton<GameInfo>.Instance.HideEndless();
                                    });
                            }
                        }
                        else
                        {
                            // All other modes double the diamond reward.
                            MonoSingleton<UIMgr>.Instance.CollectCoin(_diamond, diamondPos, 10,
                                diaNum*2, 1, () =>
                                {
                                    Debug.LogError("收集完毕...");
                                    BoxPool._instance.DesObjAll();
                                    RoadPool._instance.DesObjAll();
                                    PlayerControl._instance.Init();
                                    MonoSingleton<GameInfo>.Instance.isPlaying = false;
                                    btn.GetComponent<Button>().enabled = true;
                                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                                    {
                                        MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                        MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                                        MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                                    }
                                    else
                                    {
                                        MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                                    }
                                    MonoSingleton<GameInfo>.Instance.HideEndless();
                                });
                        }
                    }, () => { btn.GetComponent<Button>().enabled = true; });
                break;
            // Leaves without any reward. It performs the same cleanup as the collection callbacks
            // and goes straight to MergeLayer.
            case "ReturnMainBtn":
                btn.GetComponent<Button>().enabled = false;
                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                PlayerControl._instance.Init();
                MonoSingleton<GameInfo>.Instance.isPlaying = false;
                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                btn.GetComponent<Button>().enabled = true;
                break;
        }
    }
}
