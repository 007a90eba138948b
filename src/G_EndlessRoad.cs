/*
 * Lays out and recycles the pooled road for two game modes. In the endless mode InitInfo lays five
 * start segments and then six normal ones 100 apart. Each desObj call after that hands the oldest
 * segment, with the first ground and wall entries, back to their pools and appends a new segment
 * 100 past the last. In the jump mode nine plates are laid first, and JumpCreateNext adds one per
 * call until the stored plate count is reached. Item, ItemRoad5 or the jump code re-point the
 * shared m_compPool before every takeUnit, and downNum carries the summed height change of all
 * segments laid so far.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// Inspector pair of an object and its text mesh, held by G_EndlessRoad.maxScore.
/// </summary>
[Serializable]
public class MaxScore
{
    /// <summary>
    /// 最高分数的物体
    /// </summary>
    public GameObject MaxScoreObj;
    /// <summary>
    /// 最高分数物体上的文字
    /// </summary>
    public TextMesh MaxScoreText;
}

public class G_EndlessRoad : BaseBehavior {
    public static G_EndlessRoad Instance;

    /// <summary>
    /// The jump-spot test is that z - 75 is a multiple of this value. With zero deviation and 600,
    /// the segment at 675 is the first jump spot. A value of 0 makes the float remainder NaN, so no
    /// spot ever matches.
    /// </summary>
    [Header("无尽中间隔多少米后生产跳跃路段")]
    public int interval = 600;

    [Header("收集相同球的时候最开始的两段道路")]
    public GameObject startRoad;

    [Header("主题模式最开始的两段道路")]
    public GameObject thermeStartRoad;

    [Header("是否用测试路段")]
    public bool Test;

    /// <summary>
    /// 模板对象
    /// </summary>
    [SerializeField, Tooltip("模板对象")]
    private GameObject roadPrefab;

    /// <summary>
    /// Names under Prefab/Road/RoadStart/ that ItemRoad5 picks from at random; each name also names
    /// the pool it is taken from.
    /// </summary>
    [Header("无尽关卡起始路段前面300米的预制")]
    List<string> StartroadPrefabList2 = new List<string> { "RoadStart02", "RoadStart03", "RoadStart04", "RoadStart05",
        "RoadStart06", "RoadStart07", "RoadStart08", "RoadStart09" , "RoadStart10" , "RoadStart11" };

    /// <summary>
    /// Names under Prefab/Road/ that Item picks from for every segment that is neither at a jump
    /// spot nor right after one.
    /// </summary>
    [Header("无尽的普通道路")]
    List<string> ordinaryRoadList2 = new List<string> { "RoadPerfad3", "RoadPerfad29", "RoadPerfad32", "RoadPerfad34", "RoadPerfad35", "RoadPerfad36",
        "RoadPerfad101" , "RoadPerfad102" , "RoadPerfad103" , "RoadPerfad104" , "RoadPerfad105" , "RoadPerfad106" , "RoadPerfad107",
        "RoadPerfad201" , "RoadPerfad202" , "RoadPerfad203" , "RoadPerfad204" , "RoadPerfad301" , "RoadPerfad302" , "RoadPerfad303" ,
        "RoadPerfad304" , "RoadPerfad305" , "RoadPerfad306" , "RoadPerfad307" , "RoadPerfad308" , "RoadPerfad309" , "RoadPerfad310" ,
        "RoadPerfad311" , "RoadPerfad312" , "RoadPerfad313" , "RoadPerfad314"
    };

    /// <summary>
    /// Item picks from these for a segment at a jump spot, and jiangliBool then sends the next
    /// segment to rewardRoadList2.
    /// </summary>
    [Header("无尽的跳跃路段")]
    List<string> jumpRoadList2 = new List<string> { "RoadJump0", "RoadJumpDown0", "RoadJumpDown1", "RoadJumpUp0", "RoadJumpUp1" };

    List<string> rewardRoadList2 = new List<string> { "RoadPerfad03", "RoadPerfad04" };

    
    /// <summary>
    /// Start segments laid by StartCreateFive; desAll restores them and empties the list, and
    /// desObj never touches them.
    /// </summary>
    public List<GameObject> road5List;
    /// <summary>
    /// Live segments, oldest first; Item and Create read the last entry's z, and desObj removes
    /// from the front.
    /// </summary>
    public List<GameObject> roadList;
    /// <summary>
    /// Counts desObj calls since desAll; the first call after a reset recycles nothing.
    /// </summary>
    public int num = 0;
    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    private Pool_Comp m_compPool;
    [Header("跳跃特效")]
    public GameObject Tiao;
    [Header("跳跃特效列表")]
    public List<GameObject> JumpEffectList;
    [Header("历史最高纪录在道路上显示")]
    public MaxScore maxScore;
    [Header("教学路段")]
    public List<GameObject> TeachingRoad;
    [Header("道路下降的高度")]
    public float downNum;
    /// <summary>
    /// Added to the z of every segment laid at start; Create inherits it through the last segment's
    /// z.
    /// </summary>
    [Header("道路往前为移动手米")]
    public float deviation = 0f;


    [Header("JumpBallInfo节点")]
    public JumpBallInfo jumpBallInfo;
    [Header("跳跃模式生成的点的列表")]
    public List<Transform> jumpPointList;
    [Header("跳跃模式中的跳板")]
    public GameObject jumpObj;
    /// <summary>
    /// Set when Item picks a jump segment; the next Item call picks a reward segment and clears it.
    /// </summary>
    bool jiangliBool = false;
    [Header("匹配道路的路段列表")]
    public List<GameObject> matchingRoadList;
    [Header("匹配模式中的跳板")]
    public GameObject matchingJumpObj;

    string part = string.Empty;
    string _name = string.Empty;
    public GroundPool groundPool;
    public ThemeWallPool themeWallPool;
    int nameId = 0;
    /// <summary>
    /// Chance out of 1000 that a new plate shows jindan; see the roll in StartJumpCreate.
    /// </summary>
    int randNum = 85;
    [Header("关卡")]
    int _checkpointId;

    [Header("每个跳板之间的距离")]
    int _jumpObjDis = 9;
    int _jumpObjSizeRandom1; // 大小随机变化
    int _jumpObjSizeRandom2;
    int jumpDisRandom1; // 距离
    int jumpDisRandom2;

    [Header("显示的板子的类型near近的，far远的")]
    string jumpObjType = "near";

    #region 两个公共函数

    protected override void OnInitFirst()
    {

        // Item returns without choosing a pool until UserData exists, unless Test is set.
        Instance = this;
        Item(false);
    }

    protected override void OnInitSecond() { }

    protected override void OnUpdate()
    {

    }

    #endregion

    private void OnEnable()
    {

    }

    //初始化
    public void InitInfo()
    {
        downNum = 0;
        // Only the references are dropped here; desAll is what restores the old segments to their
        // pools.
        roadList = new List<GameObject>();

        // Without user data nothing is laid, though downNum and roadList are already reset.
        if(UserData._instance == null)
        {
            return;
        }

        // Only these two modes build anything; any other mode leaves the road empty.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            thermeStartRoad.SetActive(true);
            jiangliBool = false;
            // StartCreate's first segment is chosen while roadList is still empty, which Item
            // treats as z 0, so it is always an ordinary segment.
            StartCreateFive();
            StartCreate();
        }
        else if(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            thermeStartRoad.SetActive(false);

            StartJumpCreate();
        }

    }


    /// <summary>
    /// Lays five start segments 50 apart at z 100, 150, 200, 250 and 300 plus deviation, each from
    /// a random start prefab, with ground and walls taken from the start tables.
    /// </summary>
    public void StartCreateFive()
    {
        for (int i = 1; i <= 5; i++)
        {
            // ItemRoad5 must run before takeUnit so that the shared pool points at the prefab just
            // chosen.
            ItemRoad5(i);
            float z = 100 + (i - 1) * 50 + deviation;
            RoadPerfad road = m_compPool.takeUnit<RoadPerfad>();
            road5List.Add(road.gameObject);
            road.transform.localPosition = new Vector3(0f, -0.4f, z);

            groundPool.Create(road.GetComponent<RoadPerfad>(), false, "zhengChang", true);
            themeWallPool.Create(road.GetComponent<RoadPerfad>(), false, "zhengChang",true);
        }
    }


    /// <summary>
    /// Lays six segments 100 apart at z 375 to 875 plus deviation, starting 75 past the last start
    /// segment.
    /// </summary>
    public void StartCreate()
    {
        for (int i = 1; i <= 6; i++)
        {
            float z = 375 + (i - 1) * 100 + deviation;
            // From the second pass on, Item's last z plus 100 equals this segment's z, so its
            // jump-spot test agrees with the one below.
            Item(true);
            RoadPerfad road = m_compPool.takeUnit<RoadPerfad>();
            roadList.Add(road.gameObject);
           
            road.transform.localPosition = new Vector3(0, -0.4f + downNum, z);

            // A negative decline lowers and a positive one raises every later segment, and each
            // gets a down or up slope ground; a flat segment adds nothing here.
            if (road.GetComponent<RoadPerfad>().decline < 0)
            {
                downNum += road.GetComponent<RoadPerfad>().decline;
                groundPool.Create(road.GetComponent<RoadPerfad>(),true,"down");
                themeWallPool.Create(road.GetComponent<RoadPerfad>(), true, "down");
            }

            if (road.GetComponent<RoadPerfad>().decline > 0)
            {
                downNum += road.GetComponent<RoadPerfad>().decline;
                groundPool.Create(road.GetComponent<RoadPerfad>(), true, "up");
                themeWallPool.Create(road.GetComponent<RoadPerfad>(), true, "up");
            }


            // With zero deviation and interval 600, the segment at 675 gives 600 and is a jump
            // spot, while 575 gives 500 and is not.
            z -= 75;
            if (z % interval == 0 && i != 0)
            {
                // On a jump spot the only ground is the ping one, and only for a themed, flat
                // segment; otherwise this test adds no ground or wall.
                if (UserData._instance.themeId != 0 && road.GetComponent<RoadPerfad>().decline == 0)
                {
                    groundPool.Create(road.GetComponent<RoadPerfad>(), true, "ping");
                    themeWallPool.Create(road.GetComponent<RoadPerfad>(), true, "ping");
                }
            }
            else
            {
                // Every segment off a jump spot also gets normal ground here.
                groundPool.Create(road.GetComponent<RoadPerfad>(), false, "zhengChang");
                themeWallPool.Create(road.GetComponent<RoadPerfad>(), false, "zhengChang");
            }
            
            road.GetComponent<RoadPerfad>().CreateCoin();

        }


    }

    //生成下一段
    public void Create()
    {
        // Item picks the prefab before takeUnit, and with roadList non-empty its z test sees
        // exactly the z this segment will get.
        Item(false);

        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            Debug.Log("下一段...");
            RoadPerfad road = m_compPool.takeUnit<RoadPerfad>();
            // Each new segment goes 100 past the last one in roadList, whose z already holds the
            // deviation, so roadList must not be empty here; InitInfo fills it via StartCreate.
            float z = roadList[roadList.Count - 1].transform.localPosition.z + 100;
            roadList.Add(road.gameObject);
            road.transform.localPosition = new Vector3(0, -0.4f + downNum, z);


            if (road.GetComponent<RoadPerfad>().decline < 0)
            {
                Debug.Log("下落..");
                downNum += road.GetComponent<RoadPerfad>().decline;
                groundPool.Create(road.GetComponent<RoadPerfad>(), true, "down");
                themeWallPool.Create(road.GetComponent<RoadPerfad>(), true, "down");
            }

            if (road.GetComponent<RoadPerfad>().decline > 0)
            {
                Debug.Log("上升..");
                downNum += road.GetComponent<RoadPerfad>().decline;
                groundPool.Create(road.GetComponent<RoadPerfad>(), true, "up");
                themeWallPool.Create(road.GetComponent<RoadPerfad>(), true, "up");
            }


            z -= 75;
            if (z % interval == 0)
            {
                if (UserData._instance.themeId != 0 && road.GetComponent<RoadPerfad>().decline == 0)
                {
                    Debug.Log("平..");
                    groundPool.Create(road.GetComponent<RoadPerfad>(), true, "ping");
                    themeWallPool.Create(road.GetComponent<RoadPerfad>(), true, "ping");
                }

            }
            else
            {
                groundPool.Create(road.GetComponent<RoadPerfad>(), false, "zhengChang");
                themeWallPool.Create(road.GetComponent<RoadPerfad>(), false, "zhengChang");
            }

            road.GetComponent<RoadPerfad>().CreateCoin();

        }

    }

    //清除
    public void desObj()
    {
        num++;
        // num must exceed 1, so the first call after desAll sets it to 0 only counts.
        if (roadList.Count != 0 && num > 1)
        {
            roadList[0].GetComponent<RoadPerfad>().restore();
            roadList.Remove(roadList[0]);

            if(groundPool.groundItemList.Count != 0)
            {
                groundPool.groundItemList[0].restore();
                groundPool.groundItemList.Remove(groundPool.groundItemList[0]);
            }

            if (themeWallPool.wallsItemList.Count != 0)
            {
                themeWallPool.wallsItemList[0].restore();
                themeWallPool.wallsItemList.Remove(themeWallPool.wallsItemList[0]);
            }

            Create();
        }
    }

    /// <summary>
    /// Hands pooled road pieces back: live and start segments here, then the other, wall and ground
    /// pools through their static instances. roadList keeps its restored entries until InitInfo
    /// replaces it.
    /// </summary>
    public void desAll()
    {
        // Resets the jindan chance to 32 out of 1000 for the next jump run.
        randNum = 32;
        num = 0;

            for (int i = 0; i < roadList.Count; i++)
            {
                roadList[i].GetComponent<RoadPerfad>().restore();
            }

        for (int j = 0; j < road5List.Count; j++)
        {
            road5List[j].GetComponent<RoadPerfad>().restore();
        }

        if(OtherPool._instance != null)
        {
            OtherPool._instance.desAll();
        }

        if(ThemeWallPool._instance != null)
        {
            ThemeWallPool._instance.desAll();
        }

        if(GroundPool._instance != null)
        {
            GroundPool._instance.desAll();
        }
  

        road5List = new List<GameObject>();
        jumpPointList = new List<Transform>();
    }

    //生成最开始的5段路
    public void ItemRoad5(int i)
    {
        int id = UnityEngine.Random.Range(0, StartroadPrefabList2.Count);
        part = "Prefab/Road/RoadStart/" + StartroadPrefabList2[id];
        UnityEngine.Object obj = Resources.Load(part);
        _name = StartroadPrefabList2[id];
        m_compPool = Singletons.Get<Pool_Comp>(_name);
        m_compPool.getList<RoadPerfad>().setTemplate(obj);
        m_compPool.transform.SetParent(transform);
    }

    /// <summary>
    /// Chooses the next segment's prefab and points m_compPool at its pool. With Test and
    /// roadPrefab set, every segment uses roadPrefab; otherwise, in the endless mode, it picks at
    /// random from the ordinary, jump or reward list.
    /// </summary>
    public void Item(bool startBool)
    {
        if (Test && roadPrefab != null)
        {
            m_compPool = Singletons.Get<Pool_Comp>("Pool_comps");
            //设置模板账单
            m_compPool.getList<RoadPerfad>().setTemplate(roadPrefab);
            m_compPool.transform.SetParent(transform);
        }
        else
        {
            if(UserData._instance == null)
            {
                return;
            }

            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
            {


                List<string> RoadList = ordinaryRoadList2;
                int id = 0;
                float z = 0;
                // With roadList empty, z stays 0 and the ordinary list is kept, so the first
                // segment can be neither a jump nor a reward segment.
                if (roadList.Count >= 1)
                {
                    z = roadList[roadList.Count - 1].transform.localPosition.z + 100;
                }

                if (z != 0)
                {


                    // The reward segment comes right after a jump segment; if it is itself a jump
                    // spot, the jump list below replaces it.
                    if (jiangliBool)
                    {
                        RoadList = rewardRoadList2;
                        jiangliBool = false;
                    }

                    z -= 75;
                    if (z % interval == 0)
                    {
                        RoadList = jumpRoadList2;
                        jiangliBool = true;
                    }

                }

                id = UnityEngine.Random.Range(0, RoadList.Count);
                part = "Prefab/Road/" + RoadList[id];
                UnityEngine.Object obj = Resources.Load(part);
                _name = RoadList[id];
                m_compPool = Singletons.Get<Pool_Comp>(_name);
                m_compPool.getList<RoadPerfad>().setTemplate(obj);
                m_compPool.transform.SetParent(transform);
            }

            
        }
    }

    //生成跳跃
    public void StartJumpCreate()
    {
        nameId = 0;
        for (int i = 1; i < 10; i++)
        {
            nameId++;
            m_compPool = Singletons.Get<Pool_Comp>("Pool_JumpObj");
            m_compPool.getList<JumpObj>().setTemplate(jumpObj);
            float z = -9 + (i - 1) * 7;
            JumpObj jumpObjOne = m_compPool.takeUnit<JumpObj>();

            jumpObjOne.transform.SetParent(MonoSingleton<GameInfo>.Instance.jumpInfoObj.pool_JumpObjWork);




            jumpPointList.Add(jumpObjOne.gameObject.transform);

            jumpObjOne.transform.localPosition = new Vector3(0, 0.2f, z);

            jumpObjOne.name = nameId.ToString();

            float x = UnityEngine.Random.Range(-2.4f, 2.4f);
            jumpObjOne.GetComponent<JumpObj>().tiaoBanObj.transform.localPosition = new Vector3(x, 0, 0);
            jumpObjOne.GetComponent<JumpObj>().xin.transform.localScale = new Vector3(1, 1, 1);


            // randNum works as a pity counter: each miss doubles it, capped at 1000, and a hit
            // resets it to 32. From 32 the chances run 32, 64, 128, 256, 512 and then 1000, which
            // Range(0, 1000) can't miss, so after a hit another jindan shows within six plates.
            if (UnityEngine.Random.Range(0, 1000) < randNum)
            {
                randNum = 32;
                jumpObjOne.GetComponent<JumpObj>().jindan.SetActive(true);
            }
            else
            {
                randNum *= 2;
                if (randNum >= 1000)
                {
                    randNum = 1000;
                }
                jumpObjOne.GetComponent<JumpObj>().jindan.SetActive(false);
            }
        }

        jumpBallInfo.endPoint = jumpPointList[0];

    }

    //生成下一个跳跃平台
    public void JumpCreateNext()
    {
        nameId++;

        // nameId counts plates. With jumpNum 20, the call that makes plate 19 sets jumpBool and
        // still lays it, and the next call returns without laying a plate.
        if (nameId == UserData._instance.jumpNum - 1)
        {
            UserData._instance.jumpBool = true;
        }

        if (nameId >= UserData._instance.jumpNum)
        {
            return;
        }

        _checkpointId = AppData.Instance.jumpCheckpointId;
        JumpConfig jumpInfo = MonoSingleton<ConfigManager>.Instance.jumpConfig;
        _jumpObjSizeRandom1 = jumpInfo.GetJumpInfo(_checkpointId).JumpObjSizeRandom;
        _jumpObjSizeRandom2 = UnityEngine.Random.Range(0, 100);
        float s = 1;
        // Range(0, 100) gives 0 to 99 and the test uses <=, so a threshold of 10 wins on 11 rolls
        // out of 100, and 0 turns the roll off.
        if (_jumpObjSizeRandom2 <= _jumpObjSizeRandom1 && _jumpObjSizeRandom1 != 0)
        {
            s = UnityEngine.Random.Range(jumpInfo.GetJumpInfo(_checkpointId).JumpObjSize[0], jumpInfo.GetJumpInfo(_checkpointId).JumpObjSize[1]);
        }
        // The near gap is rolled first; a winning far roll below replaces it with JumpDisFar.
        _jumpObjDis = UnityEngine.Random.Range(jumpInfo.GetJumpInfo(_checkpointId).JumpObjDis[0], jumpInfo.GetJumpInfo(_checkpointId).JumpObjDis[1]);
        m_compPool = Singletons.Get<Pool_Comp>("Pool_JumpObj");
        m_compPool.getList<JumpObj>().setTemplate(jumpObj);
        m_compPool.transform.parent = transform;
        JumpObj jumpObjOne = m_compPool.takeUnit<JumpObj>();

        jumpObjOne.transform.SetParent(MonoSingleton<GameInfo>.Instance.jumpInfoObj.pool_JumpObjWork);


        // 如果跳板距离随机为1代表有一定几率出现距离较远的跳板，否则按正常距离生成跳板
        jumpDisRandom1 = jumpInfo.GetJumpInfo(_checkpointId).JumpDisRandom;
        jumpDisRandom2 = UnityEngine.Random.Range(0, 100);
        if (jumpDisRandom2 <= jumpDisRandom1 && jumpDisRandom1 != 0)
        {
            jumpObjType = "far";
            _jumpObjDis = jumpInfo.GetJumpInfo(_checkpointId).JumpDisFar;
            
        }
        else
        {

            jumpObjType = "near";
        }



        
        // 显示跳板离上次跳板的距离
        if(jumpPointList.Count != 0)
        {
            // The previous plate is told whether the gap ahead of it is near or far.
            jumpPointList[jumpPointList.Count - 1].gameObject.GetComponent<JumpObj>().ShowJumpType(jumpObjType);
        }
        

        // The last plate's world z plus the gap becomes the new plate's local z under
        // pool_JumpObjWork.
        float z = jumpPointList[jumpPointList.Count - 1].transform.position.z + _jumpObjDis;
        jumpPointList.Add(jumpObjOne.gameObject.transform);


        jumpObjOne.transform.localPosition = new Vector3(0, 0.2f, z);

        jumpObjOne.name = nameId.ToString();

        // s stays 1 unless the size roll above won.
        jumpObjOne.GetComponent<JumpObj>().Move(s);
        jumpObjOne.GetComponent<JumpObj>().xin.transform.localScale = new Vector3(1, 1, 1);



        // Same jindan roll as in StartJumpCreate, and both share randNum.
        if (UnityEngine.Random.Range(0, 1000) < randNum)
        {
            randNum = 32;
            jumpObjOne.GetComponent<JumpObj>().jindan.SetActive(true);
        }
        else
        {
            randNum *= 2;
            if (randNum >= 1000)
            {
                randNum = 1000;
            }
            jumpObjOne.GetComponent<JumpObj>().jindan.SetActive(false);
        }


    }
}
