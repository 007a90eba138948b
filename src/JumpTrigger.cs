/*
 * Handles the ball's collisions in jump mode. Golden eggs add coins. A hit on a board's centre
 * adds 2 points and grows a combo that turns the trail red at 2 and shows praise from 3. Landing
 * on a board adds 1 point unless the centre was hit, updates the jump counter and launches the
 * next hop. When no next jump point is left, the level is passed, and End, after 2 seconds, moves
 * the level id on and opens the result layer.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 跳跃模式的板子触发器
/// </summary>
public class JumpTrigger : MonoBehaviour
{
    /// <summary>
    /// Frame counter for the cooldown; resets after 20 frames.
    /// </summary>
    int cooldownFrames = 0;

    [Header("是否触发中心点")]
    public bool isCenter = false;

    [Header("连续击中中心次数")]
    public int _Num;

    //碰撞到金蛋
    bool isJindan = false;

    [Header("连击特效颜色更换")]
    public ParticleSystem particle;

    void OnEnable()
    {
        isJindan = false;
        particle.startColor = Color.white;
        _Num = 0;
        isCenter = false;
        cooldownFrames = 0;
        cooldownOver = true;
    }

    void Start()
    {

    }

    bool cooldownOver = true;


    void Update()
    {
        // Once cooldownOver is cleared, counting runs here and sets it true again on the 20th
        // frame.
        if (!cooldownOver)
        {
            cooldownFrames++;
            if (cooldownFrames % 20 == 0)
            {
                cooldownFrames = 0;
                cooldownOver = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The centre vibrates in its own branch below.
        if (AppData.Instance.isShock && other.gameObject.tag != "jump_xin")
        {
            SDKTool._instan.Vibrations(50, true);
        }


        if (other.gameObject.tag == "jindan")
        {
            isJindan = true;

            // The integer arithmetic runs left to right: getSpeed 3 gives 5 * 3 = 15, then 15 / 2
            // = 7 coins.
            UserData._instance.getCoinNumOnce += 5 * (int)AppData.Instance.getSpeed / 2;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.jindan);

            other.gameObject.SetActive(false);


            OtherPool._instance.Create(2, other.transform);
        }


        if (other.gameObject.tag == "jump_xin")
        {
            if (AppData.Instance.isShock)
            {
                SDKTool._instan.Vibrations(50, true);
            }
            // When the centre is entered before the board, isCenter tells the board branch below
            // to skip its point and keep the combo, and then clears it.
            isCenter = true;
            _Num += 1;

            JumpBallInfo._instance._Allnum += 2;


            if ( _Num >= 2)
            {
                particle.startColor = Color.red;
            }

            if(_Num >= 3)
            {
                GoalRunLayer._instance.ShowPraise();


            }


            other.gameObject.GetComponent<Animation>().Play("guangboAnima");

            // The centre effect is skipped when a golden egg was hit on this jump.
            if (!isJindan)
            {
                EffectPool._instance.CreateOne(other.transform.position, 10);
            }

        }


        
        if (other.gameObject.tag == "TiaoBan")
        {
            if (!isCenter)
            {
                JumpBallInfo._instance._Allnum++;
            }

            //保留碰撞的时候Player2的Z值
            JumpBallInfo._instance.player2_Z = G_EndlessPlayer.Instance.transform.position.z;


            if (isJindan)
            {
                isJindan = false;
            }

            // A plain board landing breaks the combo and resets the trail colour.
            if (!isCenter)
            {
                _Num = 0;

                particle.startColor = Color.white;
            }

            if (isCenter)
            {
                isCenter = false;
            }


            

            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Down);


            GoalRunLayer._instance.jumpInfo2.jumpNum++;
            GoalRunLayer._instance.jumpInfo2.jumpNumT.text = GoalRunLayer._instance.jumpInfo2.jumpNum.ToString();
            GoalRunLayer._instance.jumpInfo2.jumpNumT.GetComponent<Animation>().Play("numChange");


            // jumpPointList holds the current board first and the next one second; after the hop
            // starts, the current board sinks, leaves the list, and a new point is created.
            if(G_EndlessRoad.Instance.jumpPointList.Count > 1)
            {
                JumpBallInfo._instance.StartPoint = G_EndlessRoad.Instance.jumpPointList[0];
                JumpBallInfo._instance.endPoint = G_EndlessRoad.Instance.jumpPointList[1];
                JumpBallInfo._instance.Info();

                G_EndlessRoad.Instance.jumpPointList[0].GetComponent<JumpObj>().PlayAnim();

                G_EndlessRoad.Instance.jumpPointList.Remove(G_EndlessRoad.Instance.jumpPointList[0]);

                G_EndlessRoad.Instance.JumpCreateNext();
            }
            else
            {
                // With no next point this board ends the level; its fireworks sit on the JumpObj
                // two parents above the collider.
                UserData._instance.endlessNewRecord = true;
                UserData._instance.isPass = true;
                JumpBallInfo._instance.jumpIng = false;
                if (other.transform.parent.parent.gameObject.GetComponent<JumpObj>() != null)
                {
                    other.transform.parent.parent.gameObject.GetComponent<JumpObj>().yanhua.SetActive(true);
                }
                StartCoroutine(End());
            }
        }
    }

    /// <summary>
    /// 最后一个板子过关
    /// </summary>
    /// <returns></returns>
    IEnumerator End()
    {
        yield return new WaitForSeconds(2);

        JumpBallInfo._instance.isPass = true;


        // A new level unlocks only when playing the highest unlocked one and the config has a
        // level after it; replaying an older level just moves to the next id. With 5 config
        // entries, jumpMaxID 4 is the last and stays.
        if (AppData.Instance.jumpCheckpointId == AppData.Instance.jumpMaxID)
        {
            if (AppData.Instance.jumpMaxID < MonoSingleton<ConfigManager>.Instance.jumpConfig._jumpInfo.Count - 1)
            {
                AppData.Instance.jumpMaxID ++;
                AppData.Instance.jumpCheckpointId ++;
                Debug.Log("解锁下一关...");

                MonoSingleton<GameInfo>.Instance.isUnlock_Jump = true;

                JumpBallInfo._instance.isToNext = true;
            }
            else
            {
                Debug.Log("当前已是最大关卡...");
            }
        }
        else
        {
            AppData.Instance.jumpCheckpointId ++;
            JumpBallInfo._instance.isToNext = true;
        }


        MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
       
    }


}
