/*
 * Runs the battle-mode results screen. Each time it is enabled it may show an interstitial ad,
 * works out the kill and collision coin rewards, and fills one ranked row per entry of
 * GameInfo.Instance.ALL_Players. It then nudges two stored AI levels up or down, depending on
 * whether the player finished first. Create builds the rows the first time and keeps them in
 * resultInfos; later enables call Refresh, which reuses that list. Both then call UpScore to
 * report totals to the server. OnBtnListener plays the closing animation and then goes back to
 * MergeLayer or starts another WarMode match.
 */
using Enums;
using Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchResultLayer : BaseLayer
{
    [Header("领取按钮")]
    public Button GetBtn;
    [Header("奖励位置顺序")]
    public List<Transform> rewardPos; // 击杀-排名-碰撞
    [Header("击杀奖励")]
    public Text killReward; // 击杀
    [Header("排名奖励")]
    public Text rankReward; // 排名
    [Header("碰撞奖励")]
    public Text colliderReward; // 碰撞
    /// <summary>
    /// Set to 5 when the player ranks first and to 0 otherwise. If no row carries the player's
    /// name, it keeps the value from the previous showing.
    /// </summary>
    private double rankDia;
    /// <summary>
    /// Filled in OnEnable and read by ReturnMainBtn to decide which collection carries the exit
    /// callback.
    /// </summary>
    private double killCoin;
    private double colliderCoin;

    [Header("对战模式结算钻石收集位置")]
    public GameObject diamondPos;
    [Header("对战模式结算金币收集位置")]
    public GameObject coinPos;
    [Header("金币数量")]
    public Text coinShow;
    [Header("钻石数量")]
    public Text diamondShow;
    /// <summary>
    /// Row text colours: c1, c2 and c3 are for ranks one to three, and c4 is for every lower rank.
    /// </summary>
    public Color c1;
    public Color c2;
    public Color c3;
    public Color c4;
    [Header("保存结算信息组")]
    public List<ResultInfo> resultInfos = new List<ResultInfo>();

    [Header("三个球球错开出现")]
    public List<GameObject> Balls;
    [Header("玩家第一特效")]
    public GameObject MyEffect; // (0 第1特效)
    [Header("结算预制")]
    public GameObject resultInfo;
    [Header("结算滑轮父节点")]
    public Transform result_Parent;
    [Header("结算底色贴图数组")]
    public List<Sprite> sprites;

    /// <summary>
    /// Only the object whose index equals that player's _index is shown. For example, _index 2
    /// turns on First[2] and turns off the rest.
    /// </summary>
    [Header("第一名球")] public List<GameObject> First;
    [Header("第二名球")] public List<GameObject> Second;
    [Header("第三名球")] public List<GameObject> Third;
    /// <summary>
    /// Entries 0 to 2 receive the names of the top three, so they must exist whenever three or more
    /// players are ranked.
    /// </summary>
    [Header("排名名字")] public List<Text> RankNameList;
    private Animation Ania;

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        // AdNum counts result screens shown. With gkcp at 3, the third showing plays an
        // interstitial and resets the count to 0.
        AppData.Instance.AdNum++;
        if (AppData.Instance.AdNum >= AppData.Instance.gkcp)
        {
            SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "2");
            AppData.Instance.AdNum = 0;
        }
        // ReturnMainBtn disables this component, and it stays disabled across OnDisable, so it is
        // turned back on for each new showing.
        GetBtn.enabled = true;
        coinShow.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondShow.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        // Ania is fetched here and used later by OnBtnListener, so the buttons depend on OnEnable
        // having run first.
        Ania = GetComponent<Animation>();
        Ania.Play("StartMatchAnima");
        // All balls are hidden first so that Load can reveal them one by one.
        for (int i = 0; i < Balls.Count; i++)
        {
            Balls[i].SetActive(false);
        }
        StartCoroutine(Load());
        // Kill reward = getSpeed × 5 × kills. For example, getSpeed 10 with 3 kills gives 150. The
        // collision reward below uses 0.5 per collision, so 10 with 4 collisions gives 20.
        killCoin = UserData._instance.getSpeed * 5 * PlayerControl._instance.playerInfo._killNum;
        killReward.text = "+" + UserData._instance.SetNumGUI(killCoin);
        colliderCoin = UserData._instance.getSpeed * 0.5 * PlayerControl._instance.ColliderNum;
        colliderReward.text = "+" + UserData._instance.SetNumGUI(colliderCoin);
        // The row parent has no children only on the first showing. After that, the existing rows
        // are refilled instead of new ones being made.
        if (result_Parent.childCount == 0) Create();
        else
            Refresh();

        // 调整AI 级别
        var AI_L1 = AppData.Instance.AI_LvList[0];
        // Both levels are copied into locals, changed, and written back below. After a win the
        // lower level rises, with AI_L1 chosen on a tie, capped at 7: (3,5) becomes (4,5), (5,5)
        // becomes (6,5), (6,4) becomes (6,5). After a loss the higher level falls, with AI_L1
        // chosen on a tie, floored at 1: (5,3) becomes (4,3), (2,2) becomes (1,2), (2,4) becomes
        // (2,3).
        var AI_L2 = AppData.Instance.AI_LvList[1];
        // Entry 0 of ALL_Players is treated as rank one, and the player's own entry is recognised
        // by the name "我".
        if (GameInfo.Instance.ALL_Players[0]._name == "我") // 玩家第一名
        {
            if(AI_L1<AI_L2)// 调高AI1
            {
                AI_L1++;
                if (AI_L1 >= 7) AI_L1 = 7; // 最高7级
            }
            else if (AI_L1 == AI_L2)// 调高AI1
            {
                AI_L1++;
                if (AI_L1 >= 7) AI_L1 = 7; // 最高7级
            }
            else { AI_L2++;if (AI_L2 >= 7) AI_L2 = 7; }
        }
        else // 玩家未得第一名
        {
            if (AI_L1 > AI_L2)// 调低AI1
            {
                AI_L1--;
                if (AI_L1 <= 1) AI_L1 = 1; // 最低1级
            }
            else if (AI_L1 == AI_L2)// 调低AI1
            {
                AI_L1--;
                if (AI_L1 <= 1) AI_L1 = 1; // 最低1级
            }
            else { AI_L2--; if (AI_L2 <= 1) AI_L2 = 1; }
        }
        // The list holds the levels, so without this write-back the changes above would be lost.
        AppData.Instance.AI_LvList[0] = AI_L1;
        AppData.Instance.AI_LvList[1] = AI_L2;
    }
    /// <summary>
    /// Shows the three balls 0.2 seconds apart. OnDisable stops it if the layer closes midway.
    /// </summary>
    IEnumerator Load()
    {
        Balls[0].SetActive(true);
        yield return new WaitForSeconds(0.2f);
        Balls[1].SetActive(true);
        yield return new WaitForSeconds(0.2f);
        Balls[2].SetActive(true);
    }

    /// <summary>
    /// Stops Load and any AnimListener coroutines started from this layer, so their callbacks do
    /// not fire after it is hidden.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Instantiates one row per player in ALL_Players order, styles it by rank, and records the
    /// player's own result into AppData before reporting it through UpScore.
    /// </summary>
    private void Create()
    {
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
        {
            var info = GameInfo.Instance.ALL_Players[i];
            var go = Instantiate(resultInfo, result_Parent);
            var result = go.GetComponent<ResultInfo>();
            // The avatar sprite comes from _touxiangList at the player's _touxiangIndex, so the
            // index must be within that list.
            result.Touxiang.sprite = GameInfo.Instance._touxiangList[info._touxiangIndex];
            if (i == 0)
            {
                result.NameT.color = c1;
                result.RankT.color = c1;
                result.BoxnumT.color = c1;
                result.KillnumT.color = c1;
                // Shows the first-place model matching this player's _index. The Second and Third
                // loops below do the same for ranks two and three.
                for (int j = 0; j < First.Count; j++)
                {
                    if(j==info._index)
                    {
                        First[j].SetActive(true);
                    }
                    else
                    {
                        First[j].SetActive(false);
                    }
                }
                RankNameList[i].text = info._name;
            }
            else if (i == 1)
            {
                result.NameT.color = c2;
                result.RankT.color = c2;
                result.BoxnumT.color = c2;
                result.KillnumT.color = c2;
                for (int j = 0; j < Second.Count; j++)
                {
                    if (j == info._index)
                    {
                        Second[j].SetActive(true);
                    }
                    else
                    {
                        Second[j].SetActive(false);
                    }
                }
                RankNameList[i].text = info._name;
            }
            else if (i == 2)
            {
                result.NameT.color = c3;
                result.RankT.color = c3;
                result.BoxnumT.color = c3;
                result.KillnumT.color = c3;
                for (int j = 0; j < Third.Count; j++)
                {
                    if (j == info._index)
                    {
                        Third[j].SetActive(true);
                    }
                    else
                    {
                        Third[j].SetActive(false);
                    }
                }
                RankNameList[i].text = info._name;
            }
            else
            {
                result.NameT.color = c4;
                result.RankT.color = c4;
                result.BoxnumT.color = c4;
                result.KillnumT.color = c4;
            }

            // Backgrounds alternate by row: rows 0, 2 and 4 use sprites[0], and rows 1 and 3 use
            // sprites[1].
            if (i % 2 == 0)
            {
                result.Di.sprite = sprites[0];
            }
            else
            {
                result.Di.sprite = sprites[1];
            }

            // The top row shows the Firsr_image badge in place of a rank number.
            if (i == 0)
            {
                result.Firsr_image.SetActive(true);
                result.RankT.gameObject.SetActive(false);
                // Only a first place earns the 5-diamond rank reward, the warWinTimes increment,
                // war_Rank 1 and the success sound.
                if (info._name == "我")
                {
                    SDKTool._instan.UMStatistics(130,"竞技模式玩家第一名界面展示");
                    rankDia = 5;
                    rankReward.text = "+5";
                    AppData.Instance.warWinTimes++;
                    AppData.Instance.war_Rank = 1;
                    // The comparison is strict, so equalling the stored MaxKill does not show the
                    // new-record animation.
                    if (info._killNum > AppData.Instance.MaxKill)
                    {
                        Debug.LogError("我打破新纪录...");
                        AppData.Instance.MaxKill = info._killNum;
                        result.NewRecordAnima.gameObject.SetActive(true);
                        result.NewRecordAnima.Play("NewRecordAnima");
                    }
                    else
                    {
                        result.NewRecordAnima.gameObject.SetActive(false);
                    }
                    result.Myself.SetActive(true);
                    MyEffect.SetActive(true);
                    SoundManager.Instance.Play(SoundId.Success);
                    // After a first place, kills are added and successNum is raised only when the
                    // player killed at least once.
                    if (info._killNum != 0)
                    {
                        AppData.Instance.kill += info._killNum;
                        AppData.Instance.successNum++;
                    }
                }
                else
                {
                    result.Myself.SetActive(false);
                    MyEffect.SetActive(false);
                }
            }
            else
            {
                // Analytics events for a second or third place by the player. Lower ranks send
                // none.
                if (i == 1 && info._name == "我")
                {
                    SDKTool._instan.UMStatistics(132,"竞技模式玩家第二名界面展示");
                }
                
                if (i == 2 && info._name == "我")
                {
                    SDKTool._instan.UMStatistics(134,"竞技模式玩家第三名界面展示");
                }
                
                result.Firsr_image.SetActive(false);
                result.RankT.gameObject.SetActive(true);
                // The shown rank is the index plus one. For example, row 3 reads "4".
                result.RankT.text = (i + 1).ToString();
                // Below first place the rank reward is 0, but kills are still always added to the
                // total, and successNum is left unchanged.
                if (info._name == "我")
                {
                    rankDia = 0;
                    rankReward.text = "+0";
                    result.Myself.SetActive(true);
                    AppData.Instance.kill += info._killNum;
                    if (info._killNum > AppData.Instance.MaxKill)
                    {
                        Debug.LogError("我打破新纪录...");
                        AppData.Instance.MaxKill = info._killNum;
                        result.NewRecordAnima.gameObject.SetActive(true);
                        result.NewRecordAnima.Play("NewRecordAnima");
                    }
                    else
                    {
                        result.NewRecordAnima.gameObject.SetActive(false);
                    }
                }
                else
                    result.Myself.SetActive(false);
            }
            result.NameT.text = info._name;
            result.BoxnumT.text = info._boxNum.ToString();
            result.KillnumT.text = info._killNum.ToString();
            // Kept so that Refresh can refill this same row on later showings.
            resultInfos.Add(result);
        }
        // Runs after the loop so the kill and success totals changed above are included in the
        // request.
        UpScore();
    }
    /// <summary>
    /// Reuses the rows made by Create and applies the same rank rules.
    /// </summary>
    private void Refresh()
    {
        // Indexes ALL_Players by row position, so the list must have at least as many entries as
        // resultInfos. Players beyond that count get no row.
        for (int i = 0; i < resultInfos.Count; i++)
        {
            var info = GameInfo.Instance.ALL_Players[i];
            var result = resultInfos[i];
            result.Touxiang.sprite = GameInfo.Instance._touxiangList[info._touxiangIndex];

            if (i == 0)
            {
                result.NameT.color = c1;
                result.RankT.color = c1;
                result.BoxnumT.color = c1;
                result.KillnumT.color = c1;
                // Same choice as the loop in Create: only the model at the player's _index stays
                // active.
                for (int j = 0; j < First.Count; j++) First[j].SetActive(j == info._index);
                RankNameList[i].text = info._name;
            }
            else if (i == 1)
            {
                result.NameT.color = c2;
                result.RankT.color = c2;
                result.BoxnumT.color = c2;
                result.KillnumT.color = c2;
                for (int j = 0; j < Second.Count; j++) Second[j].SetActive(j == info._index);
                RankNameList[i].text = info._name;
            }
            else if (i == 2)
            {
                result.NameT.color = c3;
                result.RankT.color = c3;
                result.BoxnumT.color = c3;
                result.KillnumT.color = c3;
                for (int j = 0; j < Third.Count; j++) Third[j].SetActive(j == info._index);
                RankNameList[i].text = info._name;
            }
            else
            {
                result.NameT.color = c4;
                result.RankT.color = c4;
                result.BoxnumT.color = c4;
                result.KillnumT.color = c4;
            }

            if (i % 2 == 0)
            {
                result.Di.sprite = sprites[0];
            }
            else
            {
                result.Di.sprite = sprites[1];
            }

            if (i == 0)
            {
                result.Firsr_image.SetActive(true);
                result.RankT.gameObject.SetActive(false);
                // As in Create, every showing that passes through here adds to warWinTimes, kill
                // and successNum again.
                if (info._name == "我")
                {
                    SDKTool._instan.UMStatistics(130,"竞技模式玩家第一名界面展示");
                    rankDia = 5;
                    rankReward.text = "+5";
                    AppData.Instance.warWinTimes++;
                    AppData.Instance.war_Rank = 1;
                    if (info._killNum > AppData.Instance.MaxKill)
                    {
                        Debug.LogError("我打破新纪录...");
                        AppData.Instance.MaxKill = info._killNum;
                        result.NewRecordAnima.gameObject.SetActive(true);
                        result.NewRecordAnima.Play("NewRecordAnima");
                    }
                    else
                    {
                        result.NewRecordAnima.gameObject.SetActive(false);
                    }
                    result.Myself.SetActive(true);
                    MyEffect.SetActive(true);
                    SoundManager.Instance.Play(SoundId.Success);
                    if (info._killNum != 0)
                    {
                        AppData.Instance.kill += info._killNum;
                        AppData.Instance.successNum++;
                    }
                }
                else
                {
                    result.Myself.SetActive(false);
                    MyEffect.SetActive(false);
                }

            }
            else
            {
                if (i == 1 && info._name == "我")
                {
                    SDKTool._instan.UMStatistics(132,"竞技模式玩家第二名界面展示");
                }

                if (i == 2 && info._name == "我")
                {
                    SDKTool._instan.UMStatistics(134,"竞技模式玩家第三名界面展示");
                }
                result.Firsr_image.SetActive(false);
                result.RankT.gameObject.SetActive(true);
                result.RankT.text = (i + 1).ToString();
                // The same lower-rank rules as in Create: the rank reward is 0 and kills are
                // always added.
                if (info._name == "我")
                {
                    rankDia = 0;
                    rankReward.text = "+0";
                    result.Myself.SetActive(true);
                    AppData.Instance.kill += info._killNum;
                    if (info._killNum > AppData.Instance.MaxKill)
                    {
                        Debug.LogError("我打破新纪录...");
                        AppData.Instance.MaxKill = info._killNum;
                        result.NewRecordAnima.gameObject.SetActive(true);
                        result.NewRecordAnima.Play("NewRecordAnima");
                    }
                    else
                    {
                        result.NewRecordAnima.gameObject.SetActive(false);
                    }
                }
                else
                    result.Myself.SetActive(false);
            }
            result.NameT.text = info._name;
            result.BoxnumT.text = info._boxNum.ToString();
            result.KillnumT.text = info._killNum.ToString();
        }
        // Called once per showing, just as at the end of Create.
        UpScore();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the counters follow CoinNum and DiamondNum while they change
        // during the reward collection.
        coinShow.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondShow.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
    }
    /// <summary>
    /// Dispatches on the clicked object's name, so the scene's button names must match these case
    /// labels exactly.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        SoundManager.Instance.Play(SoundId.Btn);

        switch (btn.name)
        {
            // GetBtn and DoubleGetBtn do the same thing. After EndMatchAnima finishes, they show
            // MergeLayer, reset the player and clear isPlaying. Neither collects rewards nor
            // clears the box and road pools.
            case "GetBtn":
                Ania.Play("EndMatchAnima");
                StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                {
                    UIMgr.Instance.ShowLayer<MergeLayer>();
                    PlayerControl._instance.Init();
                    GameInfo.Instance.isPlaying = false;
                    
                }));
                break;
            case "DoubleGetBtn":
                Ania.Play("EndMatchAnima");
                StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                {
                    UIMgr.Instance.ShowLayer<MergeLayer>();
                    PlayerControl._instance.Init();
                    GameInfo.Instance.isPlaying = false;
                }));

                break;
            case "ReturnMainBtn":
                // Stays disabled until the next OnEnable.
                GetBtn.enabled = false;

                // Only one of the three CollectCoin calls gets the exit callback: the first
                // non-zero reward in the order kill, rank, collision. The other calls pass null.
                // For example, with 0 kills and a first place, the diamond collection carries the
                // callback. Coin targets are passed with 0 and the diamond target with 1.
                if (killCoin > 0)
                {
                    UIMgr.Instance.CollectCoin(rewardPos[0],
                        coinPos, 10, killCoin, 0, () =>
                        {
                            Debug.LogError("???");
                            Ania.Play("EndMatchAnima");

                            StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                            {
                                // On leaving, every box and road in the pools is cleared, the
                                // player is reset, and isPlaying is set to false before MergeLayer
                                // is shown.
                                BoxPool._instance.DesObjAll();
                                RoadPool._instance.DesObjAll();
                                PlayerControl._instance.Init();
                                GameInfo.Instance.isPlaying = false;
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                            }));
                        });
                    UIMgr.Instance.CollectCoin(rewardPos[1],
                        diamondPos, 10, rankDia, 1, null);
                    UIMgr.Instance.CollectCoin(rewardPos[2],
                        coinPos, 10, colliderCoin, 0, null);
                }
                else if (rankDia > 0)
                {
                    UIMgr.Instance.CollectCoin(rewardPos[0],
                        coinPos, 10, killCoin, 0, null);
                    UIMgr.Instance.CollectCoin(rewardPos[1],
                        diamondPos, 10, rankDia, 1, () =>
                        {
                            Debug.LogError("???");
                            Ania.Play("EndMatchAnima");

                            StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                            {
                                BoxPool._instance.DesObjAll();
                                RoadPool._instance.DesObjAll();
                                PlayerControl._instance.Init();
                                GameInfo.Instance.isPlaying = false;
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                            }));
                        });
                    UIMgr.Instance.CollectCoin(rewardPos[2],
                        coinPos, 10, colliderCoin, 0, null);
                }
                else if (colliderCoin > 0)
                {
                    UIMgr.Instance.CollectCoin(rewardPos[0],
                        coinPos, 10, killCoin, 0, null);
                    UIMgr.Instance.CollectCoin(rewardPos[1],
                        diamondPos, 10, rankDia, 1, null);
                    UIMgr.Instance.CollectCoin(rewardPos[2],
                        coinPos, 10, colliderCoin, 0, () =>
                        {
                            Debug.LogError("???");
                            Ania.Play("EndMatchAnima");

                            StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                            {
                                BoxPool._instance.DesObjAll();
                                RoadPool._instance.DesObjAll();
                                PlayerControl._instance.Init();
                                GameInfo.Instance.isPlaying = false;
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                            }));
                        });
                }
                else
                {
                    UIMgr.Instance.CollectCoin(rewardPos[0],
                        coinPos, 10, killCoin, 0, null);
                    UIMgr.Instance.CollectCoin(rewardPos[1],
                        diamondPos, 10, rankDia, 1, null);
                    UIMgr.Instance.CollectCoin(rewardPos[2],
                        diamondPos, 10, colliderCoin, 0, null);
                    Ania.Play("EndMatchAnima");

                    StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                    {
                        BoxPool._instance.DesObjAll();
                        RoadPool._instance.DesObjAll();
                        PlayerControl._instance.Init();
                        GameInfo.Instance.isPlaying = false;
                        UIMgr.Instance.ShowLayer<MergeLayer>();
                    }));
                }
                break;
            // Plays EndMatchAnima and then sets up a new WarMode match in place of returning to
            // MergeLayer.
            case "AgainBtn":
                Ania.Play("EndMatchAnima");

                StartCoroutine(GameInfo.Instance.AnimListener(Ania, "EndMatchAnima", () =>
                {
                    GameInfo.Instance._gameMode = GameMode.WarMode;
                    PlayerControl._instance.Init();
                    GameInfo.Instance.isPlaying = false;
                    BoxPool._instance.DesObjAll();
                    RoadPool._instance.DesObjAll();
                    // 依次轮换仙境
                    if (RoadPool._instance.warID % 3 == 0)
                        RoadPool._instance.CreateOne(RoadPool._instance.transform, 0);
                    else if (RoadPool._instance.warID % 3 == 1)
                        RoadPool._instance.CreateOne(RoadPool._instance.transform, 1);
                    else
                        RoadPool._instance.CreateOne(RoadPool._instance.transform, 2);
                    RoadPool._instance.warID++;
                    // ShowPoint and ShowAI run only after the pools are cleared and the new road
                    // is built, and MatchLayer is shown last.
                    GameInfo.Instance.ShowPoint();
                    GameInfo.Instance.ShowAI();

                    UIMgr.Instance.ShowLayer<MatchLayer>();
                }));

                break;
        }
    }

    /// <summary>
    /// Each call counts one more game and sends the running totals of kills, wins and games, along
    /// with the device id.
    /// </summary>
    private void UpScore()
    {
        AppData.Instance.gameNum++;
        var Requset = new UpScoreRequest()
        {
            deviceId = AppData.Instance.deviceID,
            kill = AppData.Instance.kill,
            successNum = AppData.Instance.successNum,
            gameNum = AppData.Instance.gameNum
        };
        // The response is handled when it arrives. rankIndex is stored only when the error text is
        // empty; on any error the response is ignored.
        HTTP.Instance.Send<UpScoreResponse>(RPC.RPCUpScore, Requset, data =>
        {
            if (string.IsNullOrEmpty(data.error))
            {
                AppData.Instance.rankIndex = data.rankIndex;
            }
        });
    }
}
