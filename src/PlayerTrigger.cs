/*
 * Runs the player ball's trigger-driven gameplay. OnTriggerEnter branches on the other collider's
 * tag to switch lanes, start jump-pad arcs, start falls and deaths, scatter boxes and begin
 * checkpoint collection. FixedUpdate moves the ball through those falls, bobs it after a pass and
 * detects the finish line. Boxes stuck to the ball sit in myBoxes, and the collection coroutines
 * hand them to physics one by one while counting them into boxNum against needBoxNum from the
 * level's box config. Most endings meet in LoadEnd, or in LoadRelive in battle mode, and Init and
 * Relive must run before play resumes because the handlers change the fall flags, rigidbody mode
 * and collider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Enums;
using TMPro;
using UnityEngine;

/// <summary>
/// The ball publishes itself through the static _instance in Awake, and other scripts use that
/// reference. Its state is also spread across PlayerControl._instance, AppData.Instance and
/// GameInfo.Instance, which these handlers read and write directly.
/// </summary>
public class PlayerTrigger : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened PlayerTrigger. Nothing here clears
    /// it when the object is destroyed.
    /// </summary>
    public static PlayerTrigger _instance;

    [Header("小关下标")]
    public int _index0;

    [Header("当前处于哪个宽度的跑道--0---宽度为6--  --1---宽度为4--")]
    public int paodaoIndex;

    [Header("进行触发的跳板路段位置信息组")]
    public List<Transform> JumpList;

    [Header("显示当前选择的球球")]
    public List<GameObject> players;

    [Header("粘附的Box")]
    public List<BoxItem> myBoxes;

    [Header("正常掉落71帧")] public bool isDown_71;

    [Header("正常掉落101帧")] public bool isDown_101;

    [Header("正常掉落123帧")] public bool isDown_123;

    [Header("死亡掉落")]
    public bool isDownDead;

    [Header("左边掉落")]
    public bool isLeftDown;

    [Header("右边掉落")]
    public bool isRightDown;

    [Header("竖直掉落")]
    public bool isTrueDown;

    /// <summary>
    /// Set in battle mode when the ball leaves a "Dead" trigger after being knocked. Relive clears
    /// it in its battle-mode callback.
    /// </summary>
    [Header("是否被撞击死亡或落水")] public bool isCutDead;

    [Header("上升的挡板")]
    public Transform UpBan;

    [Header("下降的死亡检测")]
    public Transform deathBan;

    /// <summary>
    /// True while the ball is inside an "OpenTrig" volume. Entering enables the BoxCollider of
    /// every stuck box and leaving disables them again, and the flag stops a second enter from
    /// repeating the enable.
    /// </summary>
    public bool isOpen;

    [Header("到达终点跳跃")]
    public Animation EndJumpAnima;

    [Header("终点跳跃上")]
    public bool isUp;

    [Header("终点跳跃下")]
    public bool isDown;

    //跳板功能相关配置信息
    [Header("跳板下标")]
    public int _index;
    /// <summary>
    /// _x, _zMin and _zMax hold the random spawn point used when boxes are scattered after leaving
    /// a Dead trigger in battle mode.
    /// </summary>
    private float _x;
    private float _zMin;
    private float _zMax;
    /// <summary>
    /// Child 0 of the last side-slide trigger entered. Its tween pushes it 20 units along local z
    /// and then moves it back.
    /// </summary>
    private Transform road;
    /// <summary>
    /// Keeps JumpList from being rebuilt on every pad of the same chain. Only an "OutJump" trigger
    /// or Init/Relive clear it, and the next "Jump" then rebuilds the list from the new chain.
    /// </summary>
    private bool isFirstJump;

    /// <summary>
    /// Number of boxes released at the current stop, compared with needBoxNum to decide the pass.
    /// On a pass it is added to AppData.Instance.getBoxes and reset to 0.
    /// </summary>
    public int boxNum;

    /// <summary>
    /// Optional text taken from child 4 of a stop trigger. It holds the next quota, stays hidden
    /// until the pass, and loadHide hides it and sets it back to null.
    /// </summary>
    private TextMeshPro mubiao;

    //不够资格的动画
    private Animation NoAnima;

    /// <summary>
    /// Each "stop" trigger appends its NoAnima object here so Init can hide every one of them. The
    /// list is never cleared, so an object can appear in it more than once.
    /// </summary>
    private List<GameObject> noAnimaObjList = new List<GameObject>();

    //当前获取物体
    private TextMeshPro currenMeshPro;
    /// <summary>
    /// Current-count texts gathered from "stop" triggers. Init sets each back to "0".
    /// </summary>
    private List<TextMeshPro> currenMeshProList = new List<TextMeshPro>();

    //目标数值
    private TextMeshPro targetMeshPro;

    /// <summary>
    /// keng, kuang and langan are children 0, 1 and 2 of the active stop trigger. On a pass, kuang
    /// sinks to local y -6, keng returns to local y 0, and langan plays "open" before the ball
    /// moves again.
    /// </summary>
    private Transform keng;
    private Transform kuang;
    private Animation langan;
    /// <summary>
    /// Guards the "stop", "EndStop" and "CoinStop" handlers so overlapping triggers start only one
    /// collection. loadHide clears it two seconds after a pass, and CollectCoin clears it when the
    /// tip animation ends.
    /// </summary>
    private bool isStop;
    private float speed;

    //起始数值
    [Header("起始数值")]
    public int startNum;

    //起始数值1
    [Header("起始数值1")]
    public int startNum1;

    /// <summary>
    /// Set to 0 by Init and after each passed stop.
    /// </summary>
    public int MyBoxNum;
    /// <summary>
    /// Quota for the current stop, read from boxNum[_index0] when the stop is entered. Init seeds
    /// it from boxNum[0].
    /// </summary>
    public int needBoxNum;

    //动画部分
    private Sequence mScoreSequence0;

    /// <summary>
    /// _poses, v1 and Release are not used.
    /// </summary>
    private List<Vector3> _poses = new List<Vector3>();

    Vector3 v1 = new Vector3(1, 1, 1);
    /// <summary>
    /// Scratch value holding the drop point for boxes held by skill items, 2.5 units below each of
    /// them.
    /// </summary>
    Vector3 _target = Vector3.zero;

    /// <summary>
    /// The header attribute applies to the next field, time3. It sets the length of CollectBox's
    /// third phase, and 0 means the short-count pacing.
    /// </summary>
    [Header("第三阶段的时间")]

    float time3=0.5f;
    /// <summary>
    /// The AI ball that last hit the player, set in the "Player" branch. The "waterDown", "Obs" and
    /// battle-mode "Dead" exit paths use it to credit a kill or to send dropped boxes toward it.
    /// </summary>
    public Transform Target;
    /// <summary>
    /// Only publishes _instance. Init is the public reset and must be called before each level.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    /// <summary>
    /// Resets the ball for a new level: fall and jump flags, counters, the chosen ball model, stuck
    /// boxes, physics mode and the stop counter texts. After this call the ball is kinematic at its
    /// parent's origin with its collider on.
    /// </summary>
    public void Init()
    {
        //转弯---掉落的bool恢复
        isLeftDown = false;
        isRightDown = false;
        isTrueDown = false;

        MyBoxNum = 0;
        // The first stop's quota, boxNum[0] for the current level. Each stop re-reads its own
        // quota with _index0 when it is entered.
        needBoxNum = ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[0];
        _index0 = 0;
        paodaoIndex = 0;

        isCutDead = false;

        boxNum = 0;

        mubiao = null;

        isUp = false;
        isDown = false;

        isStop = false;

        isFirstJump = false;

        _index = 0;
        // In Checkpoint level 0 the last entry of players is shown. Otherwise curTank is treated
        // as 1-based, so curTank 2 shows players[1]. If curTank matches no index, every ball stays
        // hidden.
        if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
        {
            for (int i = 0; i < players.Count; i++)
            {
                players[i].GetComponent<MeshRenderer>().enabled = true;
                if (i == players.Count - 1)
                {
                    players[i].SetActive(true);
                }
                else
                {
                    players[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < players.Count; i++)
            {
                players[i].GetComponent<MeshRenderer>().enabled = true;
                if ((i + 1) == AppData.Instance.curTank)
                {
                    players[i].SetActive(true);
                }
                else
                {
                    players[i].SetActive(false);
                }
            }
        }
        EndJumpAnima.Stop();
        // Each stuck box is returned through restore before the list is dropped, so boxes from the
        // previous run do not stay attached.
        for (int i = 0; i < myBoxes.Count; i++)
        {
            myBoxes[i].restore();
        }
        myBoxes.Clear();

        myBoxes = new List<BoxItem>();

        isOpen = false;

        isDownDead = false;
        isDown_71 = false;
        isDown_101 = false;
        isDown_123 = false;
        // Kinematic with no gravity, the ball follows its parent at local origin. Only the stop
        // handlers switch it to a dynamic body.
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        GetComponent<SphereCollider>().enabled = true;

        for (int i = 0; i < noAnimaObjList.Count; i++)
        {
            noAnimaObjList[i].SetActive(false);
        }
        for (int i = 0; i < currenMeshProList.Count; i++)
        {
            currenMeshProList[i].text = "0";
        }
    }
    /// <summary>
    /// Resumes after a death without resetting the level. Boxes, _index0, counters and the chosen
    /// ball are kept, while fall, jump and end flags and the physics mode are reset. Movement
    /// restarts only after readyAnima ends.
    /// </summary>
    public void Relive()
    {
        isLeftDown = false;
        isRightDown = false;
        isTrueDown = false;

        mubiao = null;

        isUp = false;
        isDown = false;

        isStop = false;

        isFirstJump = false;

        _index = 0;
        // The ball Init showed is the one active in players.
        players.Find(p => p.activeSelf).GetComponent<MeshRenderer>().enabled = true;
        EndJumpAnima.Stop();
        isOpen = false;

        isDownDead = false;
        isDown_71 = false;
        isDown_101 = false;
        isDown_123 = false;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);

        // The ready animation gates the restart. AnimListener runs the callback once "readyAnima"
        // ends, and only then do controls and movement come back.
        RunLayer._instance.ReadyAnima.gameObject.SetActive(true);
        RunLayer._instance.ReadyAnima.Play("readyAnima");
        StartCoroutine(GameInfo.Instance.AnimListener(RunLayer._instance.ReadyAnima, "readyAnima", () => {
            if(RunLayer._instance.tip.activeInHierarchy)
            {
                RunLayer._instance.tip.SetActive(false);
            }
            if(RunLayer._instance.NoXinTip.activeInHierarchy)
            {
                RunLayer._instance.NoXinTip.SetActive(false);
            }
            RunLayer._instance.PauseBtn.enabled = true;
            RunLayer._instance.SkillBtn.enabled = true;
            RunLayer._instance.ReadyAnima.gameObject.SetActive(false);
            // The same Cili/Cili_Exp choice as LoadRelive. curTank 1 outside level 0 shows
            // neither, level 0 shows Cili_Exp, and any other case shows Cili.
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                if(AppData.Instance.curTank==1&&AppData.Instance.CurrentPoint!=0)
                {
                    PlayerControl._instance.Cili.SetActive(false);
                    PlayerControl._instance.Cili_Exp.SetActive(false);
                }
                else if(AppData.Instance.CurrentPoint==0)
                {
                    PlayerControl._instance.Cili.SetActive(false);
                    PlayerControl._instance.Cili_Exp.SetActive(true);
                }
                else
                {
                    PlayerControl._instance.Cili.SetActive(true);
                    PlayerControl._instance.Cili_Exp.SetActive(false);
                }
               
                // moveZ and isPlaying start the run again. The collider is re-enabled because the
                // "Obs" and "zhadan" deaths turned it off.
                PlayerControl._instance.moveZ = true;
                GameInfo.Instance.isPlaying = true;
                GetComponent<SphereCollider>().enabled = true;
                PlayerControl._instance.Tail.SetActive(true);
                // Shows only the tail at AppData.Instance._tailIndex. An index outside tailList
                // leaves every tail hidden.
                for (int i = 0; i < PlayerControl._instance.tailList.Count; i++)
                {
                    if (i== AppData.Instance._tailIndex)
                    {
                        PlayerControl._instance.tailList[i].SetActive(true);
                    }
                    else
                    {
                        PlayerControl._instance.tailList[i].SetActive(false);
                    }
                }
                if (SkillInfo._instance != null)
                {
                    SkillInfo._instance.PlayAnim("SkillBtnIn");
                }
            }
            else
            {
                // Outside Checkpoint mode, clears isCutDead and shows stuck boxes again. The
                // battle-mode death hid their MeshRenderers.
                isCutDead = false;
                for (int i = 0; i < myBoxes.Count; i++)
                {
                    myBoxes[i].GetComponent<MeshRenderer>().enabled = true;
                }
                GetComponent<SphereCollider>().enabled = true;
            }
        }));
    }

    
    /// <summary>
    /// Per physics step: the post-pass bob, finish-line detection in Checkpoint mode, the fall
    /// motion and its end at local y -15. The bob is handled before the isPlaying check because a
    /// pass sets isPlaying to false.
    /// </summary>
    private void FixedUpdate()
    {

        if(PlayerControl._instance.isPass)
        {
            if(isUp)
            {
                // Rises 0.1 per step until y reaches 2, then turns isDown on. Starting from 0,
                // that is 20 steps up and 20 steps down.
                transform.localPosition += new Vector3(0, 0.1f, 0);
                if (transform.localPosition.y >= 2)
                {
                    isUp = false;
                    isDown = true;
                }
            }
            if(isDown)
            {
                transform.localPosition -= new Vector3(0, 0.1f, 0);
                if (transform.localPosition.y <= 0)
                {
                    isUp = true;
                    isDown = false;
                }
            }

        }

        if(!GameInfo.Instance.isPlaying)
        {
            return;
        }

        if(GameInfo.Instance._gameMode==GameMode.Checkpoint)
        {
            if (!PlayerControl._instance.isPass)
            {
                // The run is passed once the ball's world z reaches RoadPool's End marker. isPass
                // then keeps this block from running again.
                if (transform.position.z >= RoadPool._instance.End.position.z)
                {
                    PlayerControl._instance.Xian.SetActive(false);
                    PlayerControl._instance.isPass = true;
                    // Unlocks the next level by writing 1 at index CurrentPoint + 1 in isLock.
                    AppData.Instance.isLock[(AppData.Instance.CurrentPoint + 1)] = 1;
                    // MaxPoint advances only when the level just played is the furthest reached.
                    // Reaching 5 sets isOpenWar and reaching 7 sets isOpenMore. Example:
                    // CurrentPoint 4 and MaxPoint 4 give MaxPoint 5, isOpenWar, CurrentPoint 5 and
                    // isUnlock.
                    if (AppData.Instance.CurrentPoint >= AppData.Instance.MaxPoint)
                    {
                        ++AppData.Instance.MaxPoint;
                        if (AppData.Instance.MaxPoint == 5)
                        {
                            AppData.Instance.isOpenWar = true;
                        }
                        if (AppData.Instance.MaxPoint == 7)
                        {
                            AppData.Instance.isOpenMore = true;
                        }
                        // Compares CurrentPoint before it is incremented. Finishing level 50 sets
                        // isThreePoint, and the cap below then puts MaxPoint and CurrentPoint back
                        // to 50 without setting isUnlock.
                        if (AppData.Instance.CurrentPoint == 50)
                        {
                            PlayerControl._instance.isThreePoint = true;
                        }
                        ++AppData.Instance.CurrentPoint;
                        if (AppData.Instance.MaxPoint > 50)
                        {
                            AppData.Instance.MaxPoint = 50;
                            AppData.Instance.CurrentPoint = 50;
                        }
                        else
                        {
                            PlayerControl._instance.isUnlock = true;
                        }
                    }
                    else
                    {
                        if (AppData.Instance.CurrentPoint == 50)
                        {
                            PlayerControl._instance.isThreePoint = true;
                        }
                        ++AppData.Instance.CurrentPoint;
                    }
                    PlayerControl._instance.moveZ = false;
                    GameInfo.Instance.isPlaying = false;
                    // x is snapped to 0 and y to 0 before isUp starts the bob, so the bob always
                    // starts from y 0.
                    transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
                    transform.localRotation = Quaternion.Euler(Vector3.zero);
                    isUp = true;
                    RunLayer._instance.PauseBtn.enabled = false;
                    RunLayer._instance.SkillBtn.enabled = false;
                    StartCoroutine(LoadEnd());
                }
            }
        }
        if (isDownDead)
        {

            //转弯
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                // Moves 0.02 per step sideways. From x 0 it takes 25 steps to reach ±0.5, and then
                // isTrueDown drops 0.1 per step.
                if (isLeftDown)
                {
                    transform.localPosition += new Vector3(-0.02f, 0, 0);
                    if (transform.localPosition.x <= -0.5f)
                    {
                        isLeftDown = false;
                        isTrueDown = true;
                    }
                }
                if (isRightDown)
                {
                    transform.localPosition += new Vector3(0.02f, 0, 0);
                    if (transform.localPosition.x >= 0.5f)
                    {
                        isRightDown = false;
                        isTrueDown = true;
                    }
                }
                if(isTrueDown)
                {
                    transform.localPosition -= new Vector3(0, 0.1f, 0);
                }
            }
            else
            {
                // Outside Checkpoint mode the ball drops straight down at 0.2 per step. From y 0
                // it reaches -15 in 75 steps, against 150 steps at 0.1.
                transform.localPosition -= new Vector3(0, 0.2f, 0);
            }

            
        }
        // isDownDead is cleared first, so this resolution runs once per fall.
        if (transform.localPosition.y <= -15 && isDownDead)
        {
            PlayerControl._instance.Xian.SetActive(false);
            PlayerControl._instance.isPass = false;
            isDownDead = false;
            PlayerControl._instance.moveZ = false;
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50);
                }

                CameraMove._instance.Init();
                CameraMove._instance.SetShake();
                // A relive is offered only while ReliveTimes is 0. Otherwise the result layer is
                // shown directly.
                if (PlayerControl._instance.ReliveTimes == 0)
                {
                    UIMgr.Instance.ShowDlg<ReliveDlg>();
                }
                else
                {
                    UIMgr.Instance.ShowLayer<ResultLayer>();
                    return;
                }
            }
            else
            {
                LoadRelive();
            }
        }
    }

    /// <summary>
    /// Restores the ball after a battle-mode death, and after LoadEnd outside Checkpoint mode.
    /// PlayerControl handles its own reset, stuck boxes are shown again, and once readyAnima ends
    /// the collider and mode-specific indicators come back and movement resumes.
    /// </summary>
    public void LoadRelive()
    {
        PlayerControl._instance.Relive();
        for (int i = 0; i < myBoxes.Count; i++)
        {
            myBoxes[i].GetComponent<MeshRenderer>().enabled = true;
        }

        RunLayer._instance.ReadyAnima.gameObject.SetActive(true);
        RunLayer._instance.ReadyAnima.Play("readyAnima");
        StartCoroutine(GameInfo.Instance.AnimListener(RunLayer._instance.ReadyAnima, "readyAnima", () =>
        {
            GetComponent<SphereCollider>().enabled = true;
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                PlayerControl._instance.Jiantou.SetActive(false);
                Debug.LogError("??????????");
                // Checkpoint mode uses the same Cili/Cili_Exp choice as Relive and also hides
                // Jiantou. WarMode shows Jiantou and Cili, and any other mode hides all three.
                if (AppData.Instance.curTank == 1 && AppData.Instance.CurrentPoint != 0)
                {
                    PlayerControl._instance.Cili.SetActive(false);
                    PlayerControl._instance.Cili_Exp.SetActive(false);
                    Debug.LogError("-------------------");
                }
                else
                {
                    if (AppData.Instance.CurrentPoint == 0)
                    {
                        PlayerControl._instance.Cili.SetActive(false);
                        PlayerControl._instance.Cili_Exp.SetActive(true);
                    }
                    else
                    {
                        PlayerControl._instance.Cili.SetActive(true);
                        PlayerControl._instance.Cili_Exp.SetActive(false);
                    }
                    Debug.LogError("====================");
                }
            }
            else if (GameInfo.Instance._gameMode == GameMode.WarMode)
            {
                PlayerControl._instance.Jiantou.SetActive(true);
                PlayerControl._instance.Cili.SetActive(true);
                PlayerControl._instance.Cili_Exp.SetActive(false);
            }
            else
            {
                PlayerControl._instance.Jiantou.SetActive(false);
                PlayerControl._instance.Cili.SetActive(false);
                PlayerControl._instance.Cili_Exp.SetActive(false);
            }
            PlayerControl._instance.moveZ = true;
            RunLayer._instance.ReadyAnima.gameObject.SetActive(false);
        }));
    }

    /// <summary>
    /// Branches on the other collider's tag. The checks are separate ifs, not else-ifs. Tags
    /// checked before the moveZ test also fire while the ball is stopped. Every later branch needs
    /// moveZ, and several of them return early from the whole method.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        
        // On CurrentPoint -1 the "obsTeach" trigger stops forward movement and shows ObsTeachUI.
        if(other.tag.Equals("obsTeach")&& AppData.Instance.CurrentPoint==-1)
        {
            PlayerControl._instance.moveZ = false;
            RunLayer._instance.ObsTeachUI.SetActive(true);
        }
        if(other.tag.Equals("6"))
        {
            paodaoIndex = 0;
        }
        if (other.tag.Equals("4"))
        {
            paodaoIndex = 1;
        }
        // Key pickups return the key object to its pool through its BoxItem and report it to
        // RunLayer.
        if (other.tag.Equals("Key"))
        {
            SoundManager.Instance.Play(SoundId.GetKey);
            other.GetComponent<BoxItem>().restore();
            RunLayer._instance.CollectKey();
        }
        if(other.tag.Equals("Tiaoban"))
        {
            PlayerControl._instance.isJumpTiaoban = true;
            PlayerControl._instance.isUp1 = true;
            // Records the ball's current world y as the base for the jump that isJumpTiaoban and
            // isUp1 start.
            PlayerControl._instance._y = PlayerControl._instance.transform.position.y;
        }
        if (other.tag.Equals("waterDown"))
        {
            PlayerControl._instance.Cili.SetActive(false);
            PlayerControl._instance.Cili_Exp.SetActive(false);
            // When the player was knocked (_isTri) and Target is on layer 12, the AIPlayerControl
            // two levels above Target gets a kill.
            if (PlayerControl._instance._isTri && Target.gameObject.layer == 12)
            {
                Target.parent.parent.GetComponent<AIPlayerControl>().AI_killNum += 1;
            }
        }
        //落水
        if (other.tag.Equals("water"))
        {
            PlayerControl._instance.Cili.SetActive(false);
            PlayerControl._instance.Cili_Exp.SetActive(false);
            SoundManager.Instance.Play(SoundId.DownWater);
            EffectPool._instance.CreateOne(transform.position, 5);
        }

        // Every branch below runs only while the ball moves forward. Stopped, falling or dead
        // balls ignore them.
        if (!PlayerControl._instance.moveZ)
        {
            return;
        }

        if (other.tag.Equals("Player"))
        {
            // Being hit by another ball sets a knockback that PlayerControl carries out. The base
            // speed 14 is scaled by the attacker's scale over the player's: with scales 2 and 1,
            // _triSpeed is 28 and _tri_aSpeed is 28 / 30 ≈ 0.93.
            PlayerControl._instance.ColliderNum++;
            SoundManager.Instance.Play(SoundId.BallCollider);
            Target = other.transform;
            if (AppData.Instance.isShock)
            {
                SDKTool._instan.Vibrations(50);
            }
            //自己被撞触发的事件
            PlayerControl._instance._isTri = true;
            PlayerControl._instance._triSpeed = 14 * (other.GetComponent<AIPlayerTrigger>().ControlObj.localScale.x / PlayerControl._instance.ControlObj.localScale.x);
            PlayerControl._instance._tri_aSpeed = PlayerControl._instance._triSpeed / 30;
            // The push points from the attacker to the player, with y zeroed so it stays on the
            // track plane. rotateDir is that direction turned 90° in XZ, (-z, y, x).
            PlayerControl._instance._dir = (transform.position - other.transform.position).normalized;
            PlayerControl._instance._dir = new Vector3(PlayerControl._instance._dir.x, 0, PlayerControl._instance._dir.z);
            PlayerControl._instance.moveDir = PlayerControl._instance._dir;
            PlayerControl._instance.rotateDir = new Vector3(-PlayerControl._instance.moveDir.z, PlayerControl._instance.moveDir.y, PlayerControl._instance.moveDir.x);
            Vector3 _vectR = (other.transform.position - transform.position).normalized;
            Vector3 R = new Vector3(_vectR.x, 0, _vectR.z);
            PlayerControl._instance.transform.localRotation = Quaternion.Euler(R);
            PlayerControl._instance.zoomAnima.Play("zoomAnima");
        }

        //跳板事件
        if (other.tag.Equals("Jump"))
        {
            // Each pad hit aims the jump at the next entry of JumpList. The height is that entry's
            // y plus 0.5, and _index advances so the following pad targets the entry after it.
            SoundManager.Instance.Play(SoundId.Tiaoban);
            EffectPool._instance.CreateOne(other.transform.position, 3);

            if (!isFirstJump)
            {
                isFirstJump = true;
                Transform father = other.transform.parent.parent;
                JumpList.Clear();
                JumpList = new List<Transform>();
                foreach (Transform trans in father)
                {
                    JumpList.Add(trans);
                }
                _index = 0;
            }

            //跳跃高度
            PlayerControl._instance._Y = JumpList[_index + 1].transform.position.y + 0.5f;

            // PlayerControl reads isJump, StartPoint, endPoint and _Y, so they are set before
            // Info() is called.
            PlayerControl._instance.isJump = true;

            PlayerControl._instance.StartPoint = transform;
            PlayerControl._instance.endPoint = JumpList[_index + 1];
            PlayerControl._instance.Info();
            _index++;
        }
        if (other.tag.Equals("OutJump"))
        {
            // Leaving the chain lets the next "Jump" rebuild JumpList from a new pad group.
            isFirstJump = false;
            PlayerControl._instance.isJump = false;
        }

        //侧滑01
        if (other.tag.Equals("Down_71"))
        {
            // The three side-slide tags differ only in which flag they set. Each hides the Cili
            // indicators, plays the slide sound and effect, and pushes child 0 of the trigger 20
            // units along local z over 0.5 s, then tweens it back over 1 s.
            PlayerControl._instance.Cili.SetActive(false);
            PlayerControl._instance.Cili_Exp.SetActive(false);
            SoundManager.Instance.Play(SoundId.DownFeng);
            isDown_71 = true;
            RunLayer._instance.DownEffect.SetActive(true);
            SoundManager.Instance.DownSound.enabled = true;
            road = other.transform.GetChild(0);
            Vector3 pos = road.localPosition;
            Sequence s1 = DOTween.Sequence();
            s1.Append(road.DOLocalMove(new Vector3(pos.x,pos.y, pos.z + 20), 0.5f));
            s1.AppendCallback(() => {
                road.DOLocalMove(new Vector3(pos.x, pos.y, pos.z), 1f);
            });
        }
        //侧滑02
        if (other.tag.Equals("Down_101"))
        {
            PlayerControl._instance.Cili.SetActive(false);
            PlayerControl._instance.Cili_Exp.SetActive(false);
            SoundManager.Instance.Play(SoundId.DownFeng);
            isDown_101 = true;
            RunLayer._instance.DownEffect.SetActive(true);
            SoundManager.Instance.DownSound.enabled = true;
            road = other.transform.GetChild(0);
            Vector3 pos = road.localPosition;
            Sequence s1 = DOTween.Sequence();
            s1.Append(road.DOLocalMove(new Vector3(pos.x, pos.y, pos.z + 20), 0.5f));
            s1.AppendCallback(() => {
                road.DOLocalMove(new Vector3(pos.x, pos.y, pos.z), 1f);
            });
        }
        //侧滑03
        if (other.tag.Equals("Down_123"))
        {
            PlayerControl._instance.Cili.SetActive(false);
            PlayerControl._instance.Cili_Exp.SetActive(false);
            SoundManager.Instance.Play(SoundId.DownFeng);
            isDown_123 = true;
            RunLayer._instance.DownEffect.SetActive(true);
            SoundManager.Instance.DownSound.enabled = true;
            road = other.transform.GetChild(0);
            Vector3 pos = road.localPosition;
            Sequence s1 = DOTween.Sequence();
            s1.Append(road.DOLocalMove(new Vector3(pos.x, pos.y, pos.z + 20), 0.5f));
            s1.AppendCallback(() => {
                road.DOLocalMove(new Vector3(pos.x, pos.y, pos.z), 1f);
            });

        }

        // The impact effect plays only when at least one box is stuck to the ball.
        if(other.tag.Equals("Zhuzi")&&myBoxes.Count>0)
        {
            EffectPool._instance.CreateOne(transform.position, 2);
        }
        
        if (other.tag.Equals("control"))
        {
            PlayerControl._instance.isNoControl = false;

        }
        if (other.tag.Equals("stop"))
        {
            // A second stop entered while one is running is ignored.
            if (isStop)
            {
                return;
            }
            // The stop's quota is boxNum[_index0].
            needBoxNum = ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0];
            isStop = true;
            PlayerControl._instance.Tail.SetActive(false);
            PlayerControl._instance.isNoControl = true;
            PlayerControl._instance.moveZ = false;
            // Switching to a dynamic, non-trigger body lets the ball fall and settle inside the
            // stop. CollectBox switches it back on a pass.
            GetComponent<SphereCollider>().isTrigger = false;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            // Expected children of a stop trigger: 0 keng, 1 kuang, 2 langan with an Animation, 3
            // NoAnima whose child 0 is the current count text and child 1 the target text, and an
            // optional 4 for mubiao.
            keng = other.transform.GetChild(0);
            kuang = other.transform.GetChild(1);
            langan = other.transform.GetChild(2).GetComponent<Animation>();
            NoAnima = other.transform.GetChild(3).GetComponent<Animation>();
            NoAnima.gameObject.SetActive(true);
            noAnimaObjList.Add(NoAnima.gameObject);
            currenMeshPro = other.transform.GetChild(3).GetChild(0).GetComponent<TextMeshPro>();
            currenMeshProList.Add(currenMeshPro);
            targetMeshPro = other.transform.GetChild(3).GetChild(1).GetComponent<TextMeshPro>();
            currenMeshPro.color = Color.black;
            targetMeshPro.color = Color.yellow;
            currenMeshPro.SetText("0");
            // The target text is "/" plus the quota, for example "/30", so it reads as a fraction
            // next to the running count.
            targetMeshPro.SetText("/" + needBoxNum);
            currenMeshPro.gameObject.SetActive(true);
            targetMeshPro.gameObject.SetActive(true);
            if (other.transform.childCount >= 5)
            {
                mubiao = other.transform.GetChild(4).GetComponent<TextMeshPro>();
            }
            if (mubiao != null)
            {
                mubiao.gameObject.SetActive(false);
                // mubiao shows the quota of the stop after this one, boxNum[_index0 + 1]. It stays
                // hidden until the pass callback shows it.
                mubiao.SetText(ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0 + 1] + "");
            }
            StartCoroutine(CollectBox());
        }
        if (other.tag.Equals("EndStop"))
        {
            // Same setup as "stop", except NoAnima is neither activated nor added to the Init
            // lists. CollectBox(true) ends the run: on a pass it shows the end road and sets
            // isEndMove instead of handing control back.
            if (isStop)
            {
                return;
            }
            needBoxNum = ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0];
            isStop = true;
            PlayerControl._instance.Tail.SetActive(false);
            PlayerControl._instance.isNoControl = true;
            PlayerControl._instance.moveZ = false;
            GetComponent<SphereCollider>().isTrigger = false;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            keng = other.transform.GetChild(0);
            kuang = other.transform.GetChild(1);
            langan = other.transform.GetChild(2).GetComponent<Animation>();
            NoAnima = other.transform.GetChild(3).GetComponent<Animation>();
            currenMeshPro = other.transform.GetChild(3).GetChild(0).GetComponent<TextMeshPro>();
            targetMeshPro = other.transform.GetChild(3).GetChild(1).GetComponent<TextMeshPro>();
            currenMeshPro.color = Color.black;
            targetMeshPro.color = Color.yellow;
            currenMeshPro.SetText("0");
            targetMeshPro.SetText("/" + needBoxNum);
            currenMeshPro.gameObject.SetActive(true);
            targetMeshPro.gameObject.SetActive(true);
            if (other.transform.childCount >= 5)
            {
                mubiao = other.transform.GetChild(4).GetComponent<TextMeshPro>();
            }
            if (mubiao != null)
            {
                mubiao.gameObject.SetActive(false);
                mubiao.SetText(ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0 + 1] + "");
            }
            StartCoroutine(CollectBox(true));
        }

        if (other.tag.Equals("CoinStop"))
        {
            if (isStop)
            {
                return;
            }
            // A coin stop has no quota. It resets the counter text on child 2 and lets CollectCoin
            // release every stuck box and pass the level.
            isStop = true;
            PlayerControl._instance.Tail.SetActive(false);
            PlayerControl._instance.isNoControl = true;
            PlayerControl._instance.moveZ = false;
            GetComponent<SphereCollider>().isTrigger = false;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            currenMeshPro =other.transform.GetChild(2).GetComponent<TextMeshPro>();
            currenMeshPro.SetText("0");
            StartCoroutine(CollectCoin());
        }

        //触手掉死亡线
        if (other.tag.Equals("Dead"))
        {
            // Only Checkpoint mode handles entering "Dead". Battle mode handles it on exit in
            // OnTriggerExit.
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50);
                }
            PlayerControl._instance.Cili.SetActive(false);
                PlayerControl._instance.Cili_Exp.SetActive(false);
                isDownDead = true;
            RunLayer._instance.PauseBtn.enabled = false;
            RunLayer._instance.SkillBtn.enabled = false;
                // The side comes from the trigger's local x: x ≥ 0 slides right and negative x
                // slides left.
                if (other.transform.localPosition.x >= 0)
                {
                    isLeftDown = false;
                    isRightDown = true;
                }
                else
                {
                    isLeftDown = true;
                    isRightDown = false;
                }
                PlayerControl._instance.moveZ = false;
            }
            
        }

        if (other.tag.Equals("xuanwoDown"))
        {
            if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
            {
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50);
                }
                PlayerControl._instance.Cili.SetActive(false);
                PlayerControl._instance.Cili_Exp.SetActive(false);
                RunLayer._instance.PauseBtn.enabled = false;
                RunLayer._instance.SkillBtn.enabled = false;
                // xuanwoDown skips the sideways slide and sets isTrueDown at once, so the ball
                // drops straight down.
                isDownDead = true;
                isTrueDown = true;
                PlayerControl._instance.moveZ = false;
            }

        }
        //触发开启顶板
        if (other.tag.Equals("OpenTrig"))
        {
            // Stuck boxes get working colliders only inside this volume. OnTriggerExit turns them
            // off again.
            if (!isOpen)
            {
                isOpen = true;
                for (int i = 0; i < myBoxes.Count; i++)
                {
                    myBoxes[i].GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        //障碍物

        if (other.tag.Equals("Obs"))
        {
            // This repeats the moveZ test, since the handlers above can change moveZ during the
            // same call.
            if(PlayerControl._instance.moveZ)
            {
                PlayerControl._instance.Cili.SetActive(false);
                PlayerControl._instance.Cili_Exp.SetActive(false);
                // In battle mode, credits any pending kill, then bursts 20 pooled boxes in one of
                // 9 random colors from the obstacle with random rotation and physics on. It
                // detaches and restores the obstacle's parent, then starts CreateChilunRight if
                // LeftList has a child and CreateChilunLeft otherwise.
                if (GameInfo.Instance._gameMode == GameMode.WarMode)
                {
                    if (PlayerControl._instance._isTri && Target.gameObject.layer == 12)
                    {
                        Target.parent.parent.GetComponent<AIPlayerControl>().AI_killNum += 1;
                    }
                    for (int i = 0; i < 20; i++)
                    {
                        BoxItem item = null;

                        switch (UnityEngine.Random.Range(0, 9))
                        {
                            case 0:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.green, false, false);
                                break;
                            case 1:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.red, false, false);
                                break;
                            case 2:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                                break;
                            case 3:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.yellow, false, false);
                                break;
                            case 4:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.blue, false, false);
                                break;
                            case 5:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.deep_blue, false, false);
                                break;
                            case 6:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.pink, false, false);
                                break;
                            case 7:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.purple, false, false);
                                break;
                            case 8:
                                item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.orange, false, false);
                                break;
                        }

                        item.transform.localRotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0f, 180), UnityEngine.Random.Range(0f, 180), UnityEngine.Random.Range(0f, 180)));
                        item.GetComponent<Rigidbody>().useGravity = true;
                        item.GetComponent<Rigidbody>().isKinematic = false;

                    }
                    other.transform.parent.SetParent(null);
                    other.transform.parent.GetComponent<BoxItem>().restore();
                    if (GameInfo.Instance.LeftList.childCount >= 1)
                    {
                        StartCoroutine(GameInfo.Instance.CreateChilunRight());
                    }
                    else
                    {
                        StartCoroutine(GameInfo.Instance.CreateChilunLeft());
                    }
                }
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50);
                }
                PlayerControl._instance.Jiantou.SetActive(false);
                CameraMove._instance.Init();
                CameraMove._instance.SetShake();
                PlayerControl._instance.isPass = false;
                SoundManager.Instance.Play(SoundId.Dead);
                PlayerControl._instance.moveZ = false;
                PlayerControl._instance.Xian.SetActive(false);
                EffectPool._instance.CreateOne(transform.position, 1);
                // Hides the active ball and turns off its collider so no further triggers fire.
                // Init, Relive and LoadRelive turn it back on.
                players.Find(p => p.activeSelf).GetComponent<MeshRenderer>().enabled = false;
                GetComponent<SphereCollider>().enabled = false;

                if (GameInfo.Instance._gameMode == GameMode.WarMode)
                {
                    // Drops 40% of the stuck boxes, rounded down: 12 boxes give 4, 2 boxes give 0.
                    // Removing at i and stepping i back keeps taking index 0, so the first dropNum
                    // boxes are the ones released. The rest are hidden.
                    int dropNum = (int)(myBoxes.Count * 0.4f);
                    int jishu = 0;
                    for (int i = 0; i < myBoxes.Count; i++)
                    {
                        if (jishu >= dropNum)
                        {
                            break;
                        }
                        myBoxes[i].gameObject.GetComponent<BoxCollider>().enabled = true;
                        myBoxes[i].gameObject.GetComponent<BoxCollider>().isTrigger = false;
                        myBoxes[i].gameObject.GetComponent<Rigidbody>().useGravity = true;
                        myBoxes[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
                        myBoxes[i].Init2();
                        myBoxes[i].transform.SetParent(null);
                        myBoxes[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                        myBoxes.Remove(myBoxes[i]);
                        i--;
                        jishu++;
                    }
                    //脱下的变弹力球
                    for (int i = 0; i < myBoxes.Count; i++)
                    {
                        myBoxes[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                }
                else
                {
                    // On CurrentPoint -1 a tip is shown, and LoadEnd then calls PlayerControl's
                    // Relive instead of a result screen.
                    if (AppData.Instance.CurrentPoint == -1)
                    {
                        RunLayer._instance.tip.SetActive(true);
                    }
                    PlayerControl._instance.Tail.SetActive(false);
                }
               
                RunLayer._instance.PauseBtn.enabled = false;
                RunLayer._instance.SkillBtn.enabled = false;
                StartCoroutine(LoadEnd());
            }
            
        }
        //大桥
        if (other.tag.Equals("moveRoad"))
        {
            // Sets isStop on the RoadItem that owns this trigger.
            other.transform.parent.GetComponent<RoadItem>().isStop = true;
        }
        //炸弹
        if (other.tag.Equals("zhadan"))
        {
            // A bomb with no child kills the ball the same way as "Obs", without the battle-mode
            // box drops. A bomb with a child explodes into 100 white 0.3-scale boxes and does not
            // harm the ball.
            if (other.transform.childCount == 0)
            {
                EffectPool._instance.CreateOne(other.transform.position, 6);
                other.transform.parent.GetComponent<BoxItem>().restore();
                PlayerControl._instance.Cili.SetActive(false);
                PlayerControl._instance.Cili_Exp.SetActive(false);
                if (AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50);
                }
                PlayerControl._instance.Jiantou.SetActive(false);
                CameraMove._instance.Init();
                CameraMove._instance.SetShake();
                PlayerControl._instance.isPass = false;
                SoundManager.Instance.Play(SoundId.Dead);
                PlayerControl._instance.moveZ = false;
                PlayerControl._instance.Xian.SetActive(false);
                EffectPool._instance.CreateOne(transform.position, 1);

                players.Find(p => p.activeSelf).GetComponent<MeshRenderer>().enabled = false;
                GetComponent<SphereCollider>().enabled = false;
                RunLayer._instance.PauseBtn.enabled = false;
                RunLayer._instance.SkillBtn.enabled = false;
                StartCoroutine(LoadEnd());

            }
            else
            {
                EffectPool._instance.CreateOne(other.transform.position, 6);
                SoundManager.Instance.Play(SoundId.Dead);
                other.transform.parent.GetComponent<BoxItem>().restore();
                for (int i = 0; i < 100; i++)
                {
                    BoxItem item = BoxPool._instance.CreateOne(other.transform.position, ObsType.Box, new Vector3(0.3f, 0.3f, 0.3f), ColorType.white, false, false);
                    item.transform.localRotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0f, 180), UnityEngine.Random.Range(0f, 180), UnityEngine.Random.Range(0f, 180)));
                    item.GetComponent<Rigidbody>().useGravity = true;
                    item.GetComponent<Rigidbody>().isKinematic = false;
                }
            }
        }

        //漩涡
        if (other.tag.Equals("Xuanwo"))
        {
            // A ball already falling keeps its boxes.
            if (isDownDead)
            {
                return;
            }
            int jishu = 0;
            int startCount = myBoxes.Count;
            for (int i = 0; i < myBoxes.Count; i++)
            {
                if (isDownDead)
                {
                    return;
                }
                // Pulls up to a third of the stuck boxes, rounded down: 10 give 3, and fewer than
                // 3 give none. The return leaves OnTriggerEnter as a whole.
                if (jishu >= (startCount / 3))
                {
                    return;
                }
                
                myBoxes[i].transform.SetParent(null);
                BoxItem box = myBoxes[i];
                myBoxes.Remove(myBoxes[i]);
                i--;
                jishu++;
                Vector3 v = box.transform.position;
                // Each box follows a Catmull-Rom path from where it is, through a random point
                // within ±2.5 on each axis, into the vortex centre over 0.5 s. At the end it goes
                // back to the pool, and its scale doubles for 0.2 s and then returns.
                Vector3[] vector3s = new[] { v, new Vector3(v.x + UnityEngine.Random.Range(-2.5f, 2.5f), v.y + UnityEngine.Random.Range(-2.5f, 2.5f), v.z + UnityEngine.Random.Range(-2.5f, 2.5f)), other.transform.position };
                var t =box.transform.DOPath(vector3s, 0.5f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InQuad);
                t.onComplete = () => box.restore();
                Vector3 scale = box.transform.localScale;
                Sequence s = DOTween.Sequence();
                s.Append(box.transform.DOScale(new Vector3(scale.x*2, scale.y*2, scale.z*2), 0.2f));
                s.AppendCallback(() => {
                    Sequence s1 = DOTween.Sequence();
                    s1.Append(box.transform.DOScale(scale, 0.2f));
                });

            }
        }
        // Skills are blocked while RoadPool still lists stops.
        if (other.tag.Equals("SkillStop") && RoadPool._instance.allStopList.Count > 0 )
        {
            SkillInfo._instance.Prohibit(true);
        }
    }
    /// <summary>
    /// Public entry that starts ResBox.
    /// </summary>
    public void DeadRes()
    {
        StartCoroutine(ResBox());
    }
    //死亡后复原箱子
    IEnumerator ResBox()
    {
        // Hands every stuck box to physics, 10 per frame: the yield comes before the 11th, 21st
        // and later boxes. It then waits 1 s and shows the result layer. Removing at i and
        // stepping i back always takes the front box.
        for (int i = 0,k=0; i < myBoxes.Count; i++,k++)
        {
            if(k>0&&k%10==0)
            {
                yield return null;
            }
            myBoxes[i].transform.SetParent(null);
            myBoxes[i].transform.GetComponent<BoxCollider>().enabled = true;
            myBoxes[i].transform.GetComponent<BoxCollider>().isTrigger = false;
            myBoxes[i].transform.GetComponent<Rigidbody>().useGravity = true;
            myBoxes[i].transform.GetComponent<Rigidbody>().isKinematic = false;
            myBoxes.Remove(myBoxes[i]);
            i--;
        }
        yield return new WaitForSeconds(1f);
        UIMgr.Instance.ShowLayer<ResultLayer>();
    }
    /// <summary>
    /// Counts stuck boxes out at a stop in three timed phases, moving the counter text and
    /// releasing boxes into physics. It then compares boxNum with needBoxNum and either sinks the
    /// stop and resumes, or plays the fail animations and goes to LoadEnd. isEndStop is true only
    /// for the level's final stop.
    /// </summary>
    IEnumerator CollectBox(bool isEndStop=false)
    {
        // Yields one frame before reading the skill list and myBoxes.
        yield return null;
        // Boxes held by active skill items are sent down to 2.5 below their position and added to
        // myBoxes, so they count toward the quota.
        if (SkillPool._instance.createSkillList.Count != 0)
        {
            for (int i = 0; i < SkillPool._instance.createSkillList.Count; i++)
            {
                for (int k = 0; k < SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().xishouList.Count; k++)
                {
                    _target = new Vector3(SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().xishouList[k].transform.position.x, SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().xishouList[k].transform.position.y - 2.5f,
                    SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().xishouList[k].transform.position.z);
                    StartCoroutine(SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().xishouList[k].GetComponent<BoxItem>().Down(_target));
                    myBoxes.Add(SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().xishouList[k].GetComponent<BoxItem>());
                }
            }
        }
       
        if (AppData.Instance.isShock)
        {
            SDKTool._instan.Vibrations(50);
        }
        SoundManager.Instance.Play(SoundId.CollectBox);
        int phase1Num = 0;
        int phase2Num = 0;
        time3 = 0.5f;
        // Count at the start, skill boxes included. It is later added to startNum.
        startNum1 = myBoxes.Count;
        // Only the sound and the pacing depend on this test. Whether the stop is passed is decided
        // after the phases, from boxNum against needBoxNum.
        if (ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0] < myBoxes.Count)
        {
            SoundManager.Instance.Play(SoundId.Success0);
            // On a pass the counter is spread over phases: 85% of the quota over 0.5 s, 14% over 2
            // s, then the rest. For a quota of 100 and 130 boxes that is phase1Num = 85,
            // phase2Num = 14 and phase3Num = 31. When short, the same split applies to the carried
            // count, and time3 = 0 makes the last phase instant.
            phase1Num = (int)(ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0] * 0.85f);
            phase2Num = (int)(ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0] * 0.14f);
        }
        else
        {
            SoundManager.Instance.Play(SoundId.Fail);
            time3 = 0;
            phase1Num = (int)(myBoxes.Count * 0.85f);
            phase2Num = (int)(myBoxes.Count * 0.14f);
        }
        int phase3Num = myBoxes.Count - phase1Num - phase2Num;
        int phase1Updates = 30;
        // Each tween update on the pass path releases phase1Num / 30 boxes in phase one and
        // phase2Num / 120 in phase two. Both are 0 when the counts are below 30 and 120, and then
        // the final loops release all boxes.
        int phase1PerUpdate = phase1Num / phase1Updates;
        // Example: for a quota of 100, phase1PerUpdate is 85 / 30 = 2 and phase2PerUpdate is 14 /
        // 120 = 0. Phase two then releases nothing, and the phase-three loop releases everything
        // left.
        int phase2Updates = 120;
        int phase2PerUpdate = phase2Num / phase2Updates;
        float time_a = Time.realtimeSinceStartup;
        mScoreSequence0 = DOTween.Sequence();
        // The text shows the floored tween value, from startNum to startNum + phase1Num over 0.5
        // s. This can differ from boxNum, which counts boxes actually released.
        mScoreSequence0.Append(DOTween.To((value) =>
        {
            double s = Math.Floor(value);
            currenMeshPro.SetText(s + "");
            // On the fail path each tween update releases exactly one box from the front of the
            // list, while any are left.
            if (time3 == 0)
            {
                if (myBoxes.Count == 0) return;
                myBoxes[0].transform.SetParent(null);
                myBoxes[0].transform.GetComponent<BoxCollider>().enabled = true;
                myBoxes[0].transform.GetComponent<BoxCollider>().isTrigger = false;
                myBoxes[0].transform.GetComponent<Rigidbody>().useGravity = true;
                myBoxes[0].transform.GetComponent<Rigidbody>().isKinematic = false;
                boxNum++;
                if (boxNum >= needBoxNum)
                {
                    currenMeshPro.color = Color.yellow;
                }

                PlayerControl._instance.AllBox++;
                myBoxes.Remove(myBoxes[0]);
            }
            else
            {
                for (int i = 0; i < phase1PerUpdate && myBoxes.Count > 0; i++)
                {
                    myBoxes[0].transform.SetParent(null);
                    myBoxes[0].transform.GetComponent<BoxCollider>().enabled = true;
                    myBoxes[0].transform.GetComponent<BoxCollider>().isTrigger = false;
                    myBoxes[0].transform.GetComponent<Rigidbody>().useGravity = true;
                    myBoxes[0].transform.GetComponent<Rigidbody>().isKinematic = false;
                    boxNum++;
                    if (boxNum >= needBoxNum)
                    {
                        currenMeshPro.color = Color.yellow;
                    }

                    PlayerControl._instance.AllBox++;
                    myBoxes.Remove(myBoxes[0]);
                }
            }
        }, startNum, phase1Num + startNum, 0.5f));

        // Waiting for the tween's own length makes the phases run one after another. Each phase
        // replaces mScoreSequence0.
        yield return new WaitForSeconds(0.5f);

        mScoreSequence0 = DOTween.Sequence();
        // Phase two counts from phase1Num + startNum up by phase2Num over 2 s, releasing
        // phase2PerUpdate boxes per update on a pass or one per update on a short count.
        mScoreSequence0.Append(DOTween.To((value) =>
        {
            double s = Math.Floor(value);
            currenMeshPro.SetText(s + "");
            if (time3 == 0)
            {
                if (myBoxes.Count == 0) return;
                myBoxes[0].transform.SetParent(null);
                myBoxes[0].transform.GetComponent<BoxCollider>().enabled = true;
                myBoxes[0].transform.GetComponent<BoxCollider>().isTrigger = false;
                myBoxes[0].transform.GetComponent<Rigidbody>().useGravity = true;
                myBoxes[0].transform.GetComponent<Rigidbody>().isKinematic = false;
                boxNum++;
                if (boxNum >= needBoxNum)
                {
                    currenMeshPro.color = Color.yellow;
                }

                PlayerControl._instance.AllBox++;
                myBoxes.Remove(myBoxes[0]);
            }
            else
            {
                for (int i = 0; i < phase2PerUpdate && myBoxes.Count > 0; i++)
                {
                    myBoxes[0].transform.SetParent(null);
                    myBoxes[0].transform.GetComponent<BoxCollider>().enabled = true;
                    myBoxes[0].transform.GetComponent<BoxCollider>().isTrigger = false;
                    myBoxes[0].transform.GetComponent<Rigidbody>().useGravity = true;
                    myBoxes[0].transform.GetComponent<Rigidbody>().isKinematic = false;
                    boxNum++;
                    if (boxNum >= needBoxNum)
                    {
                        currenMeshPro.color = Color.yellow;
                    }

                    PlayerControl._instance.AllBox++;
                    myBoxes.Remove(myBoxes[0]);
                }
            }
        }, phase1Num + startNum, phase1Num + phase2Num + startNum, 2f));

        yield return new WaitForSeconds(2f);

        mScoreSequence0 = DOTween.Sequence();
        // Phase three releases every box still in the list on each update. With time3 0 the tween
        // has no length and finishes at once.
        mScoreSequence0.Append(DOTween.To((value) =>
        {
            double s = Math.Floor(value);
            currenMeshPro.SetText(s + "");
            for (int i = 0; i < myBoxes.Count; i++)
            {
                myBoxes[i].transform.SetParent(null);
                myBoxes[i].transform.GetComponent<BoxCollider>().enabled = true;
                myBoxes[i].transform.GetComponent<BoxCollider>().isTrigger = false;
                myBoxes[i].transform.GetComponent<Rigidbody>().useGravity = true;
                myBoxes[i].transform.GetComponent<Rigidbody>().isKinematic = false;
                boxNum++;
                if (boxNum >= needBoxNum)
                {
                    currenMeshPro.color = Color.yellow;
                }

                PlayerControl._instance.AllBox++;
                myBoxes.Remove(myBoxes[i]);
                i--;
            }
        }, phase1Num + phase2Num + startNum, phase1Num + phase2Num + phase3Num + startNum, time3));
        yield return new WaitForSeconds(time3);

        // From the second stop on, the counter runs again quickly from startNum to the final
        // total. Example: startNum 30 with 25 boxes counts 30 → 55 in 0.1 s.
        if (startNum != 0)
        {
            mScoreSequence0 = DOTween.Sequence();
            mScoreSequence0.Append(DOTween.To((value) =>
            {
                double s = Math.Floor(value);
                currenMeshPro.SetText(s + "");
            }, startNum, phase1Num + phase2Num + phase3Num + startNum, 0.1f));
            yield return new WaitForSeconds(0.1f);
        }
        // The next checkpoint's counter starts from the total this one ends on.
        startNum += startNum1;

        // Skill items that fed boxes into this stop are told to move out.
        if (SkillPool._instance.createSkillList.Count != 0)
        {
            for (int i = 0; i < SkillPool._instance.createSkillList.Count; i++)
            {
                SkillPool._instance.createSkillList[i].GetComponent<SkillItem>().MoveOut();
            }
        }
            

        //收集完物体
        for (int i = 0; i < myBoxes.Count; i++)
        {
            myBoxes[i].transform.SetParent(null);
            myBoxes[i].transform.GetComponent<BoxCollider>().enabled = true;
            myBoxes[i].transform.GetComponent<BoxCollider>().isTrigger = false;
            myBoxes[i].transform.GetComponent<Rigidbody>().useGravity = true;
            myBoxes[i].transform.GetComponent<Rigidbody>().isKinematic = false;
            boxNum++;
            if (boxNum >= needBoxNum)
            {
                currenMeshPro.color = Color.yellow;
            }

            PlayerControl._instance.AllBox++;
        }

        myBoxes = new List<BoxItem>();


        //收集足够 轮轴下降
        if (boxNum >= needBoxNum)
        {
            // The tip picks its sprite from the surplus. A surplus of 10 or less takes a random
            // index from 7 to the end of tipSprites, and a larger one takes 0 to 6. Example: 35
            // boxes against 30 gives a surplus of 5 and the first range.
            if(!RunLayer._instance.TipAnima.gameObject.activeInHierarchy)
            {
                if (boxNum - needBoxNum <= 10)
                {
                    RunLayer._instance.TipImage.sprite = RunLayer._instance.tipSprites[UnityEngine.Random.Range(7, RunLayer._instance.tipSprites.Count)];
                }
                else
                {
                    RunLayer._instance.TipImage.sprite = RunLayer._instance.tipSprites[UnityEngine.Random.Range(0, 7)];
                }
                RunLayer._instance.TipAnima.gameObject.SetActive(true);
                // PassCaidai is turned off and on so it is re-enabled even if it is already
                // active.
                RunLayer._instance.PassCaidai.SetActive(false);
                RunLayer._instance.PassCaidai.SetActive(true);
                RunLayer._instance.TipAnima.Play("TipAnima");

                StartCoroutine(GameInfo.Instance.AnimListener(RunLayer._instance.TipAnima, "TipAnima", () => {
                    RunLayer._instance.TipAnima.gameObject.SetActive(false);
                }));
            }
            // Advanced before the callbacks, so the CollectNum text there reads the next stop's
            // quota.
            _index0++;
            //开始下沉
            Sequence s1 = DOTween.Sequence();
                // kuang sinks to local y -6 and keng rises to 0 over 2 s. The ball settles to
                // local y 0 over 1.8 s and goes back to a kinematic trigger so the road can carry
                // it again.
                s1.Append(kuang.DOLocalMoveY(-6, 2f));

                //轨道复原
                Sequence s2 = DOTween.Sequence();
                s2.Append(keng.DOLocalMoveY(0, 2f));

                //角色下降
                Sequence s3 = DOTween.Sequence();
                s3.Append(transform.DOLocalMoveY(0, 1.8f));
                GetComponent<SphereCollider>().isTrigger = true;
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().isKinematic = true;
                

            // Runs when keng's tween ends. It shows the end road for an EndStop, then opens langan
            // and waits for "open" to finish before movement resumes.
            s2.AppendCallback(() =>
            {
                if (isEndStop)
                {
                    RoadPool._instance.createRoadList[RoadPool._instance.endIndex].GetComponent<RoadItem>().Show();
                }
                langan.Play("open");
                StartCoroutine(GameInfo.Instance.AnimListener(langan, "open", () => {
                    
                    currenMeshPro.gameObject.SetActive(false);
                    targetMeshPro.gameObject.SetActive(false);
                    PlayerControl._instance.moveZ = true;

                    // An EndStop hands over to isEndMove without giving control back. A normal
                    // stop restores control, the chosen tail and y 0.
                    if (isEndStop)
                    {
                        PlayerControl._instance.isEndMove = true;
                    }
                    else
                    {
                        PlayerControl._instance.isNoControl = false;
                        PlayerControl._instance.Tail.SetActive(true);
                        for (int i = 0; i < PlayerControl._instance.tailList.Count; i++)
                        {
                            if (i == AppData.Instance._tailIndex)
                            {
                                PlayerControl._instance.tailList[i].SetActive(true);
                            }
                            else
                            {
                                PlayerControl._instance.tailList[i].SetActive(false);
                            }
                        }
                        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
                    }
                   
                    if (mubiao != null)
                    {
                        mubiao.gameObject.SetActive(true);
                        RunLayer._instance.CollectNum.text = "收集目标:" + ConfigManager.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[_index0];
                    }

                    // Banks boxNum into getBoxes and resets the counters. loadHide then frees
                    // isStop after 2 s.
                    AppData.Instance.getBoxes += boxNum;
                    boxNum =0;
                    MyBoxNum = 0;
                    StartCoroutine(loadHide());
                }));
            });
        }
        else//不够资格
        {
            // On a short count both fail animations play. After NoAnima ends, the ball is marked
            // not passed and LoadEnd picks relive, tutorial restart or box release.
            RunLayer._instance.NopassTip.gameObject.SetActive(true);
            RunLayer._instance.NopassTip.Play("TipAnima");
            StartCoroutine(GameInfo.Instance.AnimListener(RunLayer._instance.NopassTip, "TipAnima", () => {
                RunLayer._instance.NopassTip.gameObject.SetActive(false);
            }));
            NoAnima.Play("NoAnima");
            StartCoroutine(GameInfo.Instance.AnimListener(NoAnima, "NoAnima", () =>
            {
                PlayerControl._instance.moveZ = false;
                PlayerControl._instance.isPass = false;
                StartCoroutine(LoadEnd());
            }));
        }
    }

    private void Release(int num)
    {
        for (int i = 0; i < num; i++)
        {
            myBoxes[i].transform.SetParent(null);
            myBoxes[i].transform.GetComponent<BoxCollider>().enabled = true;
            myBoxes[i].transform.GetComponent<BoxCollider>().isTrigger = false;
            myBoxes[i].transform.GetComponent<Rigidbody>().useGravity = true;
            myBoxes[i].transform.GetComponent<Rigidbody>().isKinematic = false;
            boxNum++;
            if (boxNum >= needBoxNum)
            {
                currenMeshPro.color = Color.yellow;
            }

            PlayerControl._instance.AllBox++;
            myBoxes.Remove(myBoxes[i]);
        }
    }

    /// <summary>
    /// The 2 s delay keeps stop triggers blocked while the ball leaves the stop, then hides mubiao
    /// and sets it to null.
    /// </summary>
    IEnumerator loadHide()
    {
        yield return new WaitForSeconds(2f);
        isStop = false;
        if (mubiao != null)
        {
            mubiao.gameObject.SetActive(false);
            mubiao = null;
        }
    }
    /// <summary>
    /// Releases every stuck box at a coin stop, 20 per frame, counting each into boxNum and the
    /// text. It then shows the pass tip, opens the end road, marks the level passed and advances
    /// progress like the finish line, and reaches LoadEnd after 2 s.
    /// </summary>
    IEnumerator CollectCoin()
    {
        if (AppData.Instance.isShock)
        {
            SDKTool._instan.Vibrations(50);
        }
        SoundManager.Instance.Play(SoundId.CollectBox);

        for (int i = 0,k=0; i < myBoxes.Count; i++,k++)
        {
            if(k>0&&k%20==0)
            {
                yield return null;
            }

            BoxItem box =
                myBoxes[i];
            myBoxes[i].transform.SetParent(null);
            myBoxes[i].transform.GetComponent<BoxCollider>().enabled = true;
            myBoxes[i].transform.GetComponent<BoxCollider>().isTrigger = false;
            myBoxes[i].transform.GetComponent<Rigidbody>().useGravity = true;
            myBoxes[i].transform.GetComponent<Rigidbody>().isKinematic = false;
            myBoxes.Remove(myBoxes[i]);
            i--;
            boxNum++;
            PlayerControl._instance.AllBox++;
            currenMeshPro.SetText(boxNum + "");
            // Boxes of type Jindan spawn effect 7 offset by (0, -3, 3) and go back to the pool at
            // once.
            if(box.ObsType==ObsType.Jindan)
            {
                EffectPool._instance.CreateOne(box.transform.position+new Vector3(0,-3,3), 7);
                box.restore();
            }
        }

        // isStop is cleared only inside this callback. If TipAnima is already active, it stays
        // set.
        if(!RunLayer._instance.TipAnima.gameObject.activeInHierarchy)
        {
            RunLayer._instance.TipImage.sprite = RunLayer._instance.tipSprites[UnityEngine.Random.Range(0, RunLayer._instance.tipSprites.Count)];
            RunLayer._instance.TipAnima.gameObject.SetActive(true);
            RunLayer._instance.PassCaidai.SetActive(false);
            RunLayer._instance.PassCaidai.SetActive(true);
            SoundManager.Instance.Play(SoundId.Success);
            RunLayer._instance.TipAnima.Play("TipAnima");
            
            StartCoroutine(GameInfo.Instance.AnimListener(RunLayer._instance.TipAnima, "TipAnima", () => {
                RunLayer._instance.TipAnima.gameObject.SetActive(false);
                isStop = false;
            }));
        }
        RoadPool._instance.createRoadList[RoadPool._instance.endIndex].GetComponent<RoadItem>().Show();
        PlayerControl._instance.isPass = true;
        // Like the finish-line pass, this stop unlocks the next level, index CurrentPoint + 1.
        AppData.Instance.isLock[AppData.Instance.CurrentPoint + 1] = 1;
        

        // The same progression as the finish line, except CurrentPoint is incremented before the
        // MaxPoint checks. Those checks do not read it, so the outcome is the same. Example:
        // CurrentPoint 6 and MaxPoint 6 give MaxPoint 7, isOpenMore and CurrentPoint 7.
        if (AppData.Instance.CurrentPoint >= AppData.Instance.MaxPoint)
        {
            if (AppData.Instance.CurrentPoint == 50)
            {
                PlayerControl._instance.isThreePoint = true;
            }
            ++AppData.Instance.MaxPoint;
            ++AppData.Instance.CurrentPoint;
            if (AppData.Instance.MaxPoint == 5)
            {
                AppData.Instance.isOpenWar = true;
            }
            if (AppData.Instance.MaxPoint == 7)
            {
                AppData.Instance.isOpenMore = true;
            }
            if (AppData.Instance.MaxPoint >50)
            {
                AppData.Instance.MaxPoint = 50;
                AppData.Instance.CurrentPoint = 50;
            }
            else
            {
                PlayerControl._instance.isUnlock = true;
            }
        }
        else
        {
            if (AppData.Instance.CurrentPoint == 50)
            {
                PlayerControl._instance.isThreePoint = true;
            }
            ++AppData.Instance.CurrentPoint;
        }
        RunLayer._instance.PauseBtn.enabled = false;
        RunLayer._instance.SkillBtn.enabled = false;
        yield return new WaitForSeconds(2f);
        StartCoroutine(LoadEnd());
    }

    /// <summary>
    /// Decides what follows a pass or death after one frame and 1 s. In Checkpoint mode:
    /// CurrentPoint -1 calls PlayerControl's Relive, a pass shows ResultLayer, ReliveTimes 0 offers
    /// ReliveDlg, and otherwise the counters are hidden and ResBox releases the boxes before the
    /// result. Other modes call LoadRelive.
    /// </summary>
    private IEnumerator LoadEnd()
    {
        yield return null;
        if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
        {
            yield return new WaitForSeconds(1f);
            if (AppData.Instance.CurrentPoint == -1)//教程
            {
                PlayerControl._instance.Relive();
            }
            else if (PlayerControl._instance.isPass)
            {
                UIMgr.Instance.ShowLayer<ResultLayer>();
            }
            else if (PlayerControl._instance.ReliveTimes == 0)
            {
                UIMgr.Instance.ShowDlg<ReliveDlg>();
            }
            else
            {
                if (currenMeshPro != null)
                {
                    currenMeshPro.gameObject.SetActive(false);
                }
                if (targetMeshPro != null)
                {
                    targetMeshPro.gameObject.SetActive(false);
                }
                StartCoroutine(ResBox());
            }
        }
        else
        {
            yield return new WaitForSeconds(1f);
            LoadRelive();
        }
    }

    /// <summary>
    /// In battle mode, leaving a "Dead" volume kills the ball and drops 40% of its boxes, rounded
    /// down. When knocked, the boxes go to Target through Info2. Otherwise they go back to the pool
    /// and the same number of fresh boxes spawn at random points on the arena.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (GameInfo.Instance._gameMode == GameMode.WarMode && other.tag.Equals("Dead"))
        {
            if (PlayerControl._instance._isTri)//被对方撞下死亡线
            {
                isCutDead = true;
                int dropNum = (int)(myBoxes.Count * 0.4f);
                int jishu = 0;
                // The loop has no increment. Removing at index i brings the next box to i, so the
                // first dropNum boxes are taken.
                for (int i = 0; i < myBoxes.Count; )
                {
                    if (jishu >= dropNum)
                    {
                        break;
                    }
                    myBoxes[i].transform.SetParent(null);
                    myBoxes[i].Info2(Target);
                    myBoxes.Remove(myBoxes[i]);
                    jishu++;
                }
                //脱下的变弹力球
                for (int i = 0; i < myBoxes.Count; i++)
                {
                    // Boxes that stay attached are hidden until Relive or LoadRelive shows them
                    // again.
                    myBoxes[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }
            else
            {
                int dropNum = (int)(myBoxes.Count * 0.4f);
                int jishu = 0;
                for (int i = 0; i < myBoxes.Count; i++)
                {
                    if (jishu >= dropNum)
                    {
                        break;
                    }
                    myBoxes[i].restore();
                    myBoxes.Remove(myBoxes[i]);
                    i--;
                    jishu++;
                    if (GameInfo.Instance._gameMode == GameMode.WarMode)
                    {
                        // The spawn point stays in the diamond |x| + |z| ≤ 8 at y -0.4. Example:
                        // _x = 3 gives z between -5 and 5, and _x = -8 gives z = 0.
                        _x = UnityEngine.Random.Range(-8f, 8f);
                        _zMin = 0;
                        _zMax = 0;
                        if (_x >= 0)
                        {
                            _zMin = -(8 - _x);
                            _zMax = 8 - _x;
                        }
                        else
                        {
                            _zMin = -(8 + _x);
                            _zMax = 8 + _x;
                        }
                        switch (UnityEngine.Random.Range(0, 9))
                        {
                            case 0:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.blue, false, false);
                                break;
                            case 1:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.deep_blue, false, false);
                                break;
                            case 2:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.green, false, false);
                                break;
                            case 3:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.orange, false, false);
                                break;
                            case 4:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.pink, false, false);
                                break;
                            case 5:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.purple, false, false);
                                break;
                            case 6:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.red, false, false);
                                break;
                            case 7:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                                break;
                            case 8:
                                BoxPool._instance.CreateOne(new Vector3(_x, -0.4f, UnityEngine.Random.Range(_zMin, _zMax)), ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.yellow, false, false);
                                break;
                        }
                    }
                }
            }
            // Setting isDownDead starts FixedUpdate's 0.2-per-step drop. At y -15 it calls
            // LoadRelive.
            PlayerControl._instance.Jiantou.SetActive(false);
            isDownDead = true;
            PlayerControl._instance.Cili.SetActive(false);
                PlayerControl._instance.Cili_Exp.SetActive(false);
                PlayerControl._instance.moveZ = false;

        }

        //触发隐藏顶板
        if (other.tag.Equals("OpenTrig"))
        {
            // Leaving the volume turns off stuck boxes' colliders again. isOpen is cleared so the
            // next "OpenTrig" entry enables them.
            isOpen = false;
            for (int i = 0; i < myBoxes.Count; i++)
            {
                myBoxes[i].GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Plays SoundId.Down.
    /// </summary>
    public void PlaySound()
    {
        SoundManager.Instance.Play(SoundId.Down);
    }
}
