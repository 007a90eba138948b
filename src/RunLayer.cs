/*
 * Runs the in-run HUD in two modes, chosen by GameInfo._gameMode: checkpoint levels with a
 * progress bar and key slots, and timed matches ranked by box count. OnShow resets the panels,
 * then either starts the player at once or spawns boxes and releases the player and AIs after a
 * ready animation. While GameInfo.isPlaying is true, LateUpdate either fills the progress bar or
 * re-sorts the leaderboard, ticks the countdown and spawns boxes. At zero, LoadResult shows the
 * player's rank and opens MatchResultLayer. Buttons pause, resume or leave the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RunLayer : BaseLayer
{
    /// <summary>
    /// Set in Awake so other scripts can reach the layer; it holds the last instance that woke.
    /// </summary>
    public static RunLayer _instance;

    [Header("障碍物教学UI")]
    public GameObject ObsTeachUI;

    [Header("教学关撞击障碍物提示")]
    public GameObject tip;

    [Header("没有爱心点击复活提示")]
    public GameObject NoXinTip;

    [Header("暂停按钮在死亡时无法点击")]
    public Button PauseBtn;

    [Header("大招按钮在死亡时无法点击")]
    public Button SkillBtn;

    [Header("钥匙预设")]
    public GameObject keyObj;

    [Header("钥匙收集的位置")]
    public List<Transform> collectPos;

    /// <summary>
    /// Index of the key slot that the next CollectKey flies to. OnShow sets it to the first slot
    /// not yet covered by UserData._keyNum.
    /// </summary>
    [Header("第几个位置开始可以收集")]
    public int c_Index;

    [Header("当前关卡")]
    public Text CurrentPointT;

    [Header("金币显示")]
    public Text CoinNumT;
    [Header("钻石显示")]
    public Text DiamondNumT;

    [Header("爱心显示")]
    public Text XinNumT;

    [Header("结算前显示排行")]
    public List<Animation> rankList;

    [Header("下落特效")]
    public GameObject DownEffect;

    [Header("對戰信息顯示")]
    public GameObject War;
    [Header("對戰黑色底")]
    public GameObject Hei_di;
    [Header("倒計時動畫")]
    public Animation Anima_5S;
    [Header("對戰計時")]
    public Text warTime;
    /// <summary>
    /// Seconds left in a match. OnShow sets it to 60 and GiveUpBtn sets it to 70; LateUpdate lowers
    /// it once every 60 counted frames.
    /// </summary>
    [Header("倒計時時間")]
    public int _timer;
    [Header("排名信息数组")]
    public List<Text> Infos;

    [Header("玩家的击杀敌人数量显示")]
    public Text KillNumT;
    [Header("玩家当前等级显示")]
    public Text LvT;

    /// <summary>
    /// Frames counted since the match started. It decides when _timer drops a second, and it is
    /// reset together with _timer.
    /// </summary>
    private int _countdownFrames = 0;

    [Header("關卡信息顯示")]
    public GameObject Point;
    [Header("关卡进度条的底色")]
    public Image slider_di;
    [Header("关卡进度")]
    public Image Slider;

    [Header("不同小关数量的关卡进度条底")]
    public List<Sprite> slider_di_Sprites;

    [Header("不同小关数量的关卡进度条")]
    public List<Sprite> slider_Sprites;

    [Header("暂停UI")]
    public GameObject PauseUI;

    /// <summary>
    /// Row objects paired with ALL_Players by index. Sort1 reorders this list along with the
    /// players, so each row follows its player.
    /// </summary>
    [Header("排行信息")]
    public List<Info_Rank> _Ranks;

    /// <summary>
    /// Seconds of scaled game time since the last box wave in a match; it resets to 0 on each wave.
    /// </summary>
    private float _boxTimer = 0;
    [Header("退出游戏UI")]
    public GameObject ExitUI;

    [Header("排名颜色数组")]
    public List<Color> rankColorList;

    [Header("开始动画")]
    public Animation ReadyAnima;

    [Header("过关彩带")]
    public GameObject PassCaidai;

    [Header("提示语动画")]
    public Animation TipAnima;

    [Header("提示语显示")]
    public Image TipImage;

    [Header("提示语显示列表")]
    public List<Sprite> tipSprites;

    [Header("关卡模式小关收集目标显示")]
    public Text CollectNum;

    [Header("未达成目标动画")]
    public Animation NopassTip;

    [Header("技能按钮信息")]
    public GameObject skillInfo;

    /// <summary>
    /// Registers the singleton before any OnShow, so CollectKey and other callers can use
    /// _instance.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Resets the HUD each time the layer is shown, so no state carries over from an earlier run.
    /// The mode-specific start comes last, after every panel and counter has been reset.
    /// </summary>
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        ObsTeachUI.SetActive(false);
        tip.SetActive(false);
        NoXinTip.SetActive(false);
        PauseBtn.enabled = true;
        SkillBtn.enabled = true;
        skillInfo.gameObject.SetActive(false);
        PassCaidai.SetActive(false);
        TipAnima.gameObject.SetActive(false);
        NopassTip.gameObject.SetActive(false);
        // Points divisible by 5 use the first bar sprites and hide the collect target. For
        // example, point 10 takes this branch and point 7 does not. Point 0 also lands here,
        // because 0 % 5 is 0. Point -1 is excluded explicitly and goes to the else branch.
        if (AppData.Instance.CurrentPoint != -1 && AppData.Instance.CurrentPoint % 5 == 0)
        {
            Slider.sprite = slider_Sprites[0];
            slider_di.sprite = slider_di_Sprites[0];
            CollectNum.gameObject.SetActive(false);
        }
        else
        {
            // Sprites are chosen by how many sub-stages the level has. For example, 3 road names
            // select index 2, so both sprite lists need at least that many entries.
            Slider.sprite = slider_Sprites[ConfigManager.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName.Count - 1];
            slider_di.sprite = slider_di_Sprites[ConfigManager.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName.Count - 1];
            CollectNum.gameObject.SetActive(true);
            // Only the first entry of boxNum is shown as the collect target.
            CollectNum.text = "收集目标:" + ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[0].ToString();
        }
        // The level number label is hidden for point -1 and point 0, and shown with the number for
        // every other point.
        if (AppData.Instance.CurrentPoint == -1 || AppData.Instance.CurrentPoint == 0)
        {
            CurrentPointT.gameObject.SetActive(false);
        }
        else
        {
            CurrentPointT.gameObject.SetActive(true);
            CurrentPointT.text = AppData.Instance.CurrentPoint.ToString();
        }
        DownEffect.SetActive(false);
        PauseUI.SetActive(false);
        ExitUI.SetActive(false);
        _boxTimer = 0;

        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].gameObject.SetActive(false);
        }
        KillNumT.text = "击杀：0";
        LvT.text = "LV：1";
        Hei_di.GetComponent<Image>().enabled = true;
        ReadyAnima.gameObject.SetActive(false);
        Slider.fillAmount = 0;
        _timer = 60;
        warTime.text = _timer + "S";
        _countdownFrames = 0;
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            
            // Shows one slot per key already owned. For example, with 2 keys and 3 slots, slots 0
            // and 1 are shown and slot 2 is hidden.
            for (int i = 0; i < collectPos.Count; i++)
            {
                if (i + 1 <= UserData._instance._keyNum)
                {
                    collectPos[i].gameObject.SetActive(true);
                }
                else
                {
                    collectPos[i].gameObject.SetActive(false);
                }
            }
            // Points c_Index at the first empty slot: with 2 keys it becomes 2. If every slot is
            // filled, the loop never breaks and c_Index keeps its earlier value.
            for (int i = 0; i < collectPos.Count; i++)
            {
                if (i + 1 > UserData._instance._keyNum)
                {
                    c_Index = i;
                    break;
                }
            }

            Point.gameObject.SetActive(true);
            War.gameObject.SetActive(false);
            // The skill info panel appears on points that are not multiples of 5, and also on
            // point 0. It stays hidden for point -1 and for points 5, 10 and so on.
            if (AppData.Instance.CurrentPoint != -1)
            {
                if (AppData.Instance.CurrentPoint % 5 != 0 || AppData.Instance.CurrentPoint == 0)
                {
                    skillInfo.gameObject.SetActive(true);                    
                }
            }
            // Checkpoint runs start moving at once, with no ready animation.
            PlayerControl._instance.moveZ = true;
            MonoSingleton<GameInfo>.Instance.isPlaying = true;
        }
        else
        {
            // Six initial waves, each placing one box at every point in GameInfo.PointList.
            for (int i = 0; i < 6; i++)
            {
                CreateBox();
            }

            Point.gameObject.SetActive(false);
            War.gameObject.SetActive(true);
            // Builds the leaderboard once before the ready animation plays, so the rows are
            // already in place.
            Sort1();
            ReadyAnima.gameObject.SetActive(true);
            ReadyAnima.Play("readyAnima");
            // AnimListener runs the callback when readyAnima finishes. Until then isPlaying stays
            // false, so LateUpdate does nothing and the countdown does not run.
            StartCoroutine(GameInfo.Instance.AnimListener(ReadyAnima, "readyAnima", () =>
            {
                PlayerControl._instance.moveZ = true;
                MonoSingleton<GameInfo>.Instance.isPlaying = true;
                for (int i = 0; i < MonoSingleton<GameInfo>.Instance.AIPlayers.Count; i++)
                {
                    MonoSingleton<GameInfo>.Instance.AIPlayers[i].moveZ = true;
                }
                ReadyAnima.gameObject.SetActive(false);
            }));
            // isCreateNum alternates each match. Even counts create only the base CreateChilun.
            // Odd counts add one extra: the right one if LeftList already has a child, otherwise
            // the left one.
            AppData.Instance.isCreateNum++;
            if (AppData.Instance.isCreateNum % 2 == 0)
            {
                MonoSingleton<GameInfo>.Instance.CreateChilun();
            }
            else
            {
                MonoSingleton<GameInfo>.Instance.CreateChilun();
                if (MonoSingleton<GameInfo>.Instance.LeftList.childCount >= 1)
                {
                    MonoSingleton<GameInfo>.Instance.CreateChilunRight1();
                }
                else
                {
                    MonoSingleton<GameInfo>.Instance.CreateChilunLeft1();
                }
            }
        }
    }
    /// <summary>
    /// Stops LoadResult and the ready-animation listener, so neither fires after the layer is
    /// hidden. Clearing isPlaying halts LateUpdate and blocks OnBtnListener.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        MonoSingleton<GameInfo>.Instance.isPlaying = false;
    }
    /// <summary>
    /// Runs once after the countdown ends. It relies on ALL_Players already being sorted by Sort1
    /// in the last played frame, so index i is the rank.
    /// </summary>
    IEnumerator LoadResult()
    {
        //所有對戰員完成比賽後
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
        {
            PlayerInfo info = GameInfo.Instance.ALL_Players[i];
            // Only the entry with this exact _name marks the local player; its index picks which
            // rankList item stays visible.
            if (info._name == "我")
            {
                for (int j = 0; j < rankList.Count; j++)
                {
                    // rankList is matched to ALL_Players by index. For example, a player in third
                    // place leaves only rankList[2] active.
                    if (i == j)
                    {
                        rankList[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        rankList[j].gameObject.SetActive(false);
                        rankList[j].Play("matchRankAnima");
                    }
                }
            }
        }
        // Gives the rank animation 1.5 seconds before the result screen opens.
        yield return new WaitForSeconds(1.5f);
        // Stops the trigger coroutines of the player and of every AI before the result layer
        // opens.
        PlayerTrigger._instance.StopAllCoroutines();
        for (int i = 0; i < GameInfo.Instance.AIPlayers.Count; i++) GameInfo.Instance.AIPlayers[i].AITriggerObj.StopAllCoroutines();
        MonoSingleton<UIMgr>.Instance.ShowLayer<MatchResultLayer>();
    }
    /// <summary>
    /// Re-reads the three currency counters every frame, even while paused or between runs.
    /// </summary>
    void Update()
    {
        CoinNumT.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        DiamondNumT.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        XinNumT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
    }
    /// <summary>
    /// Work is done in LateUpdate, after movement for the frame has been applied. The method
    /// returns at once whenever isPlaying is false, which includes the ready animation and the time
    /// after a match ends.
    /// </summary>
    void LateUpdate()
    {
        if (!MonoSingleton<GameInfo>.Instance.isPlaying)
        {
            return;
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            // Progress is the player's z over the road end's z. For example, z 50 with the end at
            // 200 gives a fill of 0.25.
            Slider.fillAmount = PlayerTrigger._instance.transform.position.z / RoadPool._instance.End.position.z;
        }
        else
        {
            // Re-sorted every frame, so the rows follow box counts as they change.
            Sort1();
            KillNumT.text = "击杀：" + PlayerControl._instance._killNum.ToString();
            LvT.text = "LV：" + PlayerControl._instance._Lv.ToString();

            // The second countdown counts frames, so one second is 60 frames; at other frame rates
            // the shown time drifts from real time. Paused frames (time scale 0) are not counted.
            if (Time.timeScale == 0)
            {
                return;
            }
            _countdownFrames++;
            // Every 60th counted frame takes one second off _timer. For example, frame 60 brings
            // it from 60 to 59.
            if (_countdownFrames % 60 == 0)
            {
                _timer -= 1;
                // At zero the player and every AI stop and isPlaying turns false. The next
                // LateUpdate therefore returns early, so LoadResult starts only once.
                if (_timer <= 0)
                {
                    Anima_5S.Stop();
                    MonoSingleton<GameInfo>.Instance.isPlaying = false;
                    PlayerControl._instance.moveZ = false;
                    for (int i = 0; i < MonoSingleton<GameInfo>.Instance.AIPlayers.Count; i++)
                    {
                        MonoSingleton<GameInfo>.Instance.AIPlayers[i].moveZ = false;
                    }
                    StartCoroutine(LoadResult());                   
                }
                else if (_timer <= 5)
                {
                    // During the last five seconds, each tick plays the countdown sound and
                    // restarts Anima_5S, with the black backing image turned off.
                    MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Daojishi, false);
                    Hei_di.GetComponent<Image>().enabled = false;
                    Anima_5S.Play("Anima_5S");
                }
            }
            warTime.text = _timer + "S";

            // Box waves use scaled deltaTime rather than frames, but paused frames never reach
            // this line because of the return above.
            _boxTimer += Time.deltaTime;
            if (_boxTimer >= 5)
            {
                _boxTimer = 0;
                CreateBox();
            }
        }
    }
    /// <summary>
    /// Spawns one box at each point in GameInfo.PointList, in a random colour. An empty list spawns
    /// nothing.
    /// </summary>
    void CreateBox()
    {
        for (int i = 0; i < MonoSingleton<GameInfo>.Instance.PointList.Count; i++)
        {
            Vector3 pos1 = MonoSingleton<GameInfo>.Instance.PointList[i];
            // Scatters each box up to 1.5 units on x and z around its point, at a fixed height of
            // -0.4.
            Vector3 pos2 = new Vector3(pos1.x + UnityEngine.Random.Range(-1.5f, 1.5f), -0.4f, pos1.z + UnityEngine.Random.Range(-1.5f, 1.5f));
            BoxItem box = null;
            // Range upper bound is exclusive, so colorIndex is 0 to 8, one case for each of the nine
            // colors.
            int colorIndex = UnityEngine.Random.Range(0, 9);
            switch (colorIndex)
            {
                case 0:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.green, false, false);
                    break;
                case 1:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.red, false, false);
                    break;
                case 2:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                    break;
                case 3:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.yellow, false, false);
                    break;
                case 4:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.blue, false, false);
                    break;
                case 5:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.deep_blue, false, false);
                    break;
                case 6:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.pink, false, false);
                    break;
                case 7:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.purple, false, false);
                    break;
                case 8:
                    box = BoxPool._instance.CreateOne(pos2, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.orange, false, false);
                    break;

            }
            // Each box starts at zero scale and grows to 0.2 over 0.1 seconds.
            box.transform.localScale = Vector3.zero;
            var seq = DOTween.Sequence();
            seq.Append(box.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.1f));
            // The sequence kills itself once the grow finishes.
            seq.AppendCallback(delegate ()
            {
                seq.Kill();
            });
        }
    }

    //排序
    public void Sort()
    {
        //冒泡排序
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count - 1; i++)
        {
            for (int j = 0; j < GameInfo.Instance.ALL_Players.Count - i - 1; j++)
            {
                // A descending bubble sort by _boxNum. Because the comparison is strict, players
                // with equal counts keep their order. The same pass is used in Sort1.
                if (GameInfo.Instance.ALL_Players[j]._boxNum < GameInfo.Instance.ALL_Players[j + 1]._boxNum)
                {
                    PlayerInfo p = GameInfo.Instance.ALL_Players[j];
                    GameInfo.Instance.ALL_Players[j] = GameInfo.Instance.ALL_Players[j + 1];
                    GameInfo.Instance.ALL_Players[j + 1] = p;
                }
            }
        }

        //显示前10名的封箱数
        int anyBox = 0;
        // Writes one Infos entry per player, so Infos must have at least as many entries as
        // ALL_Players.
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
        {
            Infos[i].text = GameInfo.Instance.ALL_Players[i]._name + "   " + GameInfo.Instance.ALL_Players[i]._boxNum.ToString();
            if (GameInfo.Instance.ALL_Players[i]._boxNum > 0)
            {
                anyBox = 1;
            }
        }
        // The leader's Top marker shows only when someone has a box. With all counts at 0, every
        // marker stays hidden.
        if (anyBox == 1)
        {
            //第一名显示底（如果前10都是0则不显示）
            for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
            {
                if (i == 0)
                {
                    GameInfo.Instance.ALL_Players[i].Top.SetActive(true);
                }
                else
                {
                    GameInfo.Instance.ALL_Players[i].Top.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
            {
                GameInfo.Instance.ALL_Players[i].Top.SetActive(false);
            }
        }
    }

    //排序
    public void Sort1()
    {
        // Pairs player i with row i before sorting. Each swap below moves both lists together, so
        // the pairing still holds afterwards.
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
        {
            GameInfo.Instance.ALL_Players[i].info_rank = _Ranks[i];
        }
        //冒泡排序
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count - 1; i++)
        {
            for (int j = 0; j < GameInfo.Instance.ALL_Players.Count - i - 1; j++)
            {
                if (GameInfo.Instance.ALL_Players[j]._boxNum < GameInfo.Instance.ALL_Players[j + 1]._boxNum)
                {
                    PlayerInfo p = GameInfo.Instance.ALL_Players[j];
                    Info_Rank r = _Ranks[j];
                    _Ranks[j] = _Ranks[j + 1];
                    _Ranks[j + 1] = r;
                    GameInfo.Instance.ALL_Players[j] = GameInfo.Instance.ALL_Players[j + 1];
                    GameInfo.Instance.ALL_Players[j + 1] = p;
                }
            }
        }

        //显示前10名的封箱数
        int anyBox = 0;
        for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
        {         
            // Each row slides to its rank's height over 0.2 seconds, at 45 units per place. For
            // example, third place moves to y -90.
            _Ranks[i].rankPos.DOLocalMoveY((-45) * i, 0.2f);
                _Ranks[i].RankT.text = (i + 1).ToString();
                // Colours are chosen by rank position, so rankColorList needs an entry for every
                // player.
                _Ranks[i].RankT.color = rankColorList[i];
                _Ranks[i].Name_Boxex.text = GameInfo.Instance.ALL_Players[i]._name + "   " + GameInfo.Instance.ALL_Players[i]._boxNum.ToString();
                _Ranks[i].Name_Boxex.color = rankColorList[i];
            if (GameInfo.Instance.ALL_Players[i]._boxNum > 0)
            {
                anyBox = 1;
            }
        }
        // When anyone has a box, the first row shows its Top image in place of the number "1".
        // Every other row shows its rank number.
        if (anyBox == 1)
        {
            //第一名显示底（如果前10都是0则不显示）
            for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
            {
                if (i == 0)
                {
                    GameInfo.Instance.ALL_Players[i].Top.SetActive(true);
                    _Ranks[i].Top.SetActive(true);
                    _Ranks[i].RankT.gameObject.SetActive(false);
                }
                else
                {
                    GameInfo.Instance.ALL_Players[i].Top.SetActive(false);
                    _Ranks[i].Top.SetActive(false);
                    _Ranks[i].RankT.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < GameInfo.Instance.ALL_Players.Count; i++)
            {
                GameInfo.Instance.ALL_Players[i].Top.SetActive(false);
                _Ranks[i].Top.SetActive(false);
                _Ranks[i].RankT.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Wired to several buttons and dispatched by GameObject name. The check below drops every
    /// press while isPlaying is false.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        // Pausing leaves isPlaying true, so GoOnBtn still gets through while Time.timeScale is 0.
        if (!MonoSingleton<GameInfo>.Instance.isPlaying)
        {
            return;
        }
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
        switch (btn.name)
        {
            case "PauseBtn"://暂停
                // A time scale of 0 also stops the countdown, because LateUpdate returns early
                // before counting frames.
                Time.timeScale = 0;
                PauseUI.SetActive(true);
                break;
            case "GoOnBtn"://继续游戏
                Time.timeScale = 1;
                PauseUI.SetActive(false);
                break;
            case "ReturnBtn"://退出游戏
                // Before leaving the run, the time scale is restored and the pools and player are
                // reset, so MergeLayer starts from a stopped scene.
                SkillPool._instance.PlaySkillAudio(false);
                Time.timeScale = 1;
                PauseUI.SetActive(false);
                PlayerControl._instance.isPass = false;
                PlayerControl._instance.moveZ = false;
                MonoSingleton<GameInfo>.Instance.isPlaying = false;
                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                PlayerControl._instance.Init();
                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                break;
            case "ExitBtn"://退出游戏UI
                ExitUI.SetActive(true);
                break;
            case "BackGameBtn"://退出游戏UI返回
                ExitUI.SetActive(false);
                break;
            // Resets the match HUD and stops the player and every AI, then clears the pools and
            // returns to MergeLayer.
            case "GiveUpBtn":
                ExitUI.SetActive(false);
                _boxTimer = 0;

                for (int i = 0; i < rankList.Count; i++)
                {
                    rankList[i].gameObject.SetActive(false);
                }
                KillNumT.text = "击杀：0";
                LvT.text = "LV：1";
                Hei_di.GetComponent<Image>().enabled = true;
                ReadyAnima.gameObject.SetActive(false);
                Slider.fillAmount = 0;
                // Sets the timer to 70, while OnShow uses 60; OnShow runs on the next show, so
                // that value is the one that applies.
                _timer = 70;
                warTime.text = _timer + "S";
                _countdownFrames = 0;
                Time.timeScale = 1;
                PlayerControl._instance.isPass = false;
                PlayerControl._instance.moveZ = false;
                for (int i = 0; i < MonoSingleton<GameInfo>.Instance.AIPlayers.Count; i++)
                {
                    MonoSingleton<GameInfo>.Instance.AIPlayers[i].moveZ = false;
                }
                ReadyAnima.gameObject.SetActive(false);
                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                PlayerControl._instance.Init();
                // isPlaying is cleared here, after the resets, so LateUpdate and the buttons stay
                // inactive until the next OnShow.
                MonoSingleton<GameInfo>.Instance.isPlaying = false;
                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                break;
        }
    }
    /// <summary>
    /// Flies a key from the HUD to slot c_Index. UserData._keyNum goes up only when the key
    /// arrives.
    /// </summary>
    public void CollectKey()
    {
        // With all set to 1, angle is 2π and the single key's burst direction is angle 0.
        int all = 1;
        // c_Index moves on to the next slot, so a further key in the same run flies to it.
        GameObject endPos = collectPos[c_Index].gameObject;
        // Clamped to the last slot, so keys collected after the last slot all fly to it.
        c_Index = Math.Min(c_Index + 1, collectPos.Count - 1);
        endPos.SetActive(false);
        float desAngle = 0;
        float angle = 360 * Mathf.Deg2Rad / all;
        // The key is created under this layer's parent, 1000 units behind the layer on local z.
        GameObject go = Instantiate(keyObj, this.transform.parent);
        go.transform.localPosition = this.transform.localPosition + new Vector3(0, 0, -1000);
        go.SetActive(true);
        // Length of the first outward hop, from 0.5 to 1.2 units.
        float len = UnityEngine.Random.Range(0.5f, 1.2f);
        //播动画
        var seq1 = DOTween.Sequence();
        seq1.Append(go.transform.DOScale(25, 0.5f));
        seq1.Append(go.transform.DOScale(20, 0.5f));
        // Spins without end; the loop ends when the key is destroyed on arrival.
        go.transform.DORotate(new Vector3(0, 180, 0), UnityEngine.Random.Range(0.25f, 0.35f)).SetLoops(-1);

        var seq = DOTween.Sequence();
        // With angle times 0, sin gives 0 and cos gives 1, so the first hop goes straight up by
        // len. For example, len 0.8 raises y by 0.8 over 0.33 seconds.
        seq.Append(go.transform.DOMove(go.transform.position + new Vector3((float)(len * Math.Sin(desAngle + angle * 0)), (float)(len * Math.Cos(desAngle + angle * 0)), 0), 0.33f));

        // Then the key eases in toward the slot over a random 0.55 to 1.05 seconds.
        seq.Append(go.transform.DOMove(endPos.transform.position, UnityEngine.Random.Range(0.55f, 1.05f)).SetEase(Ease.InSine));
        seq.AppendCallback(delegate ()
        {
            endPos.SetActive(true);
            // isScaleCoin stops a second pulse from starting while a pulse is still running on a
            // slot.
            if (!isScaleCoin)
            {
                isScaleCoin = true;
                var scaleSeq = DOTween.Sequence();
                scaleSeq.Append(endPos.transform.DOScale(1.5f, 0.1f));
                scaleSeq.Append(endPos.transform.DOScale(1f, 0.1f));
                scaleSeq.AppendCallback(delegate ()
                {
                    isScaleCoin = false;
                });
            }

            Destroy(go);
            Debug.Log("加钥匙4...");
            // The key count is capped at 3.
            UserData._instance._keyNum += 1;
            if (UserData._instance._keyNum >= 3)
            {
                UserData._instance._keyNum = 3;
            }
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.CollectKey, false);
        });
    }
    /// <summary>
    /// True while a slot pulse is playing; the pulse's closing callback sets it back to false.
    /// </summary>
    private bool isScaleCoin;
}
