/*
 * Runs the rhythm-driven goal mode. GetNUm draws sorted, distinct spawn positions for diamonds and
 * bombs, and each Koreography event passed to FireEventDebugLog spawns one pooled item at a lane
 * x, choosing a diamond, bomb or ball by how many items have spawned so far. FixedUpdate advances
 * the music timer and progress bar, ends the level once the configured music length passes
 * (advancing GoalCurrentID and opening ResultLayer), moves the object left and right by
 * single-touch drags clamped to ±4, and restores the hoop colour a few steps after isChange is
 * set. Init resets the per-run counters and visuals before a run.
 */
using SonicBloom.Koreo;
using SonicBloom.Koreo.Players;
using System.Collections.Generic;
using UnityEngine;

public class GoalControl : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; other classes reach this controller through it.
    /// </summary>
    public static GoalControl _instance;
    [Header("SimpleMusicPlayer")] public SimpleMusicPlayer musicPlayer;
    [Header("是否开始游戏")] public bool isGame;
    [Header("进球模式摄像机")] public GameObject GoalCamera;
    [Header("篮框材质")] public Material Quan;
    public bool isChange;
    public int _t;
    [Header("完美进球篮框抖动")] public Animation QuanAnima;
    [Header("进球篮网动画")] public Animation WangAnima;
    [Header("普通进球")] public GameObject In_Normal;
    [Header("完美进球")] public GameObject In_Perfect;
    [Header("钻石进框")] public GameObject In_Dia;
    [Header("炸弹进框")] public GameObject In_Boom;
    [Header("音乐播放时长")] public float _timer;
    /// <summary>
    /// Lane x for spawned items; it keeps its value between events so closely spaced events reuse
    /// the same lane.
    /// </summary>
    private float goal_X;
    /// <summary>
    /// Seconds since the last rhythm event: FixedUpdate adds to it and FireEventDebugLog resets it
    /// to 0.
    /// </summary>
    private float goal_t;
    private int _cd;
    [Header("提前播放计时")] public int _forwardTime;
    [Header("是否开始计时")] public bool isForwardS;
    private float objX;
    private float objZ;
    [Header("是否解锁新关卡")] public bool isUnlock;
    [Header("是否跳转下一关")] public bool isToNext;
    [Header("分数")] public int _score;
    [Header("是否进空心球")] public bool isPerfect;
    [Header("连续空心球数")] public int perfectNum;
    [Header("未进的球")] public int LoseNum;
    [Header("复活次数")] public int reliveNum;
    [Header("是否过关")] public bool isPass;
    [Header("保存钻石生成位置的组")] public List<int> diaList = new List<int>();
    [Header("保存钻石生成的下标")] public int dia_Index = 0;
    [Header("保存炸弹生成位置的组")] public List<int> boomList = new List<int>();
    [Header("保存炸弹生成的下标")] public int boom_Index = 0;
    [Header("生成的球数量")] public int createNum;
    [Header("场景角色动画")] public List<Animation> animations;
    private Vector2 MouseMoveDirection;
    private Vector3 MouseWorldMoveDirection;

    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
    }
    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so diamond spawn indices fall in
    /// 1..bgmPoints-1 and bomb indices in 6..bgmPoints-1. With bgmPoints = 40 that gives 1–39 and
    /// 6–39.
    /// </summary>
    public void GetNUm()
    {
        dia_Index = 0;
        diaList.Clear();
        diaList = new List<int>();
        // The loop ends only once diaNum distinct values are drawn, so diaNum must not exceed the
        // number of values in range; duplicates are just redrawn.
        while (diaList.Count < MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).diaNum)
        {
            int danum = UnityEngine.Random.Range(1, MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).bgmPoints);
            if (!diaList.Contains(danum))
            {
                diaList.Add(danum);
            }
            else
            {
                continue;
            }
        }
        boom_Index = 0;
        boomList.Clear();
        boomList = new List<int>();
        while (boomList.Count < MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).boomNum)
        {
            int boomnum = UnityEngine.Random.Range(6, MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).bgmPoints);
            // A bomb index may not repeat or coincide with a diamond index, so each spawn slot
            // holds at most one special item.
            if (!boomList.Contains(boomnum) && !diaList.Contains(boomnum))
            {
                boomList.Add(boomnum);
            }
            else
            {
                continue;
            }
        }
        // Sorting lets FireEventDebugLog consume both lists in order through dia_Index and
        // boom_Index.
        diaList.Sort();
        boomList.Sort();
    }
    /// <summary>
    /// Resets per-run state. The scene animations play "People0Dance" plus animaIndex + 1, so
    /// animaIndex 0 plays "People0Dance1", and the hoop colour set here is the same one FixedUpdate
    /// restores.
    /// </summary>
    public void Init()
    {
        isToNext = false;
        isForwardS = false;
        _forwardTime = 0;
        createNum = 0;
        string aniName = "People0Dance" + (AppData.Instance.animaIndex + 1).ToString();
        for (int i = 0; i < animations.Count; i++)
        {
            animations[i].Play(aniName);
        }
        reliveNum = 0;
        LoseNum = 0;
        goal_t = 0;
        isPass = false;
        isPerfect = false;
        perfectNum = 0;
        _score = 0;
        WangAnima.Play("stand");
        Quan.color = new Color(0.19607843f, 0.44313726f, 0.81960785f, 1);
        _t = 0;
        isGame = false;
        QuanAnima.Stop();
        In_Perfect.SetActive(false);
        In_Normal.SetActive(false);
        In_Boom.SetActive(false);
        In_Dia.SetActive(false);
        _cd = 10;
        _timer = 0;
        transform.position = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Replays the ready animation and hides every object in GoalRunLayer's loss list.
    /// </summary>
    public void Relive()
    {
        GoalRunLayer._instance.PlayReadyAnim();
        for (int i = 0; i < GoalRunLayer._instance._loseList.Count; i++)
        {
            GoalRunLayer._instance._loseList[i].SetActive(false);
        }
    }
    /// <summary>
    /// 进球模式中判断节奏触发，生成球
    /// </summary>
    /// <param name="koreoEvent"></param>
    public void FireEventDebugLog(KoreographyEvent koreoEvent)
    {
        // If the gap since the last event is shorter than the level's _cd, the item reuses the
        // previous lane and can only be a diamond or a ball. Bombs are only considered after a
        // longer gap, which also draws a new lane in [-4, 4].
        if (goal_t < MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID)._cd)
        {
            // Uses >= rather than ==, so a special slot passed during a short gap still fires on a
            // later event. With diaList {3, 10}, the fourth spawn (createNum 3) is the first
            // diamond.
            if (dia_Index < diaList.Count && createNum >= diaList[dia_Index])
            {
                // The last argument is a random int from 0 to 29 passed on to GoalPool.CreateOne.
                GoalPool._instance.CreateOne(new Vector3(goal_X, 0, 39.5f), GoalItemType.GoalItem_Dia, UnityEngine.Random.Range(0, 30));
                dia_Index++;
            }
            else
            {
                GoalPool._instance.CreateOne(new Vector3(goal_X, 0, 39.5f), GoalItemType.GoalItem_Ball, UnityEngine.Random.Range(0, 30));
            }
            createNum++;
        }
        else
        {
            goal_X = UnityEngine.Random.Range(-4f, 4f);
            // Diamonds take priority: a bomb slot that falls due at the same time waits until the
            // diamond has been placed.
            if (dia_Index < diaList.Count && createNum >= diaList[dia_Index])
            {
                GoalPool._instance.CreateOne(new Vector3(goal_X, 0, 39.5f), GoalItemType.GoalItem_Dia, UnityEngine.Random.Range(0, 30));
                dia_Index++;
            }
            else if (boom_Index < boomList.Count && createNum >= boomList[boom_Index])
            {
                GoalPool._instance.CreateOne(new Vector3(goal_X, 0, 39.5f), GoalItemType.GoalItem_Boom, UnityEngine.Random.Range(0, 30));
                boom_Index++;
            }
            else
            {
                GoalPool._instance.CreateOne(new Vector3(goal_X, 0, 39.5f), GoalItemType.GoalItem_Ball, UnityEngine.Random.Range(0, 30));
            }
            createNum++;
        }
        goal_t = 0;
    }
    private void FixedUpdate()
    {
        if (!MonoSingleton<GameInfo>.Instance.isPlaying)
        {
            return;
        }
        if (!isGame)
        {
            return;
        }
        if (Time.timeScale == 0)
        {
            return;
        }
        _timer += Time.fixedDeltaTime;
        // Fill fraction of music played; with bgmLength 120, a timer of 30 fills a quarter of the
        // bar.
        GoalRunLayer._instance.T_slider.fillAmount = _timer / MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).bgmLength;

        goal_t += Time.fixedDeltaTime;
        // isPass makes this end-of-level block run once per run, even though FixedUpdate keeps
        // ticking until the gates above stop it.
        if (!isPass && _timer >= MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).bgmLength)
        {
            Debug.LogError(AppData.Instance.GoalCurrentID);
            Debug.LogError("游戏结束...");
            musicPlayer.Stop();
            MonoSingleton<SoundManager>.Instance.PauseBG();
            isPass = true;
            // Finishing the highest reached level unlocks the next one, but the IDs cap at 2. With
            // Current = Max = 1 both become 2 and isUnlock/isToNext are set; with Current = Max =
            // 2 both stay 2 and isToNext stays false. Replaying an earlier level only advances
            // GoalCurrentID.
            if (AppData.Instance.GoalCurrentID == AppData.Instance.GoalMaxID)
            {
                if (AppData.Instance.GoalMaxID >= 2)
                {
                    //通关设定值=最大关卡数-1
                    AppData.Instance.GoalMaxID = 2;
                    AppData.Instance.GoalCurrentID = 2;
                }
                else
                {
                    AppData.Instance.GoalMaxID++;
                    AppData.Instance.GoalCurrentID++;
                    isUnlock = true;
                    isToNext = true;
                }
            }
            else
            {
                AppData.Instance.GoalCurrentID++;
                isToNext = true;

            }
            Debug.LogError(AppData.Instance.GoalCurrentID);
            // Clearing both flags stops further movement and timing in the gates above before the
            // result layer opens.
            isGame = false;
            MonoSingleton<GameInfo>.Instance.isPlaying = false;
            MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
            return;
        }
        ModelMovePoint();
        // _t counts fixed steps after isChange is set; on the fifth step the hoop material returns
        // to its default colour and the flag clears.
        if (isChange)
        {
            _t++;
            if (_t >= 5)
            {
                _t = 0;
                isChange = false;
                Quan.color = new Color(0.19607843f, 0.44313726f, 0.81960785f, 1);
            }
        }

    }
    private void Update()
    {
    }
    /// <summary>
    ///移动控制
    /// </summary>
    private void ModelMovePoint()
    {
        objX = transform.localPosition.x;
        MoveMoble();
    }
    /// <summary>
    /// Reacts only to exactly one finger that is moving; the horizontal drag in pixels is scaled by
    /// 0.006.
    /// </summary>
    private void MoveMoble()
    {
        objX = transform.localPosition.x;
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 delta = Input.GetTouch(0).deltaPosition;
                float x = delta.x * 0.006f;
                float _z = delta.y * 0.006f * 0.9f;
                // Movement is only attempted when it heads away from a bound the object has not
                // yet reached.
                if ((x < 0 && objX > -4) || (x > 0 && objX < 4))
                {
                    if ((transform.localPosition.x + (Time.deltaTime * x * 70) > -4 || transform.localPosition.x + (Time.deltaTime * x * 70) < 4))
                    {
                        // Inside FixedUpdate, Time.deltaTime equals the fixed step. The target
                        // shift is 1.5·dt·x·70 and MoveTowards caps each step at 0.4; with a
                        // 50-pixel drag and dt 0.02 the shift would be 0.63, so it moves 0.4.
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x + (1.5f * Time.deltaTime * x * 70), transform.localPosition.y, transform.localPosition.z), 0.4f);
                    }
                }
                // Clamps x to [-4, 4] after the move, the same range used for spawn lanes.
                if (transform.localPosition.x < -4)
                {
                    transform.localPosition = new Vector3(-4, transform.localPosition.y, transform.localPosition.z);
                }
                if (transform.localPosition.x > 4)
                {
                    transform.localPosition = new Vector3(4, transform.localPosition.y, transform.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// 测试用的移动
    /// </summary>
    private void MovePC()
    {
        // Mouse variant of the drag: while the left button is held, horizontal mouse axis movement
        // × 0.3 shifts x, then x is clamped to [-4, 4].
        if (Input.GetMouseButton(0))
        {
            MouseMoveDirection = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            MouseWorldMoveDirection = new Vector3(MouseMoveDirection.x, 0, MouseMoveDirection.y) * 0.3f;
            if (transform.localPosition.x < 4 || transform.localPosition.x > -4)
            {
                transform.localPosition += new Vector3(MouseWorldMoveDirection.x, 0, 0);
            }
            if (transform.localPosition.x < -4)
            {
                transform.localPosition = new Vector3(-4, transform.localPosition.y, transform.localPosition.z);
            }
            if (transform.localPosition.x > 4)
            {
                transform.localPosition = new Vector3(4, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }
}
