/*
 * Drives one pooled ball in two game modes, chosen by GameInfo._gameMode. In Goal mode, Info
 * launches the ball with a fixed physics velocity and FixedUpdate spins it. Its triggers then
 * score makes, rim hits and misses against GoalControl and GoalRunLayer, and offer a relive or end
 * play when misses reach the configured limit. In Shoot mode the ball is kinematic: Info picks the
 * trail and gravity, Info2 solves a launch velocity toward ShootControl's end point, and Move
 * steps the arc until the ball nears that point and hands it to the Rigidbody. Shoot-mode makes
 * advance ShootPlayer along zList, and restore turns physics off and returns the ball to its pool.
 */
using System.Collections.Generic;
using JalveTia.Pool;
using UnityEngine;
using DG.Tweening;
using Enums;

public class GoalItem : Pooled_BehaviorUnit
{
    //选择的球
    public GoalItemType _itemType = GoalItemType.GoalItem_Ball;

    [Header("不同的球")]
    public List<GameObject> balls;

    [Header("选择的球")]
    public int _index;

    [Header("投篮模式下的普通拖尾")]
    public GameObject normalTail;
    [Header("投篮模式下的连击拖尾")]
    public GameObject perfectTail;

    /// <summary>
    /// Flight time in seconds that Info2 uses to turn distances into launch speeds.
    /// </summary>
    private float time = 1.2f;
    private Vector3 speed = Vector3.zero;
    private Vector3 Gravity = Vector3.zero;


    [Header("两个点之间行走所消耗的时间，数值越大弧度越大，可正可负可小数")]
    private float G_Time = -50;
    [Header("数值越小中间的点越多不能是负数，只能是整数")]
    public float Num = 10;


    [Header("是否开始投篮")]
    public bool isMove = false;
    /// <summary>
    /// Z gap to the end point. It starts at 1 so the first Move step runs, and once it drops to 1
    /// or below the scripted flight stops stepping.
    /// </summary>
    float distance = 1;
    /// <summary>
    /// Elapsed scripted flight time. Gravity.y is G_Time times this value, so the downward speed
    /// grows linearly.
    /// </summary>
    float dTime;
    /// <summary>
    /// Fixed step that Move uses for every advance, equal to Unity's default physics step of 0.02
    /// s.
    /// </summary>
    float fixedDeltaTime = .02f;

    [Header("X轴偏移量")]
    public float move_X = 0;
    Vector3 v3 = Vector3.zero;

    //弹起几次就飞
    private int rebound = 0;

    /// <summary>
    /// Set by Info; while true, Goal mode counts fixed steps.
    /// </summary>
    private bool isCounting = false;

    //时间
    private int frameCount =0;

    //是否已经结束了
    private bool isIn = false;

    /// <summary>
    /// Set when the ball touches the rim in Goal mode; a make after that scores 1 instead of 2 and
    /// breaks the combo.
    /// </summary>
    private bool isQuan;

