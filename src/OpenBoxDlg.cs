/*
 * Runs the open-box reward dialog. Enabling it tilts the scene light, hides every reward object
 * and button, and plays the lihe_kai opening clip with a sound. The reveal, the shine clip and the
 * choice of buttons are deferred to the callback handed to AnimListener. The reward object that is
 * active when a button is pressed decides what is paid: the close button pays addNum once, and the
 * watch-ad button pays three times addNum if the ad succeeds. Each payout flies icons with
 * CollectCoin and deactivates the dialog after WaitCoinOver, and OnDisable undoes the light tilt
 * and stops pending coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenBoxDlg : BaseDlg
{
    /// <summary>
    /// Every Awake overwrites this field, so it points at the most recently awakened instance.
    /// </summary>
    public static OpenBoxDlg _instance;
    /// <summary>
    /// Used only to choose statistics 10 and 11 in the button handler; the payout is the same
    /// either way.
    /// </summary>
    [Header("是否是签到时调用此界面")]public bool isReward=false;
    [Header("在收集大招时只显示大招图案")] public GameObject R_obj;
    [Header("收集除大招外时显示钻石爱心图案")] public List<GameObject> OtherObj;

    [Header("大招数量显示")] public Text propNum;

    [Header("金币收集位置")] public Transform startCoinPos;
    [Header("获得皮肤显示领取，获得金币显示不差钱")] public Text getButtonShow;

    public Button WatchForBtn;

    /// <summary>
    /// Read inside the reveal callback, not in OnEnable, so a value set after enabling but before
    /// the clip's callback still takes effect. True shows the ad button and delays the close
    /// button.
    /// </summary>
    public bool isThreeShow=false;

    [Header("关闭按钮5秒后显示")]public Button CloseBtn;

    /// <summary>
    /// The amount passed to CollectCoin. A successful ad triples it in place, so 50 becomes 150,
    /// and that tripled value is also what RewardT displays.
    /// </summary>
    public double addNum;

    /// <summary>
    /// Within this class the flag is only cleared, in OnDisable.
    /// </summary>
    public bool isChangeDlg;

    public Text RewardT;

    public Animation openAnima;
    public Animation shakeAnima;

    public GameObject toShow;

    public GameObject Skin;
    public GameObject Coin;
    public GameObject Diamond;


    /// <summary>
    /// Update indexes entries 0 through 4 on every frame, so the list needs at least five
    /// transforms.
    /// </summary>
    public List<Transform> dias;
    public GameObject Ball;

    public GameObject Prop_Feidie;
    public GameObject Prop_Hudun;

    public GameObject Xin;

    public GameObject R_prop;

    [Header("奖励球球的材质")]public Material newBall;
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Shows the close button two seconds after the ad offer appears, so the ad button is the only
    /// choice until then.
    /// </summary>
    IEnumerator waitShow()
    {
        yield return new WaitForSeconds(2f);
        CloseBtn.gameObject.SetActive(true);
    }
    private void OnEnable()
    {
        // The light is tilted to (15,0,0) while the box is open, and OnDisable puts it back to
        // (50,-30,0).
        MonoSingleton<GameInfo>.Instance.Lighting.localRotation = Quaternion.Euler(new Vector3(15, 0, 0));
        propNum.text = AppData.Instance.R_propNum.ToString();
        // Both flags are reset on each opening; isThreeGet becomes true again only when the ad
        // button is pressed.
        isThreeShow = false;
        UserData._instance.isThreeGet = false;
        WatchForBtn.gameObject.SetActive(false);
        CloseBtn.gameObject.SetActive(false);
        shakeAnima.gameObject.SetActive(false);
        Prop_Feidie.SetActive(false);
        Prop_Hudun.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Diamond.SetActive(false);
        Ball.SetActive(false);
        Xin.SetActive(false);
        R_prop.SetActive(false);

        toShow.SetActive(false);

        openAnima.Play("lihe_kai");
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Openbox);
        // Everything below waits for the callback given to AnimListener with the lihe_kai clip, so
        // no button is usable before that point.
        StartCoroutine(UserData._instance.AnimListener(openAnima, "lihe_kai", () => {

            toShow.SetActive(true);
            shakeAnima.gameObject.SetActive(true);
            shakeAnima.Play("lihe_shanguang");
            if (isThreeShow)
            {
                WatchForBtn.gameObject.SetActive(true);
                StartCoroutine(waitShow());

            }
            else
            {
                CloseBtn.gameObject.SetActive(true);

            }
        }));

    }

    void Start()
    {
        
    }

    /// <summary>
    /// StopAllCoroutines cancels a pending waitShow and any WaitCoinOver wait this component
    /// started, so a dialog closed early never reactivates its close button or deactivates itself
    /// again later.
    /// </summary>
    private void OnDisable()
    {
        MonoSingleton<GameInfo>.Instance.Lighting.localRotation = Quaternion.Euler(new Vector3(50,-30,0));
        isChangeDlg = false;
        Prop_Feidie.SetActive(false);
        Prop_Hudun.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Diamond.SetActive(false);
        Ball.SetActive(false);
        Xin.SetActive(false);

        StopAllCoroutines();

    }

    public void onBtnLisenter(Button button)
    {

        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);

        // The cases compare against GameObject names, so a renamed button only plays the click
        // sound and does nothing else.
        switch (button.name)
        {
            case "WatchForBtn":
                if (isReward)
                {
                    SDKTool._instan.UMStatistics(11, "签到广告翻倍获取奖励");

                }

                // Set before the ad result is known, so it stays true whether or not the ad
                // succeeds.
                UserData._instance.isThreeGet = true;
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1",
                () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeLayer._instance.RefreshDailyMaskNum();
                    MergeLayer._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    // Tripling happens before the label is written, so a reward of 20 is shown and
                    // paid as 60.
                    addNum *= 3;

                    // These checks are separate ifs rather than else-ifs, so if several reward
                    // objects were active, the last matching one would set the label.
                    if (Skin.activeInHierarchy)
                        RewardT.text = "皮肤碎片" + addNum;



                    if (Coin.activeInHierarchy)
                        RewardT.text = "金币" + addNum;


                    if (Diamond.activeInHierarchy)
                        RewardT.text = "钻石" + addNum;

                    if (Xin.activeInHierarchy)
                        RewardT.text = "爱心" + addNum;

                    if (R_prop.activeInHierarchy)
                        RewardT.text = "无敌大招" + addNum;


                    // Hiding the ad button keeps the tripled reward from being claimed twice.
                    WatchForBtn.gameObject.SetActive(false);

                    // Each paying branch passes its own target and last argument (coin 0, diamond
                    // 1, heart 2, prop 4), hides its object so the same branch cannot repeat, and
                    // leaves closing to WaitCoinOver.
                    if (Coin.activeInHierarchy)
                    {
                        MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.coinEnd, 10, addNum, 0);
                        Coin.SetActive(false);
                        Debug.LogError("1111111111111111111111111");

                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                        }));
                    }


                    if (Diamond.activeInHierarchy)
                    {
                        MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.diamondEnd, 10, addNum, 1);
                        Diamond.SetActive(false);

                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                        }));
                    }

                    if (Xin.activeInHierarchy)
                    {
                        MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.xinEnd, 10, addNum, 2);
                        Xin.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                        }));
                    }

                    if (R_prop.activeInHierarchy)
                    {
                        // The prop passes 3 here as the third argument, while the close path
                        // passes 1 for the same object.
                        MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.propEnd, 3, addNum, 4);
                        R_prop.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                        }));
                    }





                },

               () =>
               {
                   // A failed ad closes the dialog without paying anything, not even the single
                   // amount.
                   gameObject.SetActive(false);
               }
               );
                break;
            case "CloseBtn":

                if (isReward)
                {
                    SDKTool._instan.UMStatistics(10, "签到直接获取奖励");

                }

                // Unlike the ad path, this is an else-if chain, so only the first active object in
                // the order coin, diamond, heart, prop is paid, and with none active the dialog
                // closes at once.
                if (Coin.activeInHierarchy)
                {
                    MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.coinEnd, 10, addNum, 0);
                    Coin.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                    }));
                }
                else if (Diamond.activeInHierarchy)
                {

                    MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.diamondEnd, 10, addNum, 1);
                    Diamond.SetActive(false);

                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                    })) ;

                }
                else if (Xin.activeInHierarchy)
                {

                    MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.xinEnd, 10, addNum, 2);
                    Xin.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                    }));
                }
                else if (R_prop.activeInHierarchy)
                {

                    // Third argument 1 here, against 3 on the ad path.
                    MonoSingleton<UIMgr>.Instance.CollectCoin(startCoinPos, MonoSingleton<UIMgr>.Instance.propEnd, 1, addNum, 4);
                    R_prop.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                    }));
                }
                else
                {
                    gameObject.SetActive(false);

                }
                break;
        }

    }

    /// <summary>
    /// Spins every listed object about the negative Y axis at 300 degrees per second, scaled by
    /// frame time, whether or not the object is visible.
    /// </summary>
    private void Update()
    {
        dias[0].transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
        dias[1].transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
        dias[2].transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
        dias[3].transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
        dias[4].transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);

        Coin.transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);

        Ball.transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);

        Xin.transform.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);

    }






}
