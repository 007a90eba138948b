/*
 * Drives the ball in jump mode. It shows the chosen skin, bobs the ball while it waits, flies it
 * along a parabola from StartPoint to endPoint, and sinks it after a fall. Info works out the
 * launch velocity for one hop and is called again each time a board is reached. Update moves the
 * ball along that flight each frame, but only while jumpIng is set. Falling below y -1 starts the
 * death path once, and Revive puts the ball, the board and G_EndlessPlayer back at the saved
 * player2_Z before calling Info again. Other scripts reach the live copy through _instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class JumpBallInfo : MonoBehaviour
{
    //JumpBallInfo实例
    public static JumpBallInfo _instance;
    [Header("从起始点到终点的时间")]

    public float time = 3;

    //保存跳跃跳板是否成功跳到终点
    [Header("是否过关")]
    public bool isPass = false;

    [Header("是否进入下一关")]
    public bool isToNext = false;

    //击中分数
    [Header("击中分数")]
    public int _Allnum;

    //球父节点
    [Header("球球父节点")]
    public Transform playersParent;

    //球组
    [Header("球球皮肤组")]
    public List<GameObject> _players;


    //起始点
    [Header("起始点")]
    public Transform StartPoint;

    //终点
    [Header("终点")]
    public Transform endPoint;

    [Header("起始点")]
    public Vector3 startV3 = Vector3.zero;

    [Header("移动到的点")]
    public Vector3 endV3 = Vector3.zero;

    [Header("初速度向量")]
    Vector3 speed;

    [Header("重力向量")]
    Vector3 Gravity;

    [Header("重力加速度")]
    public float g = -10;

    [Header("速度")]
    public float playerSpeed = 30;

    /// <summary>
    /// Seconds flown in the current hop; Info zeroes it and Update uses it to grow the downward
    /// velocity.
    /// </summary>
    float dTime;

    [Header("停止跳")]
    public bool jumpIng = false;

    [Header("死亡")]
    public bool die = false;

    [Header("球")]
    public GameObject player;

    Vector3 v3 = new Vector3(1,0,0);

    Vector3 v3Start = Vector3.zero;

    //起始距离
    float dis;

    [Header("结束后开始向前移动一段距离")]
    public bool moveDes = false;

    [Header("球的拖尾特效")]
    public GameObject qiutexiao;

    [Header("跳跃模式的起始点的跳板")]
    public GameObject tiaoBanObj;

    [Header("球时是否上下运动")]
    public bool moveUpDown = false;

    /// <summary>
    /// Phase flags of the idle bob in Move: up while rising and slowing down, down while falling
    /// and speeding up.
    /// </summary>
    public bool up, down;
    public float upDownSpeed = 0.2f;

    int fangXiang = 1;

    float y;
    float y1;

    [Header("死亡后往下掉")]
    public bool moveDowm = false;


    float speedDowm = 10;

    /// <summary>
    /// Sinking step that DowmMove raises by 0.01 each frame, so the sink after a fall speeds up;
    /// Info1 and Revive set it back to 0.
    /// </summary>
    float step = 0;

    /// <summary>
    /// Z where Revive puts G_EndlessPlayer back; JumpTrigger overwrites it with that object's z on
    /// every board landing.
    /// </summary>
    [Header("保存碰撞的时候Player2的Z值")]
    public float player2_Z = -16;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        // With no skins assigned, every child of playersParent is taken as a skin, in child order.
        if(_players.Count == 0)
        {
            for (int i = 0; i < playersParent.childCount; i++)
            {
                _players.Add(playersParent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _players.Count; i++)
        {
            // curTank is one-based: curTank 1 shows _players[0] and hides the rest.
            if (i == AppData.Instance.curTank - 1)
            {
                playersParent.GetChild(i).localPosition = Vector3.zero;
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }

        jumpIng = false;
        
        //球死亡状态
        die = false;

        moveUpDown = true;
    }

    private void Start()
    {

        //显示自家的球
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


    /// <summary>
    /// Resets level state for a new run: score, pass flags, the saved revive z, the board position,
    /// sinking, and the idle bob, which restarts rising.
    /// </summary>
    public void Info1()
    {
        isToNext = false;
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

        isPass = false;
        _Allnum = 0;
        player2_Z = -16;
        tiaoBanObj.transform.localPosition = Vector3.zero;
        moveDowm = false;
        step = 0;

        moveUpDown = true;

        up = true;

        down = false;
    }

    /// <summary>
    /// Prepares one hop from the ball's current position to endPoint, with flight time and gravity
    /// picked from the z gap, so the ball reaches endPoint just as time runs out.
    /// </summary>
    public void Info()
    {
        tiaoBanObj.SetActive(true);
        qiutexiao.SetActive(true);

        v3Start = transform.position;

        // Without an end point only the board and trail are shown, and the previous velocity is
        // kept.
        if (endPoint == null)
        {
            return;
        }

        if (StartPoint != null)
        {
           

            dis = Mathf.Abs(StartPoint.localPosition.z - endPoint.localPosition.z);

            // A gap of 12 gives time 0.8 and g -20; a gap of 6 gives time 0.55 and g -30, so short
            // hops are quicker and steeper.
            if (dis >= 10  )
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



            // The vertical part adds -0.5 g time to make up for the drop gravity causes. With time
            // 0.8, g -20 and equal heights, vy = 0 - 0.5 * (-20) * 0.8 = 8 upward.
            speed = new Vector3((endPoint.position.x - v3Start.x) / time, (endPoint.position.y - v3Start.y) / time - 0.5f * g * time, (endPoint.position.z - v3Start.z) / time);
            Gravity = Vector3.zero;
        }
    }

    private void Update()
    {
        DowmMove();

        Move();

        // Flight only advances at normal time scale, so a paused game freezes the ball mid-air.
        if (jumpIng && Time.timeScale == 1)
        {

            moveUpDown = false;

            G_EndlessPlayer.Instance.transform.position = new Vector3(G_EndlessPlayer.Instance.transform.position.x, G_EndlessPlayer.Instance.transform.position.y,this.transform.position.z);

            //等加速度跳跃
            player.transform.Rotate(v3 * 10);

            // Gravity's y grows in step with elapsed time, so the total drop comes to about 0.5 g
            // t squared, matching the term in Info.
            Gravity.y = g * (dTime += Time.deltaTime);
            transform.Translate(speed* Time.deltaTime);
            transform.Translate(Gravity * Time.deltaTime);


            
        }

        // The die flag makes the coroutine and the Death call run once per fall; clearing jumpIng
        // stops the flight.
        if (this.transform.position.y <= -1)
        {
            if (!die)
            {
                
                StartCoroutine(GoDowm());

                G_EndlessPlayer.Instance.Death();
            }

            
            die = true;

            jumpIng = false;
           
        }

        if (this.transform.position.y <= -8)
        {
           
            jumpIng = false;
        }


        if (moveDes && !jumpIng)
        {
            
        }
    }

    /// <summary>
    /// While rising, the step shrinks by 0.01 per frame from 0.2 to 0, about 20 frames. Falling
    /// then grows it again until local y is below 0, which restarts rising at 0.2.
    /// </summary>
    public void Move()
    {
        if (moveUpDown)
        {
            y = player.transform.localPosition.y;

            if (up)
            {
                fangXiang = 1;

                upDownSpeed -= 0.01f;

                if (upDownSpeed <= 0)
                {
                    upDownSpeed = 0;
                    up = false;
                    down = true;
                }

                y1 = player.transform.localPosition.y + upDownSpeed * fangXiang;

                player.transform.localPosition = new Vector3(player.transform.localPosition.x, y1, player.transform.localPosition.z);
            }


            if (down)
            {
                fangXiang = -1;

                upDownSpeed += 0.01f;

                if (y < 0)
                {
                    upDownSpeed = 0.2f;
                    up = true;
                    down = false;
                }

                y1 = player.transform.localPosition.y + upDownSpeed * fangXiang;

                player.transform.localPosition = new Vector3(player.transform.localPosition.x, y1, player.transform.localPosition.z);
            }


        }
    }


    /// <summary>
    /// Waits 0.2 seconds after a fall before DowmMove starts sinking the ball mesh.
    /// </summary>
    IEnumerator GoDowm()
    {
        yield return new WaitForSeconds(0.2f);
        moveDowm = true;
    }

    private void DowmMove()
    {
        if (moveDowm)
        {
            step += 0.01f;

            player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.transform.localPosition.y - step, player.transform.localPosition.z);
       
            // Sinking stops once the mesh reaches local y -10.
            if (player.transform.localPosition.y <= -10)
            {
                moveDowm = false;
            }
        }
    }


    //复活
    public void Revive()
    {
        Debug.Log("复活...");

        // Places the board with the StartPoint from before the next line replaces it.
        tiaoBanObj.transform.position = new Vector3(0, -0.5f, StartPoint.position.z);

        
        StartPoint = MonoSingleton<GameInfo>.Instance.jumpInfoObj.jumpObj.transform;

        Debug.Log(transform.position.z);

        G_EndlessPlayer.Instance.transform.position = new Vector3(G_EndlessPlayer.Instance.transform.position.x, G_EndlessPlayer.Instance.transform.position.y, this.transform.position.z);

        player.transform.Rotate(v3 * 10);

        // The z saved at the last board landing decides where the revived player stands; the ball
        // then takes the z of G_EndlessPlayer's Ball.
        G_EndlessPlayer.Instance.transform.position = new Vector3(0, 0, player2_Z);

        G_EndlessPlayer.Instance.Ball.transform.localPosition = Vector3.zero;
        player.transform.localPosition = Vector3.zero;
        transform.position = new Vector3(0, 0, G_EndlessPlayer.Instance.Ball.transform.position.z);

        moveDowm = false;
        step = 0;
        die = false;

        moveUpDown = true;

        up = true;

        down = false;

        GoalRunLayer._instance.PlayReadyAnim();

        // Rebuilds the hop from the restored position with the new StartPoint.
        Info();
    }

}


/// <summary>
/// Inspector settings for a board that sways left and right; JumpObj reads obj, move and speed, and
/// sets speed from the level config.
/// </summary>
[System.Serializable]
public class MoveInfo
{
    [Header("左右运动的物体")]
    public GameObject obj;

    [Header("是否左右运动")]
    public bool move;

    [Header("触发距离")]
    public float distance = 50;

    [Header("左右运动的速度")]
    public float speed = 1;

    [Header("左右运动的距离")]
    public float disLeftOrRight = 1.1f;


}
