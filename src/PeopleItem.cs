using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the inspector references for one character entry in the selection list.
/// </summary>
public class PeopleItem : MonoBehaviour
{
    [Header("选项下标")]
    public int index;
    [Header("角色显示")]
    public Image icon;
    [Header("是否选择")]
    public GameObject seleck;
    [Header("是否锁住")]
    public GameObject islock;
    [Header("广告解锁显示")]
    public GameObject adShow;
    [Header("解锁特效")]
    public GameObject openEffect;
    [Header("点击按钮")]
    public Button itemBtn;
    [Header("解锁动画")]
    public Animation jiesuoAnima;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
