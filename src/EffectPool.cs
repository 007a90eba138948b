/*
 * Creates pooled effects by index into effectList and restores all recorded ones at once.
 * CreateOne gets the pool named after the prefab, takes an EffectItem, shows it at the target with
 * unit scale and records it. DesObjAll restores each recorded item that still has an EffectItem,
 * then empties the record. Items also restore themselves after two seconds but stay recorded until
 * DesObjAll.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class EffectPool : BaseBehavior
{
    public static EffectPool _instance;

    [Header("特效预制")]
    public List<GameObject> effectList;

    [Tooltip("组件对象池")]
    Pool_Comp effectPool;

    [Header("生产的特效列表")]
    public List<GameObject> createEffectList;

    private void OnEnable()
    {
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

    //回收所有
    public void DesObjAll()
    {
        for (int i = 0; i < createEffectList.Count; i++)
        {
            if (createEffectList[i].GetComponent<EffectItem>() != null) {
                createEffectList[i].GetComponent<EffectItem>().restore();
            }
        }
        createEffectList.Clear();
        createEffectList = new List<GameObject>();
    }



    //生产材质
    public EffectItem CreateOne(Vector3 target, int index)
    {
        // index is used directly, so it must lie within effectList; the pool key is "Pool_" plus
        // the prefab's name.
        effectPool = Singletons.Get<Pool_Comp>("Pool_" + effectList[index].name);
        effectPool.getList<EffectItem>().setTemplate(effectList[index]);
        effectPool.transform.parent = this.transform;
        effectPool.transform.localPosition = new Vector3(0, 0, 0);
        effectPool.transform.localScale = new Vector3(1, 1, 1);
        var effectItem = effectPool.takeUnit<EffectItem>();
        effectItem.GetComponent<EffectItem>().Info();
        effectItem.gameObject.SetActive(true);
        effectItem.transform.position = target;
        effectItem.transform.localScale = new Vector3(1, 1, 1);
        createEffectList.Add(effectItem.gameObject);
        return effectItem;
    }
}
