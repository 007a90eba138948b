/*
 * Steers one AI ball in battle mode. Init rolls attack timing and turn rate from the difficulty
 * tier, resets per-round state and fills AI_playerInfo. Relive puts the ball back at a random
 * spot. While the game is playing, FixedUpdate either plays out a decaying bounce or runs normal
 * steering, then pins the ball to y = 0. In normal steering, the chase in MoveCase3 or the raycast
 * check in MoveCase4 picks a target yaw in Dir and raises isTurnDir, and ModelMoveWar slerps
 * toward that yaw while always moving forward.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class AIPlayerControl : MonoBehaviour
{
    [Header("磁力特效大小控制")]
    public GameObject AI_Cili;
    public PlayerType PlayerType = PlayerType.AIPlayer;
    /// <summary>
    /// Init replaces this with AppData.Instance.AI_LvList[lv_Index]. Values 1 to 6 each choose
    /// their own tier, and any other value, zero included, gets the last tier.
    /// </summary>
    [Header("AI难度")]
    public int LV = 1;
    [Header("AI下标")]
    public int lv_Index;

    /// <summary>
    /// Init fills the name, avatar index and crown. FixedUpdate refreshes _killNum and _boxNum
    /// every step while playing, even when the ball is not moving.
    /// </summary>
    public PlayerInfo AI_playerInfo = new PlayerInfo();
    [Header("左边距")]
    public float left = -2.4f;
    [Header("右边距")]
    public float right = 2.4f;
    [Header("上边距")]
    public float up = 2f;
    [Header("下边距")]
    public float down = -7f;
    /// <summary>
    /// ModelMoveWar advances speed * 1000 units per second along forward, so 0.006 gives 6 units a
    /// second.
    /// </summary>
    [Header("左右上下移动的速度")]
    public float speed = 0.006f;
    [Header("左右移动的速度")]
    private float speedLeftRight = 70f;
    [Header("前后移动的速度")]
    private float speedUpDown = 70f;
    [Header("前进速度")]
    public float forwardSpeed = 0.2f;

    [Header("是否正在攻击敌人")]
    public bool isAttack = false;
    [Header("转向速度")]
    public float turnSpeed = 0f;
    [Header("攻击时间间隔")]
    public float attackCD = 0;
    [Header("限定攻击次数")]
    public int AttackNum = 0;
    [Header("当前攻击次数")]
    public int _attackTimes = 0;
    [Header("攻击计时器")]
    public float _attackT = 0f;
    [Header("缩放动画")]
    public Animation zoomAnima;
    [Header("AI射线发射点")]
    public Transform _shoot;
    [Header("敌人列表")]
    public List<Transform> EnemyList;
    [Header("移動方式選擇")]
    public int _index;
    [Header("击杀数量")]
    public int AI_killNum;
    [Header("对战模式第一名皇冠")]
    public GameObject Top;
    [Header("头像下标")]
    public int _touxiang;
    [Header("AI名字")]
    public string _name;
    [Header("AI头顶名字")]
    public TextMeshPro AI_Name;
    [Header("AI頭頂名字顯示位置")]
    public Transform namePos;
    [Header("暫時收集的Box")]
    public int getNum;
    [Header("子节点球")]
    public AIPlayerTrigger AITriggerObj;
    [Header("开始往前移动")]
    public bool moveZ = false;
    private float objX;
    private float objZ;

    /// <summary>
    /// Bounce state for MoveWarMode: _isTri turns it on, _dir is its direction, _triSpeed its
    /// current speed and _tTimer its step count.
    /// </summary>
    public float _tTimer;
    [Header("反彈")]
    public bool _isTri;
    private int timer1 = 0;
    private int timer2 = 0;
    private Transform target;

    public Vector3 _dir = Vector3.zero;
    private float _tSpeed = 15f;
    [Header("反弹初速度")]
    public float _triSpeed = 15f;
    [Header("反弹加速度")]
    public float _tri_aSpeed = 0.5f;

    [Header("是否转向")]
    public bool isTurnDir = false;

    private Vector3 Dir = Vector3.zero;
    void Start()
    {
        moveZ = false;
    }
    /// <summary>
    /// It calls AITriggerObj.Init before copying that object's _AI_LV and box count into
    /// AI_playerInfo, so that order must hold. It leaves moveZ false, so the ball stays still and
    /// its name stays hidden until moveZ is set.
    /// </summary>
    public void Init()
    {
        AI_Cili.gameObject.SetActive(true);
        start = transform.localPosition;
        end = Vector3.zero;
        isTurnDir = false;
        LV = AppData.Instance.AI_LvList[lv_Index];

        if (LV==1)
        {
            attackCD = 0;
            AttackNum = 0;
            turnSpeed = UnityEngine.Random.Range(0.1f, 0.15f);
        }
        else if (LV==2)
        {
            attackCD = UnityEngine.Random.Range(15f, 20f);
            AttackNum = 1;
            turnSpeed = UnityEngine.Random.Range(0.15f, 0.25f);
        }
        else if (LV==3)
        {
            attackCD = UnityEngine.Random.Range(15f, 20f);
            // Random.Range with ints excludes the upper bound, so (2, 4) gives 2 or 3 chases and
            // (2, 5) gives 2 to 4. The float ranges include both ends.
            AttackNum = UnityEngine.Random.Range(2, 4);
            turnSpeed = UnityEngine.Random.Range(0.2f, 0.3f);
        }
        else if (LV == 4)
        {
            attackCD = UnityEngine.Random.Range(10f, 15f);
            AttackNum = 2;
            turnSpeed = UnityEngine.Random.Range(0.25f, 0.35f);
        }
        else if (LV == 5)
        {
            attackCD = UnityEngine.Random.Range(10f, 15f);
            AttackNum = UnityEngine.Random.Range(2, 5);
            turnSpeed = UnityEngine.Random.Range(0.3f, 0.4f);
        }
        else if (LV == 6)
        {
            attackCD = UnityEngine.Random.Range(7f, 10f);
            AttackNum = UnityEngine.Random.Range(2, 5);
            turnSpeed = UnityEngine.Random.Range(0.35f, 0.45f);
        }
        else
        {
            attackCD = UnityEngine.Random.Range(5f, 7f);
            AttackNum = UnityEngine.Random.Range(2, 5);
            turnSpeed = UnityEngine.Random.Range(0.4f, 0.5f);
        }

        // 参数初始化
        isAttack = false;
        _attackTimes = 0;
        _attackT = 0;
        zoomAnima.Stop();
        time_3 = 0;
        tt1 = 0;
        Top.SetActive(false);
        AI_killNum = 0;

        // Takes the first three hex digits of a new GUID, giving names such as User_3FA. Two AIs
        // can get the same name.
        string str = Guid.NewGuid().ToString("N").Substring(0, 3);
        str = str.ToUpper();
        _name = "User_" + str;
        AI_Name.SetText(_name);
        moveZ = false;
        _touxiang = UnityEngine.Random.Range(0, GameInfo.Instance._touxiangList.Count);

        timer1 = 0;
        timer2 = 0;
        _isTri = false;
        _tTimer = 0;
        _dir = Vector3.zero;
        getNum = 0;
        AITriggerObj.Init();

        AI_playerInfo._index = AITriggerObj._AI_LV;
        AI_playerInfo.Top = Top;
        AI_playerInfo._name = _name;
        AI_playerInfo._touxiangIndex = _touxiang;
        AI_playerInfo._boxNum = AITriggerObj.myBoxes.Count;
        AI_playerInfo._killNum = AI_killNum;


        // The magnet effect size is sqrt((0.68 + 0.05 * curTank)^2 + 0.75^2), so curTank 2 gives
        // sqrt(0.6084 + 0.5625) ≈ 1.08.
        float scaleL = Mathf.Pow(Mathf.Pow((0.68f + 0.05f * AppData.Instance.curTank), 2) + Mathf.Pow(0.75f, 2), 0.5f);
        AI_Cili.transform.localScale = new Vector3(scaleL, scaleL, scaleL);
    }
    /// <summary>
    /// Unlike Init, it keeps LV, the attack timers, the name and the kill count. It sets moveZ so
    /// the ball moves on the next step, at a random x and z between -5 and 5.
    /// </summary>
    public void Relive()
    {
        AI_Cili.gameObject.SetActive(true);
        isTurnDir = false;
        zoomAnima.Stop();
        tt1 = 0;
        moveZ = true;
        timer1 = 0;
        timer2 = 0;
        _isTri = false;
        _tTimer = 0;
        _dir = Vector3.zero;
        getNum = 0;
        transform.localPosition = new Vector3(UnityEngine.Random.Range(-5f, 5f), 0f, UnityEngine.Random.Range(-5f, 5f));
        AITriggerObj.Relive();
    }

    private void FixedUpdate()
    {
        if (!GameInfo.Instance.isPlaying)
        {
            return;
        }

        AI_playerInfo._killNum = AI_killNum;
        AI_playerInfo._boxNum = AITriggerObj.myBoxes.Count;
        if (!moveZ)
        {
            AI_Name.gameObject.SetActive(false);
            return;
        }
        AI_Name.gameObject.SetActive(true);
        MoveWarMode();


       
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

        start = end;
        end = transform.localPosition;

    }
    /// <summary>
    /// Each bounce step moves along _dir at _triSpeed and then lowers _triSpeed by _tri_aSpeed. The
    /// bounce ends at zero speed or after 30 steps. With 15 and 0.5 both limits meet, because after
    /// step 30 the speed is exactly 0.
    /// </summary>
    void MoveWarMode()
    {
        if (_isTri)
        {
            _tTimer++;
            transform.localPosition += _dir * Time.deltaTime * _triSpeed;
            _triSpeed -= _tri_aSpeed;
            if (_triSpeed <= 0)
            {
                // The speed stays at 0, so a later bounce only moves if _triSpeed is raised again
                // before _isTri is set.
                _triSpeed = 0f;
                _isTri = false;
                return;
            }
            AITriggerObj.transform.Rotate(_dir * Time.deltaTime * 500, Space.World);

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
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so _attackT counts physics time. Once
    /// _attackT passes attackCD, the chase runs every step while _attackTimes is below AttackNum.
    /// Otherwise _attackT resets and obstacle avoidance takes over. For LV 1, AttackNum 0 resets
    /// _attackT every step.
    /// </summary>
    void ModelMoveWar()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.LogError(transform.localRotation.eulerAngles);
        }
        _attackT += Time.deltaTime;
        if (_attackT >= attackCD)
        {
            if (_attackTimes < AttackNum)
            {
                isAttack = true;
                MoveCase3();
               
            }
            else
            {
                _attackT = 0;
                isAttack = false;
                MoveCase4();
            }
        }
        else
        {
            isAttack = false;
            MoveCase4();
        }

        if (isTurnDir)
        {
            transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(Dir), turnSpeed);
            // Snaps once the yaw is within 10 degrees. The % 360 covers Dir.y outside 0 to 360:
            // after a left turn from yaw 30, Dir.y is -105 while eulerAngles.y reads 255, and |255
            // + 105| % 360 = 0.
            if (Mathf.Abs(transform.localRotation.eulerAngles.y - Dir.y)%360 <= 10)
            {
                transform.localRotation = Quaternion.Euler(Dir);
                isTurnDir = false;
            }
        }
        transform.localPosition = transform.localPosition + transform.forward * Time.deltaTime * speed * 1000;
        AITriggerObj.transform.Rotate(transform.right * Time.deltaTime * 500,Space.Self);
    }

    /// <summary>
    /// Runs a 120-call cycle. Calls 1 to 59 pick a random yaw every 10th call. Calls 60 to 119 face
    /// the player's ball at y = 0 if PlayerControl._instance.moveZ is set. Call 120 resets both
    /// counters.
    /// </summary>
    public void MoveCase0()
    {
        timer2++;
        if (timer2 < 60)
        {
            if (timer1 % 10 == 0)
            {
                timer1 = 0;
                transform.localRotation = Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
            }
            timer1++;
        }
        else if (timer2 < 120)
        {
            if (PlayerControl._instance.moveZ)
            {
                Vector3 objDir = new Vector3(PlayerTrigger._instance.transform.position.x, 0, PlayerTrigger._instance.transform.position.z);
                transform.LookAt(objDir);
            }

        }
        else
        {
            timer2 = 0;
            timer1 = 0;
        }
    }
    public void MoveCase1()
    {
        if (timer1 % 20 == 0)
        {
            timer1 = 0;
            transform.localRotation = Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
        }
        timer1++;
    }
    private int tt1 = 0;
    /// <summary>
    /// Finds the nearest entry in EnemyList, so the list must not be empty, and ties keep the
    /// earlier entry. It then looks at that enemy's position mirrored through the world origin.
    /// </summary>
    public void MoveCase2()
    {
        int index = 0;
        float minDis = Vector3.Distance(transform.position, EnemyList[index].position);
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (Vector3.Distance(transform.position, EnemyList[i].position) < minDis)
            {
                index = i;
                minDis = Vector3.Distance(transform.position, EnemyList[i].position);
            }
        }
        Vector3 dir = new Vector3(-EnemyList[index].position.x, 0, -EnemyList[index].position.z);
        transform.LookAt(dir);
    }

    private float time_3 = 0f;
    /// <summary>
    /// time_3 only grows while this is called. For its first 10 seconds the ball only avoids
    /// obstacles. From 10 to 15 it aims at the nearest enemy every step, and reaching 15 resets the
    /// timer after that step's aim.
    /// </summary>
    public void MoveCase3()
    {
        time_3 += Time.deltaTime;

        if (time_3 < 10)
        {
            MoveCase4();
            return;
        }
        if (time_3 >= 15)
        {
            time_3 = 0;
        }
        int index = 0;
        float minDis = Vector3.Distance(transform.position, EnemyList[index].position);
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (Vector3.Distance(transform.position, EnemyList[i].position) < minDis)
            {
                index = i;
                minDis = Vector3.Distance(transform.position, EnemyList[i].position);
            }
        }
        // Sets the heading to the enemy as Euler angles, which the slerp in ModelMoveWar then
        // follows.
        Vector3 dir = new Vector3(EnemyList[index].position.x - transform.position.x, 0, EnemyList[index].position.z - transform.position.z);
        Dir = Quaternion.LookRotation(dir).eulerAngles;
        isTurnDir = true;
    }
    private float t04 = 0f;
    /// <summary>
    /// Returns while a turn is pending, so any turn finishes first. The ray reaches 5 units from
    /// _shoot, and a miss changes nothing, t04 included.
    /// </summary>
    public void MoveCase4()
    {
        if (isTurnDir)
        {
            return;
        }
        Debug.DrawRay(_shoot.position, transform.forward * 3, Color.red);
        RaycastHit hit;
        if (Physics.Raycast(_shoot.position, transform.forward, out hit, 5))
        {
            if (hit.transform.tag.Equals("Obs") || hit.transform.tag.Equals("Nopass"))
            {
                if (!isTurnDir)
                {
                    isTurnDir = true;

                    // Compares the travel direction end - start with the direction from the origin
                    // to the ball, as Atan2 angles in XZ. For example, at (1, 0, 0) the position
                    // angle is 0 and moving along +z gives 90, so the yaw drops by 135.
                    Vector3 moveDir = (end - start).normalized;

                    float moveAngle = Mathf.Atan2(moveDir.z, moveDir.x) * Mathf.Rad2Deg;

                    Vector3 posDir = transform.localPosition.normalized;

                    float posAngle = Mathf.Atan2(posDir.z, posDir.x) * Mathf.Rad2Deg;

                    if (moveAngle >= posAngle)
                    {
                        Dir = transform.localRotation.eulerAngles - new Vector3(0, 135, 0);//向左转135度
                    }
                    else
                    {
                        Dir = transform.localRotation.eulerAngles + new Vector3(0, 135, 0);//向右转135度
                    }
                }
                t04 = 0;
            }
            else if (hit.transform.tag.Equals("Cube")) { }
            else if (hit.transform.tag.Equals("Finish")) { }
            else
            {
                // Cube and Finish hits are ignored. Other tags add time to t04, which only this or
                // an Obs or Nopass hit clears, so 1.5 seconds of such hits, not necessarily in a
                // row, set a random heading.
                t04 = t04 + Time.deltaTime;
                if (t04 >= 1.5f)
                {
                    isTurnDir = true;
                    t04 = 0;
                    Dir = new Vector3(0, UnityEngine.Random.Range(0, 360), 0);
                }

            }
        }
    }

    //碰墙壁，转向的角度
    Vector3 start = Vector3.zero, end = Vector3.zero;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Plane"))
        {
        }
        if (other.tag.Equals("Down"))
        {
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Plane"))
        {
        }
    }
}
