/*
 * Spawns OtherItem instances from component pools found by prefab name and tracks them so they can
 * be released together. Create takes the pool named after the chosen prefab and registers that
 * prefab as its template before taking one item. Visible items are placed, initialized and kept in
 * otherList, while hidden ones go to otherList2. On enable, every tracked item is released and
 * StartRestore takes and releases a batch of hidden items.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class OtherPool : BaseBehavior
{
    public static OtherPool _instance = null;

    [Header("预制")]
    public List<GameObject> otherPrefabList;
    [Header("生成的列表")]
    public List<OtherItem> otherList;
    [Header("生成的列表2，只用一次")]
    public List<OtherItem> otherList2;
    [Tooltip("组件对象池")]
    Pool_Comp m_otherPool;

    Vector3 v0 = Vector3.zero;
    Vector3 v1 = new Vector3(1, 1, 1);

    string _name = string.Empty;

    protected override void OnInitFirst()
    {
        // _instance is static, so the OtherPool that runs OnInitFirst last is the one it holds.
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnEnable()
    {
        Initialize(true);
    }

    public void desAll()
    {
        for (int i = 0; i < otherList.Count; i++)
        {
            otherList[i].restore();
        }

        otherList = new List<OtherItem>();
    }

    /// <summary>
    /// Every item in otherList is returned to its pool before the list is replaced. The list is
    /// then empty even when startBool is false.
    /// </summary>
    public void Initialize(bool startBool = false)
    {
        if (otherList.Count != 0)
        {
            for (int i = 0; i < otherList.Count; i++)
            {
                otherList[i].restore();
            }
        }

        otherList = new List<OtherItem>();

        if (startBool)
        {
            StartRestore();
        }
    }

    public void StartRestore()
    {
        // Forty hidden items of prefab 0 are taken and then returned by the loop below, because
        // they are the only entries in otherList2 at that point.
        for (int i = 0; i < 40; i++)
        {
            Create(0, null, true);
        }

        for (int i = 0; i < otherList2.Count; i++)
        {
            otherList2[i].restore();
        }

        for (int i = 0; i < 3; i++)
        {
            Create(2, null, true);
        }
        // The three items of prefab 2 taken just above are only dropped from the list here.
        otherList2 = new List<OtherItem>();
    }

    public void Create(int id, Transform traObj = null, bool hide = false)
    {
        _name = "pool_" + otherPrefabList[id].name;
        m_otherPool = Singletons.Get<Pool_Comp>(_name);
        m_otherPool.getList<OtherItem>().setTemplate(otherPrefabList[id]);
        // The pool is put under this object at the local origin with unit scale, and the item's
        // scale and rotation are reset.
        m_otherPool.transform.parent = transform;
        OtherItem otherItem = m_otherPool.takeUnit<OtherItem>();

        m_otherPool.transform.localPosition = v0;
        m_otherPool.transform.localScale = v1;

        otherItem.transform.localScale = v1;
        otherItem.transform.localRotation = Quaternion.Euler(0, 0, 0);

        // Hidden items skip placement and Initialize, so traObj can be null only when hide is
        // true. Otherwise its position is read.
        if (hide)
        {
            otherList2.Add(otherItem.GetComponent<OtherItem>());
        }
        else
        {
            if (id == 0)
            {
                // Prefab 0 is placed at traObj's x and z on the y = 0 plane. It also gets traObj
                // to follow along x.
                otherItem.transform.position = new Vector3(traObj.position.x, 0, traObj.position.z);
            }
            else
            {
                otherItem.transform.position = traObj.position;
            }

            otherList.Add(otherItem.GetComponent<OtherItem>());

            if (id == 0)
            {
                otherItem.GetComponent<OtherItem>().Initialize(id, traObj);
            }
            else
            {
                otherItem.GetComponent<OtherItem>().Initialize(id);
            }
        }
    }
}
