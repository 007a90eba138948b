/*
 * Runs the player's side of the shooting mode. Init resets the hoop through ShootControl and
 * resets this script's shot state, places the shooter at the first stored depth and spawns a ball
 * from GoalPool. While isGame and isShoot are true, Update reads a mouse or touch drag. Releasing
 * after any movement fires one shot and clears isShoot. The horizontal drag becomes the shot's x
 * target, which snaps onto the hoop's predicted x when close enough, and the shared _ball is then
 * told to move.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootPlayer : MonoBehaviour
{
    public static ShootPlayer _instance = null;
    [Header("是否开始游戏")]
    public bool isGame;

    [Header("生成球的位置")]
    public Transform startPos;
    //等阶列表
    [Header("存储每一等阶的Z位置")]
    public List<float> zList;
    //当前等阶下标
    [Header("当前等阶下标")]
    public int zIndex;
    //是否可以发球
    [Header("是否可以发球")]
    public bool isShoot;
    //生成的1分质点
    [HideInInspector]
    public GoalItem _ball;
    //像X轴移动距离
    [Header("X轴移动")]
    public float dis_X;
    //当前起始坐标
    private float X_s;
    private float X_e;
    private float Y_s;
    private float Y_e;
    [Header("是否滑动")]
    public bool isMove;
    [Header("是否连击")]
    public bool _isHit;
    [Header("连击次数")]
    public int _inNum;
    [Header("是否必进")]
    public bool isInTrue;
    [Header("摄像机跟随")]
    public Transform cameraPos;
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        // ShootControl resets first, so its path exists before any shot asks GetV3 for a
        // prediction.
        ShootControl._instance.Init();
        isInTrue = false;
        cameraPos.localPosition = new Vector3(0, 6, -18);
        _isHit = false;
        _inNum = 0;
        isMove = false;
        X_s = 0;
        X_e = 0;
        Y_s = 0;
        Y_e = 0;
        dis_X = 0;
        isShoot = true;
        zIndex = 0;
        //生成球，开启游戏
        isGame = true;
        transform.localPosition = new Vector3(0, -50, zList[zIndex]);
        TakeOne();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGame)
        {
            return;
        }
        if (isShoot)
        {
            InTouch();
        }
        // The space key fires the current ball without reading a drag, so dis_X keeps whatever the
        // last drag or Init left, which is 0 after Init.
        if (Input.GetKeyDown(KeyCode.Space) && isShoot)
        {
            isShoot = false;
            _ball.isMove = true;
        }




    }

    /// <summary>
    /// 生成篮球
    /// </summary>
    public void TakeOne()
    {
        _ball = GoalPool._instance.CreateOne(startPos.position, GoalItemType.GoalItem_BSK, 0, false);
    }

    /// <summary>
    /// 投篮
    /// </summary>
    private void InTouch()
    {
        //按下值
        if (Input.GetMouseButtonDown(0))
        {
            X_s = Input.mousePosition.x;
            dis_X = 0;

            Y_s = Input.mousePosition.y;
        }
        //抬起值
        if (Input.GetMouseButtonUp(0))
        {
            X_e = Input.mousePosition.x;
            Y_e = Input.mousePosition.y;
            // A release with no movement is not a shot and leaves isShoot true.
            if (X_e - X_s != 0 || Y_e - Y_s != 0)
            {
                isInTrue = false;
                cameraPos.localPosition = new Vector3(0, 6, -18);
                if (ShootControl._instance.isMove)
                {
                    // The hoop's position 59 Move steps ahead becomes the aim point only while the
                    // hoop moves. A still hoop keeps the EndPostion that Init or an earlier shot
                    // set.
                    ShootControl._instance.EndPostion = ShootControl._instance.GetV3(59);
                }

                // Every 20 pixels of horizontal drag is one unit of x. A 60 px drag gives 3; with
                // the hoop's x at 2 the difference of 1 is within 5, so dis_X snaps to 2 and
                // isInTrue is set. A 200 px drag gives 10, which is 8 away, so it stays 10.
                dis_X = (X_e - X_s) / 20f;
                isShoot = false;

                Debug.LogError(dis_X + "---" + ShootControl._instance.EndPostion.x);
                if (Mathf.Abs(dis_X - ShootControl._instance.EndPostion.x) <= 5f)
                {
                    isInTrue = true;
                    Debug.LogError("必进...");
                    dis_X = ShootControl._instance.EndPostion.x;
                }

                _ball.Info2();
                _ball.isMove = true;
            }

        }
    }
}
