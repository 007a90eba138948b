/*
 * Runs a trail-skin shop screen. It shows the current player model and a trail preview and lets
 * the player page through trails. A trail can be bought for 100 diamonds or, if owned, selected,
 * and a video ad is offered when diamonds run short. OnEnable and the paging methods set the arrow
 * buttons and the pay, choose or selected markers from AppData's trail index and ownership flags.
 * Update slides the preview from startPos to endPos, then sways it sideways while this object
 * moves forward. onBtnLisenter dispatches every click by button name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinShow : MonoBehaviour
{
    [Header("拖尾名字")]
    public Text tailName;
    [Header("钻石不足界面")]
    public GameObject NoDiamondUI;
    [Header("钻石领取上线UI提示")]
    public GameObject FullTip;
    /// <summary>
    /// Seconds of scaled time that FullTip has been visible. It hides at 1.
    /// </summary>
    [Header("提示计时器")]
    public float timer;
    [Header("钻石获取位置")]
    public Transform diaPos;

    public List<GameObject> Players;//人物模型
    [Header("拖尾")]
    public List<GameObject> Tails;//拖尾
    [Header("解锁按钮")]
    public GameObject PayBtn;
    [Header("选择按钮")]
    public GameObject ChooseBtn;
    [Header("已经选择")]
    public GameObject Yixuan;
    [Header("当前选择下标")]
    public int _index;
    [Header("左滑")]
    public Button Left;
    [Header("右滑")]
    public Button Right;

    public Transform showBall;
    public Transform showParent;
    public Transform startPos;
    public Transform endPos;
    [Header("拖尾移动速度")]
    public float _speed = 10f;
    /// <summary>
    /// radian is the sway phase, isMoveIn marks the entry slide, the sign of speed picks the sway
    /// direction, dis is the sway amplitude and time is the growing lerp factor.
    /// </summary>
    private float radian = 0;
    private bool isMoveIn = true;
    private float speed = 7;
    private float dis = 2.5f;
    private float time = 0;

    private void OnEnable()
    {
        tailName.text = UserData._instance.TailName[AppData.Instance._tailIndex];

        FullTip.SetActive(false);
        timer = 0;

        NoDiamondUI.SetActive(false);
        showParent.gameObject.SetActive(true);

        PayBtn.SetActive(false);
        ChooseBtn.SetActive(false);
        Yixuan.SetActive(true);

        for (int i = 0; i < Players.Count; i++)
        {
            // curTank is read as 1-based, so curTank 1 shows Players[0].
            if (i == AppData.Instance.curTank - 1)
            {
                Players[i].SetActive(true);
            }
            else
            {
                Players[i].SetActive(false);
            }
        }

        _index = AppData.Instance._tailIndex;
        // The first trail hides Left and the last hides Right. Index 0 is checked first, so with a
        // single trail Right stays visible.
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == (Tails.Count - 1))
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }

        for (int i = 0; i < Tails.Count; i++)
        {
            if (i == AppData.Instance._tailIndex)
            {
                Tails[i].SetActive(true);
            }
            else
            {
                Tails[i].SetActive(false);
            }
        }
        Init();
    }

    /// <summary>
    /// Restarts the entry slide from startPos and returns this object to its local origin.
    /// OnDisable applies the same reset.
    /// </summary>
    public void Init()
    {
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0;
        time = 0;
    }

    private void OnDisable()
    {
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0;
        time = 0;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Five degrees about x on each frame, so the spin speed depends on frame rate.
        showBall.Rotate(new Vector3(1, 0, 0) * 5);

        if (isMoveIn)
        {
            #region 入场移动
            // time uses unscaled time, so the slide also runs while timeScale is 0. Each lerp
            // starts from the current position with factor time, so the remaining gap shrinks
            // faster and faster. At time 0.5, a frame covers half of the gap that is left. Within
            // 0.1 units, the preview snaps to endPos.
            time += Time.unscaledDeltaTime;
            showParent.localPosition = new Vector3(Mathf.Lerp(showParent.localPosition.x, endPos.localPosition.x, time), Mathf.Lerp(showParent.localPosition.y, endPos.localPosition.y, time), Mathf.Lerp(showParent.localPosition.z, endPos.localPosition.z, time));
            if (Vector3.Distance(showParent.localPosition, endPos.localPosition) <= 0.1f)
            {
                isMoveIn = false;
                showParent.localPosition = endPos.localPosition;
            }
            #endregion
        }
        else
        {
            // This object moves forward at _speed units per unscaled second while the preview
            // sways.
            transform.Translate(Vector3.forward * _speed * Time.unscaledDeltaTime);
            // radian grows by 0.07 per frame, so x = sin(radian)*2.5 swings within ±2.5 of endPos
            // x. At 60 fps, one full swing takes about 90 frames, or 1.5 s. With speed at 7, the
            // positive branch below is the one taken.
            radian += speed / 100;
            float x = Mathf.Sin(radian) * dis; // 对应的x位置
            if (speed <= 0)
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x - x, showParent.transform.localPosition.y, showParent.transform.localPosition.z);
            }
            else
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x + x, showParent.transform.localPosition.y, showParent.transform.localPosition.z);
            }
        }

        if (FullTip.activeInHierarchy)
        {
            // Scaled deltaTime is used here, so the tip stays up while timeScale is 0.
            timer += Time.deltaTime;
            if (timer >= 1f)
            {
                timer = 0;
                FullTip.SetActive(false);
            }
        }

    }

    public void GoLeft()
    {
        // The index is kept in range only because Left is hidden at index 0.
        _index--;
        // TailName is indexed like Tails, with one name per trail.
        tailName.text = UserData._instance.TailName[_index];
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == (Tails.Count - 1))
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }

        // All trails are hidden in this frame and the chosen one is shown one frame later by
        // WaitOne. It becomes active only after Init has moved the preview back to startPos.
        for (int i = 0; i < Tails.Count; i++)
        {
            Tails[i].SetActive(false);
        }
        Init();
        StartCoroutine(WaitOne());

        // The current trail shows the selected marker. An owned trail, flagged 1 in _gotTailIndex,
        // shows the choose button. Any other trail shows the pay button.
        if (_index == AppData.Instance._tailIndex)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else
        {
            if (AppData.Instance._gotTailIndex[_index] == 1)
            {
                PayBtn.SetActive(false);
                ChooseBtn.SetActive(true);
                Yixuan.SetActive(false);
            }
            else
            {
                PayBtn.SetActive(true);
                ChooseBtn.SetActive(false);
                Yixuan.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits one frame, then shows only the trail at _index.
    /// </summary>
    IEnumerator WaitOne()
    {
        yield return null;
        for (int i = 0; i < Tails.Count; i++)
        {
            if (i == _index)
            {
                Tails[i].SetActive(true);
            }
            else
            {
                Tails[i].SetActive(false);
            }
        }
    }

    public void GoRight()
    {
        // Mirrors GoLeft. The index stays in range only because Right is hidden at the last trail.
        _index++;
        tailName.text = UserData._instance.TailName[_index];
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == (Tails.Count - 1))
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }

        for (int i = 0; i < Tails.Count; i++)
        {
            Tails[i].SetActive(false);
        }
        Init();
        StartCoroutine(WaitOne());

        if (_index == AppData.Instance._tailIndex)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else
        {
            if (AppData.Instance._gotTailIndex[_index] == 1)
            {
                PayBtn.SetActive(false);
                ChooseBtn.SetActive(true);
                Yixuan.SetActive(false);
            }
            else
            {
                PayBtn.SetActive(true);
                ChooseBtn.SetActive(false);
                Yixuan.SetActive(false);
            }
        }
    }

    public void Choose()
    {
        // Sets the chosen trail as current. This relies on ChooseBtn being shown only for owned
        // trails.
        AppData.Instance._tailIndex = _index;
        PayBtn.SetActive(false);
        ChooseBtn.SetActive(false);
        Yixuan.SetActive(true);

    }

    public void Pay()
    {
        // These statistics calls run before the diamond check, so they are sent even when the
        // purchase fails.
        switch (_index)
        {
            case 0:
                break;
            case 1:
                SDKTool._instan.UMStatistics(138, "星空拖尾解锁");
                break;
            case 2:
                SDKTool._instan.UMStatistics(139, "火焰拖尾解锁");
                break;
        }
        // The price is 100. On success, 250 diamonds become 150, the count is copied to AppData,
        // and the trail is marked owned and made current.
        if (UserData._instance.DiamondNum >= 100)
        {
            UserData._instance.DiamondNum -= 100;
            AppData.Instance.DiamondNum = UserData._instance.DiamondNum;

            AppData.Instance._tailIndex = _index;
            AppData.Instance._gotTailIndex[_index] = 1;
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else
        {
            // With too few diamonds, the preview is hidden while the shortage panel is open.
            showParent.gameObject.SetActive(false);
            NoDiamondUI.SetActive(true);
            SDKTool._instan.UMStatistics(146, "钻石不足界面展示次数");
        }
    }

    public void onBtnLisenter(Button btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        // The button is disabled while its click is handled. The normal path enables it again at
        // the end, and the capped-ad path does so before its early return.
        btn.enabled = false;
        switch (btn.name)
        {
            case "LastBtn":
                GoLeft();
                break;
            case "NextBtn":
                GoRight();
                break;
            case "ChooseBtn":
                Choose();
                break;
            case "PayBtn":
                Pay();
                break;
            case "CloseDiamondUIBtn":
                showParent.gameObject.SetActive(true);
                NoDiamondUI.SetActive(false);
                break;
            case "FreeDiamondBtn":
                SDKTool._instan.UMStatistics(147, "钻石不足广告获取次数");
                SDKTool._instan.UMStatistics(139, "拖尾商店广告获取钻石点击次数");
                // After 3 rewarded ads, counted by getDiamondNum in the ad callback, the shortage
                // panel closes and the limit tip shows instead of another ad.
                if (AppData.Instance.getDiamondNum >= 3)
                {
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);
                    if (!FullTip.activeInHierarchy)
                    {
                        FullTip.SetActive(true);
                        timer = 0;
                    }
                    btn.enabled = true;
                    return;
                }
                // First callback runs on a completed ad and grants the reward and updates the ad
                // counters. Second callback closes the shortage panel and shows the preview again.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeLayer._instance.RefreshDailyMaskNum();
                    MergeLayer._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    AppData.Instance.getDiamondNum++;
                    MonoSingleton<UIMgr>.Instance.CollectCoin(diaPos, MonoSingleton<UIMgr>.Instance.diamondEnd, 10, 20, 1);
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);
                }, () =>
                {
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);
                });
                break;
        }
        btn.enabled = true;
    }
}
