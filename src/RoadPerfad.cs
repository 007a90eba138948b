/*
 * A pooled road segment. It shows its scenery groups only when themeId is 0 and re-enables every
 * obstacle child on each enable. It also spawns coins from the coin_F children through OtherPool.
 * PlayerCollision reads decline to learn how far the segment drops or rises.
 */
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class RoadPerfad : Pooled_BehaviorUnit
{
    [Header("障碍物的父节点")]
    public Transform Obstacles;

    [Header("下降或者上升多少米，负数是下降，正数的上升")]
    public float decline;

    [Header("道路上球的父节点")]
    public Transform collectObj;

    [Header("道路上的字母")]
    public Transform letters;


    [Header("地面的父节点----------------------")]
    public Transform groundParent;

    [Header("侧墙的父节点")]
    public Transform wallsParent;

    [Header("障碍物的父节点")]
    public Transform obstaclesParent;

    [Header("水的父节点")]
    public Transform waterParent;

    [Header("石头的父节点")]
    public Transform stoneParent;

    [Header("金币父节点")]
    public Transform coin_F;
    [Header("金币组")]
    public List<Transform> coinTranList;

    public void CreateCoin()
    {
        // Nothing spawns when coin_F is missing or inactive in the hierarchy.
        if(coin_F == null || !coin_F.gameObject.activeInHierarchy)
        {
            return;
        }
        foreach (Transform _tran in coin_F)
        {
            coinTranList.Add(_tran);
            // Item 1 from OtherPool is placed at each child's transform.
            OtherPool._instance.Create(1, _tran);
        }
    }

    protected override void OnInitFirst()
    {
        
    }

    protected override void OnInitSecond()
    {
        
    }

    protected override void OnUpdate()
    {
       
    }

    private void OnEnable()
    {
        // Any theme other than 0 hides the four scenery groups. Null groups are skipped.
        if(UserData._instance.themeId == 0)
        {
            if (groundParent != null)
            {
                groundParent.gameObject.SetActive(true);
            }
            if (wallsParent != null)
            {
                wallsParent.gameObject.SetActive(true);
            }
            if (stoneParent != null)
            {
                stoneParent.gameObject.SetActive(true);
            }
            if (waterParent != null)
            {
                waterParent.gameObject.SetActive(true);
            }
        }
        else
        {
            if (groundParent != null)
            {
                groundParent.gameObject.SetActive(false);
            }
            if (wallsParent != null)
            {
                wallsParent.gameObject.SetActive(false);
            }
            if (stoneParent != null)
            {
                stoneParent.gameObject.SetActive(false);
            }
            if(waterParent != null)
            {
                waterParent.gameObject.SetActive(false);
            }
        }


        // Children hidden earlier are shown again.
        if (Obstacles != null)
        {
            if (Obstacles.childCount != 0)
            {
                for (int i = 0; i < Obstacles.childCount; i++)
                {
                    Obstacles.GetChild(i).gameObject.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Forwards to CollectObj.Info when collectObj carries that component.
    /// </summary>
    public void Info()
    {
        if(collectObj != null)
        {
            if(collectObj.GetComponent<CollectObj>() != null)
            {
                collectObj.GetComponent<CollectObj>().Info();
            }
        }
    }

}
