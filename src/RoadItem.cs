/*
 * A pooled road segment that, each time RoadPool's CreateOne or CreatePointRoad hands it out,
 * resets its movable parts and spawns its obstacles and pickups through RoadPool's shared box
 * pool. Info is the reset entry point. It puts End back at the local position captured once at
 * first init, so shifts RoadPool adds to End do not build up across reuses. OnUpdate then swings
 * MoveRoad from side to side while isStop is false. Show and Hide drive the paired firework lists
 * at the segment end.
 */
using Enums;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RoadItem : JalveTia.Pool.Pooled_BehaviorUnit
{
    [Header("是否是结束路段")]
    public bool isEnd;

    [Header("是否是金币收集道路结束")]
    public bool isEndCoin;

    [Header("复活点")]
    public Transform RelivePos;

    [Header("开始路点的收集目标显示")]
    public TextMeshPro TargetMeshPro;

    [Header("收集板显示清零")]
    public TextMeshPro textMeshPro;

    [Header("收集Box和Coin的坑")]
    public Transform Keng;

    [Header("限制范围的框")]
    public Transform Kuang;

    [Header("栏杆")]
    public Transform Langan;

    [Header("显示的目标板")]
    public GameObject Mubiao;

    [Header("道路終點")]
    public Transform End;

    /// <summary>
    /// Local position of End captured in OnInitFirst. Info writes it back so that a reused segment
    /// starts with End where the prefab had it.
    /// </summary>
    Vector3 endPos;

    [Header("暂时的Box生成父节点")]
    public Transform Box_Parent;

    [Header("暂时的柱子障碍物生成父节点")]
    public Transform Cylinder_Parent;

    [Header("暂时的十字架障碍物生成父节点")]
    public Transform Shizijia_Parent;

    [Header("暫時的尖刺障礙物生產父節點")]
    public Transform Jianci_Parent;

    [Header("暂时的齿轮障碍物生成父节点")]
    public Transform Chilun_Parent;

    [Header("暂时的滚轮障碍物生成父节点")]
    public Transform Lunzi_Parent;

    [Header("暂时的突刺障碍物生成父节点")]
    public Transform Bulge_Parent;

    [Header("暂时的大锤障碍物生成父节点")]
    public Transform Dachui_Parent;

    [Header("暂时的叉子障碍物生成父节点")]
    public Transform Chazi_Parent;

    [Header("暂时的炸弹障碍物生成父节点")]
    public Transform Zhadan_Parent;

    [Header("暂时的球障碍物生成父节点")]
    public Transform Ball_Parent;

    [Header("暂时的People生成父节点")]
    public Transform People_Parent;

    [Header("暂时的Money生成父节点")]
    public Transform Money_Parent;

    [Header("暂时的Car1生成父节点")]
    public Transform Car1_Parent;

    [Header("暂时的Car2生成父节点")]
    public Transform Car2_Parent;

    [Header("暂时的跳板生成父节点")]
    public Transform Tiaoban_Parent;

    [Header("道路终点烟花1")]
    public List<GameObject> _Yanhua1;

    [Header("道路终点烟花2")]
    public List<GameObject> _Yanhua2;

    [Header("左右移动的道路")]
    public Transform MoveRoad;

    /// <summary>
    /// Direction flags for MoveRoad. Both start false, so the road stays still until Info sets
    /// right.
    /// </summary>
    bool left;

    bool right;

    [Header("是否停止运动")]
    public bool isStop;

    [Header("掉落的触发器")]
    public BoxCollider DownTriger;

    /// <summary>
    /// Distance in local units that MoveRoad travels per OnUpdate call, not per second, so the
    /// swing speed follows the update rate. At 0.5, one pass from -4.5 to 4.5 takes 18 updates (9 /
    /// 0.5).
    /// </summary>
    [Header("移动速度")]
    public float moveSpeed = 0.5f;

    /// <summary>
    /// Captures End's prefab local position once. A segment without End leaves endPos at zero, and
    /// the value is then never read.
    /// </summary>
    protected override void OnInitFirst()
    {
        if (End != null)
        {
            endPos = End.localPosition;
        }

    }

    protected override void OnInitSecond()
    {

    }

    /// <summary>
    /// Ping-pongs MoveRoad along local x between -4.5 and 4.5 and keeps y and z. isStop freezes the
    /// road where it is, and a missing MoveRoad skips the whole update.
    /// </summary>
    protected override void OnUpdate()
    {
        if (MoveRoad == null)
        {
            return;
        }
        if (isStop)
        {
            return;
        }
        if (left)
        {
            MoveRoad.localPosition = Vector3.MoveTowards(MoveRoad.localPosition, new Vector3(-4.5f, MoveRoad.localPosition.y, MoveRoad.localPosition.z), moveSpeed);
            // MoveTowards never passes its target, so this test fires once x reaches -4.5. The
            // reset below pins x exactly at the limit before the direction flips.
            if (MoveRoad.localPosition.x <= -4.5f)
            {
                left = false;
                right = true;
                MoveRoad.localPosition = new Vector3(-4.5f, MoveRoad.localPosition.y, MoveRoad.localPosition.z);
            }
        }
        // Checked after the left branch in the same call, so on the update that reaches -4.5 the
        // road also takes its first step back toward 4.5.
        if (right)
        {
            MoveRoad.localPosition = Vector3.MoveTowards(MoveRoad.localPosition, new Vector3(4.5f, MoveRoad.localPosition.y, MoveRoad.localPosition.z), moveSpeed);
            if (MoveRoad.localPosition.x >= 4.5f)
            {
                left = true;
                right = false;
                MoveRoad.localPosition = new Vector3(4.5f, MoveRoad.localPosition.y, MoveRoad.localPosition.z);
            }
        }
    }
    public override void restore()
    {
        base.restore();
    }

    /// <summary>
    /// Plays the end-of-road fireworks only if both lists have entries. An empty list on either
    /// side turns the call into a no-op.
    /// </summary>
    public void Show()
    {
        if (_Yanhua1.Count <= 0)
        {
            return;
        }
        if (_Yanhua2.Count <= 0)
        {
            return;
        }

        StartCoroutine(LoadShow());
    }

    /// <summary>
    /// Fires one pair every 0.1 s with a sound each, so three pairs finish after 0.3 s. _Yanhua2 is
    /// indexed by _Yanhua1's count and must be at least as long.
    /// </summary>
    IEnumerator LoadShow()
    {
        for (int i = 0; i < _Yanhua1.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);
            MonoSingleton<SoundManager>.Instance.Play(SoundId.Caidai, false, null);
            // Switching off before on restarts anything that begins when the object is enabled, so
            // a pair that is already showing replays instead of staying as it is.
            _Yanhua1[i].SetActive(false);
            _Yanhua2[i].SetActive(false);
            _Yanhua1[i].SetActive(true);
            _Yanhua2[i].SetActive(true);
        }
    }
    /// <summary>
    /// Uses the same empty-list guard as Show and otherwise deactivates every pair. It does not
    /// stop a running LoadShow, so pairs that LoadShow has not reached yet will still switch on.
    /// </summary>
    public void Hide()
    {
        if (_Yanhua1.Count <= 0)
        {
            return;
        }
        if (_Yanhua2.Count <= 0)
        {
            return;
        }
        for (int a = 0; a < _Yanhua1.Count; a++)
        {
            _Yanhua1[a].SetActive(false);
            _Yanhua2[a].SetActive(false);
        }
    }
    /// <summary>
    /// Resets the segment each time RoadPool hands it out: clears the collection display, returns
    /// the fixed parts to their start transforms, then spawns the object for every marker child, so
    /// these parts do not carry state over from the unit's previous use.
    /// </summary>
    public void Info()
    {
        // The collection board is cleared only on segments flagged isEndCoin.
        if (textMeshPro != null && isEndCoin)
        {
            textMeshPro.SetText("0");
        }
        if (TargetMeshPro != null)
        {
            // Shows the first boxNum entry configured for the current point, so the config needs
            // at least one entry for AppData.Instance.CurrentPoint.
            TargetMeshPro.SetText(MonoSingleton<ConfigManager>.Instance.boxInfoConfig.GetBoxNumInfo(AppData.Instance.CurrentPoint).boxNum[0].ToString());
        }
        // Keng and Kuang return to hard-coded local positions that are the same for every segment
        // prefab that has them.
        if (Keng != null)
        {
            Keng.localPosition = new Vector3(0, -1.5f, -1.43f);
        }
        if (Kuang != null)
        {
            Kuang.localPosition = new Vector3(0, -0.48f, 6.68f);
        }
        if (Langan != null)
        {
            // Langan must have at least two children, and only those first two get their rotation
            // cleared.
            Langan.transform.GetChild(0).localRotation = Quaternion.Euler(Vector3.zero);
            Langan.transform.GetChild(1).localRotation = Quaternion.Euler(Vector3.zero);
        }
        if (Mubiao != null)
        {
            Mubiao.SetActive(false);
        }
        if (MonoSingleton<GameInfo>.Instance != null && MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            // In level mode, places one random scenery piece from the current scene at this
            // segment. Random.Range with int arguments excludes the upper bound, so any index in
            // the list can be chosen.
            ScenePool._instance.CreateOne(transform.position, UnityEngine.Random.Range(0, ScenePool._instance.SceneInfos[AppData.Instance.SceneIndex].seceneInfos.Count), false);
        }

        // Undoes any shift that RoadPool.CreatePointRoad applied to End on an earlier use. That
        // method calls Info before adding its drop offset, so the offset is applied once per use
        // instead of stacking.
        if (End != null)
        {
            End.localPosition = endPos;
        }
        // A moving road always restarts unfrozen at the left limit, heading right.
        if (MoveRoad != null)
        {
            isStop = false;
            MoveRoad.localPosition = new Vector3(-4.5f, MoveRoad.localPosition.y, MoveRoad.localPosition.z);
            right = true;
        }
        // Turns the fireworks off so a reused end segment does not start with them showing from
        // its last run.
        Hide();
        // Each child of a spawn parent is a marker. Its world position and rotation, its local
        // scale and its ObsChoose settings are passed to the box pool, which builds the real
        // object. Every child must carry ObsChoose, an empty parent spawns nothing, and the marker
        // children themselves stay in place.
        if (People_Parent != null)
        {
            foreach (Transform item in People_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        // Follows the same marker pattern as People_Parent. The order of these blocks sets the
        // order in which objects are spawned.
        if (Box_Parent != null)
        {
            foreach (Transform item in Box_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Cylinder_Parent != null)
        {
            foreach (Transform item in Cylinder_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Shizijia_Parent != null)
        {
            foreach (Transform item in Shizijia_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Jianci_Parent != null)
        {
            foreach (Transform item in Jianci_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Chilun_Parent != null)
        {
            foreach (Transform item in Chilun_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Lunzi_Parent != null)
        {
            foreach (Transform item in Lunzi_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Bulge_Parent != null)
        {
            foreach (Transform item in Bulge_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Dachui_Parent != null)
        {
            foreach (Transform item in Dachui_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Chazi_Parent != null)
        {
            foreach (Transform item in Chazi_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Zhadan_Parent != null)
        {
            foreach (Transform item in Zhadan_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Ball_Parent != null)
        {
            foreach (Transform item in Ball_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        // Money markers also go through _BoxPool and are told apart from obstacles only by their
        // ObsChoose values.
        if (Money_Parent != null)
        {
            foreach (Transform item in Money_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Car1_Parent != null)
        {
            foreach (Transform item in Car1_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Car2_Parent != null)
        {
            foreach (Transform item in Car2_Parent)
            {
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
        if (Tiaoban_Parent != null)
        {
            foreach (Transform item in Tiaoban_Parent)
            {
                // Jump markers are the last category spawned for the segment.
                RoadPool._instance._BoxPool.CreateOne(item.position, item.GetComponent<ObsChoose>().ObsType, item.localScale, item.GetComponent<ObsChoose>().color, item.rotation, item.GetComponent<ObsChoose>().moveList, item.GetComponent<ObsChoose>().peopleIndex, item.GetComponent<ObsChoose>().isRotate, false);
            }
        }
    }
}
/// <summary>
/// Serializable wrapper for one list of road prefabs, so a list of these can be edited as nested
/// lists in the Unity Inspector.
/// </summary>
[System.Serializable]
public class PointRoadInfo
{
    public List<GameObject> pointRoadList;
}
