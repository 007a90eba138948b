/*
 * Moves the player ball in two modes. In checkpoint mode it runs forward, steers by touch, flies a
 * computed arc between platforms, bounces on springboards, drops in three staged falls and eases
 * back to centre on the end stretch. In war mode it heads where the finger swipes, grows by level
 * from its box count and can be knocked back. Init prepares a round, Relive restores one after
 * death, and Info sets up a jump before the isJump flag is raised. FixedUpdate runs every physics
 * step and gates on pause, isPlaying and moveZ before picking a mode. The mode branches share
 * movement flags, the fall counters and the camera follow target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Per-player controller. Awake stores it in the static _instance, so the last instance to wake is
/// the one other code reaches.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Written only in Awake. The landing code of the deepest fall reaches the magnet objects
    /// through it.
    /// </summary>
    public static PlayerControl _instance;
    public PlayerType PlayerType;//玩家类型
    [Header("普通关磁力")]
    public GameObject Cili;
    [Header("体验关磁力")]
    public GameObject Cili_Exp;

    [Header("是否正好是第35关")]
    public bool isThreePoint;

    [Header("纪录这一局收集的Box总数")]
    public int AllBox;
    /// <summary>
    /// Scoreboard record for this player. Init fills in name, avatar, index and counts, and
    /// FixedUpdate refreshes the box and kill counts every step while playing.
    /// </summary>
    public PlayerInfo playerInfo = new PlayerInfo();

    #region 缩放
    [Header("关卡模式球球放大到1.5倍")]
    public Transform Sphere;
    [Header("拖尾")]
    public GameObject Tail;
    [Header("拖尾显示")]
    public System.Collections.Generic.List<GameObject> tailList;
    [Header("缩放动画")]
    public Animation zoomAnima;
    #endregion

    #region 滑动
    [Header("是否禁用滑动")]
    public bool isNoControl;//是否禁用滑动
    [Header("左边距")]
    public float left = -2.4f;
    [Header("右边距")]
    public float right = 2.4f;
    [Header("上边距")]
    public float up = 2f;
    [Header("下边距")]
    public float down = -7f;

    [Header("左右上下移动的速度")]
    public float speed = 0.006f;
    [Header("左右移动的速度")]
    float speedLeftRight = 70;
    [Header("前后移动的速度")]
    float speedUpDown = 70;

    [Header("前进速度")]
    public float forwardSpeed = 0.2f;
    [Header("从起始点到终点的时间")]
    public float time = 3;
    [Header("重力加速度")]
    public float g = -10;
    #endregion

    #region 战斗模式下
    [Header("碰撞次数")]
    public int ColliderNum;//碰撞次数
    [Header("击杀数")]
    public int _killNum;
    [Header("我的名字")]
    public string _name;
    [Header("头像下标")]
    public int _touxiangIndex;


    [Header("对战模式第一名皇冠")]
    public GameObject Top;
    [Header("箭头")]
    public GameObject Jiantou;
    [Header("摄像机")]
    public Transform MainCamera;
    [Header("关卡模式下摄像机挂载的父节点")]
    public Transform Camera_Parent_point;
    [Header("对战模式下摄像机挂载的父节点")]
    public Transform Camera_Parent_war;
    [Header("关卡模式下下落摄像机节点")]
    public Transform Down_point;

    #endregion

    [Header("是否过关")]
    public bool isPass;
    [Header("是否解锁新关卡")]
    public bool isUnlock;//是否解锁新关卡

    #region 方块
    [Header("暫時收集的Box")]
    public int getNum;

    [Header("往下掉的速度线")]
    public GameObject Xian;

    [Header("方块移动")]
    public bool isMoveBox = false;
    #endregion

    [Header("子节点球")]
    public PlayerTrigger TriggerObj;

    [Header("控制大小的子节点")]
    public Transform ControlObj;

    [Header("控制旋转的子节点")]
    public Transform RotateObj;

    [Header("开始往前移动")]
    public bool moveZ = false;

    float size = 1.0f;
    [Header("等级")]
    public int _Lv = 1;

    /// <summary>
    /// Snapshot of position for the steering methods. MoveMoble uses objX, the parent's local x,
    /// for its ±4 bound check.
    /// </summary>
    float objX, objZ;
    /// <summary>
    /// Counts physics steps that have exactly one touch. It stops rising after passing 60, so it
    /// peaks at 61.
    /// </summary>
    float time2;

    [Header("下降速度")]
    public float downSpeed;

    /// <summary>
    /// Fall steps taken so far. The fall lands when this reaches 71, 101 or 123, depending on which
    /// drop flag is set.
    /// </summary>
    float fallSteps;
    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Movement stays off until some caller sets moveZ.
        moveZ = false;
    }

    /// <summary>
    /// Resets every per-round field for the current GameMode. It places the player, ball, magnets
    /// and camera, and picks which magnet object shows. It must run before moveZ is enabled,
    /// because FixedUpdate reads the state it prepares.
    /// </summary>
    public void Init()
    {
        isThreePoint = false;
        UserData._instance.isNoXin_Relive = false;
        AllBox = 0;
        // In checkpoint mode the magnets hang at the scene root and are only moved onto the ball
        // each step. In war mode they sit under ControlObj, so the level scaling applies to them.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            Cili.transform.SetParent(null);
            Cili_Exp.transform.SetParent(null);
        }
        else
        {
            Cili.transform.SetParent(ControlObj);
            Cili_Exp.transform.SetParent(ControlObj);
        }
        ColliderNum = 0;
        #region 关卡模式下
        isUp1 = false;
        isUp2 = false;
        isDown1 = false;
        isDown2 = false;
        up_speed1 = 0.3f;
        ReliveTimes = 0;
        isJumpTiaoban = false;
        zoomAnima.Stop();

        //普通模式
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            // Level 0 uses a fixed magnet scale of 3.
            if (AppData.Instance.CurrentPoint == 0)
            {
                Cili.transform.localScale = new Vector3(3f, 3f, 3f);
                Cili_Exp.transform.localScale = new Vector3(3f, 3f, 3f);
            }
            else
            {
                // Magnet scale is sqrt((0.68 + 0.05 * curTank)² + 0.75²). For curTank 1 that is
                // sqrt(0.5329 + 0.5625), about 1.047. For curTank 4 it is sqrt(0.7744 + 0.5625),
                // about 1.156.
                float v = Mathf.Pow(Mathf.Pow(0.68f + 0.05f * AppData.Instance.curTank, 2) + Mathf.Pow(0.75f, 2), 1.0f / 2);
                Cili.transform.localScale = new Vector3(v, v, v);
                Cili_Exp.transform.localScale = new Vector3(v, v, v);
            }
        }
        else
        {
            float v = Mathf.Pow(Mathf.Pow(0.68f + 0.05f * AppData.Instance.curTank, 2) + Mathf.Pow(0.75f, 2), 1.0f / 2);
            Cili.transform.localScale = new Vector3(v, v, v);
            Cili_Exp.transform.localScale = new Vector3(v, v, v);
        }
        isEndMove = false;
        isNoControl = false;
        #endregion

        #region 战斗模式下
        Top.SetActive(false);
        _killNum = 0;
        _name = "我";
        // The integer Random.Range excludes its upper bound, so this picks a valid avatar index.
        // An empty list yields 0.
        _touxiangIndex = Random.Range(0, MonoSingleton<GameInfo>.Instance._touxiangList.Count);

        moveDir = Vector3.forward;
        rotateDir = Vector3.right;
        #endregion

        #region 技能部分
        _isTri = false;
        _tTimer = 0;
        _dir = Vector3.zero;
        #endregion
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.WarMode)
        {

        }

        // Takeoff height reference. A jump counts as missed once the player sinks 15 below this.
        _Y = transform.position.y;
        isJump = false;

        dis = 0;
        dTime = 0;
        isPass = false;
        getNum = 0;
        Xian.SetActive(false);
        fallSteps = 0;
        isMoveBox = false;

        // Checkpoint start: clears the trigger's start counters, enlarges the ball and places the
        // player 0.25 above the local origin.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            PlayerTrigger._instance.startNum1 = 0;
            PlayerTrigger._instance.startNum = 0;
            Sphere.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            transform.localPosition = new Vector3(0, 0.25f, 0);
            Tail.SetActive(true);
            for (int i = 0; i < tailList.Count; i++)
            {
                if (i == AppData.Instance._tailIndex)
                {
                    tailList[i].SetActive(true);
                }
                else
                {
                    tailList[i].SetActive(false);
                }
            }

        }
        else
        {
            Sphere.localScale = new Vector3(1f, 1f, 1f);
            transform.localPosition = Vector3.zero;
            Tail.SetActive(false);
        }
        // Kept so that skillPoint, positioned in FixedUpdate, stays at the player's starting
        // height.
        skillPos = transform.localPosition;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        RotateObj.localRotation = Quaternion.Euler(Vector3.zero);
        ControlObj.localPosition = Vector3.zero;
        ControlObj.localScale = new Vector3(1, 1, 1);

        TriggerObj.Init();
        downSpeed = 0;
        // The magnets are moved onto the ball right after TriggerObj.Init, so they do not sit at a
        // stale spot until the next FixedUpdate.
        Cili.transform.position = TriggerObj.transform.position;
        Cili_Exp.transform.position = TriggerObj.transform.position;
        playerInfo.Top = Top;
        // curTank counts from 1, and the scoreboard index counts from 0.
        playerInfo._index = AppData.Instance.curTank - 1;
        playerInfo._name = "我";
        playerInfo._touxiangIndex = _touxiangIndex;
        playerInfo._boxNum = TriggerObj.myBoxes.Count;
        playerInfo._killNum = _killNum;
        // Magnet choice in checkpoint mode. With curTank 1 on any level but 0, neither magnet
        // shows. On level 0 the experience magnet shows, whatever the tank. Otherwise the normal
        // magnet shows. Every fall landing repeats the same choice.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            if (AppData.Instance.curTank == 1 && AppData.Instance.CurrentPoint != 0)
            {
                Cili.SetActive(false);
                Cili_Exp.SetActive(false);
            }
            else if (AppData.Instance.CurrentPoint == 0)
            {
                Cili.SetActive(false);
                Cili_Exp.SetActive(true);
            }
            else
            {
                Cili.SetActive(true);
                Cili_Exp.SetActive(false);
            }
            MainCamera.position = Camera_Parent_point.position;
            MainCamera.rotation = Camera_Parent_point.rotation;

            Jiantou.SetActive(false);
        }
        else
        {
            Cili.SetActive(true);
            Cili_Exp.SetActive(false);
            // Places the war camera 6 units behind the war anchor on z. FixedUpdate keeps it there
            // every step.
            MainCamera.position = new Vector3(Camera_Parent_war.position.x, Camera_Parent_war.position.y, Camera_Parent_war.position.z - 6);
            MainCamera.rotation = Camera_Parent_war.rotation;

            Jiantou.SetActive(true);
        }

    }

    /// <summary>
    /// Restores movement state after a death while keeping collected boxes and counts. In
    /// checkpoint mode it rebuilds the road at a respawn point and moves the player onto it. In war
    /// mode it drops the player at a random spot.
    /// </summary>
    public void Relive()
    {
        #region 普通模式
        isUp1 = false;
        isUp2 = false;
        isDown1 = false;
        isDown2 = false;
        up_speed1 = 0.3f;
        isJumpTiaoban = false;
        zoomAnima.Stop();
        isEndMove = false;
        isNoControl = false;
        #endregion

        moveDir = Vector3.forward;
        rotateDir = Vector3.right;
        _isTri = false;
        _tTimer = 0;
        _dir = Vector3.zero;
        _Y = transform.position.y;
        isJump = false;

        dis = 0;
        dTime = 0;
        isPass = false;
        getNum = 0;
        Xian.SetActive(false);
        fallSteps = 0;
        isMoveBox = false;
        downSpeed = 0;
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            Vector3 v3 = Vector3.zero;
            // The last index whose start z is at or behind the player wins. With starts at z 0, 50
            // and 120 and the player at 80, index 1 is chosen. If no start has been passed, v3
            // stays at the origin. ReliveList must be at least as long as ReliveStartList.
            for (int i = 0; i < MonoSingleton<GameInfo>.Instance.ReliveStartList.Count; i++)
            {
                if (transform.position.z >= MonoSingleton<GameInfo>.Instance.ReliveStartList[i].position.z)
                {
                    v3 = MonoSingleton<GameInfo>.Instance.ReliveList[i].position;
                }
            }
            // The road is created at the respawn point before the player is moved there.
            RoadPool._instance.CreateAddRoad(v3, TriggerObj.paodaoIndex);

            // Uses the same 0.25 height offset that Init applies in checkpoint mode.
            transform.localPosition = v3 + new Vector3(0, 0.25f, 0);
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            RotateObj.localRotation = Quaternion.Euler(Vector3.zero);
            MainCamera.position = Camera_Parent_point.position;
            MainCamera.rotation = Camera_Parent_point.rotation;

            Tail.SetActive(true);
            for (int i = 0; i < tailList.Count; i++)
            {
                if (i == AppData.Instance._tailIndex)
                {
                    tailList[i].SetActive(true);
                }
                else
                {
                    tailList[i].SetActive(false);
                }
            }
        }
        else
        {
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            // War respawn lands anywhere in a 10 by 10 square around the local origin.
            transform.localPosition = new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f));
            RotateObj.localRotation = Quaternion.Euler(Vector3.zero);
            MainCamera.position = new Vector3(Camera_Parent_war.position.x, Camera_Parent_war.position.y, Camera_Parent_war.position.z - 6);
            MainCamera.rotation = Camera_Parent_war.rotation;
            Tail.SetActive(false);
        }
        TriggerObj.Relive();
        Cili.transform.position = TriggerObj.transform.position;
        Cili_Exp.transform.position = TriggerObj.transform.position;
    }

    /// <summary>
    /// Computes the launch velocity that carries the ball from its current position to endPoint in
    /// the chosen flight time. If either point is null, the previous velocity and timer are left as
    /// they were.
    /// </summary>
    public void Info()
    {
        v3Start = TriggerObj.transform.position;
        if (endPoint == null)
        {
            return;
        }
        if (StartPoint != null)
        {
            // Distance is measured on local z, and the velocity below uses world positions.
            dis = Mathf.Abs(StartPoint.localPosition.z - endPoint.localPosition.z);
            if (dis >= 10)
            {
                time = 0.8f;
                g = -20;
            }
            else
            {
                time = 0.55f;
                g = -30;
            }
            dTime = 0;
            // Vertical speed is Δy / t - ½ g t and forward speed is Δz / t. Take a 12-unit jump on
            // level ground: t = 0.8 and g = -20 give vy = 8 and vz = 15, and 8 * 0.8 - 10 * 0.64 =
            // 0, so it lands at the start height.
            _speed = new Vector3(0, (endPoint.position.y - v3Start.y) / time - 0.5f * g * time, (endPoint.position.z - v3Start.z) / time);
            // Gravity velocity and the flight clock restart from zero for each jump.
            Gravity = Vector3.zero;
        }
    }
    #region 起跳参数
    [Header("起始点")]
    public Transform StartPoint;
    [Header("终点")]
    public Transform endPoint;
    [Header("初速度向量")]
    private Vector3 _speed = Vector3.zero;
    [Header("重力向量")]
    private Vector3 Gravity = Vector3.zero;
    float dis = 0;
    float dTime = 0;
    [Header("纪录起跳时父节点y轴")]
    public float _Y;

    /// <summary>
    /// Counts knockback steps. The knockback ends at 30.
    /// </summary>
    public float _tTimer;
    [Header("反彈")]
    public bool _isTri;
    #endregion

    [Header("是否进入终点移动路段")]
    public bool isEndMove;
    #region 触跳板
    [Header("是否触跳板跳跃")]
    public bool isJumpTiaoban;
    [Header("是否第一次往上")]
    public bool isUp1;
    [Header("是否第一次往下")]
    bool isDown1;
    [Header("是否第二次往上")]
    bool isUp2;
    [Header("是否第二次往下")]
    bool isDown2;
    [Header("第一次往上的初速度")]
    float up_speed1 = 0.3f;
    [Header("加速度")]
    float _step = 0.0175f;
    [Header("触发时刻当前Y轴")]
    public float _y;
    #endregion

    [Header("复活次数")]
    public int ReliveTimes;

    [Header("技能生成点的父节点")]
    public Transform skillPoint;
    [Header("2个技能生成点")]
    public List<Transform> skilItemPointList;

    Vector3 skillPos;

    Vector3 v3Start = Vector3.zero;
    /// <summary>
    /// Physics-step driver. It keeps the ball's attachments in place, refreshes the scoreboard,
    /// then runs checkpoint or war movement.
    /// </summary>
    void FixedUpdate()
    {
        // A zero timeScale means paused. Returning here freezes the attachments as well.
        if (Time.timeScale == 0)
        {
            return;
        }

        // Runs before the isPlaying check, so the tail and magnets stay on the ball between
        // rounds. The tail sits 0.45 below the ball's centre.
        Tail.transform.position = new Vector3(TriggerObj.transform.position.x, TriggerObj.transform.position.y - 0.45f, TriggerObj.transform.position.z);
        Cili.transform.position = TriggerObj.transform.position;
        Cili_Exp.transform.position = TriggerObj.transform.position;
        if (!MonoSingleton<GameInfo>.Instance.isPlaying)
        {
            return;
        }
        playerInfo._boxNum = TriggerObj.myBoxes.Count;
        playerInfo._killNum = _killNum;
        if (!moveZ)
        {
            return;
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            MovePointMode();

        }
        else
        {
            MoveWarMode();

            // War mode keeps the player on the ground plane.
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            #region 设置等级
            // Box count sets the level. Up to 50 is level 1, 51-100 is 2, 101-250 is 3, 251-400 is
            // 4, 401-600 is 5, and more is 6.
            if (TriggerObj.myBoxes.Count <= 50)
            {
                _Lv = 1;
            }
            else if (TriggerObj.myBoxes.Count <= 100)
            {
                _Lv = 2;
            }
            else if (TriggerObj.myBoxes.Count <= 250)
            {
                _Lv = 3;
            }
            else if (TriggerObj.myBoxes.Count <= 400)
            {
                _Lv = 4;
            }
            else if (TriggerObj.myBoxes.Count <= 600)
            {
                _Lv = 5;
            }
            else
            {
                _Lv = 6;
            }
            // Each level adds 0.25 to the scale and lifts the model 0.125. At level 3 the scale is
            // 1.5 and the lift 0.25. The crown rises 0.25 per level.
            size = 1.0f + 0.25f * (_Lv - 1);
            ControlObj.localScale = new Vector3(size, size, size);
            ControlObj.localPosition = new Vector3(0, 0.125f * (_Lv - 1), 0);
            Top.transform.position = transform.position + new Vector3(0, 0.25f * (_Lv - 1), 0);
            MainCamera.position = new Vector3(Camera_Parent_war.position.x, Camera_Parent_war.position.y, Camera_Parent_war.position.z - 6);
            #endregion
        }
        // Skill spawn points stay centred on x at the starting height and only follow the player's
        // z.
        skillPoint.position = new Vector3(0, skillPos.y, transform.position.z);
    }
    /// <summary>
    /// Knockback direction. Local position moves along it and the ball spins around it.
    /// </summary>
    public Vector3 _dir = Vector3.zero;
    float _tSpeed = 15;
    [Header("反弹初速度")]
    public float _triSpeed = 15;
    [Header("反弹加速度")]
    public float _tri_aSpeed = 0.5f;
    /// <summary>
    /// Runs a knockback step while _isTri is set, and touch steering otherwise.
    /// </summary>
    private void MoveWarMode()
    {
        if (_isTri)
        {
            _tTimer += 1;
            transform.localPosition += _dir * Time.deltaTime * _triSpeed;
            // With 15 and 0.5 the speed reaches 0 on step 30. The return below then ends the
            // knockback in the same step the 30-step timer would.
            _triSpeed -= _tri_aSpeed;
            if (_triSpeed <= 0)
            {
                _triSpeed = 0;
                _isTri = false;
                return;
            }
            TriggerObj.transform.Rotate(_dir * Time.deltaTime * 500, Space.Self);
            if (_tTimer >= 30)
            {
                _isTri = false;
                _tTimer = 0;
            }
        }
        else
        {
            ModelMoveWar();
        }
    }

    /// <summary>
    /// Records the local x and z, then steers only while moveZ is set.
    /// </summary>
    void ModelMoveWar()
    {
        objX = transform.localPosition.x;
        objZ = transform.localPosition.z;
        if (moveZ)
        {
            Intouch();
        }
    }
    Vector2 MouseMoveDirection;
    Vector3 MouseWorldMoveDirection;
    Vector2 startPos = Vector3.zero, endPos = Vector3.zero;
    /// <summary>
    /// One-finger swipe steering for war mode. The ball always travels forward along RotateObj at 5
    /// units per second, and swipes only turn RotateObj.
    /// </summary>
    void Intouch()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                startPos = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                Vector3 v3 = Input.GetTouch(0).deltaPosition;
                // Alternates between 0 and 1 on each moving touch.
                _t++;
                if (_t >= 2)
                {
                    _t = 0;
                }
                endPos = touch.position;
                // Segments of 10 pixels or less are ignored. This keeps LookRotation away from a
                // zero vector and filters jitter.
                if (Vector2.Distance(endPos, startPos) > 10)
                {
                    Vector2 MoveDirection = (endPos - startPos).normalized;
                    // Screen x and y map to world x and z. The screen-centre offset is subtracted
                    // from both ends, so it cancels in the difference.
                    Vector3 end = new Vector3(endPos.x, 0, endPos.y) - new Vector3(Screen.width / 2, 0, Screen.height / 2);
                    Vector3 start = new Vector3(startPos.x, 0, startPos.y) - new Vector3(Screen.width / 2, 0, Screen.height / 2);
                    Vector3 MoveDiRes = end - start;
                    // Turns part of the way each step. The blend factor is deltaTime * 10, which
                    // is 0.2 at a 0.02 s step.
                    RotateObj.localRotation = Quaternion.Lerp(RotateObj.localRotation, Quaternion.LookRotation(MoveDiRes), Time.deltaTime * 10);
                    // The anchor moves to the latest point, so the next direction comes from the
                    // newest segment only.
                    startPos = endPos;
                }
            }
        }
        TriggerObj.transform.Rotate(Vector3.right * 500 * Time.deltaTime, Space.World);
        transform.Translate(RotateObj.TransformDirection(new Vector3(0, 0, 1)).normalized * Time.deltaTime * 5);
    }


    Transform targetPos;
    /// <summary>
    /// Camera blend per step: 0.4 when following normally, 0.05 while falling.
    /// </summary>
    float _T = 0;
    [Header("是否进入跳板路段")]
    public bool isJump;//是否飞出去（起跳）
    /// <summary>
    /// Checkpoint movement, one branch per step in priority order: the 71-step drop, the 101-step
    /// drop, the 123-step drop, jump, springboard, end stretch, then normal running. The branch
    /// chooses the camera target, and steering runs afterwards unless a landing returned early.
    /// </summary>
    private void MovePointMode()
    {
        if (TriggerObj.isDown_71)
        {
            Tail.SetActive(false);
            // Landing step: spawns a black plane tile, restores the magnets and tail, stops the
            // fall effects, shakes the camera, clears the drop flag and counters, and sets the
            // ball's local y to 0. The return skips the camera and steering for this step.
            if (fallSteps >= 71)
            {
                StartCoroutine(OutTime());
                BoxPool._instance.CreateOne(transform.position - new Vector3(0, 0.65f, 0), ObsType.Plane, new Vector3(0.3f, 0.3f, 0.3f), ColorType.black, false, false);
                if (AppData.Instance.curTank == 1 && AppData.Instance.CurrentPoint != 0)
                {
                    Cili.SetActive(false);
                    Cili_Exp.SetActive(false);
                }
                else if (AppData.Instance.CurrentPoint == 0)
                {
                    Cili.SetActive(false);
                    Cili_Exp.SetActive(true);
                }
                else
                {
                    Cili.SetActive(true);
                    Cili_Exp.SetActive(false);
                }
                RunLayer._instance.DownEffect.SetActive(false);
                MonoSingleton<SoundManager>.Instance.DownSound.enabled = false;
                Tail.SetActive(true);
                for (int i = 0; i < tailList.Count; i++)
                {
                    if (i == AppData.Instance._tailIndex)
                    {
                        tailList[i].SetActive(true);
                    }
                    else
                    {
                        tailList[i].SetActive(false);
                    }
                }

                Xian.SetActive(false);

                EffectPool._instance.CreateOne(TriggerObj.transform.position, 0);
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.DownGround);
                CameraMove._instance.Init();
                CameraMove._instance.SetShake();
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50, true);
                }
                TriggerObj.isDown_71 = false;
                downSpeed = 0;
                fallSteps = 0;
                TriggerObj.transform.localPosition = new Vector3(TriggerObj.transform.localPosition.x, 0, TriggerObj.transform.localPosition.z);
                skillPos = transform.localPosition;
                return;
            }
            // Each step drops by downSpeed, which then grows by 0.01. After n steps the total drop
            // is 0.005 n(n - 1): 24.85 for 71 steps, 50.5 for 101 and 75.03 for 123. Meanwhile z
            // advances 0.2 per step.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - downSpeed, transform.localPosition.z + forwardSpeed);
            downSpeed += 0.01f;
            fallSteps += 1;

            targetPos = Down_point;
            _T = 0.05f;
        }

        else if (TriggerObj.isDown_101)
        {
            Tail.SetActive(false);
            if (fallSteps >= 101)
            {
                StartCoroutine(OutTime());
                BoxPool._instance.CreateOne(transform.position - new Vector3(0, 0.65f, 0), ObsType.Plane, new Vector3(0.3f, 0.3f, 0.3f), ColorType.black, false, false);
                if (AppData.Instance.curTank == 1 && AppData.Instance.CurrentPoint != 0)
                {
                    Cili.SetActive(false);
                    Cili_Exp.SetActive(false);
                }
                else if (AppData.Instance.CurrentPoint == 0)
                {
                    Cili.SetActive(false);
                    Cili_Exp.SetActive(true);
                }
                else
                {
                    Cili.SetActive(true);
                    Cili_Exp.SetActive(false);
                }
                Tail.SetActive(true);
                for (int i = 0; i < tailList.Count; i++)
                {
                    if (i == AppData.Instance._tailIndex)
                    {
                        tailList[i].SetActive(true);
                    }
                    else
                    {
                        tailList[i].SetActive(false);
                    }
                }
                RunLayer._instance.DownEffect.SetActive(false);
                MonoSingleton<SoundManager>.Instance.DownSound.enabled = false;

                Xian.SetActive(false);

                EffectPool._instance.CreateOne(TriggerObj.transform.position, 0);
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.DownGround);
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50, true);
                }
                CameraMove._instance.Init();
                CameraMove._instance.SetShake();
                TriggerObj.isDown_101 = false;
                downSpeed = 0;
                fallSteps = 0;
                TriggerObj.transform.localPosition = new Vector3(TriggerObj.transform.localPosition.x, 0, TriggerObj.transform.localPosition.z);
                skillPos = transform.localPosition;
                return;
            }
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - downSpeed, transform.localPosition.z + forwardSpeed);
            downSpeed += 0.01f;
            fallSteps += 1;

            targetPos = Down_point;
            _T = 0.05f;
        }
        else if (TriggerObj.isDown_123)
        {
            Tail.SetActive(false);
            if (fallSteps >= 123)
            {
                StartCoroutine(OutTime());
                // Level 7 re-enables skills here and again in OutTime. Level 10 and level -1 do
                // neither. Level 0 skips this call, because 0 % 5 is 0, but OutTime still covers
                // it.
                if(AppData.Instance.CurrentPoint != -1 && AppData.Instance.CurrentPoint % 5 != 0)
                {
                    SkillInfo._instance.Prohibit(false);
                }

                BoxPool._instance.CreateOne(transform.position - new Vector3(0, 0.65f, 0), ObsType.Plane, new Vector3(0.3f, 0.3f, 0.3f), ColorType.black, false, false);
                if (AppData.Instance.curTank == 1 && AppData.Instance.CurrentPoint != 0)
                {
                    _instance.Cili.SetActive(false);
                    _instance.Cili_Exp.SetActive(false);
                }
                else if (AppData.Instance.CurrentPoint == 0)
                {
                    _instance.Cili.SetActive(false);
                    _instance.Cili_Exp.SetActive(true);
                }
                else
                {
                    _instance.Cili.SetActive(true);
                    _instance.Cili_Exp.SetActive(false);
                }
                Tail.SetActive(true);
                for (int i = 0; i < tailList.Count; i++)
                {
                    if (i == AppData.Instance._tailIndex)
                    {
                        tailList[i].SetActive(true);
                    }
                    else
                    {
                        tailList[i].SetActive(false);
                    }
                }
                RunLayer._instance.DownEffect.SetActive(false);
                MonoSingleton<SoundManager>.Instance.DownSound.enabled = false;

                Xian.SetActive(false);


                EffectPool._instance.CreateOne(TriggerObj.transform.position, 0);
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.DownGround);
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50, true);
                }
                CameraMove._instance.Init();
                CameraMove._instance.SetShake();
                TriggerObj.isDown_123 = false;
                downSpeed = 0;
                fallSteps = 0;
                TriggerObj.transform.localPosition = new Vector3(TriggerObj.transform.localPosition.x, 0, TriggerObj.transform.localPosition.z);
                skillPos = transform.localPosition;
                return;
            }
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - downSpeed, transform.localPosition.z + forwardSpeed);
            downSpeed += 0.01f;
            fallSteps += 1;

            targetPos = Down_point;
            _T = 0.05f;
        }
        else if (isJump)
        {
            // Gravity velocity grows linearly with flight time and is added to the launch
            // velocity. With vy = 8 and g = -20 the upward motion cancels after 0.4 s, half of the
            // 0.8 s flight.
            Gravity.y = g * (dTime += Time.deltaTime);
            transform.Translate(_speed * Time.deltaTime);
            transform.Translate(Gravity * Time.deltaTime);
            // Falling 15 units below the height recorded at takeoff (_Y) counts as missing the
            // landing. Movement stops, the death flag is raised and the ball drops straight down.
            // Pause and skill buttons are disabled so no input arrives while dying.
            if ((_Y - transform.position.y) >= 15)
            {
                moveZ = false;
                TriggerObj.isDownDead = true;
                TriggerObj.isTrueDown = true;
                RunLayer._instance.PauseBtn.enabled = false;
                RunLayer._instance.SkillBtn.enabled = false;
                Cili.SetActive(false);
                Cili_Exp.SetActive(false);
            }

            targetPos = Camera_Parent_point;
            _T = 0.4f;
        }
        else if (isJumpTiaoban)
        {
            // The phases are tested one after another in the same step, so when one phase ends the
            // next also moves the ball in that step.
            if (isUp1)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + up_speed1, transform.localPosition.z + forwardSpeed), 0.4f);
                // Up 1 rises 0.3, then 0.2825 and so on. It takes 18 steps and about 2.72 units
                // before the speed drops to zero or below.
                up_speed1 -= _step;
                if (up_speed1 <= 0)
                {
                    isUp1 = false;
                    isDown1 = true;
                }
            }
            if (isDown1)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y - up_speed1, transform.localPosition.z + forwardSpeed), 0.4f);
                up_speed1 += _step;
                // Down 1 speeds back up to 0.3. Up 2 then restarts from 0.1, a lower second hop.
                if (up_speed1 >= 0.3f)
                {
                    isUp1 = false;
                    isDown1 = false;
                    isUp2 = true;
                    up_speed1 = 0.1f;
                }
            }
            if (isUp2)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + up_speed1, transform.localPosition.z + forwardSpeed), 0.4f);
                up_speed1 -= _step;
                if (up_speed1 <= 0)
                {
                    isUp1 = false;
                    isDown1 = false;
                    isUp2 = false;
                    isDown2 = true;
                }
            }
            if (isDown2)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y - up_speed1, transform.localPosition.z + forwardSpeed), 0.4f);
                up_speed1 += _step;
                if (up_speed1 >= 0.1f)
                {
                    isUp1 = false;
                    isDown1 = false;
                    isUp2 = false;
                    isDown2 = false;
                    isJumpTiaoban = false;
                    up_speed1 = 0.3f;
                    // Ends exactly at the recorded height, whatever rounding the up and down sums
                    // left.
                    transform.localPosition = new Vector3(transform.localPosition.x, _y, transform.localPosition.z);
                    if (AppData.Instance.isShock)
                    {
                        SDKTool._instan.Vibrations(50, true);
                    }
                }
            }
            targetPos = Camera_Parent_point;
            _T = 0.4f;
        }
        else if (isEndMove)
        {
            // End stretch pulls the parent and ball back to x = 0 while advancing at 5x forward
            // speed. x returns on a step of its own, and the exact == 0 test works because
            // MoveTowards lands exactly on its target.
            this.transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, transform.localPosition.y, transform.localPosition.z), 0.3f);
            this.transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + forwardSpeed * 5), 0.3f);
            TriggerObj.transform.localPosition = Vector3.MoveTowards(TriggerObj.transform.localPosition, new Vector3(0, TriggerObj.transform.localPosition.y, TriggerObj.transform.localPosition.z), 0.1f);
            if (transform.localPosition.x == 0)
            {
                if (TriggerObj.transform.localPosition.x == 0)
                {
                    isEndMove = false;
                }
            }
            targetPos = Camera_Parent_point;
            _T = 0.4f;
        }
        else
        {
            // Normal running: one forwardSpeed step along z, capped at 0.4 per step.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + forwardSpeed), 0.4f);
            targetPos = Camera_Parent_point;
            _T = 0.4f;
        }

        // The camera tracks half of the target's x, so it follows only part of the lateral
        // steering. Each step it moves _T of the remaining distance.
        MainCamera.position = Vector3.Slerp(MainCamera.position, new Vector3(targetPos.position.x * 0.5f, targetPos.position.y, targetPos.position.z), _T);
        MainCamera.rotation = Quaternion.Slerp(MainCamera.rotation, targetPos.rotation, _T);
        if (!isNoControl)
        {
            ModelMovePoint();
        }
        else
        {
            TriggerObj.transform.Rotate(Vector3.right * Time.deltaTime * 500, Space.World);
        }
    }

    /// <summary>
    /// Stores the ball's local position, then steers only while moveZ is set.
    /// </summary>
    void ModelMovePoint()
    {
        objX = TriggerObj.transform.localPosition.x;
        objZ = TriggerObj.transform.localPosition.z;
        if (moveZ)
        {
            MoveMoble();
        }
    }

    /// <summary>
    /// One-finger drag steering. Horizontal drag moves the parent on x within ±4. Vertical drag,
    /// scaled to 90%, moves the ball's local z inside the down..up range, and not while a jump is
    /// in flight. Without a drag the ball keeps rolling.
    /// </summary>
    void MoveMoble()
    {
        objX = transform.localPosition.x;
        objZ = TriggerObj.transform.localPosition.z;
        if (Input.touchCount == 1)
        {
            if (time2 <= 60)
            {
                time2++;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 v3 = Input.GetTouch(0).deltaPosition;
                float xx = v3.x * speed;
                float zz = v3.y * speed * 0.9f;
                // x moves only when the drag points inward from the ±4 edge, or while the player
                // is still inside it.
                if ((xx < 0 && objX > -4f) || (xx > 0 && objX < 4f))
                {
                    if (transform.localPosition.x + Time.deltaTime * xx * speedLeftRight > -4f ||
                     transform.localPosition.x + Time.deltaTime * xx * speedLeftRight < 4f)
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x + 1.5f * Time.deltaTime * xx * speedLeftRight, transform.localPosition.y, transform.localPosition.z), 0.4f);
                    TriggerObj.transform.Rotate((xx > 0 ? -Vector3.forward : Vector3.forward) * Time.deltaTime * 500, Space.World);

                }
                if ((zz < 0 && TriggerObj.transform.localPosition.z > down) || (zz > 0 && TriggerObj.transform.localPosition.z < up))
                {
                    if (!isJump)
                    {
                        // z moves only if the next value stays strictly between down and up, so
                        // the ball never steps outside the range.
                        if (TriggerObj.transform.localPosition.z + Time.deltaTime * zz * speedUpDown > down &&
                            TriggerObj.transform.localPosition.z + Time.deltaTime * zz * speedUpDown < up)
                            TriggerObj.transform.localPosition = Vector3.MoveTowards(TriggerObj.transform.localPosition, new Vector3(TriggerObj.transform.localPosition.x, TriggerObj.transform.localPosition.y, TriggerObj.transform.localPosition.z + Time.deltaTime * zz * speedUpDown), 0.4f);
                        TriggerObj.transform.Rotate((zz > 0 ? Vector3.right : -Vector3.right) * Time.deltaTime * 500, Space.World);
                    }
                    else
                    {
                        TriggerObj.transform.Rotate(Vector3.right * Time.deltaTime * 500, Space.World);
                    }
                }

                // Hard clamp after the move, because a single step can overshoot ±4.
                if (transform.localPosition.x < -4f)
                {
                    transform.localPosition = new Vector3(-4f, transform.localPosition.y, transform.localPosition.z);
                }
                if (transform.localPosition.x > 4)
                {
                    transform.localPosition = new Vector3(4, transform.localPosition.y, transform.localPosition.z);
                }

            }
            else if (Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                TriggerObj.transform.Rotate(Vector3.right * Time.deltaTime * 500, Space.World);
            }
        }
        else
        {
            TriggerObj.transform.Rotate(Vector3.right * Time.deltaTime * 500, Space.World);
        }
    }

    /// <summary>
    /// Mouse-drag steering. Mouse X and Y axis deltas, scaled by 0.3, move the parent on x and the
    /// ball on local z. Each is then clamped back, to ±4 on x and to down..up on z.
    /// </summary>
    void MovePC()
    {
        if (Input.GetMouseButton(0))
        {
            MouseMoveDirection = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            MouseWorldMoveDirection = new Vector3(MouseMoveDirection.x, 0, MouseMoveDirection.y) * 0.3f;
            if (transform.localPosition.x < 4f || transform.localPosition.x > -4f)
            {
                transform.localPosition += new Vector3(MouseWorldMoveDirection.x, 0, 0);
            }
            if (transform.localPosition.x < -4f)
            {
                transform.localPosition = new Vector3(-4f, transform.localPosition.y, transform.localPosition.z);
            }
            if (transform.localPosition.x > 4)
            {
                transform.localPosition = new Vector3(4, transform.localPosition.y, transform.localPosition.z);
            }

            if (TriggerObj.transform.localPosition.z < up || TriggerObj.transform.localPosition.z > down)
            {
                TriggerObj.transform.localPosition += new Vector3(0, 0, MouseWorldMoveDirection.z);
            }
            if (TriggerObj.transform.localPosition.z < down)
            {
                TriggerObj.transform.localPosition = new Vector3(TriggerObj.transform.localPosition.x, TriggerObj.transform.localPosition.y, down);
            }
            if (TriggerObj.transform.localPosition.z > up)
            {
                TriggerObj.transform.localPosition = new Vector3(TriggerObj.transform.localPosition.x, TriggerObj.transform.localPosition.y, up);
            }
        }
    }

    #region 技能
    /// <summary>
    /// Spawns one skill item of type 0 at every point in skilItemPointList.
    /// </summary>
    public void CreateSkill()
    {
        for (int i = 0; i < skilItemPointList.Count; i++)
        {
            SkillPool._instance.Create(0, skilItemPointList[i].position);
        }
    }
    #endregion

    int _t;

    [Header("对战模式下的移动方向")]
    public Vector3 moveDir = Vector3.forward;
    [Header("对战模式下的模型旋转方向")]
    public Vector3 rotateDir = Vector3.right;

    /// <summary>
    /// Post-landing cleanup. It clears the trigger's start counters at once, then waits 0.25 s of
    /// scaled time, so a pause delays the rest. After the wait it clears all skills, drops the
    /// oldest stop entry and sets skill access for the level.
    /// </summary>
    public IEnumerator OutTime()
    {
        PlayerTrigger._instance.startNum1 = 0;
        PlayerTrigger._instance.startNum = 0;

        yield return new WaitForSeconds(0.25f);
        SkillPool._instance.DesObjAll();
        if (RoadPool._instance.allStopList.Count > 0)
        {
            // Only the first entry is removed, and only when the list is not empty.
            RoadPool._instance.allStopList.Remove(RoadPool._instance.allStopList[0]);
        }
        #region 教学关不能使用技能
        if (AppData.Instance.CurrentPoint != -1)
        {
            // Skills come back on every level except -1 and the positive multiples of 5. Level 0
            // is included, and levels 5 and 10 stay locked.
            if (AppData.Instance.CurrentPoint % 5 != 0 || AppData.Instance.CurrentPoint == 0)
            {
                SkillInfo._instance.Prohibit(false);
            }
        }
        #endregion

        #region 大招教学
        // Level -1 shows the skill panel and starts the skill tutorial.
        if (AppData.Instance.CurrentPoint == -1)
        {
            Debug.Log("大招教学...");
            RunLayer._instance.skillInfo.gameObject.SetActive(true);

            SkillInfo._instance.SkillTeach();
        }
        #endregion
    }

}
/// <summary>
/// Ball colours, numbered 0 (red) through 7 (clear) in declaration order.
/// </summary>
public enum PlayerColor
{
    red,
    black,
    yellow,
    brown,
    green,
    blue,
    pink,
    clear
}
