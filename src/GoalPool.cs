/*
 * Spawns and tracks pooled GoalItem balls, one pool per prefab in goalList. CreateOne fetches a
 * pool, places and resets a ball, and records it in createGoalItemList, which DesObjAll uses to
 * restore every ball.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

public class GoalPool : BaseBehavior
{
    /// <summary>
    /// Assigned in OnInitFirst; GoalItem uses it to untrack balls.
    /// </summary>
    public static GoalPool _instance;

    [Header("所有球预设")]
    public List<GameObject> goalList;

    [Tooltip("组件对象池")]
    Pool_Comp goalPool;

    [Header("生产的Scene列表")]
    public List<GoalItem> createGoalItemList;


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

    public void DesObjAll()
    {
        for (int i = 0; i < createGoalItemList.Count; i++)
        {
            createGoalItemList[i].GetComponent<Rigidbody>().Sleep();
            createGoalItemList[i].restore();
        }

        createGoalItemList.Clear();
        createGoalItemList = new List<GoalItem>();
    }

    public GoalItem CreateOne(Vector3 target, GoalItemType goalItemType,int _index, bool isReady = false)
    {

        // The enum value indexes goalList, so goalList must follow the order of GoalItemType.
        int typeIndex = (int)goalItemType;

        // Pools are keyed by prefab name, and each call sets the template again.
        string goalPoolKey = "Pool_" + goalList[typeIndex].name;
        goalPool = JalveTia.Comp.Singletons.Get<Pool_Comp>(goalPoolKey);
        goalPool.getList<GoalItem>().setTemplate(goalList[typeIndex]);
        goalPool.transform.SetParent(transform);
        goalPool.transform.localPosition = new Vector3(0, 0, 0);
        goalPool.transform.localScale = new Vector3(1, 1, 1);
        GoalItem goalItem = goalPool.takeUnit<GoalItem>();
        if (isReady)
        {
            goalItem.gameObject.SetActive(false);
        }
        else
        {
            goalItem.gameObject.SetActive(true);
        }
        //设置属性
        goalItem._itemType = goalItemType;
        // Only Ball items take _index; other types keep their old value.
        if(goalItem._itemType == GoalItemType.GoalItem_Ball)
        {
            goalItem._index = _index;
        }
        goalItem.transform.position = target;
        goalItem.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // Info runs after placement because in Goal mode it sets the launch velocity.
        goalItem.GetComponent<GoalItem>().Info();


        createGoalItemList.Add(goalItem);

        return goalItem;
    }
}
