/*
 * Holds inspector-assigned references for one ball entry's UI: its text fields, skin image, lock,
 * video and VIP markers, purchase button and buy animation. It has no behaviour of its own,
 * because Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class BallInfo : MonoBehaviour
{
    [Header("ID")]
    public int _id=1;

    [Header("球球名")]
    public Text _name;

    [Header("球球等级")]
    public Text _lv;

    [Header("解锁需要的金币")]
    public Text _coinNum;

    [Header("解锁需要的钻石")]
    public Text _diamondNum;

    [Header("球球皮肤")]
    public Image _ballColor;

    [Header("未解锁")]
    public GameObject suo;

    [Header("视频解锁")]
    public GameObject watch;

    [Header("收益")]
    public Text _getSpeed;

    [Header("无法购买")]
    public GameObject noPay;

    [Header("购买按钮")]
    public Button PayBtn;

    [Header("点击按钮购买动画")]
    public Animation buyAnima;

    [Header("vip免费")]
    public GameObject vipObj;

    
    // Start is called before the first frame update
    void Start()
    {
       
    }



    // Update is called once per frame
    void Update()
    {
    }

    
}
