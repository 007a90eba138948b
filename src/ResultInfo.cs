/*
 * Holds references to one result row's UI (background, avatar, first-place crown, rank, name, self
 * marker, collection and kill counts, new-record animation). Its Start and Update methods are
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultInfo : MonoBehaviour
{
    [Header("底色")]
    public Image Di;
    [Header("头像")]
    public Image Touxiang;
    [Header("第一名皇冠")]
    public GameObject Firsr_image;
    [Header("排名")]
    public Text RankT;
    [Header("名字")]
    public Text NameT;
    [Header("玩家自己显示")]
    public GameObject Myself;
    [Header("收集")]
    public Text BoxnumT;
    [Header("击杀")]
    public Text KillnumT;
    [Header("击杀新纪录")]
    public Animation NewRecordAnima;
    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
}