    protected override void OnInitFirst()
    {

    }
    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {
    }
    /// <summary>
    /// Goal mode counts frames, recycles the ball once it falls to y -10, and spins it. Shoot mode
    /// advances the scripted arc while isMove is set.
    /// </summary>
    private void FixedUpdate()
    {
        //是投篮模式
        if(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {
            if (isCounting)
            {
                frameCount++;
            }
            //超出范围了...销毁...
            if (transform.position.y <= -10)
            {
                restore();
                // Returning here skips the rotation on a ball that has just gone back to the pool.
                return;
            }

            transform.Rotate(Vector3.left * 100 * Time.deltaTime);
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Shoot)
        {
            if (isMove)
            {
                Move();
            }
        }
    }
    /// <summary>
    /// Advances the scripted arc by one fixed step: speed stays constant, and Gravity adds a
    /// downward velocity that grows with dTime. Translate works in local axes, which match world
    /// axes because CreateOne zeroes the rotation and Shoot mode never rotates the ball.
    /// </summary>
    private void Move()
    {
      
        frameCount++;
        if (distance >= 1)
        {
            // dTime is incremented before the multiply, so the first step already uses 0.02.
            Gravity.y = G_Time * (dTime += fixedDeltaTime);
            transform.Translate(speed * fixedDeltaTime);
            transform.Translate(Gravity * fixedDeltaTime);
            
            //相机跟随移动...
            if(ShootPlayer._instance.isInTrue)
            {
                // The camera follows the ball at a fixed offset of (0, 6, -18).
                ShootPlayer._instance.cameraPos.position = transform.position + new Vector3(0,6,-18);
            }

            // Only the z gap is measured, so arrival does not depend on x or y.
            distance = Mathf.Abs(this.transform.position.z - ShootControl._instance.EndPostion.z);
            if (distance <= 1f)
            {
                Debug.LogError(frameCount + "-------------------------------");
                // Near the end point the Rigidbody takes over and gets an impulse of (move_X, -20,
                // 20). From then on physics moves the ball.
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().useGravity = true;
                this.GetComponent<Rigidbody>().AddForce(new Vector3(move_X, -20, 20), ForceMode.Impulse);
            }
        }
    }

    /// <summary>
    /// Makes the body kinematic with gravity off and puts it to sleep, then hands the ball back
    /// through the base restore.
    /// </summary>
    public override void restore()
    {
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().Sleep();

        base.restore();
    }

    //配置投篮相关的物理参数
    public void Info2()
    {
        if(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Shoot)
        {
            // For example, dis_X 3 gives an x speed of 2.5 and a move_X of 1.25.
            move_X = (ShootPlayer._instance.dis_X / time) / 2;
            speed = new Vector3(ShootPlayer._instance.dis_X / time,
                (ShootControl._instance.EndPostion.y - transform.position.y) / time - 0.5f * G_Time * time,
                (ShootControl._instance.EndPostion.z - transform.position.z) / time);//速度 = 距离 / 时间
            // Clears gravity velocity left over from a previous flight, since Info does not reset
            // it.
            Gravity = Vector3.zero;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Resets per-throw state and sets up the Rigidbody for the current mode; CreateOne calls it
    /// after placing the ball.
    /// </summary>
    public void Info()
    {
        isCounting = true;
        frameCount = 0;
        move_X = 0;
        rebound = 0;
        distance = 1;
        dTime = 0;
        isMove = false;
        isQuan = false;
        isIn = false;

        
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;

            // Goal mode uses a fixed physics launch of 45 up and 30 toward -z.
            GetComponent<Rigidbody>().velocity = new Vector3(0, 45, -30);
        }
        else if(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Shoot)
        {
            // After three or more consecutive Shoot makes, the perfect trail replaces the normal
            // one.
            if(ShootPlayer._instance._inNum >= 3)
            {
                normalTail.SetActive(false);
                perfectTail.SetActive(true);
            }
            else
            {
                normalTail.SetActive(true);
                perfectTail.SetActive(false);
            }

            GetComponent<Rigidbody>().useGravity = false;
            // Kinematic, so Move's Translate alone drives the arc.
            GetComponent<Rigidbody>().isKinematic = true;

            G_Time = -(70 + ShootPlayer._instance.zIndex * 5);
        }

        // Skipped when balls is empty or the item is not a Ball. An _index outside the list leaves
        // every model hidden.
        if (balls.Count != 0 && _itemType == GoalItemType.GoalItem_Ball)
        {
            for (int i = 0; i < balls.Count; i++)
            {
                if (i == _index)
                {
                    balls[i].SetActive(true);
                }
                else
                {
                    balls[i].SetActive(false);
                }
            }
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        // A rim hit in Goal mode marks the shot as not clean.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal && collision.gameObject.CompareTag("Quan"))
        {
            Debug.Log("撞击篮框...");
            isQuan = true;
            if (!isIn)
            {
                // Before a make, the rim is flagged and turned red.
                GoalControl._instance.isChange = true;
                GoalControl._instance.Quan.color = new Color(1, 0, 0, 1);
            }
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Shoot && collision.gameObject.CompareTag("Plane"))
        {
            // In Shoot mode, each Plane contact is counted as a bounce.
            rebound++;
            if (rebound >= 3)
            {
                // The ball is untracked before restoring, so DesObjAll will not restore it again.
                GoalPool._instance.createGoalItemList.Remove(this);
                restore();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // In Goal mode, a LoseCube hit by a Ball that is not already in counts as a miss. InBox
        // entries score by item type, with rim hits and clean shots handled separately.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {
            //tag==LoseCube的标签对象触发此事件说明：球打板失败..输了...
            if (other.CompareTag("LoseCube") && _itemType == GoalItemType.GoalItem_Ball && GoalControl._instance.isGame && !isIn)
            {
                GoalRunLayer._instance._perfectEffect.SetActive(false);

                Debug.Log("未进...");
                // A miss adds to the miss count and ends the combo.
                GoalControl._instance.LoseNum += 1;
                //失败就没有连击了...
                GoalControl._instance.perfectNum = 0;
                // Shows one marker per miss: with LoseNum 2 and three markers, entries 0 and 1
                // turn on and entry 2 turns off.
                for (int i = 0; i < GoalRunLayer._instance._loseList.Count; i++)
                {

                    if (i + 1 <= GoalControl._instance.LoseNum)
                    {
                        GoalRunLayer._instance._loseList[i].SetActive(true);

                    }
                    else
                    {
                        GoalRunLayer._instance._loseList[i].SetActive(false);
                    }
                }
                // When misses reach the loseNum configured for the current level, play stops. The
                // first time (reliveNum 0) the game pauses and offers a relive; after that, the
                // result layer is shown.
                if (GoalControl._instance.LoseNum >= MonoSingleton<ConfigManager>.Instance.goalInfoConfig.GetGoalNumInfo(AppData.Instance.GoalCurrentID).loseNum)
                {
                    Debug.LogError("失败...");
                    if (GoalControl._instance.reliveNum == 0)
                    {
                        GoalControl._instance.reliveNum += 1;
                        GoalControl._instance.isGame = false;
                        GoalControl._instance.musicPlayer.Pause();

                        MonoSingleton<SoundManager>.Instance.PauseBG();
                        MonoSingleton<UIMgr>.Instance.ShowDlg<ReliveDlg>();
                    }
                    else
                    {
                        MonoSingleton<GameInfo>.Instance.isPlaying = false;
                        GoalControl._instance.isGame = false;
                        GoalControl._instance.musicPlayer.Stop();

                        MonoSingleton<SoundManager>.Instance.PauseBG();
                        MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
                    }
                }
            }
            //tag==InBox的标签对象触发此事件说明：球进啦...
            if (other.CompareTag("InBox") && GoalControl._instance.isGame)
            {
                // Vibrates only when the player has it turned on.
                if(AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50, true);
                }
                // Marks the ball as in, so a LoseCube trigger that follows is ignored.
                isIn = true;
                Debug.LogError(frameCount);

                Debug.Log("进球...");
                // A bomb make breaks the combo and plays the explosion, shake, rim and net
                // animations; no score is added.
                if (_itemType == GoalItemType.GoalItem_Boom)
                {
                    GoalRunLayer._instance._perfectEffect.SetActive(false);
                    GoalControl._instance.isPerfect = false;
                    GoalControl._instance.perfectNum = 0;

                    MonoSingleton<SoundManager>.Instance.Play(SoundId.Boom);
                    GoalCameraShake._instance.Init();
                    GoalCameraShake._instance.SetShake();
                    EffectPool._instance.CreateOne(other.transform.position, 12);
                    GoalControl._instance.QuanAnima.Play("QuanAnima");
                    GoalControl._instance.WangAnima.Play("goals");
                    // The callback puts the net back on its stand clip.
                    StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(GoalControl._instance.WangAnima, "goals", () =>
                    {
                        GoalControl._instance.WangAnima.Play("stand");
                        return;
                    }));
                    
                }
                else if (_itemType == GoalItemType.GoalItem_Dia)
                {
                    // A diamond make shows praise and effects without changing score or combo.
                    GoalRunLayer._instance.ShowPraise();

                    MonoSingleton<SoundManager>.Instance.Play(SoundId.GetDia);
                    // Turning the object off and then on restarts its effect.
                    GoalControl._instance.In_Dia.SetActive(false);
                    GoalControl._instance.In_Dia.SetActive(true);
                    GoalControl._instance.QuanAnima.Play("QuanAnima");


                    GoalControl._instance.WangAnima.Play("goals");
                    StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(GoalControl._instance.WangAnima, "goals", () =>
                    {
                        GoalControl._instance.WangAnima.Play("stand");
                        return;
                    }));
                    
                }
                else if(isQuan)
                {
                    // A make after a rim hit scores 1, ends the combo and clears isQuan.
                    GoalRunLayer._instance._perfectEffect.SetActive(false);
                    GoalControl._instance.isPerfect = false;
                    GoalControl._instance.perfectNum = 0;

                    isQuan = false;

                    GoalControl._instance.In_Normal.SetActive(false);
                    GoalControl._instance.In_Normal.SetActive(true);

                    GoalControl._instance._score++;



                }
                else
                {
                    Debug.Log("空心球...");
                    // For a clean make, perfectNum grows only if the previous make was also clean.
                    // Five clean makes from a reset give 0, 1, 2, 3, 4, so the effect appears on
                    // the fifth.
                    GoalRunLayer._instance.ShowPraise();
                    
                    if(GoalControl._instance.isPerfect)
                    {
                        GoalControl._instance.perfectNum += 1;
                    }
                    GoalControl._instance.isPerfect = true;
                    if(GoalControl._instance.perfectNum >= 4)
                    {
                        Debug.Log("高潮特效...");
                        GoalRunLayer._instance._perfectEffect.SetActive(true);
                    }
                    else
                    {
                        GoalRunLayer._instance._perfectEffect.SetActive(false);
                    }

                    // A clean shot scores 2.
                    GoalControl._instance._score+=2;

                    GoalControl._instance.In_Perfect.SetActive(false);
                    GoalControl._instance.In_Perfect.SetActive(true);
                    GoalControl._instance.QuanAnima.Play("QuanAnima");

                    GoalControl._instance.WangAnima.Play("goals");
                    StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(GoalControl._instance.WangAnima, "goals", () =>
                    {
                        GoalControl._instance.WangAnima.Play("stand");
                        return;
                    }));
                    
                }
            }
        }

        // Shoot mode: a BSK miss resets the streak, and an InBox entry builds it and moves the
        // player forward.
        if(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Shoot)
        {
            if (other.CompareTag("LoseCube") && _itemType == GoalItemType.GoalItem_BSK && ShootPlayer._instance.isGame && !isIn)
            {
                //失败打板
                ShootPlayer._instance._isHit = false;
                // Clearing the streak means the next throw gets the normal trail.
                ShootPlayer._instance._inNum = 0;
                GoalRunLayer._instance._perfectEffect.SetActive(false);

                Debug.Log("未进...");
                // The camera eases back over 1.5 s, then shooting is re-enabled and TakeOne is
                // called.
                Sequence seq = DOTween.Sequence();
                seq.Append(ShootPlayer._instance.cameraPos.DOLocalMove(new Vector3(0, 6, -18), 1.5f));
                seq.AppendCallback(() =>
                {
                    ShootPlayer._instance.isShoot = true;
                    ShootPlayer._instance.TakeOne();

                });
            }
            if (other.CompareTag("InBox") && ShootPlayer._instance.isGame)
            {
                if(AppData.Instance.isShock)
                {
                    SDKTool._instan.Vibrations(50, true);
                }
                isIn = true;
                ShootControl._instance.isChange = true;
                // Flags ShootControl and tints the backboard.
                ShootControl._instance.lanban.color = new Color(255 / 255f, 230 / 255f, 97 / 255f, 255 / 255f);

                // A make after a miss starts the streak at 1; otherwise it grows, so miss, make,
                // make gives _inNum 2.
                if(!ShootPlayer._instance._isHit)
                {
                    ShootPlayer._instance._isHit = true;
                    ShootPlayer._instance._inNum = 0;
                    ShootPlayer._instance._inNum += 1;
                }
                else
                {
                    ShootPlayer._instance._inNum += 1;
                }

          

                //连击特效...
                if (ShootPlayer._instance._inNum >= 4)
                {
                    // The combo effect shows from the fourth consecutive make on.
                    GoalRunLayer._instance._perfectEffect.SetActive(true);
                }
                else
                {
                    GoalRunLayer._instance._perfectEffect.SetActive(false);
                }
                GoalRunLayer._instance.ShowShootPraise();

                //设置动画播放...
                ShootControl._instance.kuangAnima.Play("kuangShootAnima");
                ShootControl._instance.wangAnima.Play("goals");
                StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(ShootControl._instance.wangAnima, "goals", () =>
                {
                    ShootControl._instance.wangAnima.Play("stand");
                    return;
                }));


                Debug.Log("进球...");
                // Each make moves to the next shooting spot; once past the last zList entry the
                // level is complete.
                ShootPlayer._instance.zIndex++;
                if (ShootPlayer._instance.zIndex >= ShootPlayer._instance.zList.Count)
                {
                    Debug.LogError("过关...");
                    ShootPlayer._instance.isGame = false;
                    MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
                }
                else
                {
                    // The camera returns, then the player slides to zList[zIndex] in 1 s, and only
                    // then may shoot again.
                    Sequence seq = DOTween.Sequence();
                    seq.Append(ShootPlayer._instance.cameraPos.DOLocalMove(new Vector3(0, 6, -18), 1.5f));
                    seq.AppendCallback(() =>
                    {
                        Sequence seq2 = DOTween.Sequence();
                        seq2.Append(ShootPlayer._instance.transform.DOLocalMoveZ(ShootPlayer._instance.zList[ShootPlayer._instance.zIndex], 1f));
                        seq2.AppendCallback(() =>
                        {
                            ShootPlayer._instance.isShoot = true;
                            ShootPlayer._instance.TakeOne();

                        });

                    });
                }
            }
        }
    }
}
