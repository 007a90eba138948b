/*
 * Reactivates and sorts child objects by tag whenever the component is enabled, then lets a caller
 * hide the tagged copies and request pooled objects in their place. OnEnable rebuilds both lists
 * from scratch and reactivates children tagged SamePlayerObj or Item_Obs, collecting only the
 * latter. Info must run after OnEnable because it appends to the samePlayer list that OnEnable
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectObj : MonoBehaviour
{
    [Header("障碍物的球的预置")]
    //障碍球的预置
    public GameObject ObstaclePlayerObj;
    [Header("相同的球的预置")]
    //自身数量球的生成
    public GameObject samePlayerObj;
    [Header("障碍物的球")]
    //障碍球的获取
    private List<GameObject> ObstaclePlayer;
    [Header("相同的球")]
    //自身数量球的获取
    private List<GameObject> samePlayer;
    [Header("当前跑动的球的皮肤ID")]
    private int nowMaterialID;

    //解决使用了transform.childCount造成的初始化重复判断，使得球增加的错误
    private List<int> objListId = new List<int>();

    //尝试解决初始化重复判断
    private void OnEnable()
    {
        int colorId = Random.Range(0, 3);

        ObstaclePlayer = new List<GameObject>();
        samePlayer = new List<GameObject>();

        // Children are read by index on each pass, so the loop sees the hierarchy as it is now; an
        // object with no children just ends up with two empty lists.
        if (this.transform.childCount != 0)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if (this.transform.GetChild(i).gameObject.tag == "SamePlayerObj")
                {
                    this.transform.GetChild(i).gameObject.SetActive(true);
                }
                if (this.transform.GetChild(i).gameObject.tag == "Item_Obs")
                {
                    ObstaclePlayer.Add(this.transform.GetChild(i).gameObject);
                    this.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Info()
    {
        if (this.transform.childCount != 0)
        {
            //remove重复
            for (int i = 0; i < this.transform.childCount; i++)
            {
                // Each matching child stays active but loses its collider and renderer, and
                // OtherPool is asked for entry 0 with that child's transform; calling Info twice
                // repeats both the add and the pool request for the same children.
                if (this.transform.GetChild(i).gameObject.tag == "SamePlayerObj")
                {
                    this.transform.GetChild(i).gameObject.GetComponent<SphereCollider>().enabled = false;
                    this.transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().enabled = false;
                    samePlayer.Add(this.transform.GetChild(i).gameObject);
                    OtherPool._instance.Create(0, this.transform.GetChild(i).transform, false);
                }
            }
        }
    }
}
