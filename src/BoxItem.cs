/*
 * Drives one pooled scene object whose behaviour is chosen by ObsType. OnUpdate runs every frame
 * while GameInfo reports play and branches by type: spinning, a timed spike drop, a short roll, a
 * bulge rising, paths that loop, or, for the pickup types, pulling the object toward the player or
 * an AI and parenting it there once close. Info resets per-type state when an object is placed or
 * reused, Info2 makes a pickup fly straight to a given target, and Init2 clears the pull state
 * after a landing. MoveInit followed by per-frame MoveFeiDie carries a pickup through two
 * waypoints into a SkillItem, and Down later drops it back under physics. Objects go back to the
 * pool through restore when they fall too low, hit water, touch a pillar while attached, or are
 * swapped for a fresh Box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Enums;
using JalveTia.Pool;
using DG.Tweening;

/// <summary>
/// 盒子物体控制脚本
/// </summary>
public class BoxItem : Pooled_BehaviorUnit
{

    /// <summary>
    /// Selects which branches of OnUpdate, Info, Info2 and the collision handlers apply, so a
    /// prefab set to the wrong type gets another type's behaviour and may dereference fields it
    /// never assigned.
    /// </summary>
    public ObsType ObsType;

    #region --移动障碍物的参数 XML里填写--
    [Header("移動速度")]
    public float move_speed = 5f;
    [Header("移动子节点")]
    public Transform _moveObj;
    [Header("列表循环移动")]
    public List<Vector3> Move_List = new List<Vector3>();
    [Header("当前移动的下标")]
    public int move_Index;
    #endregion
    #region --人物障碍物的参数 XML里填写--
    [Header("People动画")]
    public Animation peopleAnima;
    [Header("人物选择下标")]
    public int peopleIndex;
    [Header("人物网格")]
    public SkinnedMeshRenderer peopleMesh;
    #endregion
    #region --突刺障礙物的參數--
    [Header("突刺障礙物移動的子節點")]
    public Transform move_son;
    [Header("移動的起點")]
    public Transform move_start;
    [Header("移動的終點")]
    public Transform move_end;
    [Header("是否移動")]
    public bool _isMove = false;
    [Header("是否播放了音效")]
    public bool isPlay = false;
    #endregion
    #region --轮子障碍物参数
    [Header("轮子滚动的速度")]
    public float lunzi_speed = 8f;
    [Header("轮子是否滚动")]
    public bool _isRoll = false;
    [Header("輪子滾動計時器")]
    public float _rollTimer;
    [Header("旋轉的子節點")]
    public Transform rotate_son;
    #endregion
    #region --尖刺障礙物參數--
    [Header("尖刺障礙物參數")]
    public Transform jianci;
    public Transform yingzi;
    public Transform upPos;
    public Transform downPos;
    public float _speed = 3f;
    /// <summary>
    /// Set when the spike lands, which stops further drop frames and the landing sound until Info
    /// clears it.
    /// </summary>
    private bool isDown = false;
    [Header("是否是第一次与球距离接近")]
    public bool isFirstClose;
    [Header("地板上的Box是否向球球移动")]
    public bool isToBall = false;
    [Header("是否吸附")]
    public bool isIn = false;
    [Header("粘附的Box是否开始移动")]
    public bool isMove = false;
    [Header("到达吸引距离的移动方向")]
    public Vector3 dir = Vector3.zero;
    [Header("外部赋值的初始速度")]
    float set_Speed = 0.3f;
    [Header("吸引的初始速度")]
    float s_speed = 0.3f;
    [Header("速度的改变量")]
    public float _step = 0.01f;
    [Header("粘附的Box是否开始掉落")]
    public bool _down = false;
    #endregion
    #region --齿轮障碍物参数--
    [Header("齿轮障碍物子节点对象")]
    public Transform son_chilun;
    [Header("齿轮出现时闪动计时器")]
    public int shakeTimer;
    [Header("闪动次数")]
    public int shakeNum;
    [Header("是否闪动")]
    public bool isShake;
    #endregion
    #region --柱子障碍物参数--
    [Header("柱子子节点")]
    public Transform _zhuzi;
    #endregion
    #region --球的参数--
    [Header("球爆炸半径设置")]
    public float radius = 4f;
    [Header("球的触发盒子")]
    public Transform ballTri;
    #endregion
    #region --自转的障碍物--
    [Header("是否自转")]
    public bool isRotate = false;
    [Header("是否有吸力的")]
    public bool suction = false;
    #endregion
    #region --升级--
    [Header("是否改变了大小")]
    bool changeSize = false;
    [Header("初始大小")]
    public Vector3 startV3 = Vector3.zero;
    /// <summary>
    /// Scale target for the MoveFeiDie shrink tween. It is private and only set here, so it stays
    /// Vector3.zero and the object shrinks to nothing.
    /// </summary>
    Vector3 v0 = Vector3.zero;
    #endregion
    #region --盒子沿着射线靠近球的移动方式start--
    int t1 = 0;
    int dropWait = 0;
    /// <summary>
    /// World-space speed, in units per second, used while isMove is true. Every reset sets it to
    /// 25.
    /// </summary>
    float box_speed;
    /// <summary>
    /// Transform the object is pulled toward and later parented to: the player trigger, an AI
    /// trigger, or the target passed to Info2.
    /// </summary>
    public Transform p;
    #region ----
    bool _isChange = false;
    bool isChange = false;
    #endregion
    #endregion
    #region --飞碟吸盘--
    bool moveFeidie0 = false;
    bool moveFeidie1 = false;
    /// <summary>
    /// First waypoint for MoveFeiDie. It is cleared when reached, which ends stage one.
    /// </summary>
    Transform obj0;
    /// <summary>
    /// Second waypoint for MoveFeiDie. It is cleared when reached, which ends stage two.
    /// </summary>
    Transform obj1;
    /// <summary>
    /// Object that receives this object as a child, and whose SkillItem list gets this object, when
    /// stage two ends.
    /// </summary>
    Transform feidieObj;
    #endregion
    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {

    }


    protected override void OnUpdate()
    {
        // Nothing at all runs, not even the low-fall recycling, before GameInfo exists or while it
        // is not playing.
        if (null == GameInfo.Instance) { return; }
        if (!GameInfo.Instance.isPlaying) { return; }

        if (ObsType == ObsType.Shizijia)
        {
            // Turns about the local up axis at 100 degrees per second.
            transform.Rotate(-Vector3.up * 100 * Time.deltaTime);
        }
        if (ObsType == ObsType.Chilun)
        {
            // In Checkpoint mode the Chilun spins at once. In other modes it first flashes, with
            // its collider left off by Info, and only starts spinning after the flashing ends.
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                transform.Rotate(-Vector3.up * 100 * Time.deltaTime);
            }
            else
            {
                if (!isShake)
                {
                    shakeTimer++;
                    if (shakeTimer >= 10)
                    {
                        shakeTimer = 0;
                        shakeNum++;
                        if (son_chilun.gameObject.activeInHierarchy)
                        {
                            son_chilun.gameObject.SetActive(false);
                        }
                        else
                        {
                            son_chilun.gameObject.SetActive(true);
                        }
                    }
                    if (shakeNum >= 10)
                    {
                        shakeNum = 0;
                        // Forces the child visible and turns its collider on, so it ends in a
                        // known state whatever the last toggle left.
                        son_chilun.gameObject.SetActive(true);
                        son_chilun.GetComponent<BoxCollider>().enabled = true;
                        isShake = true;
                    }
                }
                else
                {
                    transform.Rotate(-Vector3.up * 100 * Time.deltaTime);
                }
            }
        }
        if (ObsType == ObsType.Jianci)
        {
            // Triggers once the spike is within 8 units ahead of the player on z. Objects behind
            // the player also pass this test, because the difference goes negative.
            if (transform.position.z - PlayerTrigger._instance.transform.position.z <= 8)
            {
                if (!isDown)
                {
                    jianci.GetComponent<MeshRenderer>().enabled = true;
                    yingzi.GetComponent<MeshRenderer>().enabled = true;
                    dropWait++;
                    // dropWait counts the 30 frames. It is reset when the spike lands, so a later
                    // drop starts the wait again.
                    if (dropWait >= 30)
                    {
                        // Moves at most _speed units per frame, with no deltaTime, so a _speed of
                        // 3 covers 30 units in 10 frames.
                        jianci.position = Vector3.MoveTowards(jianci.position, downPos.position, _speed);
                    }
                    // Counts as landed within 1 unit above downPos. If the spike already starts
                    // that low, it lands on the first frame in range without moving.
                    if (jianci.position.y - downPos.position.y <= 1)
                    {
                        SoundManager.Instance.Play(SoundId.Jianci);
                        dropWait = 0;
                        isDown = true;
                    }
                }
            }
        }
        if (ObsType == ObsType.Lunzi)
        {
            // Starts within 20 units on z and moves along the object's local back direction at
            // lunzi_speed. The child spins at ten times that rate, which is 80 degrees per second
            // with the default speed of 8.
            if (transform.position.z - PlayerTrigger._instance.transform.position.z <= 20)
            {
                if (!_isRoll)
                {
                    transform.Translate(-Vector3.forward * Time.deltaTime * lunzi_speed);
                    rotate_son.Rotate(Vector3.up * lunzi_speed * Time.deltaTime * 10);
                    _rollTimer += Time.deltaTime;
                    // _rollTimer sums deltaTime, so the roll lasts 3 seconds of play and moves
                    // about 24 units at the default speed.
                    if (_rollTimer >= 3)
                    {
                        _rollTimer = 0;
                        _isRoll = true;
                    }
                }
            }
        }
        if (ObsType == ObsType.Bulge)
        {
            if (transform.position.z - PlayerTrigger._instance.transform.position.z <= 10)
            {
                if (!_isMove)
                {
                    if (!isPlay)
                    {
                        SoundManager.Instance.Play(SoundId.Bulge);
                        isPlay = true;
                    }
                    // Moves 0.5 local units per frame toward move_end, then snaps exactly onto it
                    // once within 0.1 units.
                    move_son.localPosition = Vector3.MoveTowards(move_son.localPosition, move_end.localPosition, 0.5f);
                    if (Vector3.Distance(move_son.localPosition, move_end.localPosition) <= 0.1f)
                    {
                        move_son.localPosition = move_end.localPosition;
                        _isMove = true;
                    }
                }
            }
        }
        //第一种移动的障碍物
        if (ObsType == ObsType.Box || ObsType == ObsType.Spike
            || ObsType == ObsType.Qiu
            || ObsType == ObsType.Triangle || ObsType == ObsType.Cross || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
            || ObsType == ObsType.People || ObsType == ObsType.Money || ObsType == ObsType.Car_1 || ObsType == ObsType.Car_2
            || ObsType == ObsType.Coin || ObsType == ObsType.Jindan
            || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass
            || ObsType == ObsType.Gun_1 || ObsType == ObsType.Gun_2
            || ObsType == ObsType.Lipstick_1 || ObsType == ObsType.Lipstick_2 || ObsType == ObsType.Lipstick_3)
        {
            // Runs before the pull logic, so a waypoint move started by MoveInit sets isToBall and
            // isIn this frame and the pull blocks below skip the object.
            MoveFeiDie();
            suction = true;
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                if (transform.position.z - PlayerTrigger._instance.transform.position.z <= 5 && !_isChange)
                {
                    _isChange = true;
                }
                // Radius is 3.6 when CurrentPoint is 0, and otherwise curTank times 0.05 plus
                // 1.06. For example, curTank 10 gives 1.56. The pull starts only while the player
                // is moving forward and the object has not been taken or dropped before.
                if (Vector3.Distance(transform.position, PlayerTrigger._instance.transform.position) <= (AppData.Instance.CurrentPoint == 0 ? 3.6f : AppData.Instance.curTank * 0.05f + 1.06f) && !isToBall && !isFirstClose && !_down && PlayerControl._instance.moveZ)
                {
                    // The collider becomes a trigger and the rigidbody kinematic, so physics stops
                    // pushing the object while code moves it.
                    GetComponent<BoxCollider>().enabled = true;
                    GetComponent<BoxCollider>().isTrigger = true;
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    p = PlayerTrigger._instance.transform;
                    isToBall = true;
                    isFirstClose = true;
                    dir = (PlayerTrigger._instance.transform.position - transform.position).normalized;
                }
                if (isToBall && !isIn)
                {
                    dir = (p.position - transform.position).normalized;
                    // LookAt followed by a local forward Translate moves the object s_speed units
                    // straight toward p. With the default 0.3 it closes 3 units in 10 frames.
                    transform.LookAt(p);
                    transform.Translate(Vector3.forward * (s_speed));
                }
                // Attaches at 1 unit from p in Checkpoint mode. Parenting to p makes it follow the
                // player, and its collider is switched off.
                if (isToBall && !isIn && Vector3.Distance(transform.position, p.position) <= 1)
                {
                    if (ObsType == ObsType.People)
                    {
                        peopleAnima.Stop();
                    }
                    isIn = true;
                    isToBall = false;
                    transform.SetParent(p);
                    GetComponent<BoxCollider>().enabled = false;
                    // Only the player's trigger also counts the object in MyBoxNum. An AI only
                    // gets it added to its myBoxes.
                    if (p.GetComponent<PlayerTrigger>() != null)
                    {
                        PlayerTrigger._instance.myBoxes.Add(this);
                        PlayerTrigger._instance.MyBoxNum++;
                    }
                    else
                    {
                        p.GetComponent<AIPlayerTrigger>().myBoxes.Add(this);
                    }

                }
                if (isMove)
                {
                    // Space.World makes this follow world forward and ignore the object's own
                    // rotation, covering box_speed units per second.
                    transform.Translate(Vector3.forward * Time.deltaTime * box_speed, Space.World);
                }
                if (_down)
                {
                    // Uses localPosition, so the -50 limit is measured in the parent's space while
                    // the object is still parented.
                    if (transform.localPosition.y <= -50)
                    {
                        _down = false;
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().isKinematic = true;
                        // GetComponent<BoxItem>() returns this component, so this removes the
                        // object from the player's list before pooling it.
                        PlayerTrigger._instance.myBoxes.Remove(GetComponent<BoxItem>());
                        GetComponent<BoxItem>().restore();
                    }
                }
            }
            else
            {
                //被玩家吸引
                if (!isToBall && !isFirstClose && !_down)
                {

                    // In the other modes the grab radius grows with the player's size: 0.05 plus
                    // ControlObj's x scale. A scale of 2 grabs within 2.05 units.
                    if (PlayerControl._instance.moveZ && Vector3.Distance(transform.position, PlayerTrigger._instance.transform.position) <= 0.05f + PlayerControl._instance.ControlObj.localScale.x)
                    {
                        GetComponent<BoxCollider>().enabled = true;
                        GetComponent<BoxCollider>().isTrigger = true;
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().isKinematic = true;
                        p = PlayerTrigger._instance.transform;
                        isToBall = true;
                        isFirstClose = true;
                        dir = (PlayerTrigger._instance.transform.position - transform.position).normalized;
                    }
                    else
                    {
                        // Checked only when the player did not grab the object this frame. The
                        // first moving AI in list order that is close enough takes it, and the
                        // break stops the others.
                        for (int i = 0; i < MonoSingleton<GameInfo>.Instance.AIPlayers.Count; i++)
                        {
                            if (MonoSingleton<GameInfo>.Instance.AIPlayers[i].moveZ)
                            {
                                if (Vector3.Distance(transform.position, MonoSingleton<GameInfo>.Instance.AIPlayers[i].transform.position) <= 0.05f + MonoSingleton<GameInfo>.Instance.AIPlayers[i].AITriggerObj.ControlObj.localScale.x)
                                {
                                    GetComponent<BoxCollider>().enabled = true;
                                    GetComponent<BoxCollider>().isTrigger = true;
                                    GetComponent<Rigidbody>().useGravity = false;
                                    GetComponent<Rigidbody>().isKinematic = true;
                                    p = MonoSingleton<GameInfo>.Instance.AIPlayers[i].AITriggerObj.transform;
                                    isToBall = true;
                                    isFirstClose = true;
                                    dir = (MonoSingleton<GameInfo>.Instance.AIPlayers[i].transform.position - transform.position).normalized;
                                    break;
                                }
                            }

                        }
                    }
                }

                if (isToBall && !isIn)
                {
                    if (p.GetComponent<PlayerTrigger>() != null)
                    {
                        // If the target stops moving forward before the object arrives, the object
                        // is not attached. A new white Box at scale 0.2 is spawned elsewhere, this
                        // object returns to the pool, and return skips the rest of this frame's
                        // update.
                        if (!PlayerControl._instance.moveZ)
                        {
                            float x = 0;
                            float first = 0;
                            float second = 0;
                            // x is drawn from -8 to 8 and z from within 8 minus the absolute value
                            // of x, so spawns stay inside a diamond of half-width 8. For example,
                            // x = 3 gives z between -5 and 5.
                            x = Random.Range(-8f, 8f);

                            first = 0;
                            second = 0;
                            if (x >= 0)
                            {
                                first = -(8 - x);
                                second = 8 - x;
                            }
                            else
                            {
                                first = -(8 + x);
                                second = 8 + x;
                            }
                            BoxPool._instance.CreateOne(new Vector3(x, -0.4f, Random.Range(first, second)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                            restore();
                            return;
                        }
                    }
                    else
                    {
                        // Same replacement rule for an AI target, using the moving flag of that
                        // AI's control.
                        if (!p.GetComponent<AIPlayerTrigger>().AIPlayerControl.moveZ)
                        {
                            float x = 0;
                            float first = 0;
                            float second = 0;
                            x = Random.Range(-8f, 8f);
                            first = 0;
                            second = 0;
                            if (x >= 0)
                            {
                                first = -(8 - x);
                                second = 8 - x;
                            }
                            else
                            {
                                first = -(8 + x);
                                second = 8 + x;
                            }
                            BoxPool._instance.CreateOne(new Vector3(x, -0.4f, Random.Range(first, second)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                            restore();
                            return;
                        }
                    }

                    // Debug.DrawLine only draws in the Scene view, so the pull line can be seen
                    // while testing.
                    Debug.DrawLine(transform.position, p.transform.position);
                    transform.LookAt(p);
                    transform.Translate(Vector3.forward * (s_speed));
                }

                if (isToBall && !isIn)
                {
                    // The attach distance is 0.2 plus half the target's x scale, so a scale of 2
                    // attaches at 1.2 units, inside the 2.05 grab radius. The target's scale is
                    // read fresh each frame.
                    if (Vector3.Distance(transform.position, p.position) <= 0.2f + (p.GetComponent<PlayerTrigger>() == null ? p.GetComponent<AIPlayerTrigger>().ControlObj.localScale.x / 2 : PlayerControl._instance.ControlObj.localScale.x / 2))
                    {
                        if (ObsType == ObsType.People)
                        {
                            peopleAnima.Stop();
                        }
                        isIn = true;
                        isToBall = false;
                        transform.SetParent(p);
                        GetComponent<BoxCollider>().enabled = false;
                        // Repeats the trigger and kinematic settings, so the state is correct even
                        // if a collision handler reset the object during the pull.
                        GetComponent<BoxCollider>().isTrigger = true;
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().isKinematic = true;
                        if (p.GetComponent<PlayerTrigger>() != null)
                        {
                            PlayerTrigger._instance.myBoxes.Add(this);
                            PlayerTrigger._instance.MyBoxNum++;
                        }
                        else
                        {
                            p.GetComponent<AIPlayerTrigger>().myBoxes.Add(this);
                        }
                    }
                }
            }
        }
        #region
        if (ObsType == ObsType.Zhuzi)
        {
            // Only the child _zhuzi spins, at 100 degrees per second, so the root transform keeps
            // its pose.
            _zhuzi.Rotate(Vector3.up * 100 * Time.deltaTime);
        }
        #endregion
        #region --Obs物体旋转--
        if (ObsType == ObsType.Obs_1 || ObsType == ObsType.Obs_2 || ObsType == ObsType.Obs_3 || ObsType == ObsType.Obs_4
                                || ObsType == ObsType.Obs_5 || ObsType == ObsType.Obs_6 || ObsType == ObsType.Obs_7 || ObsType == ObsType.Obs_8
                                || ObsType == ObsType.Obs_9 || ObsType == ObsType.Obs_10 || ObsType == ObsType.Coin || ObsType == ObsType.Jindan || ObsType == ObsType.Key)
        {
            // Turns 3 degrees per frame, not scaled by time, and only while idle. Coin and Jindan
            // also pass this check and are also pickups, so they stop spinning once they are
            // pulled or attached.
            if (isRotate && !isToBall && !isIn)
            {
                transform.Rotate(Vector3.up * 3);
            }
        }
        #endregion
        #region --Obs物体自动移动--
        if (ObsType == ObsType.Obs_1 || ObsType == ObsType.Obs_2 || ObsType == ObsType.Obs_3 || ObsType == ObsType.Obs_4
                                || ObsType == ObsType.Obs_5 || ObsType == ObsType.Obs_6 || ObsType == ObsType.Obs_7 || ObsType == ObsType.Obs_8
                                || ObsType == ObsType.Obs_9 || ObsType == ObsType.Obs_10)
        {
            if (_moveObj != null)
            {
                if (Move_List.Count > 1)
                {
                    // Steps to the next point once within 0.1 units, then moves 0.1 units per
                    // frame. The step size equals the arrival threshold, so each point is reached
                    // exactly.
                    if (Vector3.Distance(_moveObj.localPosition, Move_List[move_Index]) <= 0.1f)
                    {
                        move_Index++;
                        if (move_Index >= Move_List.Count)
                        {
                            move_Index = 0;
                        }
                    }
                    _moveObj.localPosition = Vector3.MoveTowards(_moveObj.localPosition, Move_List[move_Index], 0.1f);
                }
            }
        }
        #endregion
        #region --盒子高度太低回收--

        // Any type that falls to world y -300 or below goes back to the pool, which covers objects
        // that fell off the level.
        if (transform.position.y <= -300)
        {
            restore();
        }
        #endregion

    }
    /// <summary>
    /// Only forwards to the pool base. Per-type state is not reset here, so Info or Info2 must run
    /// before the object is used again.
    /// </summary>
    public override void restore()
    {
        base.restore();
    }

    /// <summary>
    /// 第一次创建盒子之后通过该方法移动到指定的位置
    /// </summary>
    public void Info2(Transform target)
    {
        #region --Box对象通过属性条件的初始化--
        // Only the pickup types are set up. For other types the call does nothing.
        if (ObsType == ObsType.Box || ObsType == ObsType.Spike
                              || ObsType == ObsType.Qiu
                               || ObsType == ObsType.Cross
                               || ObsType == ObsType.Triangle || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
                               || ObsType == ObsType.People || ObsType == ObsType.Money || ObsType == ObsType.Car_1 || ObsType == ObsType.Car_2
                               || ObsType == ObsType.Coin || ObsType == ObsType.Jindan
                               || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass
                               || ObsType == ObsType.Gun_1 || ObsType == ObsType.Gun_2
                               || ObsType == ObsType.Lipstick_1 || ObsType == ObsType.Lipstick_2 || ObsType == ObsType.Lipstick_3)
        {
            if (ObsType == ObsType.People)
            {
                switch (peopleIndex)
                {
                    case 0:
                        peopleAnima.Play("People0Dance1");
                        break;
                    case 1:
                        peopleAnima.Play("People0Dance2");
                        break;
                    case 2:
                        peopleAnima.Play("People0Dance3");
                        break;
                }
                peopleMesh.material = BoxPool._instance.peopleMatList[peopleIndex];
            }
            // Sets up a pull that already counts as started: p is the given target, isToBall and
            // isFirstClose are true, and isIn is false. OnUpdate's pull branch then moves the
            // object toward target without needing a proximity check.
            t1 = 0;
            p = target;
            isIn = false;
            isFirstClose = true;
            isToBall = true;
            dir = Vector3.zero;
            s_speed = set_Speed;
            box_speed = 25f;
            _down = false;
            isMove = false;
            GetComponent<BoxCollider>().enabled = true;
            // The collider stays solid rather than a trigger here. The capture branches in
            // OnUpdate set trigger mode only when a proximity check fires.
            GetComponent<BoxCollider>().isTrigger = false;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
            transform.localRotation = new Quaternion(0, 0, 0, 0);
        }
        #endregion
    }
    /// <summary>
    /// 初始化Box，可以摆放在场景中
    /// </summary>
    public void Info()
    {
        #region --初始化飞碟--
        // Cancels any waypoint move left from an earlier use, so a reused object is not carried
        // off by MoveFeiDie.
        moveFeidie0 = false;
        moveFeidie1 = false;
        #endregion
        #region --初始化齿轮--
        if (ObsType == ObsType.Chilun)
        {
            isShake = false;
            shakeTimer = 0;
            shakeNum = 0;
            son_chilun.gameObject.SetActive(true);
            // In Checkpoint mode the Chilun can hit the player at once. In other modes the
            // collider waits for the flashing in OnUpdate to finish.
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                son_chilun.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                son_chilun.GetComponent<BoxCollider>().enabled = false;
            }
        }
        #endregion
        #region --第一种类型移动的盒子--
        if (ObsType == ObsType.Box || ObsType == ObsType.Spike
                              || ObsType == ObsType.Qiu
                               || ObsType == ObsType.Cross
                               || ObsType == ObsType.Triangle || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
                               || ObsType == ObsType.People || ObsType == ObsType.Money || ObsType == ObsType.Car_1 || ObsType == ObsType.Car_2
                               || ObsType == ObsType.Coin || ObsType == ObsType.Jindan
                               || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass
                               || ObsType == ObsType.Gun_1 || ObsType == ObsType.Gun_2
                               || ObsType == ObsType.Lipstick_1 || ObsType == ObsType.Lipstick_2 || ObsType == ObsType.Lipstick_3)
        {
            _isChange = false;
            if (ObsType == ObsType.Box || ObsType == ObsType.Spike
                               || ObsType == ObsType.Qiu
                                || ObsType == ObsType.Cross
                                || ObsType == ObsType.Triangle || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
                                || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass)
            {
                // Only the plain-mesh pickups have a MeshRenderer on the root that is re-enabled.
                // People, cars, money, guns and lipsticks are not touched here.
                GetComponent<MeshRenderer>().enabled = true;
            }
            if (ObsType == ObsType.People)
            {
                switch (peopleIndex)
                {
                    case 0:
                        peopleAnima.Play("People0Dance1");
                        break;
                    case 1:
                        peopleAnima.Play("People0Dance2");
                        break;
                    case 2:
                        peopleAnima.Play("People0Dance3");
                        break;
                }
                peopleMesh.material = BoxPool._instance.peopleMatList[peopleIndex];
            }
            // Clearing p and every pull flag makes the object free to be grabbed again by the
            // proximity checks in OnUpdate.
            t1 = 0;
            p = null;
            isIn = false;
            isFirstClose = false;
            isToBall = false;
            dir = Vector3.zero;
            s_speed = set_Speed;
            box_speed = 25f;
            _down = false;
            isMove = false;
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<BoxCollider>().isTrigger = false;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
            if (ObsType == ObsType.Box || ObsType == ObsType.Spike
                || ObsType == ObsType.Qiu
                 || ObsType == ObsType.Cross
                 || ObsType == ObsType.Triangle || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
                 || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass
                 || ObsType == ObsType.Coin || ObsType == ObsType.Jindan)
            {
                transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
            if (ObsType == ObsType.People || ObsType == ObsType.Car_1 || ObsType == ObsType.Car_2 || ObsType == ObsType.Money
                || ObsType == ObsType.Gun_1 || ObsType == ObsType.Gun_2
                || ObsType == ObsType.Lipstick_1 || ObsType == ObsType.Lipstick_2 || ObsType == ObsType.Lipstick_3)
            {
                // These model types are turned 180 degrees about y, while the types in the branch
                // above get a fixed local rotation.
                transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }

        }
        #endregion
        #region --初始化尖刺参数--
        if (ObsType == ObsType.Jianci)
        {
            // The spike and its yingzi renderer are hidden and the spike goes back to upPos. They
            // reappear only when the player comes within range in OnUpdate.
            jianci.GetComponent<MeshRenderer>().enabled = false;
            jianci.position = upPos.position;
            yingzi.GetComponent<MeshRenderer>().enabled = false;
            isDown = false;
        }
        #endregion
        #region --初始化轮子参数
        if (ObsType == ObsType.Lunzi)
        {
            _isRoll = false;
            _rollTimer = 0;
        }
        #endregion
        #region --初始化突刺参数
        if (ObsType == ObsType.Bulge)
        {
            isPlay = false;
            _isMove = false;
            // Puts the bulge child back at its start, so the rise replays on the next approach.
            move_son.localPosition = move_start.localPosition;
        }
        #endregion
        #region --球的初始化参数
        if (ObsType == ObsType.Ball)
        {
            ballTri.GetComponent<SphereCollider>().radius = radius;
        }
        #endregion
        #region --墙 Obs初始化--
        if (ObsType == ObsType.Obs_1 || ObsType == ObsType.Obs_2 || ObsType == ObsType.Obs_3 || ObsType == ObsType.Obs_4
                                || ObsType == ObsType.Obs_5 || ObsType == ObsType.Obs_6 || ObsType == ObsType.Obs_7 || ObsType == ObsType.Obs_8
                                || ObsType == ObsType.Obs_9 || ObsType == ObsType.Obs_10)
        {
            // With a path, the mover starts on its first point. With one point or none, it sits at
            // the local origin and OnUpdate leaves it there.
            if (_moveObj != null && Move_List.Count > 1)
            {
                move_Index = 0;
                _moveObj.localPosition = Move_List[move_Index];
            }
            else if (_moveObj != null)
            {
                _moveObj.localPosition = Vector3.zero;
            }
        }
        #endregion

    }
    /// <summary>
    /// 重置落地后需要移动的状态
    /// </summary>
    public void Init2()
    {
        // Clears only the pull state. The collider and rigidbody settings stay as they are, so a
        // landed object keeps its physics until a new grab switches it to a kinematic trigger.
        p = null;
        isIn = false;
        isFirstClose = false;
        isToBall = false;
        dir = Vector3.zero;
        s_speed = set_Speed;
        box_speed = 25f;
        _down = false;
        isMove = false;
    }
    void OnCollisionEnter(Collision collision)
    {

        #region --战斗模式下的落地反应--
        // In WarMode a pickup that lands on an object tagged Plane can be grabbed again, because
        // Init2 clears isFirstClose and _down.
        if (GameInfo.Instance._gameMode == GameMode.WarMode)
        {
            if (ObsType == ObsType.Box || ObsType == ObsType.Spike
                            || ObsType == ObsType.Qiu
                             || ObsType == ObsType.Cross
                             || ObsType == ObsType.Triangle || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
                             || ObsType == ObsType.People || ObsType == ObsType.Money || ObsType == ObsType.Car_1 || ObsType == ObsType.Car_2
                             || ObsType == ObsType.Coin || ObsType == ObsType.Jindan
                             || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass
                             || ObsType == ObsType.Gun_1 || ObsType == ObsType.Gun_2
                             || ObsType == ObsType.Lipstick_1 || ObsType == ObsType.Lipstick_2 || ObsType == ObsType.Lipstick_3)
            {
                if (collision.gameObject.tag.Equals("Plane"))
                {
                    Init2();
                }
            }
        }
        #endregion
        #region --判断物体是否掉落到水里--
        // Only solid contacts count here. A collider set as a trigger during a pull does not raise
        // OnCollisionEnter.
        if (collision.gameObject.tag.Equals("waterDown"))
        {
            if (ObsType == ObsType.Box || ObsType == ObsType.Spike
                             || ObsType == ObsType.Qiu
                              || ObsType == ObsType.Cross
                              || ObsType == ObsType.Triangle || ObsType == ObsType.Pyramid || ObsType == ObsType.Polyhedron
                              || ObsType == ObsType.Diamond || ObsType == ObsType.Cylinder || ObsType == ObsType.Hourglass
                              || ObsType == ObsType.People || ObsType == ObsType.Money || ObsType == ObsType.Car_1 || ObsType == ObsType.Car_2
                              || ObsType == ObsType.Coin || ObsType == ObsType.Jindan
                              || ObsType == ObsType.Gun_1 || ObsType == ObsType.Gun_2
                              || ObsType == ObsType.Lipstick_1 || ObsType == ObsType.Lipstick_2 || ObsType == ObsType.Lipstick_3)
            {
                // Only WarMode spawns a replacement Box, using the same diamond-shaped random
                // placement as OnUpdate. In every mode the object itself returns to the pool.
                if (GameInfo.Instance._gameMode == GameMode.WarMode)
                {
                    float x = 0;
                    float first = 0;
                    float second = 0;
                    x = Random.Range(-8f, 8f);

                    first = 0;
                    second = 0;
                    if (x >= 0)
                    {
                        first = -(8 - x);
                        second = 8 - x;
                    }
                    else
                    {
                        first = -(8 + x);
                        second = 8 + x;
                    }
                    BoxPool._instance.CreateOne(new Vector3(x, -0.4f, Random.Range(first, second)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                }
                restore();
            }
        }
        #endregion
    }
    void OnTriggerEnter(Collider other)
    {
        // Applies only to objects tagged Cube that are parented to the player trigger. Objects
        // attached to an AI or still loose are not affected by a Zhuzi.
        if (transform.tag.Equals("Cube"))
        {
            if (other.tag.Equals("Zhuzi"))
            {
                if (transform.parent == PlayerTrigger._instance.transform)
                {
                    PlayerTrigger._instance.myBoxes.Remove(this);
                    restore();
                }
            }
        }
    }

    public void MoveInit(Transform _feidieObj, Transform _obj0, Transform _obj1)
    {
        // changeSize is only set here, and nothing else in the class reads it.
        changeSize = true;
        obj0 = _obj0;
        obj1 = _obj1;
        // Starts stage one. MoveFeiDie, which OnUpdate calls each frame for pickup types, then
        // moves the object to obj0 and then to obj1.
        moveFeidie0 = true;
        moveFeidie1 = false;
        feidieObj = _feidieObj;
    }

    public void MoveFeiDie()
    {
        if (moveFeidie0 && obj0 != null)
        {
            if (ObsType == ObsType.People)
            {
                peopleAnima.Stop();
            }
            isToBall = true;
            isFirstClose = true;
            isIn = true;
            // Moves 20 units per second toward obj0. Setting isToBall, isFirstClose and isIn each
            // frame keeps the pull and capture code away from the object.
            transform.position = Vector3.MoveTowards(transform.position, obj0.position, Time.deltaTime * 20f);
            if ((transform.position - obj0.position).magnitude <= 0.5f)
            {
                // People shrink over 1.5 seconds and other types over 1 second. The tween runs on
                // its own while stage two moves the object.
                if (ObsType == ObsType.People)
                {
                    transform.DOScale(v0, 1.5f);
                }
                else
                {
                    transform.DOScale(v0, 1f);
                }
                obj0 = null;
                moveFeidie0 = false;
                moveFeidie1 = true;
            }
            // Spins about the local left axis at 300 degrees per second in both stages.
            transform.Rotate(Vector3.left * Time.deltaTime * 300f);
        }
        if (moveFeidie1 && obj1 != null)
        {
            transform.Rotate(Vector3.left * Time.deltaTime * 300f);
            // Stage two is slower, at 15 units per second, and ends within 0.5 units of obj1.
            transform.position = Vector3.MoveTowards(transform.position, obj1.position, Time.deltaTime * 15f);
            if ((transform.position - obj1.position).magnitude <= 0.5f)
            {
                // The object is recorded in the SkillItem's xishouList and parented to feidieObj,
                // so it then moves with that object. Clearing obj1 stops stage two, even though
                // moveFeidie1 stays true.
                feidieObj.GetComponent<SkillItem>().xishouList.Add(this.gameObject);
                transform.SetParent(feidieObj);
                obj1 = null;
                moveFeidie0 = false;
                moveFeidie1 = true;

            }
        }
    }
    /// <summary> 放下飞碟偷到的道具 </summary>
    public IEnumerator Down(Vector3 _target)
    {
        // Scales back to startV3 almost at once, undoing the shrink from MoveFeiDie, before the
        // move starts.
        transform.DOScale(startV3, 0.05f);
        Sequence MoveSeq = DOTween.Sequence();
        MoveSeq.Append(transform.DOMove(_target, 0.3f));
        // Physics comes back only after the 0.3 second move finishes. Gravity is on and the
        // rigidbody is not kinematic, so the object then falls onto the surface under _target.
        MoveSeq.AppendCallback(() =>
        {
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<BoxCollider>().isTrigger = false;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
        });
        // Yields once and ends. The DOTween sequence keeps running without the coroutine.
        yield return null;
    }
}
