/*
 * Spawns road segments from per-prefab component pools. Each one is tracked in createRoadList so
 * DesObjAll can return it, and End points at the end marker of the newest segment that has one.
 * CreatePointRoad chains segments by placing each at that End after loading its prefab by config
 * name, and it registers revive points in GameInfo. DesObjAll clears End so the next chain starts
 * at the origin. On enable, a delayed reset applies the current scene's fog colour and road
 * texture and clears earlier spawns, while every update scrolls XuanwoMat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

public class RoadPool : BaseBehavior
{
    //單例
    public static RoadPool _instance;

    [Header("旋涡材质变化")]
    public Material XuanwoMat;

    [Header("创建道路之后的最后一段拥有烟花的道路下标")]
    public int endIndex;

    [Header("关卡模式复活在道路前添加一段道路")]
    public GameObject AddRoad;

    [Header("不同宽度的道路复活添加不同的初始道路")]
    public List<GameObject> AddStartRoadList;

    [Header("Road预制")]
    public List<GameObject> roadList;
    [Tooltip("组件对象池")]
    Pool_Comp roadPool;

    [Header("生产的Road列表")]
    public List<GameObject> createRoadList;

    [Header("道路終點")]
    public Transform End;

    public BoxPool _BoxPool;

    [Header("对战平台材质")]
    public Material material;

    [Header("对战平台贴图")]
    public List<Texture> textures;

    [Header("贴图下标")]
    public int _index;

    public int warID;

    [Header("新道路的材质")]
    public Material NewRoadMat;

    [Header("新道路材质贴图数组")]
    public List<Texture> NewRoadTexture;

    [Header("雾效和摄像机颜色数组")]
    public List<Color> fogColorList;

    void OnEnable()
    {
        StartCoroutine(LoadReset());
    }
    /// <summary>
    /// Waits 0.2 s before resetting. fogColorList and NewRoadTexture need an entry for every scene
    /// index.
    /// </summary>
    IEnumerator LoadReset()
    {
        yield return new WaitForSeconds(0.2f);
        RenderSettings.fogColor = fogColorList[AppData.Instance.SceneIndex];
        NewRoadMat.mainTexture = NewRoadTexture[AppData.Instance.SceneIndex];
        warID = 0;
        _index = 0;
        material.mainTexture = textures[0];
        DesObjAll();
        XuanwoMat.mainTextureOffset = new Vector2(0, 0);
    }

    [Header("整关里面的收集池")]
    public List<Transform> allStopList;

    protected override void OnInitFirst()
    {
        _instance = this;

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
        // The offset grows by 0.02 per update with no wrap, and LoadReset sets it back to zero.
        XuanwoMat.mainTextureOffset += new Vector2(0.02f, 0);
    }

    /// <summary>
    /// Also empties SkillPool and ScenePool, so one call clears the level's spawned content.
    /// Clearing End makes the next CreatePointRoad start at the world origin.
    /// </summary>
    public void DesObjAll()
    {
        SkillPool._instance.DesObjAll();
        allStopList = new List<Transform>();
        End = null;
        for (int a = 0; a < createRoadList.Count; a++)
        {
            createRoadList[a].GetComponent<RoadItem>().restore();
        }
        createRoadList.Clear();
        createRoadList = new List<GameObject>();
        if (ScenePool._instance != null)
        {
            ScenePool._instance.DesObjAll();
        }
    }

    public RoadItem CreateOne(Transform target, int index, bool isReady = false)
    {
        // Index 1 alternates the shared material between two textures. _index going from 0 to 1
        // gives textures[1], then 2 gives textures[0]; LoadReset sets _index back to 0. Every
        // object that uses material changes together.
        if (index == 1)
        {
            _index++;
            if (_index % 2 == 0)
            {
                material.mainTexture = textures[0];
            }
            else
            {
                material.mainTexture = textures[1];
            }
        }

        // Pools are looked up by name, one per prefab, and the template is set again on each call.
        string _poolName = "Pool_" + roadList[index].name;
        roadPool = Singletons.Get<Pool_Comp>(_poolName);
        roadPool.getList<RoadItem>().setTemplate(roadList[index]);
        roadPool.transform.SetParent(transform);
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        RoadItem item = roadPool.takeUnit<RoadItem>();
        item.GetComponent<RoadItem>().Info();

        if (isReady)
        {
            item.gameObject.SetActive(false);
        }
        else
        {
            item.gameObject.SetActive(true);
        }

        item.transform.position = target.position;
        item.transform.localRotation = new Quaternion(0, 0, 0, 0);
        createRoadList.Add(item.gameObject);
        // End only advances when the new segment has an End, so a segment without one leaves the
        // previous marker in place.
        if (item.End != null)
        {
            End = item.End;
        }
        return item;
    }

    public RoadItem CreatePointRoad(int index, bool isReady = false)
    {
        // The pool name is the raw config road name, while the prefab path adds the point folder:
        // point 3 and a road named A give RoadPer/Road_3/A.
        string _poolName = MonoSingleton<ConfigManager>.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName[index];
        string _roadName = "RoadPer/Road_" + AppData.Instance.CurrentPoint.ToString() + "/" + MonoSingleton<ConfigManager>.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName[index].ToString();
        roadPrefab = Resources.Load<GameObject>(_roadName);
        roadPool = Singletons.Get<Pool_Comp>(_poolName);
        roadPool.getList<RoadItem>().setTemplate(roadPrefab);
        roadPool.transform.SetParent(transform);
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        RoadItem item = roadPool.takeUnit<RoadItem>();
        if (isReady)
        {
            item.gameObject.SetActive(false);
        }
        else
        {
            item.gameObject.SetActive(true);
        }
        if (End == null)
        {
            item.transform.position = Vector3.zero;
        }
        else
        {
            item.transform.position = End.position;
        }
        item.transform.localRotation = new Quaternion(0, 0, 0, 0);
        // Info runs after positioning and before the drop shift below, because Info restores End
        // to its prefab position.
        item.GetComponent<RoadItem>().Info();
        createRoadList.Add(item.gameObject);
        //判断是否是存在下落高度
        if (item.DownTriger != null)
        {
            // Moves End down and forward by an amount chosen by tag. Any other tag, including an
            // untagged trigger, takes the largest shift, and a segment with DownTriger must also
            // have an End.
            if (item.DownTriger.tag == "Down_71")
            {
                item.End.position += new Vector3(0, -24.85f, 7);
            }
            else if (item.DownTriger.tag == "Down_101")
            {
                item.End.position += new Vector3(0, -50.5f, 10);
            }
            else
            {
                item.End.position += new Vector3(0, -75.03f, 15);
            }
        }
        if (item.End != null)
        {
            End = item.End;
        }
        // ReliveList and ReliveStartList grow together, one entry per point road, so the same
        // index refers to the same segment in both.
        MonoSingleton<GameInfo>.Instance.ReliveList.Add(item.transform);
        // The fallback writes the segment's own transform into RelivePos, and that value stays on
        // the pooled unit for later uses.
        if (item.RelivePos == null)
        {
            item.RelivePos = item.transform;
        }
        MonoSingleton<GameInfo>.Instance.ReliveStartList.Add(item.RelivePos);
        return item;
    }

    /// <summary>
    /// Places a start road without calling Info or touching End or the active state. It is still
    /// listed, so DesObjAll returns it.
    /// </summary>
    public RoadItem CreateAddRoad(Vector3 target, int index)
    {
        string _poolName = "Pool_" + AddStartRoadList[index].name;
        roadPool = Singletons.Get<Pool_Comp>(_poolName);
        roadPool.getList<RoadItem>().setTemplate(AddStartRoadList[index]);
        roadPool.transform.SetParent(transform);
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        RoadItem item = roadPool.takeUnit<RoadItem>();
        item.transform.position = target;
        item.transform.localRotation = new Quaternion(0, 0, 0, 0);
        createRoadList.Add(item.gameObject);
        return item;
    }
    /// <summary>
    /// Last prefab loaded by CreatePointRoad.
    /// </summary>
    GameObject roadPrefab;
}
