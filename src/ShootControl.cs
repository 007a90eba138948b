/*
 * Moves the basket hoop along a looping path of points and predicts where it will be. Init
 * collects the world positions of moveList's children as the path, places the hoop on the first
 * point and resets the backboard colour and counters. FixedUpdate then advances the hoop at most
 * 0.1 units per fixed step while the game is playing, ShootPlayer.isGame is set and isMove is
 * true. GetV3 runs the same Move step ahead on the live transform and then restores it, and
 * ShootPlayer uses this to aim at the hoop's future position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootControl : MonoBehaviour
{
    public static ShootControl _instance = null;

    [Header("篮框")]
    public Transform Lankuang;
    //移动目的地
    [Header("投篮模式移动终点")]
    public Vector3 EndPostion;
    //篮筐进球动画
    [Header("篮框进球动画")]
    public Animation kuangAnima;
    [Header("篮网进球动画")]
    public Animation wangAnima;
    //篮筐是否自动移动
    [Header("篮框是否移动")]
    public bool isMove;
    //篮板运动轨迹点
    [Header("篮框移动点")]
    public Transform moveList;
    //篮板移动组
    [Header("篮框移动坐标组")]
    public List<Vector3> v3List;
    //当前下标
    [Header("篮框移动下标")]
    public int moveIndex;
    //篮板材质
    [Header("篮板材质")]
    public Material lanban;
    public bool isChange;

    public int _t;

    private void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        
    }
    /// <summary>
    /// 初始化函数
    /// </summary>
    public void Init()
    {
        //篮板还原
        isChange = false;
        lanban.color = new Color(1, 1, 1, 1);
        _t = 0;
        moveIndex = 0;
        isMove = true;
        //篮筐移动路径
        v3List.Clear();
        foreach (Transform item in moveList)
        {
            v3List.Add(item.position);
        }
        // The path needs at least two points, because moveIndex becomes 1 here and Move reads
        // v3List[moveIndex] before wrapping it.
        Lankuang.position = v3List[moveIndex];
        EndPostion = v3List[moveIndex];
        moveIndex++;
        kuangAnima.Stop();
        wangAnima.Play("stand");
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (MonoSingleton<GameInfo>.Instance.isPlaying)
        {
            if (ShootPlayer._instance.isGame)
            {
                if (isMove)//篮框自动移动
                {
                    Move();
                    // The backboard flash counts down only while the hoop is moving. After 5 fixed
                    // steps the material goes back to white.
                    if (isChange)
                    {
                        _t++;
                        if (_t >= 5)
                        {
                            _t = 0;
                            isChange = false;
                            lanban.color = new Color(1, 1, 1, 1);
                        }
                    }

                }
            }



        }
    }

    /// <summary>
    /// 篮筐移动
    /// </summary>
    private void Move()
    {
        Lankuang.position = Vector3.MoveTowards(Lankuang.position, v3List[moveIndex], 0.1f);
        //移动中
        if (Vector3.Distance(Lankuang.position, v3List[moveIndex]) <= 0.1f)
        {
            moveIndex++;
            if (moveIndex >= v3List.Count)
            {
                moveIndex = 0;
            }

        }
    }
    /// <summary>
    /// 获取篮筐时间秒后的坐标
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public Vector3 GetV3(int time)
    {
        Vector3 v = Lankuang.position;
        int index = moveIndex;
        Vector3 re = Vector3.zero;

        // time counts Move steps, not seconds. Each step moves at most 0.1 units, so GetV3(59)
        // looks at most 5.9 units along the path.
        for (int i = 0; i < time; i++)
        {
            Move();
        }

        re = Lankuang.position;
        // Position and index are restored before returning, so the prediction leaves the hoop
        // where it was.
        Lankuang.position = v;
        moveIndex = index;
        return re;
    }
}
