/*
 * Hands out scenery pieces from per-prefab pools for the scene chosen by
 * AppData.Instance.SceneIndex and keeps them in createSceneList until DesObjAll returns them.
 * OnEnable prewarms the pools. RoadItem.Info and RoadPool.DesObjAll reach this class through
 * _instance, which is set in OnInitFirst.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

public class ScenePool : BaseBehavior
{
    //單例
    public static ScenePool _instance;

    [Header("所有场景预设")]
    public List<SceneInfo> SceneInfos;

    [Tooltip("组件对象池")]
    Pool_Comp scenePool;

    [Header("生产的Scene列表")]
    public List<GameObject> createSceneList;

    /// <summary>
    /// Prewarms three units per prefab index of the current scene and then returns them all, so
    /// later CreateOne calls reuse those units instead of instantiating new ones.
    /// </summary>
    void OnEnable()
    {
        for (int b = 0; b < SceneInfos[AppData.Instance.SceneIndex].seceneInfos.Count; b++)
        {
            for (int c = 0; c < 3; c++)
            {
                CreateOne(transform.position, b, true);
            }
        }
        DesObjAll();
    }

    protected override void OnInitFirst()
    {
        _instance = this;

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Returns every listed piece to its pool and starts a fresh list, so a second call finds an
    /// empty list and does nothing.
    /// </summary>
    public void DesObjAll()
    {
        for (int a = 0; a < createSceneList.Count; a++)
        {
            createSceneList[a].GetComponent<SceneItem>().restore();
        }
        createSceneList.Clear();
        createSceneList = new List<GameObject>();
    }

    /// <summary>
    /// index selects within the current scene's prefab list and must be below its count. isReady
    /// leaves the piece inactive, which is what the prewarm in OnEnable uses.
    /// </summary>
    public SceneItem CreateOne(Vector3 target, int index, bool isReady = false)
    {
        string _poolName = "Pool_" + SceneInfos[AppData.Instance.SceneIndex].seceneInfos[index].name;

        scenePool = Singletons.Get<Pool_Comp>(_poolName);
        scenePool.getList<SceneItem>().setTemplate(SceneInfos[AppData.Instance.SceneIndex].seceneInfos[index]);
        scenePool.transform.SetParent(transform);
        scenePool.transform.localPosition = new Vector3(0, 0, 0);
        scenePool.transform.localScale = new Vector3(1, 1, 1);

        SceneItem item = scenePool.takeUnit<SceneItem>();
        item.GetComponent<SceneItem>().Info();

        if (isReady)
        {
            item.gameObject.SetActive(false);
        }
        else
        {
            item.gameObject.SetActive(true);
        }

        // Only the position is set, so a reused piece keeps whatever rotation it last had.
        item.transform.position = target;
        createSceneList.Add(item.gameObject);
        return item;
    }
}
