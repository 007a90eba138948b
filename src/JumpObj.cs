/*
 * Controls one pooled jump platform. On enable it picks one of three pillar looks at random. Move
 * raises its board from 40 units below to a random x, and once the board arrives, a roll against
 * the level's RandomNum may start it swaying between two bounds. PlayAnim sinks the platform for
 * 100 frames and then calls restore. Swaying needs the third look (showId 2) and a moveInfo.obj.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Pool;

public class JumpObj : Pooled_BehaviorUnit
{
    [Header("柱子上的金蛋")]
    public GameObject jindan;


    [Header("板子")]
    public GameObject tiaoBanObj;

    /// <summary>
    /// Set by PlayAnim; while true, OnUpdate sinks the platform and counts frames in time.
    /// </summary>
    public bool go = false;

    int time = 0;

    float x;

    Color colorv;

    bool moveBool = false;
    Vector3 startPoint;
    Vector3 endPoint;

    float speed = 60;

    [Header("左右运动的信息")]
    public MoveInfo moveInfo;

    [Header("物体起始坐标")]
    Vector3 startPosition = Vector3.zero;

    float radian;

    [Header("步长")]
    public float step;

    [Header("当前关卡ID")]
    private int checkpointId;

    
    /// <summary>
    /// Sway bounds, which Move widens as the board gets smaller.
    /// </summary>
    Vector3 swayStart = new Vector3(2.4f, 0, 0);
    Vector3 swayEnd = new Vector3(-2.4f, 0, 0);
    Vector3 swayTarget = Vector3.zero;

    [Header("刚开始赋值坐标的类型")]
    string vType = "start";

    [Header("关卡表数据")]
    JumpConfig data;

    [Header("随机数")]
    int num;
    [Header("概率")]
    int randomNum;

    [Header("柱子")]
    public List<GameObject> objList;

    int showId = 0;

    [Header("距离")]
    float des = 10;

    [Header("结束")]
    public GameObject end;
    [Header("烟花")]
    public GameObject yanhua;

    [Header("中心在实例出来时复原")]
    public GameObject xin;

    protected override void OnInitFirst()
    {
       
    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
        // Frames count only at normal time scale. The platform drops 0.2 per frame until its local
        // y is below -1; on the 100th frame it stops and calls restore.
        if (go && Time.timeScale == 1)
        {
            time++;
            if (this.transform.localPosition.y >= -1)
            {
                this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.2f, transform.localPosition.z);
            }

            if (time % 100 ==0)
            {
                time = 0;
                go = false;


                restore();
            }
        }


        if (moveBool)
        {
            // The board rises at 60 units per second, so the 40-unit climb set by Move takes about
            // 0.67 seconds.
            float step = speed * Time.deltaTime;
            tiaoBanObj.transform.localPosition = Vector3.MoveTowards(tiaoBanObj.transform.localPosition, endPoint, step);


            // Snapping to endPoint removes any overshoot, and the sway roll happens once per Move,
            // on arrival.
            if (tiaoBanObj.transform.localPosition.y >= 0)
            {
                moveBool = false;
                
                tiaoBanObj.transform.localPosition = endPoint;

                //跳跃模式中的左右移动的柱子

                num = Random.Range(0, 100);
                randomNum = data.GetJumpInfo(checkpointId).RandomNum;

                // num runs from 0 to 99, so RandomNum acts as a percent: with RandomNum 30, 30 of
                // the 100 values start the sway.
                if (num < randomNum)
                {
                    moveInfo.speed = data.GetJumpInfo(checkpointId).ObjMoveSpeed;
                    moveInfo.move = true;
                }
            }
                
        }


        moveLeftOrRight();


    }

    private void OnEnable()
    {
        step = 0;

        des = 10;

        time = 0;
        moveBool = false;
        go = false;

        moveInfo.move = false;

        if(moveInfo.obj != null)
        {
            moveInfo.obj.transform.localPosition = startPosition;
        }

        

        radian = 0;

        int index = Random.Range(0, 100);

        // Values 0-24 give look 0 (25%), 25-59 give look 1 (35%), and 60-99 give look 2 (40%);
        // only look 2 can sway.
        if (index < 25)
        {
            objList[0].SetActive(true);
            objList[1].SetActive(false);
            objList[2].SetActive(false);
            showId = 0;
        }
        else if(index < 60)
        {
            objList[0].SetActive(false);
            objList[1].SetActive(true);
            objList[2].SetActive(false);
            showId = 1;
        }
        else
        {
            objList[0].SetActive(false);
            objList[1].SetActive(false);
            objList[2].SetActive(true);
            showId = 2;
        }

        end.SetActive(false);
        yanhua.SetActive(false);
    }


    public void PlayAnim()
    {
        go = true;
    }


    /// <summary>
    /// 板子移动
    /// </summary>
    /// <param name="size"></param>
    public void Move(float size)
    {
        // x falls anywhere from -2.4 to 2.4; when jumpBool is set, the end marker shows and the
        // board is centred instead.
        x = Random.Range(-2.4f, 2.4f);

        if (UserData._instance.jumpBool)
        {
            end.SetActive(true);

            x = 0;
        }

        endPoint = new Vector3(x, 0, 0);
        startPoint = new Vector3(x, -40, 0);

        tiaoBanObj.transform.localPosition = startPoint;

        data = MonoSingleton<ConfigManager>.Instance.jumpConfig;
        checkpointId = AppData.Instance.jumpCheckpointId;

        // A smaller board sways farther: size 0.8 gives bounds at 2.6 and -2.6.
        swayStart = new Vector3(2.4f + (1 - size), 0, 0);
        swayEnd = new Vector3(-2.4f - (1 - size), 0, 0);

        tiaoBanObj.transform.localScale = new Vector3(size, size, size);

        // Range(0, 2) yields 0 or 1, so the first sway heads to either bound with equal chance.
        int index = Random.Range(0, 2);


        if (index == 0)
        {
            vType = "end";

            swayTarget = swayEnd;
        }
        else
        {
            vType = "start";

            swayTarget = swayStart;
        }

        moveBool = true;
    }

    //左右移动
    void moveLeftOrRight()
    {

        if (moveInfo.obj != null && moveInfo.move && showId == 2)
        {

            des = (moveInfo.obj.transform.localPosition - swayTarget).magnitude;

            // MoveTowards lands exactly on the target, so the distance reaches 0 and the target
            // flips to the other bound.
            if (des <= 0)
            {

                if (vType == "start")
                {
                    vType = "end";

                    swayTarget = swayEnd;
                }
                else
                {
                    vType = "start";

                    swayTarget = swayStart;
                }

            }


            step = moveInfo.speed * Time.deltaTime;
            moveInfo.obj.transform.localPosition = Vector3.MoveTowards(moveInfo.obj.transform.localPosition, swayTarget, step);
        }

    }


    public void ShowJumpType(string str)
    {

    }

    /// <summary>
    /// Calls restore, the same step the sink animation ends with.
    /// </summary>
    public void OnRestore()
    {
        restore();
    }
}
