/*
 * Runs the endless-mode ball each frame. Update ramps forward speed through distance tiers read
 * from the speed config, moves the root forward and rolls the visible ball. It also handles swipe
 * steering, normal and big jumps, the landing rebound, the score and the camera height. In other
 * modes, steering runs only while the challenge ball is jumping. LateUpdate handles the
 * three-second start shield, the seven-second special move and the trail's visibility. Speed is
 * shared through increaseNum3 (current ramp value), increaseNum4 (tier target), playerSpeed and
 * ballSpeed, which the tier ramp, the boost with its deceleration, the level ramp and the special
 * move all write. Death waits 1.5 seconds, then shows the revive dialog or the result layer, and
 * ReviveBack rebuilds the run at z = -16.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Enums;
using UnityEngine;
using UnityEngine.UI;

public class G_EndlessPlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to whichever instance woke most recently.
    /// </summary>
    public static G_EndlessPlayer Instance;
    [Header("球父节点")] public Transform ballParent;

    [Header("球球皮肤组")] public List<GameObject> _players;

    //无尽模式需要
    public CameraMove _cameraMove;

    [Header("是否开启无敌")]
    public bool invincible;


    [Header("存储球的速度")] public float ballSpeed;

    [Header("旋转的球")] public GameObject RotateBall;

    [Header("球")] public GameObject Ball;

    [Header("向前运动的开关")] public bool SwitchMove;

    [Header("摄像机")] public GameObject mCamera;

    //球球缩成球时间
    public bool groundedDown;
    /// <summary>
    /// Fall speed of the normal-jump descent, grown by acceleration each frame in Down and reset to
    /// 0 on landing.
    /// </summary>
    private float downNum;

    [Header("死亡")] public bool death;

    [Header("死亡特效")] public GameObject SiWang;
    [Header("速度线")] public GameObject xian_liuguang;

    /// <summary>
    /// Captured in Awake, before OnEnable runs for this object, so ReviveBack called from OnEnable
    /// already has the starting camera height and depth to restore.
    /// </summary>
    private float mCamera_Y;
    private Vector3 mCameraStart;
    /// <summary>
    /// Default clip name; BallJump2 replaces it with "BallJump" plus the current tier's speed, and
    /// LateUpdate hides the trail while this clip plays.
    /// </summary>
    public string animName = "BallJump20";
    public Animation BallAnin;

    /// <summary>
    /// Whole units of world z in endless mode, written only once z reaches 0; the run starts at z =
    /// -16, so the first 16 units score nothing.
    /// </summary>
    [Header("实时跑动的分数")] public int score;
    /// <summary>
    /// Compared against the config's distance thresholds in IncreaseSpeed to pick the speed tier;
    /// this class reads it but never advances it.
    /// </summary>
    [Header("速度档位")] public int gearPosition;
    [Header("档位")] public int gearIndex;

    [Header("改变颜色的参数")] public ChangeColour changeColour;

    [Header("拖尾")] public List<GameObject> Tail;

    [Header("用一个中间变量来解决复活的时候拖尾的BUG")]
    public GameObject Tail2;

    public GameObject TailParent;

    [Header("速度特效")] public List<ParticleSystem> suDuXian;

    [Header("球向前的整体速度")]
    public float playerSpeed = 40f;

    [Header("球转动的速度")]
    public float rotationSpeed = 20f;

    [Header("球转左右移动的速度")]
    public float _speed = 0.01f;

    [Header("球左右移动的边界")]
    public float border = 2f;

    [Header("摄像机左右移动的边界")]
    public float borderCamera = 0.25f;

    [Header("球跳越的速度")] public float jumpSpeed1 = 0.4f;

    [Header("球跳越的高度，数值越小，越高")]
    public float acceleration = 1.1f;

    /// <summary>
    /// Current upward velocity of the normal jump, refilled from jumpSpeed1 when a jump starts and
    /// again at the apex and on landing.
    /// </summary>
    private float jumpSpeed2 = 0.4f;

    [Header("是否在地面上，只有在地面上才可以跳越")]
    public bool grounded = true;

    [Header("球跳下降的速度")] public float dowmSpeed = 0.8f;

    //增加速度
    public int increaseNum4 = 30;
    private int tierSpeed = 12;
    public float increaseNum3;
    /// <summary>
    /// True while the tier ramp is still climbing toward its target; IncreaseSpeed sets it again on
    /// every call.
    /// </summary>
    bool speedRamping;
    /// <summary>
    /// Set by IncreaseSpeed2 and cleared by Deceleration once speed is back at target; while it is
    /// set, Update skips the tier ramp.
    /// </summary>
    bool speedBoosted;
    public int increaseId;

    /// <summary>
    /// Added to the current speed by IncreaseSpeed2, with the result capped at 50. DecelerationNum
    /// is then taken off once per frame, not per second. For example, a boost from 30 to 50 falling
    /// 0.15 per frame returns to 30 after about 134 frames.
    /// </summary>
    [Header("加速")] public int IncreaseNum = 20;
    [Header("减速每针")] public float DecelerationNum = 0.15f;

    /// <summary>
    /// Rebound targets; their x is replaced with the ball's current x every frame, so only the
    /// heights 0.5, 0 and 0.3 matter.
    /// </summary>
    private Vector3 reboundV1 = new Vector3(0f, 0.5f, 0f);
    private Vector3 reboundV2 = new Vector3(0f, 0f, 0f);
    private Vector3 reboundV3 = new Vector3(0f, 0.3f, 0f);


    /// <summary>
    /// Largest step per frame passed to MoveTowards in Rebound1; a rise from 0 to 0.5 takes 4
    /// frames (0.15, 0.3, 0.45, 0.5).
    /// </summary>
    [Header("反弹的速度")]

    private float reboundSpeed = 0.15f;

    //时间
    private bool timeNumBool = true;

    [Header("改变触发距离")] public bool ChangeTriggerDistance;

    /// <summary>
    /// Starts the three-second shield in LateUpdate; set in OnEnable and InSituRevive, cleared when
    /// the timer passes 3.
    /// </summary>
    private bool _shieldOn = true;

    /// <summary>
    /// Rotation axis for the current frame; Move tilts it while swiping and straightAxis is the
    /// plain forward-roll value it returns to.
    /// </summary>
    private Vector3 rollAxis = new Vector3(1f, 0f, 0f);
    private Vector3 straightAxis = new Vector3(1f, 0f, 0f);

    /// <summary>
    /// Starting upward velocity of the big jump and of the root lift in PlayerUp; each is restored
    /// to these values when its motion finishes.
    /// </summary>
    private float daJumpSpeed = 0.13f;
    private float playerUpNum = 0.1f;
    private float changeValue = 0.005f; //颜色改变的速度
    public Text testaa;

    /// <summary>
    /// Registers the singleton and records the camera pose before anything moves it.
    /// </summary>
    void Awake()
    {
        Instance = this;
        mCamera_Y = mCamera.transform.localPosition.y;
        mCameraStart = mCamera.transform.localPosition;
    }

    void OnEnable()
    {
        // Endless mode only: the start road is hidden, and _players is filled from ballParent's
        // children the first time it is empty. Only the skin whose index is curTank - 1 is then
        // shown. For example, curTank 3 shows element 2; curTank 0 or a value past the count shows
        // none.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            g_EndlessRoad.startRoad.SetActive(false);
            if (_players.Count == 0)
            {
                for (int i = 0; i < ballParent.childCount; i++)
                {
                    _players.Add(ballParent.GetChild(i).gameObject);
                }
            }


            for (int i = 0; i < _players.Count; i++)
            {
                if (i == AppData.Instance.curTank - 1)
                {
                    _players[i].SetActive(true);
                }
                else
                {
                    _players[i].SetActive(false);
                }
            }
        }


        // The rest of OnEnable runs in every mode. It clears the effects, refills the jump
        // velocity, restores the first wall colour and places the root at z = -16, then hands the
        // full reset to ReviveBack.
        SiWang.SetActive(false);
        xian_liuguang.SetActive(false);
        jumpSpeed2 = jumpSpeed1;
        changeColour.MaterialTwo[0].color = this.changeColour.ColorNum1[0];
        transform.position = new Vector3(0, 0, -16);
        Ball.SetActive(true);
        ReviveBack();
        hideItem_Obs.SetActive(false);

        //大招
        PropCollision.SetActive(false);
        R_camera.gameObject.SetActive(false);
        _shieldOn = true;
    }

    /// <summary>
    /// Resets per-run values. A ReviveTime of 1 lets ShowDie offer exactly one revive dialog before
    /// the result layer.
    /// </summary>
    public void StartGame()
    {
        UserData._instance.endlessNewRecord = false;
        UserData._instance.getCoinNumOnce = 0;
        UserData._instance.ReviveTime = 1;
        death = false;
        MonoSingleton<GameInfo>.Instance.isPlaying = true;
    }

    //初始化 方法
    void Start()
    {
        // Start runs after OnEnable, so the skin selection is repeated here, and forward motion is
        // switched on.
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }

        SwitchMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs until UserData exists.
        if (UserData._instance != null)
        {
            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
            {
                //初始化完成之后开始赋值
                if (!death && Time.timeScale == 1)
                {
                    // When SwitchMove is false, for example after the tutorial stop, forward
                    // motion, steering and speed changes pause. Camera height and jumping still
                    // run below.
                    if (SwitchMove)
                    {
                        //char 球运动
                        if (!speedBoosted && !daTiaoInfo.daTiao)
                        {
                            // The tier ramp is skipped while a boost is decaying or a big jump is
                            // under way, so those two own the speed meanwhile.
                            IncreaseSpeed();
                        }

                        // Runs every frame but does nothing unless IncreaseSpeed2 has set speedBoosted.
                        Deceleration();

                       
                        // Both root-height helpers run every frame but act only when DaJump or
                        // DaDown has raised their flags.
                        PlayerDown();
                        PlayerUp();

                        // This test repeats the enclosing endless-mode check, so ChangeRandom is
                        // the branch taken from here.
                        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                        {
                            ChangeRandom();
                        }
                        else
                        {
                            ChangeColourIng();
                        }

                        // Runs every frame; it only moves the ball once DaDown has started the
                        // bounce by setting rebound1.
                        Rebound1();
                        ScoreIng();
                        SiWang.SetActive(false);

                        //首先初始化角色的位置
                        transform.Translate(Vector3.forward * playerSpeed * Time.deltaTime, Space.World);

                        // Uses the axis that Move chose on the previous frame. rollAxis is then reset to
                        // straight ahead, and Move below may set a sideways tilt for the next
                        // frame.
                        RotateBall.transform.Rotate(this.rollAxis * rotationSpeed, Space.World);

                        rollAxis = straightAxis;

                        Move();
                        // Until the endless tutorial is marked passed, crossing local z 50 shows
                        // the tutorial button and animation and halts forward motion by clearing
                        // SwitchMove.
                        if (!AppData.Instance.isPassEndlessTeach)
                        {
                            if (transform.localPosition.z >= 50)
                            {
                                GoalRunLayer._instance.r_Btn.SetActive(true);
                                GoalRunLayer._instance.R_teachUI.SetActive(true);
                                GoalRunLayer._instance.R_teachAnima.gameObject.SetActive(true);
                                SwitchMove = false;
                            }
                        }
                    }

                    // Camera height follows ball height by 0.3, or by 0.35 during a big jump. For
                    // example, ball y 1 with a base height of 2 puts the camera at 2.3.
                    float Y = 0f;
                    if (!daTiaoInfo.daTiao)
                    {
                        Y = Ball.transform.localPosition.y * 0.3f + mCamera_Y;
                    }
                    else
                    {
                        Y = Ball.transform.localPosition.y * 0.35f + mCamera_Y;
                    }

                    mCamera.transform.localPosition = new Vector3(mCamera.transform.localPosition.x, Y,
                        mCamera.transform.localPosition.z);


                    // The keyboard jump requires the ball to be exactly at height 0 and cancels
                    // any pending big jump.
                    if (Input.GetKeyDown(KeyCode.W))
                    {
                        if (Ball.transform.localPosition.y == 0)
                        {
                            daTiaoInfo.daTiao = false;
                            jumpSpeed2 = jumpSpeed1;
                            grounded = false;
                        }
                    }

                    // Normal jump: Jump runs while grounded is false. At the apex it sets grounded
                    // and groundedDown, which hands the descent to Down until landing clears
                    // groundedDown.
                    if (!daTiaoInfo.daTiao)
                    {
                        if (!grounded)
                        {
                            Jump();
                        }

                        if (groundedDown && grounded)
                        {
                            Down();
                        }
                    }
                    else
                    {
                        // Big jump: DaJump rises until its velocity runs out and sets grounded,
                        // and DaDown then runs every frame, doing the landing work once the ball
                        // is low enough.
                        if (!grounded)
                        {
                            DaJump();
                        }
                        else
                        {
                            DaDown();
                        }
                    }
                }
                else
                {
                    // While dead or paused, the level-mode ramp is zeroed and re-armed, so
                    // CheckpointIncrease climbs from 0 again afterwards.
                    checkpointRampSpeed = 0;
                    CheckpointAddSpeed = true;
                }
            }
            else
            {
                //挑战赛
                if (JumpBallInfo._instance != null)
                {
                    if (!JumpBallInfo._instance.die && JumpBallInfo._instance.jumpIng && Time.timeScale == 1)
                    {
                        Move();
                        MonoSingleton<GameInfo>.Instance.jumpInfoObj.xuehua.transform.position = this.transform.position;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update's movement, so the shield, the special-move effect and the trail all use
    /// this frame's final positions.
    /// </summary>
    private void LateUpdate()
    {
        if (!death && Time.timeScale == 1)
        {
            // The shield only counts while endless mode is playing; in any other state the shield
            // object is hidden and the timer is left as it is.
            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame &&
                MonoSingleton<GameInfo>.Instance.isPlaying)
            {
                //无敌
                if (_shieldOn)
                {
                    // Start shield: huzhao is shown for the first 3 seconds of play after _shieldOn is
                    // set (on enable and on in-place revive), then hidden and the timer cleared.
                    InvincibleTime += Time.deltaTime;
                    if (InvincibleTime <= 3)
                    {
                        huzhao.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("停...");
                        InvincibleTime = 0;
                        _shieldOn = false;
                        huzhao.SetActive(false);
                    }
                }
            }
            else
            {
                huzhao.SetActive(false);
            }


            //大招
            this.PropCollision.transform.position = new Vector3(0, R_Effect.transform.position.y,
                R_Effect.transform.position.z - 5);
            // Special move timeline. Up to 5 seconds, the overlay darkens by 0.01 alpha per frame
            // until it reaches 0.4. From 5 seconds it fades by 0.02 per frame, and the effect
            // slides forward and recentres. At 7 seconds everything is switched off and the speed
            // restored.
            if (_isR)
            {
                if (GoalRunLayer._instance.Mengban.color.a < 0.4f)
                {
                    GoalRunLayer._instance.Mengban.color += new Color(0, 0, 0, 0.01f);
                }

                _rTimer += Time.deltaTime;
                if (_rTimer >= 5)
                {
                    if (GoalRunLayer._instance.Mengban.color.a > 0)
                    {
                        GoalRunLayer._instance.Mengban.color -= new Color(0, 0, 0, 0.02f);
                    }

                    // The pre-increment makes the first frame's z 1; z climbs by 1 per frame and
                    // holds at 200 from the 200th frame.
                    R_Effect.transform.localPosition =
                        new Vector3(0, 0, (_addSpeed += 1) >= 200 ? 200 : _addSpeed);
                    // The effect's x moves toward 0 by 1 per frame and snaps to 0 when it would
                    // cross. For example, 2.5 becomes 1.5, then 0.5, then 0.
                    if (R_Effect.transform.position.x > 0)
                    {
                        R_Effect.transform.position = new Vector3(R_Effect.transform.position.x - 1,
                            R_Effect.transform.position.y, R_Effect.transform.position.z);
                        if (R_Effect.transform.position.x <= 0)
                        {
                            R_Effect.transform.position = new Vector3(0, R_Effect.transform.position.y,
                                R_Effect.transform.position.z);
                        }
                    }

                    if (R_Effect.transform.position.x < 0)
                    {
                        R_Effect.transform.position = new Vector3(R_Effect.transform.position.x + 1,
                            R_Effect.transform.position.y, R_Effect.transform.position.z);
                        if (R_Effect.transform.position.x >= 0)
                        {
                            R_Effect.transform.position = new Vector3(0, R_Effect.transform.position.y,
                                R_Effect.transform.position.z);
                        }
                    }
                }

                if (_rTimer >= 7)
                {
                    GoalRunLayer._instance.Mengban.gameObject.SetActive(false);
                    GoalRunLayer._instance.Mengban.color = new Color(0, 0, 0, 0);
                    // ballSpeed is the last speed the ramps or the deceleration wrote, never the
                    // special move's 50, so copying it back ends the forced speed.
                    playerSpeed = this.ballSpeed;
                    R_Effect.SetActive(false);
                    this.PropCollision.SetActive(false);
                    R_suduxian.SetActive(false);
                    _isR = false;
                    _rTimer = 0;
                    _addSpeed = 0;
                    R_camera.gameObject.SetActive(false);
                }
            }

            // The trail is hidden in the jump game, during a big jump and while animName plays;
            // otherwise it is shown.
            if (Tail2 != null)
            {
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                {
                    Tail2.SetActive(false);
                }
                else
                {
                    if (!daTiaoInfo.daTiao)
                    {
                        if (!BallAnin.IsPlaying(animName))
                        {
                            Tail2.SetActive(true);
                        }
                        else
                        {
                            Tail2.SetActive(false);
                        }
                    }
                    else
                    {
                        Tail2.SetActive(false);
                    }
                }

                // The trail follows the ball's x only while the ball is within 0.2 of the ground
                // and the "BallJump" clip is not playing, so it stays on the ground line.
                if (Ball.transform.localPosition.y <= 0.2f && !BallAnin.IsPlaying("BallJump"))
                {
                    Tail2.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
                }
            }
        }
    }




    //加速度最大为50
    public void IncreaseSpeed()
    {
        // Chooses the speed tier from gearPosition, ramps the speed toward that tier's PlayerSpeed
        // and then refreshes the jump parameters through Assignment.
        IncreaseSpeedConfig data = ConfigManager.Instance.increaseSpeedConfig;
        #region 正常加速

        // With speedId 0, tier i is chosen when Distance(i-1) <= gearPosition < Distance(i), and
        // tier 12 beyond Distance(11). For example, if Distance(0) were 100 and Distance(1) 250, a
        // gearPosition of 180 gives tier 1. A value matching no range keeps the previous
        // increaseId.
        if (UserData._instance.speedId == 0)
        {
            if (gearPosition >= 0 && gearPosition < data.GetInfo(0).Distance)
            {
                increaseId = 0;
            }

            if (gearPosition >= data.GetInfo(0).Distance && gearPosition < data.GetInfo(1).Distance)
            {
                increaseId = 1;
            }

            if (gearPosition >= data.GetInfo(1).Distance && gearPosition < data.GetInfo(2).Distance)
            {
                increaseId = 2;
            }

            if (gearPosition >= data.GetInfo(2).Distance && gearPosition < data.GetInfo(3).Distance)
            {
                increaseId = 3;
            }

            if (gearPosition >= data.GetInfo(3).Distance && gearPosition < data.GetInfo(4).Distance)
            {
                increaseId = 4;
            }

            if (gearPosition >= data.GetInfo(4).Distance && gearPosition < data.GetInfo(5).Distance)
            {
                increaseId = 5;
            }

            if (gearPosition >= data.GetInfo(5).Distance && gearPosition < data.GetInfo(6).Distance)
            {
                increaseId = 6;
            }

            if (gearPosition >= data.GetInfo(6).Distance && gearPosition < data.GetInfo(7).Distance)
            {
                increaseId = 7;
            }

            if (gearPosition >= data.GetInfo(7).Distance && gearPosition < data.GetInfo(8).Distance)
            {
                increaseId = 8;
            }

            if (gearPosition >= data.GetInfo(8).Distance && gearPosition < data.GetInfo(9).Distance)
            {
                increaseId = 9;
            }

            if (gearPosition >= data.GetInfo(9).Distance && gearPosition < data.GetInfo(10).Distance)
            {
                increaseId = 10;
            }

            if (gearPosition >= data.GetInfo(10).Distance && gearPosition < data.GetInfo(11).Distance)
            {
                increaseId = 11;
            }

            if (gearPosition >= data.GetInfo(11).Distance)
            {
                increaseId = 12;
            }

            speedRamping = true;
            tierSpeed = data.GetInfo(increaseId).PlayerSpeed;
        }

        #endregion

        #region 加速一 三级加速变二级

        // With speedId 1, the search starts at tier 3 and uses the Distance1 column, so tiers 0 to
        // 2 are never picked.
        if (UserData._instance.speedId == 1)
        {
             if (gearPosition >= 0 && gearPosition < data.GetInfo(3).Distance1)
            {
                increaseId = 3;
            }

            if (gearPosition >= data.GetInfo(3).Distance1 && gearPosition < data.GetInfo(4).Distance1)
            {
                increaseId = 4;
            }

            if (gearPosition >= data.GetInfo(4).Distance1 && gearPosition < data.GetInfo(5).Distance1)
            {
                increaseId = 5;
            }

            if (gearPosition >= data.GetInfo(5).Distance1 && gearPosition < data.GetInfo(6).Distance1)
            {
                increaseId = 6;
            }

            if (gearPosition >= data.GetInfo(6).Distance1 && gearPosition < data.GetInfo(7).Distance1)
            {
                increaseId = 7;
            }

            if (gearPosition >= data.GetInfo(7).Distance1 && gearPosition < data.GetInfo(8).Distance1)
            {
                increaseId = 8;
            }

            if (gearPosition >= data.GetInfo(8).Distance1 && gearPosition < data.GetInfo(9).Distance1)
            {
                increaseId = 9;
            }

            if (gearPosition >= data.GetInfo(9).Distance1 && gearPosition < data.GetInfo(10).Distance1)
            {
                increaseId = 10;
            }

            if (gearPosition >= data.GetInfo(10).Distance1 && gearPosition < data.GetInfo(11).Distance1)
            {
                increaseId = 11;
            }

            if (gearPosition >= data.GetInfo(11).Distance1)
            {
                increaseId = 12;
            }

            speedRamping = true;
            tierSpeed = data.GetInfo(increaseId).PlayerSpeed;
        }

        #endregion

        #region 加速二 4级加速变三级

        // With speedId 2, the search starts at tier 5 and uses the Distance2 column. Any other
        // speedId leaves increaseId and tierSpeed untouched.
        if (UserData._instance.speedId == 2)
        {
            if (gearPosition >= 0 && gearPosition < data.GetInfo(5).Distance2)
            {
                increaseId = 5;
            }

            if (gearPosition >= data.GetInfo(5).Distance2 && gearPosition < data.GetInfo(6).Distance2)
            {
                increaseId = 6;
            }

            if (gearPosition >= data.GetInfo(6).Distance2 && gearPosition < data.GetInfo(7).Distance2)
            {
                increaseId = 7;
            }

            if (gearPosition >= data.GetInfo(7).Distance2 && gearPosition < data.GetInfo(8).Distance2)
            {
                increaseId = 8;
            }

            if (gearPosition >= data.GetInfo(8).Distance2 && gearPosition < data.GetInfo(9).Distance2)
            {
                increaseId = 9;
            }

            if (gearPosition >= data.GetInfo(9).Distance2 && gearPosition < data.GetInfo(10).Distance2)
            {
                increaseId = 10;
            }

            if (gearPosition >= data.GetInfo(10).Distance2 && gearPosition < data.GetInfo(11).Distance2)
            {
                increaseId = 11;
            }

            if (gearPosition >= data.GetInfo(11).Distance2)
            {
                increaseId = 12;
            }

            speedRamping = true;
            tierSpeed = data.GetInfo(increaseId).PlayerSpeed;
        }

        #endregion

        // Outside endless mode, speed comes from the level ramp instead of the tier table.
        if (MonoSingleton<GameInfo>.Instance._gameMode != GameMode.EndlessGame)
        {
            CheckpointIncrease();
        }
        else
        {
            // The ramp adds 0.25 per call, which is once per frame. For example, climbing from 0
            // to a tier speed of 30 takes 120 frames, with the roll speed rising in step.
            increaseNum4 = data.GetInfo(increaseId).PlayerSpeed;
            if (speedRamping)
            {
                increaseNum3 += 0.25f;
                if (increaseNum3 <= increaseNum4)
                {
                    this.playerSpeed = increaseNum3;
                    ballSpeed = playerSpeed;
                    this.rotationSpeed = increaseNum3;
                }
                else
                {
                    // speedRamping is set true again on every call, so once the target is reached this
                    // branch repeats each frame and holds the speed at the last value at or below
                    // the target.
                    increaseNum3 = increaseNum4;
                    speedRamping = false;
                }
            }

            // While the special move is active, speed is held at 50 every frame, overriding the
            // ramp.
            if (_isR)
            {
                increaseNum4 = 50;
                playerSpeed = 50;
            }
        }

        // Runs after playerSpeed is settled, so the jump values always match this frame's speed.
        Assignment();
    }

    //赋值
    private void Assignment()
    {
        // Maps speed onto an even tier value. For example, 27.6 truncates to 27, halves to 13 and
        // doubles to 26, giving tier 3. Below 20 no case matches and tier 0 is used. The local
        // increaseId is separate from the field of the same name.
        int increaseId = 0;
        // Speeds between the even tier speeds take the tier below, and speeds past 44 (the boost's
        // 50) the top tier.
        switch (Math.Min((int)playerSpeed / 2 * 2, 44))
        {
            case 20:
                increaseId = 0;
                break;
            case 22:
                increaseId = 1;
                break;
            case 24:
                increaseId = 2;
                break;
            case 26:
                increaseId = 3;
                break;
            case 28:
                increaseId = 4;
                break;
            case 30:
                increaseId = 5;
                break;
            case 32:
                increaseId = 6;
                break;
            case 34:
                increaseId = 7;
                break;
            case 36:
                increaseId = 8;
                break;
            case 38:
                increaseId = 9;
                break;
            case 40:
                increaseId = 10;
                break;
            case 42:
                increaseId = 11;
                break;
            case 44:
                increaseId = 12;
                break;
        }

        IncreaseSpeedConfig data = ConfigManager.Instance.increaseSpeedConfig;

        // float.Parse reads the config strings in the current culture and throws if one is not a
        // number.
        jumpSpeed1 = float.Parse(data.GetInfo(increaseId).JumpSpeed);
        acceleration = float.Parse(data.GetInfo(increaseId).Acceleration);
    }

    /// <summary>
    /// 关卡模式中的加速
    /// </summary>
    [Header("关卡模式中是否加速")] bool CheckpointAddSpeed; //关卡模式中是否加速
    /// <summary>
    /// Current level-mode ramp value, added to by 0.25 per frame and reset to 0 whenever Update
    /// sees death or a paused time scale.
    /// </summary>
    float checkpointRampSpeed; //每次增加的速度

    //关卡模式
    private void CheckpointIncrease()
    {
        // Level-mode ramp: speed climbs 0.25 per frame until it would pass checkpointSpeed, then
        // the flag clears and speed stays at the last value not above it. For example, a
        // checkpointSpeed of 30 is reached after 120 frames.
        if (CheckpointAddSpeed)
        {
            checkpointRampSpeed += 0.25f;

            if (checkpointRampSpeed <= UserData._instance.checkpointSpeed)
            {
                // increaseNum4 keeps only the whole part, so the later rebound and deceleration
                // can restore a slightly lower rotation speed than the ramp reached.
                this.increaseNum4 = (int)checkpointRampSpeed;
                increaseNum3 = checkpointRampSpeed;
                this.playerSpeed = checkpointRampSpeed;
                ballSpeed = playerSpeed;
                this.rotationSpeed = playerSpeed;
            }
            else
            {
                CheckpointAddSpeed = false;
            }
        }
    }

    /// <summary>
    /// 球的左右移动以及动效中的左右移动
    /// </summary>
    [Header("关卡模式过关后是否慢慢减速")]
    public bool checkpoinDelSpeed; //关卡模式过关后是否慢慢减速

    /// <summary>
    /// Steers the ball sideways from a single-finger swipe, tilts the roll axis to match, keeps the
    /// ball within the border and moves the camera sideways with it.
    /// </summary>
    private void Move()
    {
        // Height saved before any sideways move, so snapping to the border keeps the ball's
        // current jump height.
        float ballY = Ball.transform.localPosition.y;

        float cameraValue = 0;
        // Only one finger that moved this frame steers; no touch, several touches or a stationary
        // finger reset the roll to straight ahead.
        if (Input.touchCount == 1) //用来判断触摸数量
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) //用来判断触摸阶段
            {
                Vector2 touchDelta = Input.GetTouch(0).deltaPosition; //手指在屏幕滑动的距离，左右滑动为正负
                // Screen pixels become world units. For example, a 50-pixel drag with _speed 0.01
                // moves the ball 0.5.
                float moveX = touchDelta.x * _speed; //乘以0.01 是为了减慢滑动速度

                // Only its sign is used below, to choose the camera direction.
                cameraValue = moveX * 0.125f * 0.01f;//用来移动适配视窗
                if (moveX < 0)
                {
                    // A leftward drag tilts the axis one way and a rightward drag the other. The
                    // later check overrides both for drags within 0.03, so slight finger jitter
                    // keeps a straight roll.
                    this.rollAxis = new Vector3(0.5f, 0.5f, 0.5f);
                }

                if (moveX > 0)
                {
                    this.rollAxis = new Vector3(0.5f, 0.5f, -0.5f);
                }

                if (moveX <= 0.03f && moveX >= -0.03f)
                {
                    this.rollAxis = new Vector3(1, 0f, 0f);
                }

                // The ball moves only inward or while it is still inside the border; the hard
                // clamp at ±2 then catches any overshoot from a large drag.
                if (moveX < 0 && Ball.transform.localPosition.x > -border ||
                    moveX > 0 && Ball.transform.localPosition.x < border
                )
                {
                    Ball.transform.Translate(moveX, 0, 0, Space.World);

                    if (Ball.transform.localPosition.x > 2)
                    {
                        Ball.transform.localPosition =
                            new Vector3(2, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
                    }

                    if (Ball.transform.localPosition.x < -2)
                    {
                        Ball.transform.localPosition =
                            new Vector3(-2, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
                    }

                    // The camera follows the ball's x at three quarters in the jump game and at
                    // half otherwise; for example, a ball at x 2 puts the camera at 1.
                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                    {
                        mCamera.transform.localPosition = new Vector3(
                            Ball.transform.localPosition.x * 0.75f,
                            mCamera.transform.localPosition.y,
                            mCamera.transform.localPosition.z
                        );
                    }
                    else
                    {
                        mCamera.transform.localPosition = new Vector3(
                            Ball.transform.localPosition.x * 0.5f,
                            mCamera.transform.localPosition.y,
                            mCamera.transform.localPosition.z
                        );
                    }
                }
                else
                {
                    // When a drag pushes past the border, the ball is pinned at ±border, keeping
                    // the saved height and zeroing local z.
                    if (Ball.transform.localPosition.x >= border)
                    {
                        Ball.transform.localPosition = new Vector3(this.border, ballY, 0);
                    }

                    if (Ball.transform.localPosition.x <= -border)
                    {
                        Ball.transform.localPosition = new Vector3(-this.border, ballY, 0);
                    }
                }

                if (cameraValue < 0)
                {
                    if (mCamera.transform.localPosition.x > -borderCamera)
                    {
                        cameraMove("left");
                    }
                }

                if (cameraValue > 0)
                {
                    if (mCamera.transform.localPosition.x <borderCamera)
                    {
                        cameraMove("right");
                    }
                }
            }
            else
            {
                this.rollAxis = new Vector3(1, 0f, 0f);
            }
        }
        else
        {
            this.rollAxis = new Vector3(1, 0f, 0f);
        }

        //挑战赛
        if (JumpBallInfo._instance != null)
        {
            // In the challenge, the challenge player copies the ball's sideways position at ground
            // level.
            JumpBallInfo._instance.player.transform.localPosition =
                new Vector3(Ball.transform.localPosition.x, 0, 0);
        }
    }


    void cameraMove(string str)
    {
    }


    /// <summary>
    /// 大跳
    /// </summary>
    [Header("大跳的数据")]
    public DaTiao daTiaoInfo;

    /// <summary>
    /// Normal jump rise. Each frame the velocity drops by acceleration × deltaTime, and the height
    /// gains the previous height plus twice the new velocity. For example, with velocity 0.4,
    /// acceleration 1.1 and a frame of 0.02, the velocity becomes 0.378 and a ball at 0 goes to
    /// 0.756.
    /// </summary>
    void Jump()
    {
        //一阶 向上跳动
        rotationSpeed = 10;
        jumpSpeed2 -= this.acceleration * Time.deltaTime;
        float value = Ball.transform.localPosition.y + jumpSpeed2;
        Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x,
            value + jumpSpeed2,
            0
        );

        //2阶 向下
        if (jumpSpeed2 <= 0)
        {
            // At the apex the velocity is refilled for the next jump and groundedDown passes
            // control to Down.
            jumpSpeed2 = jumpSpeed1;
            groundedDown = true;
            grounded = true;
        }
    }

    /// <summary>
    /// Normal jump fall: the drop per frame grows by acceleration × deltaTime until the ball is at
    /// or below 0.1. The ball is then snapped to 0, the roll speed restored and the jump flags
    /// cleared.
    /// </summary>
    void Down()
    {
        if (Ball.transform.localPosition.y > 0.1)
        {
            downNum += acceleration * Time.deltaTime;
            float value = Ball.transform.localPosition.y - downNum;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, (value),
                0
            );
        }
        else
        {
            landZ = this.transform.localPosition.z;
            daTiaoInfo.daTiao = false;
            rotationSpeed = increaseNum3;
            downNum = 0;

            grounded = true;
            jumpSpeed2 = jumpSpeed1;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0,
                0);

            groundedDown = false;
        }
    }

    /// <summary>
    /// Set by DaJump or DaDown according to the big jump's up-or-down setting, and cleared by
    /// PlayerUp or PlayerDown when the root reaches its height.
    /// </summary>
    bool upPlayer;
    bool downPlayer;
    private float daDownNum;


    /// <summary>
    /// Big jump rise. Any rebound still running is cancelled first, so the bounce cannot fight the
    /// new jump.
    /// </summary>
    private void DaJump()
    {
        rebound1 = false;
        rebound2 = false;
        rebound3 = false;
        rebound4 = false;

        if (daTiaoInfo.DaTiaoUpOrDown)
        {
            upPlayer = true;
        }

        rotationSpeed = 10;
        daJumpSpeed -= this.acceleration * Time.deltaTime;
        float value = Ball.transform.localPosition.y + daJumpSpeed;
        Ball.transform.localPosition = new Vector3(
            Ball.transform.localPosition.x,
            value + daJumpSpeed,
            0
        );


        // At the apex only grounded is set; Update then calls DaDown each frame for the descent.
        if (daJumpSpeed <= 0)
        {
            grounded = true;
            daJumpSpeed = 0.13f;
        }
    }

    /// <summary>
    /// Big jump fall, with the drop doubled per frame as in the rise. On landing it plays the
    /// vibration, pooled object, effect and sound once, then starts the four-step rebound.
    /// </summary>
    private void DaDown()
    {
        if (!daTiaoInfo.DaTiaoUpOrDown)
        {
            downPlayer = true;
        }

        rotationSpeed = 10;
        if (Ball.transform.localPosition.y > 0.1)
        {
            daDownNum += acceleration * Time.deltaTime;
            float value = Ball.transform.localPosition.y - daDownNum;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, value - daDownNum,
                0
            );
        }
        else
        {
            SDKTool._instan.Vibrations(200, true);
            OtherPool._instance.Create(0, transform);
            EffectPool._instance.CreateOne(Ball.transform.position, 11);
            SoundManager.Instance.Play(SoundId.DownGround);

            rebound1 = true;

            daTiaoInfo.daTiao = false;
            daDownNum = 0;

            grounded = true;
            daJumpSpeed = 0.13f;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0,
                0);
        }
    }

    /// <summary>
    /// Lifts the root while playerUpNum stays positive; it falls by 0.15 per second, so from 0.1
    /// the lift lasts about 0.67 seconds. The root is then set to the big jump's stored height.
    /// </summary>
    private void PlayerUp()
    {
        if (upPlayer)
        {
            playerUpNum -= 0.15f * Time.deltaTime;
            
                float value = transform.localPosition.y + playerUpNum;
                transform.localPosition = new Vector3(transform.localPosition.x,
                    value + playerUpNum,
                    transform.localPosition.z
                );

                if (playerUpNum <= 0)
                {
                    upPlayer = false;
                    playerUpNum = 0.1f;
                    this.transform.localPosition = new Vector3(this.transform.localPosition.x, daTiaoInfo.downNum,
                        this.transform.localPosition.z);
                }
        }
    }

    float playerDownNum;

    /// <summary>
    /// Lowers the root with a fall speed growing by 1 per second until it reaches the big jump's
    /// stored height, then snaps it there exactly.
    /// </summary>
    public void PlayerDown()
    {
        if (downPlayer)
        {
            if (transform.localPosition.y > daTiaoInfo.downNum)
            {
                playerDownNum += 1f * Time.deltaTime;
                float value = transform.localPosition.y - playerDownNum;
                transform.localPosition = new Vector3(transform.localPosition.x, value - playerDownNum,
                    transform.localPosition.z
                );
            }
            else
            {
                downPlayer = false;
                playerDownNum = 0;
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, daTiaoInfo.downNum,
                    this.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// 反弹
    /// </summary>
    private bool rebound1;

    private bool rebound2;
    private bool rebound3;
    private bool rebound4;

    /// <summary>
    /// Bounce after a big-jump landing: up to 0.5, down to 0, up to 0.3, down to 0. The phases are
    /// checked in order, so a phase that finishes lets the next start in the same call. MoveTowards
    /// lands exactly on the target once within one step, which makes the zero-distance test
    /// succeed.
    /// </summary>
    private void Rebound1()
    {
        if (rebound1)
        {
            reboundV1 = new Vector3(Ball.transform.localPosition.x, 0.5f, 0);
            Ball.transform.localPosition =
                Vector3.MoveTowards(Ball.transform.localPosition, reboundV1,
                    reboundSpeed); // MoveTowards(current, target, maxDistanceDelta); maxDistanceDelta:步长
            if ((Ball.transform.localPosition - reboundV1).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = true;
            }
        }

        if (rebound2)
        {
            reboundV2 = new Vector3(Ball.transform.localPosition.x, 0, 0);
            Ball.transform.localPosition =
                Vector3.MoveTowards(Ball.transform.localPosition, reboundV2,
                    reboundSpeed); // MoveTowards(current, target, maxDistanceDelta); maxDistanceDelta:步长
            if ((Ball.transform.localPosition - reboundV2).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = true;
                rebound4 = false;
            }
        }

        if (rebound3)
        {
            reboundV3 = new Vector3(Ball.transform.localPosition.x, 0.3f, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV3,
                reboundSpeed); // MoveTowards(current, target, maxDistanceDelta); maxDistanceDelta:步长
            if ((Ball.transform.localPosition - reboundV3).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = false;
                rebound4 = true;
            }
        }

        if (rebound4)
        {
            reboundV2 = new Vector3(Ball.transform.localPosition.x, 0, 0);
            Ball.transform.localPosition =
                Vector3.MoveTowards(Ball.transform.localPosition, reboundV2,
                    reboundSpeed); // MoveTowards(current, target, maxDistanceDelta); maxDistanceDelta:步长
            if ((Ball.transform.localPosition - reboundV2).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = false;
                rebound4 = false;
                Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0,
                    Ball.transform.localPosition.z);
                // The end of the bounce restores the roll speed to the tier target.
                rotationSpeed = increaseNum4;
            }
        }
    }


    public void btnJum()
    {
        // Records the run distance where the jump was requested, even when the ball is too high to
        // jump.
        jumpStartZ = this.transform.localPosition.z;
        // Touch jump is accepted within 0.2 of the ground, looser than the keyboard check; only
        // then is the upward velocity refilled, so a tap in the air adds no lift.
        if (Ball.transform.localPosition.y <= 0.2f)
        {
            jumpSpeed2 = jumpSpeed1;
            groundedDown = false;
            grounded = false;
        }
    }

    /// <summary>
    /// Seconds the start shield has been shown; LateUpdate clears it after 3, and InSituRevive
    /// zeroes it.
    /// </summary>
    [Header("无尽模式下无敌时间")] public float InvincibleTime;

    [Header("无敌罩子")] public GameObject huzhao;

    [Header("无尽模式下大招释放时显示的摄像机")] public Camera R_camera;
    [Header("大招触发盒子")] public GameObject PropCollision;
    [Header("大招特效显示")] public GameObject R_Effect;
    [Header("大招释放速度线")] public GameObject R_suduxian;
    [Header("是否正在释放大招")] public bool _isR;
    [Header("大招持续时间")] public float _rTimer;
    /// <summary>
    /// Forward offset of the special-move effect, counted up once per frame from 5 seconds and
    /// zeroed when the move ends.
    /// </summary>
    private float _addSpeed;
    private float distance2;
    private float velocity;

    /// <summary>
    /// 通关加速及减速
    /// </summary>
    public void IncreaseSpeed2()
    {
        // The line effect is switched off and on to restart it. The boost target is current speed
        // plus IncreaseNum, capped at 50; for example, 38 + 20 = 58 becomes 50.
        xian_liuguang.SetActive(false);
        xian_liuguang.SetActive(true);
        speedBoosted = true;
        increaseNum3 = playerSpeed + IncreaseNum;

        if (increaseNum3 > 50)
        {
            increaseNum3 = 50;
        }
    }

    /// <summary>
    /// Each frame of a boost the value falls by DecelerationNum and is used as speed while it stays
    /// above the tier target. Once it drops to or below the target, speed settles on the tier
    /// target in endless mode or on the level's speed elsewhere.
    /// </summary>
    public void Deceleration()
    {
        if (speedBoosted)
        {
            increaseNum3 -= DecelerationNum;
            if (increaseNum3 > increaseNum4)
            {
                this.playerSpeed = increaseNum3;
                ballSpeed = playerSpeed;
                if (!daTiaoInfo.daTiao)
                {
                    this.rotationSpeed = increaseNum4;
                }
            }
            else
            {
                xian_liuguang.SetActive(false);
                xian_liuguang.SetActive(false);

                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                {
                    increaseNum3 = increaseNum4;
                }
                else
                {
                    increaseNum3 = UserData._instance.checkpointSpeed;
                }

                this.playerSpeed = increaseNum3;
                ballSpeed = playerSpeed;
                if (!daTiaoInfo.daTiao)
                {
                    this.rotationSpeed = increaseNum3;
                }
                speedBoosted = false;
            }
        }
    }

    /// <summary>
    /// Endless mode paints the second material with a fixed colour every frame.
    /// </summary>
    public void ChangeRandom()
    {
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            changeColour.MaterialTwo[1].color = changeColour.color3;
        }
    }

    /// <summary>
    /// ChangeTime1 counts frames and each 60th frame advances ChangeTime2 by one. When ChangeTime2
    /// is a multiple of ChangeTime3, a new palette is chosen. At 60 frames per second, that is one
    /// change every 10 to 15 seconds.
    /// </summary>
    public void ChangeColourIng()
    {
        //环境颜色

        changeColour.ChangeTime1++; //相当于时间的步长为60，相当于时间
        if (changeColour.ChangeTime1 % 60 == 0)
        {
            changeColour.ChangeTime1 = 0;
            changeColour.ChangeTime2++;
            if (changeColour.ChangeTime2 % changeColour.ChangeTime3 == 0) //10到15之间随机
            {
                ChangeColourIng2();
            }
        }

        ChangeRandom();
    }

    private Color wallColor1, wallColor2, wallColor2_1, wallColor2_2;
    private int index;

    public void ChangeColourIng2()
    {
        // Random.Range with integers excludes the upper bound, giving 10 to 15. The palette slot
        // drawn next is 0 to 3, so each colour list needs at least four entries.
        changeColour.ChangeTime3 = UnityEngine.Random.Range(10, 16);
        changeColour.ChangeTime1 = 0;
        changeColour.ChangeTime2 = 0;
        // This local slot is separate from the index field, which is reset to 0 below.
        int index = UnityEngine.Random.Range(0, 4);
        this.wallColor1 = this.changeColour.MaterialTwo[0].color;
        this.wallColor2 = this.changeColour.ColorNum1[index];
        this.wallColor2_1 = this.changeColour.MaterialTwo[1].color;

        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            this.wallColor2_2 = this.changeColour.ColorNum2[index];
        }
        else
        {
            //关卡的时候
            this.wallColor2_2 = this.changeColour.themeColorNum[index];
        }

        changeIng = true;
        this.index = 0;
    }

    private void ScoreIng()
    {
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            // Score never decreases below the last written value while z is negative.
            if (transform.position.z >= 0)
            {
                score = (int)transform.position.z;
            }
        }
    }

    [Header("是否正在改变颜色")]
    public bool changeIng;

    /// <summary>
    /// 死亡功能
    /// </summary>
    public void Death()
    {
        // Death stops play, cancels every part of the special move and zeroes increaseNum3. As a
        // result, after an in-place revive the tier ramp restarts from about 0.25 and the ball
        // accelerates again from near standstill.
        MonoSingleton<GameInfo>.Instance.isPlaying = false;
        R_Effect.SetActive(false);
        this.PropCollision.SetActive(false);
        R_suduxian.SetActive(false);
        _isR = false;
        _rTimer = 0;
        GoalRunLayer._instance.Mengban.gameObject.SetActive(false);
        GoalRunLayer._instance.Mengban.color = new Color(0, 0, 0, 0);
        R_camera.gameObject.SetActive(false);
        increaseNum3 = 0;
        SDKTool._instan.Vibrations(200, true);
        RotateBall.transform.localRotation = Quaternion.Euler(-76, 0, 0);
        death = true;
        Ball.SetActive(false);
        // The death effect takes the hidden ball's local position, so it appears where the ball
        // was.
        SiWang.transform.localPosition = Ball.transform.localPosition;
        xian_liuguang.SetActive(false);

        if (MonoSingleton<GameInfo>.Instance._gameMode != GameMode.JumpGame)
        {
            // Off then on restarts the death effect; the camera shake also runs only outside the
            // jump game.
            SiWang.SetActive(false);
            SiWang.SetActive(true);
            _cameraMove.Init();

            _cameraMove.SetShake();
        }

        // The handle is kept, though nothing in this class stops the coroutine.
        showDieCoroutine = StartCoroutine(ShowDie());
    }


    /// <summary>
    /// Keeps the current position and road, restarts the shield timer from 0 and resumes play at
    /// normal time scale.
    /// </summary>
    public void InSituRevive()
    {
        InvincibleTime = 0;
        _shieldOn = true;
        Ball.SetActive(true);
        SiWang.SetActive(false);
        death = false;
        MonoSingleton<GameInfo>.Instance.isPlaying = true;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Clears the score; passing true leaves the player marked dead.
    /// </summary>
    public void Revive(bool change = false)
    {
        score = 0;

        if (change)
        {
            death = true;
        }
        else
        {
            death = false;
        }

        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            Ball.SetActive(false);
        }
        else
        {
            Ball.SetActive(true);
        }
    }



    /// <summary>
    /// Clears the score and runs the full position reset.
    /// </summary>
    public void CheckpointRevive()
    {
        score = 0;
        ReviveBack();
    }

    private float jumpStartZ;
    private float landZ;

    [Header("多少秒内死亡不弹插屏")] public bool haveAdTime;
    private int time1;
    public int time2;
    private Coroutine showDieCoroutine;
    /// <summary>
    /// Shown and reinitialised by ReviveBack; its start road is hidden on enable in endless mode.
    /// </summary>
    public G_EndlessRoad g_EndlessRoad;

    [Header("复活用,隐藏周边障碍物")] public GameObject hideItem_Obs;

    /// <summary>
    /// Full reset. It clears the special move and speed state, reinitialises the road and returns
    /// the root and ball to z = -16. It then replaces the trail, resets the camera and fog for the
    /// mode, and reselects the skin.
    /// </summary>
    public void ReviveBack()
    {
        //大招
        _isR = false;
        UserData._instance.isPass = false;
        increaseNum3 = 0;
        gearIndex = 0;
        invincible = false;
        checkpoinDelSpeed = false;
        daTiaoInfo.downNum = 0;
        score = 0;

        g_EndlessRoad.gameObject.SetActive(true);
        g_EndlessRoad.InitInfo();
        transform.position = new Vector3(0, 0, -16);
        SiWang.SetActive(false);
        Ball.transform.localPosition = new Vector3(0, 0, 0);
        Ball.transform.position = new Vector3(0, 0, -16);
        if (Tail2 != null)
        {
            // Destroy takes effect at the end of the frame; Tail2 is pointed at the new trail
            // right after, so later code never uses the old one.
            Destroy(Tail2);
        }

        // _tailIndex must be a valid index into Tail, or Instantiate gets no prefab.
        GameObject newTail = Instantiate(Tail[AppData.Instance._tailIndex]);
        newTail.transform.parent = TailParent.transform;
        newTail.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
        Tail2 = newTail;

        Ball.transform.localPosition = new Vector3(0, 0, 0);
        this.BallAnin.transform.localPosition = new Vector3(0, -0.09f, 0);

        // The jump game uses a fixed higher camera pose and denser fog. Other modes return the
        // camera to its starting height and depth at x 0, tilted 10 degrees.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            ShowJumpInfo(true);

            JumpBallInfo._instance.player.transform.localPosition = new Vector3(0, 0, 0);
            JumpBallInfo._instance.Info();
            JumpBallInfo._instance.Info1();
            JumpBallInfo._instance.die = false;
            mCamera.transform.localPosition = new Vector3(0, 3.5f, -6.5f);
            mCamera.transform.localRotation = Quaternion.Euler(17, 0, 0);
            RenderSettings.fogDensity = 0.023f;
        }
        else
        {
            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
            {
                RenderSettings.fogDensity = 0.01f;
            }
            else
            {
                RenderSettings.fogDensity = 0.01f;
            }

            mCamera.transform.localPosition = new Vector3(0, mCameraStart.y, mCameraStart.z);
            mCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
            ShowJumpInfo(false);
        }

        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }

    private IEnumerator ShowDie() //死亡弹插屏
    {
        // WaitForSeconds uses scaled time, so this delay pauses if the time scale is 0.
        yield return new WaitForSeconds(1.5f);
        // With the ReviveTime of 1 set in StartGame, the first death shows the revive dialog and
        // the second shows the result layer. The jump game also pauses the background music first.
        if (UserData._instance.ReviveTime > 0)
        {
            UserData._instance.ReviveTime--;
            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
            {
                SoundManager.Instance.PauseBG();
                MonoSingleton<UIMgr>.Instance.ShowDlg<ReliveDlg>();
            }
            else // 添加重生界面
            {
                Debug.Log("弹复活界面...");
                MonoSingleton<UIMgr>.Instance.ShowDlg<ReliveDlg>();
            }
        }
        else
        {
            MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
            Debug.Log("弹结算..");
        }
    }



    /// <summary>
    /// 挑战赛动画
    /// </summary>
    public void ShowJumpInfo(bool show)
    {
        // Both paths set the same lower steering sensitivity (0.008 against the default 0.01);
        // showing also hides the endless ball.
        if (show)
        {
            Ball.SetActive(false);
            _speed = 0.008f;
        }
        else
        {
            if (UserData._instance != null)
            {
                _speed = 0.008f;
            }
        }
    }


    /// <summary>
    /// Plays the jump clip named after the current tier's speed. For example, a tier speed of 20
    /// plays "BallJump20", the default animName. The callback given to AnimListener shows the trail
    /// again and restores the tier roll speed.
    /// </summary>
    public void BallJump2()
    {
        IncreaseSpeedConfig data = ConfigManager.Instance.increaseSpeedConfig;
        string str = data.GetInfo(increaseId).PlayerSpeed.ToString();
        animName = "BallJump" + str;
        rotationSpeed = 10;
        BallAnin.Play(animName);
        StartCoroutine(UserData._instance.AnimListener(BallAnin, animName, () =>
        {
            Tail2.SetActive(true);
            rotationSpeed = increaseNum4;
        }));
    }
}
