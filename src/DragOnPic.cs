/*
 * Runs one ball on a merge board. It pays idle coins on a timer, and its drag handlers can move it
 * to an empty park, swap it with another ball, merge two balls of the same id, sell it on a des
 * target or make it the current tank on AirportMain. A drag moves the ball under the UIMgr object
 * and leaves a faded, disabled copy in its slot. OnEndDrag destroys that copy, branches on the tag
 * under the pointer, writes slot values into AppData.Instance.ballLv by Park.index and, for most
 * outcomes, refreshes and saves through MergeLayer. Merges finish later, inside DOTween callbacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Enums;

/// <summary>
/// The ball's level is the inherited id. An id of -1 marks an item that OnPointerClick replaces
/// with a loaded ball and that the drag handlers leave in place.
/// </summary>
public class DragOnPic : BaseImage, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// Per-ball flag that is set while a merge's scale or experience sequence runs. Merge callbacks
    /// run their block only while it is clear, and the sequence's own callback clears it.
    /// </summary>
    private bool isScale;

    /// <summary>
    /// Coins paid per Update tick. Refresh recomputes it as 2^(id-1)·25, so id 1 pays 25 and id 4
    /// pays 200; this replaces any Inspector value once Refresh has run with _id assigned.
    /// </summary>
    [Header("每一次增加金币数量")]
    public double addCoinNum;

    [Header("增加的金币数量显示")]
    public Text addCoinNumT;

    [Header("金币增加动画")]
    public Animator addCoin;
    /// <summary>
    /// Seconds of unscaled time since the last payout. It is public, so it can start from an
    /// Inspector value or be changed from outside.
    /// </summary>
    public float getTime;

    /// <summary>
    /// Refresh sets its sprite from UserData.ballInfoSprites[id - 1]. The drag gives the
    /// placeholder's copy 0.7 alpha, and merges copy its sprite into MergeLayer's image1 to image4.
    /// </summary>
    [Header("球球皮肤")]
    public Image ballImage;


    //存储球初始下标
    private int index;



    //球球id赋值
    [SerializeField]
    private Text _id;
    /// <summary>
    /// Read-only access to the serialized _id label. Refresh only updates the ball when this label
    /// is assigned, so a ball without it keeps its sprite and addCoinNum.
    /// </summary>
    public Text _Id
    {
        get
        {
            return _id;
        }

    }
    //初始父节点
    private Transform myParent;
    /// <summary>
    /// The UIMgr object's transform, looked up once in Awake. A dragged ball is reparented here so
    /// it leaves its slot while it follows the pointer.
    /// </summary>
    private Transform tempParent;
    /// <summary>
    /// Its blocksRaycasts is turned off in OnBeginDrag and set back on every OnEndDrag path that
    /// follows a real drag, including the null-target and sell returns.
    /// </summary>
    private CanvasGroup cg;
    private RectTransform rt;
    private Vector3 newPosition;
    /// <summary>
    /// Faded copy left in the starting slot during a drag. OnEndDrag destroys it together with any
    /// other children of myParent.
    /// </summary>
    private DragOnPic placeholder;
    /// <summary>
    /// Last ball tinted grey under the pointer in OnDrag. It is kept so that tint can be cleared
    /// when the pointer reaches a different ball.
    /// </summary>
    private GameObject targetObj;
    /// <summary>
    /// For an id -1 item, this is the id its clicked replacement receives. The value -1 means the
    /// loaded prefab keeps its own id.
    /// </summary>
    public int giftId=-1;
    private bool achieveValue;
    /// <summary>
    /// This object's own Image, separate from ballImage. Its alpha is set to 0 from the start of a
    /// drag and back to 1 on drag end and on enable.
    /// </summary>
    private Image touYing;
    /// <summary>
    /// Legacy Animation component that plays addCoinAnima at each payout.
    /// </summary>
    private Animation animator;
    /// <summary>
    /// Caches components before any handler runs. GameObject.Find returns null when no active
    /// object is named UIMgr, and reading transform on that throws, so that object must exist when
    /// the ball wakes.
    /// </summary>
    private void Awake()
    {
        // An existing CanvasGroup is reused, otherwise one is added, because the drag handlers
        // toggle its blocksRaycasts.
        if (gameObject.GetComponent<CanvasGroup>() == null)
        {
            cg = gameObject.AddComponent<CanvasGroup>();
        }
        else
        {
            cg = gameObject.GetComponent<CanvasGroup>();
        }
        rt = GetComponent<RectTransform>();
        tempParent = GameObject.Find("UIMgr").transform;
        touYing = GetComponent<Image>();
        animator = GetComponent<Animation>();

    }

    /// <summary>
    /// Restores touYing to opaque. Instantiate runs Awake and OnEnable on an active copy, so the
    /// placeholder made in OnBeginDrag comes back opaque here even though the original had just
    /// hidden its own touYing.
    /// </summary>
    public override void OnEnable()
    {

        touYing.color = new Color(1, 1, 1, 1);
    }


    /// <summary>
    /// Idle income. Each frame adds unscaled time, so a Time.timeScale change does not slow it, and
    /// a payout fires once the per-id interval has passed.
    /// </summary>
    public override void Update()
    {
        getTime += Time.unscaledDeltaTime;
        // The interval shrinks as id grows: id 1 gives 50.4/9.6 + 1 = 6.25 s, and id 10 gives
        // 50.4/18.6 + 1 ≈ 3.71 s. Double speed halves it, for example to 3.125 s for id 1.
        float outTime = (50.4f / (id + 8.6f)) + 1;
        if (UserData._instance.isDoubleSpeed)
        {
            outTime /= 2;
        }
        if(getTime> outTime)
        {
            // The timer is reset to zero rather than reduced by outTime, so the time that
            // overshoots the interval in the paying frame is dropped.
            getTime = 0;
            // Switching the addCoin object off and on restarts its Animator from the default
            // state, so the popup replays even if the last one has not finished.
            addCoin.gameObject.SetActive(false);
            addCoin.gameObject.SetActive(true);
            double num = 0;
            // Five-coin mode pays five times addCoinNum, for example 125 instead of 25 for id 1.
            // Refresh applies the same rule to the label.
            if(UserData._instance.isFiveCoin)
            {
                num = addCoinNum * 5;
            }
            else
            {
                num = addCoinNum;
            }
            UserData._instance.CoinNum += num;//挂机奖励
            animator.Play("addCoinAnima");
        }
       
    }
    /// <summary>
    /// Starts a drag. It locks PayBtn and hides touYing, then records the starting slot. For a real
    /// ball it also detaches the ball, leaves a placeholder and marks parks the ball could merge
    /// with.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // PayBtn stays disabled for the whole drag. Non-merge drops re-enable it directly in
        // OnEndDrag; merges re-enable it only in their final animation callback.
        MergeLayer._instance.PayBtn.enabled = false;
        touYing.color = new Color(1, 1, 1, 0);
        // Slot index read from the Park two levels up (ball, then ballParent, then Park). It is
        // later written as 0, or as another ball's id, in ballLv when this ball leaves the slot.
        index = transform.parent.parent.GetComponent<Park>().index;
        // An id -1 item is not moved. PayBtn and touYing stay as set above until OnEndDrag's own
        // id -1 branch.
        if (id == -1)
        {
            return;
        }
        // myParent is where the ball returns on every refused drop. Turning off blocksRaycasts
        // next lets eventData.pointerEnter report what lies under the dragged ball rather than the
        // ball itself, which OnDrag and OnEndDrag depend on.
        myParent = transform.parent;
        //激活射线检测
        cg.blocksRaycasts = false;
        //拖动时脱离父节点
        transform.SetParent(tempParent);//妙啊UI管理在Canvas下面第一个元素
        // Cloning this component copies the whole ball into myParent at the slot centre, so the
        // slot still shows a ball while the original moves.
        placeholder = Instantiate<DragOnPic>(this, myParent);
        placeholder.transform.localPosition = Vector3.zero;
        placeholder.ballImage.color = new Color(1, 1, 1, 0.7f);
        // The placeholder must not show coin popups while the real ball is being dragged, nor run
        // its own Update, which would show them again and pay the ball's income a second time.
        placeholder.addCoin.gameObject.SetActive(false);
        placeholder.enabled = false;
        MergeLayer._instance.onScaleDes();
        MergeLayer._instance.ShowballParks();
        // Only parks whose child ball has the same id, with that id below 30, show isMerge;
        // OnEndDrag also refuses id-30 merges. Parks with no ball keep their current isMerge
        // state, and OnEndDrag turns every marker off.
        for (int i = 0; i < MergeLayer._instance.showParks.Count; i++)
        {
            if (MergeLayer._instance.showParks[i].ballParent.GetComponentInChildren<DragOnPic>() != null)
            {
                if (MergeLayer._instance.showParks[i].ballParent.GetComponentInChildren<DragOnPic>().id == this.id && this.id < 30)
                {
                    MergeLayer._instance.showParks[i].isMerge.SetActive(true);
                }
                else
                {
                    MergeLayer._instance.showParks[i].isMerge.SetActive(false);
                }
            }
        }

        // If the starting slot has Park.index 0 or 1, MergeLayer.left or MergeLayer.right is
        // greyed to 138/255. OnEndDrag sets both back to white.
        if (placeholder.transform.parent.parent.gameObject.GetComponent<Park>().index == 0)
        {
            MergeLayer._instance.left.color = new Color(138f / 255f, 138f / 255f, 138f / 255f, 1);
        }
        if (placeholder.transform.parent.parent.gameObject.GetComponent<Park>().index == 1)
        {
            MergeLayer._instance.right.color = new Color(138f / 255f, 138f / 255f, 138f / 255f, 1);
        }

    }

    /// <summary>
    /// Runs on each pointer move. It keeps PayBtn off, tints the ball under the pointer grey and
    /// moves this ball to the pointer.
    /// </summary>
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        MergeLayer._instance.PayBtn.enabled = false;
        touYing.color = new Color(1, 1, 1, 0);
        GameObject go = eventData.pointerEnter;
        if (id == -1)
        {
            return;
        }
        if (go && go.tag == "ball")
        {
            // Only one ball stays tinted by this method, because the previous target goes back to
            // white when the pointer reaches a different ball.
            if (targetObj != null && targetObj != go)
            {
                targetObj.GetComponent<Image>().color = Color.white;
            }
            go.transform.GetComponent<Image>().color = new Color(204f / 255f, 204f / 255f, 204f / 255f, 1);
            targetObj = go;

        }
        // Converts Input.mousePosition to a world point on the plane of this ball's RectTransform,
        // using the camera that entered, then places the ball there. newPosition only holds the
        // result.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, Input.mousePosition, eventData.enterEventCamera, out newPosition);
        transform.position = newPosition;
    }

    /// <summary>
    /// Resolves a drop. A shared tail (raycasts, MergeLayer refresh, SaveData) runs after the park,
    /// ball, AirportMain and unmatched-tag outcomes. The id -1 and null-target cases return early
    /// without it, and the des branch runs its own copy before destroying this ball.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        // The visual reset comes first so that every exit, including the early returns, clears the
        // greyed sides, touYing and the merge markers.
        MergeLayer._instance.left.color = new Color(1, 1, 1, 1);
        MergeLayer._instance.right.color = new Color(1, 1, 1, 1);
        touYing.color = new Color(1, 1, 1, 1);
        for (int i = 0; i < MergeLayer._instance.showParks.Count; i++)
        {

            MergeLayer._instance.showParks[i].isMerge.SetActive(false);
        }
        MergeLayer._instance.offScaleDes();
        if (id == -1)
        {
            MergeLayer._instance.PayBtn.enabled = true;
            return;
        }
        // At this point myParent holds only the placeholder. Destroy is deferred to the end of the
        // frame, so childCount stays fixed and the loop reaches each child.
        if (myParent.childCount > 0)
        {
            for (int i = 0; i < myParent.childCount; i++)
            {
                Destroy(myParent.GetChild(i).gameObject);
            }
        }
        // Because blocksRaycasts is off, this is the object under the pointer at release, not this
        // ball.
        GameObject target = eventData.pointerEnter;

        // Dropped over nothing: the ball returns to its slot and the method stops, skipping the
        // refresh and SaveData.
        if (target == null)
        {
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            cg.blocksRaycasts = true;
            MergeLayer._instance.PayBtn.enabled = true;
            return;
        }
        // Branches on the target's tag. A park places the ball, a ball merges or swaps, des sells,
        // AirportMain selects the tank, and any other tag sends the ball back.
        if ((target && target.tag == "park") || target.tag == "ball")
        {
            if (target.tag == "park")
            {
                // A park accepts the ball only if its ballParent has no child. ballLv uses 0 for
                // an empty slot, so the target index gets this id and the source index gets 0.
                if (target.GetComponent<Park>().ballParent.childCount == 0 && target.tag == "park")
                {

                    AppData.Instance.ballLv[target.GetComponent<Park>().index] = id;
                    AppData.Instance.ballLv[index] = 0;
                    transform.SetParent(target.GetComponent<Park>().ballParent);
                    transform.localPosition = Vector3.zero;
                }
                else
                {
                    // Occupied park: the ball goes back and ballLv is left unchanged.
                    transform.SetParent(myParent);
                    transform.localPosition = Vector3.zero;
                }
                MergeLayer._instance.PayBtn.enabled = true;
            }
            else if (target.tag == "ball")
            {
                // Equal ids merge, except at id 30, where the ball simply returns to its slot.
                if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id == id)
                {
                    if (id == 30)
                    {
                        transform.SetParent(myParent);
                        transform.localPosition = Vector3.zero;
                        MergeLayer._instance.PayBtn.enabled = true;
                    }
                    else
                        //2.合体
                    {
                        // Both merge paths start here. The target is hidden and this ball takes
                        // its slot at once, while the slot values, the experience and the target's
                        // destruction wait for tween callbacks.
                        target.SetActive(false);
                        transform.SetParent(target.transform.parent);
                        transform.localPosition = Vector3.zero;
                        MergeLayer._instance.TeachMerge.SetActive(false);
                        // When id + 1 is above MaxBallLv, the MergeUI panel is shown and MaxBallLv
                        // and curTank are advanced after the animation. Otherwise the else branch
                        // plays a short merge animation at the slot.
                        if (id + 1 > AppData.Instance.MaxBallLv)
                        {
                            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                            {
                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                            }
                            // Panel values are (int)(sqrt((0.68 + 0.05·(id-1))² + 0.75²)·100) for
                            // the old level, and the same formula with id for the new one. For id
                            // 1, sqrt(0.4624 + 0.5625) ≈ 1.0124 gives 101, and 0.73 gives
                            // sqrt(1.0954) ≈ 1.0466, so 104.
                            int mergecili = (int)(Mathf.Pow(Mathf.Pow(0.68f + 0.05f * (id - 1), 2) + Mathf.Pow(0.75f, 2), 0.5f) * 100);
                            int mergeciliN = (int)(Mathf.Pow(Mathf.Pow(0.68f + 0.05f * id, 2) + Mathf.Pow(0.75f, 2), 0.5f) * 100);
                            MergeLayer._instance.mergeCiliNew.text = mergeciliN.ToString();
                            MergeLayer._instance.mergeCili.text = mergecili.ToString();
                            // Coins per second as the labels show them: the payout 2^(n-1)·25
                            // divided by the interval for n, then halved like Refresh's label. For
                            // id 2, newGet is 50/(50.4/10.6 + 1) ≈ 8.69, shown as about 4.34 per
                            // second.
                            var lastGet = (Mathf.Pow(2, id - 1 - 1) * 25) / ((50.4f / (id - 1 + 8.6f)) + 1);
                            var newGet = (Mathf.Pow(2, id - 1) * 25) / ((50.4f / (id + 8.6f)) + 1);
                            MergeLayer._instance.mergeGetNew.text = UserData._instance.SetNumGUI(newGet / 2) + "/秒";
                            MergeLayer._instance.mergeGet.text = UserData._instance.SetNumGUI(lastGet / 2) + "/秒";
                            // ballInfoNames and balllInfoWords are indexed from 0, so id n reads
                            // entry n - 1.
                            MergeLayer._instance.mergeName.text = UserData._instance.ballInfoNames[id - 1];
                            MergeLayer._instance.mergeWord.text = UserData._instance.balllInfoWords[id - 1];
                            MergeLayer._instance.MergeUI.SetActive(true);
                            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                            {
                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                            }
                            MonoSingleton<SoundManager>.Instance.Play(SoundId.GetNewball);
                            // CloseMergeBtn stays hidden until the experience callback below turns
                            // it back on.
                            MergeLayer._instance.CloseMergeBtn.gameObject.SetActive(false);
                            Image image = MergeLayer._instance.image3;
                            Sprite s = ballImage.sprite;
                            MergeLayer._instance.image4.sprite = s;
                            image.sprite = s;
                            MergeLayer._instance.image3.gameObject.SetActive(true);
                            MergeLayer._instance.image4.gameObject.SetActive(true);
                            // image3 and image4 both show this ball's sprite and start 1.5 units
                            // right and left of mergePos; subtracting -1.5 on x moves right.
                            MergeLayer._instance.image3.transform.position = MergeLayer._instance.mergePos.position;
                            MergeLayer._instance.image4.transform.position = MergeLayer._instance.mergePos.position;
                            MergeLayer._instance.image3.transform.position = MergeLayer._instance.image3.transform.position - new Vector3(-1.5f, 0, 0);
                            MergeLayer._instance.image4.transform.position = MergeLayer._instance.image4.transform.position - new Vector3(1.5f, 0, 0);
                            MergeLayer._instance.image3.GetComponent<Animation>().Play("imageMerge");
                            MergeLayer._instance.image4.GetComponent<Animation>().Play("imageMerge");
                            MergeLayer._instance.mergingEffect.SetActive(true);
                            // Everything from the path tweens onward (level values, experience,
                            // slot writes, destroying the target) runs inside the callback handed
                            // to UserData.AnimListener together with image3's Animation and the
                            // imageMerge clip.
                            StartCoroutine(UserData._instance.AnimListener(MergeLayer._instance.image3.GetComponent<Animation>(), "imageMerge", () =>
                            {
                                // Each image moves one more unit outward and back over 0.2 s along
                                // a Catmull-Rom path. Only image4's tween has OnComplete, so the
                                // merge continues when that tween ends.
                                Vector3[] path = new Vector3[] {MergeLayer._instance.image3.transform.position,
                                            MergeLayer._instance.image3.transform.position - new Vector3(-1f, 0, 0),
                                            MergeLayer._instance.image3.transform.position,
                                            };
                                MergeLayer._instance.image3.transform.DOPath(path, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad);

                                path = new Vector3[] {MergeLayer._instance.image4.transform.position,
                                            MergeLayer._instance.image4.transform.position - new Vector3(1f, 0, 0),
                                            MergeLayer._instance.image4.transform.position,
                                            };
                                MergeLayer._instance.image4.transform.DOPath(path, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad).OnComplete(() =>
                                    {

                                        MergeLayer._instance.mergingEffect.SetActive(false);
                                        foreach (var item in MergeLayer._instance.overMergeEffects)
                                        {
                                            item.SetActive(true);
                                        }
                                        // After UpdateId, the panel text is recomputed with the
                                        // same formulas as above, so it reflects whatever id holds
                                        // now. MaxBallLv and curTank are set to that id.
                                        GetComponent<BaseImage>().UpdateId();
                                        AppData.Instance.curTank = id;
                                        AppData.Instance.MaxBallLv = id;
                                        int upCili = (int)(Mathf.Pow(Mathf.Pow(0.68f + 0.05f * (id - 1), 2) + Mathf.Pow(0.75f, 2), 0.5f) * 100);
                                        int upCiliN = (int)(Mathf.Pow(Mathf.Pow(0.68f + 0.05f * id, 2) + Mathf.Pow(0.75f, 2), 0.5f) * 100);
                                        MergeLayer._instance.mergeCiliNew.text = upCiliN.ToString();
                                        MergeLayer._instance.mergeCili.text = upCili.ToString();
                                        var upLastGet = (Mathf.Pow(2, id - 1 - 1) * 25) / ((50.4f / (id - 1 + 8.6f)) + 1);
                                        var upNewGet = (Mathf.Pow(2, id - 1) * 25) / ((50.4f / (id + 8.6f)) + 1);
                                        MergeLayer._instance.mergeGetNew.text = UserData._instance.SetNumGUI(upNewGet / 2) + "/秒";
                                        MergeLayer._instance.mergeGet.text = UserData._instance.SetNumGUI(upLastGet / 2) + "/秒";
                                        MergeLayer._instance.mergeName.text = UserData._instance.ballInfoNames[id - 1];
                                        MergeLayer._instance.mergeWord.text = UserData._instance.balllInfoWords[id - 1];
                                        // Only entry curTank - 1 of allBalls stays active, since
                                        // curTank counts from 1.
                                        for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                                        {
                                            if (i + 1 == AppData.Instance.curTank)
                                            {
                                                ShowBallInfo._instance.allBalls[i].SetActive(true);
                                            }
                                            else
                                            {
                                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                                            }
                                        }
                                        SDKTool._instan.UMStatistics(AppData.Instance.curTank + 35, "解锁等级" + AppData.Instance.curTank.ToString() + "级");
                                        Debug.LogError(AppData.Instance.curTank + 35 + "----" + AppData.Instance.curTank);
                                        ShowBallInfo._instance.CheckInfo();
                                        ShowBallInfo._instance.showPlayer.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                                        ShowBallInfo._instance.animator.SetTrigger("up");
                                        ShowBallInfo._instance.mergeEffect.SetActive(false);
                                        ShowBallInfo._instance.mergeEffect.SetActive(true);
                                        MonoSingleton<SoundManager>.Instance.Play(SoundId.Merge);
                                        EffectItem e = EffectPool._instance.CreateOne(MergeLayer._instance.mergePos.position, 4);
                                        e.transform.parent = MergeLayer._instance.mergePos;
                                        e.transform.localPosition = new Vector3(MergeLayer._instance.mergePos.localPosition.x, MergeLayer._instance.mergePos.localPosition.y + 10, -500);
                                        e.GetComponent<ParticleSystem>().Play();
                                        MergeLayer._instance.image3.gameObject.SetActive(false);
                                        MergeLayer._instance.image4.gameObject.SetActive(false);

                                        // This block, and with it the slot writes and
                                        // Destroy(target), runs only while isScale is clear.
                                        // isScale stays set until the experience sequence's
                                        // callback clears it.
                                        if (!isScale)
                                        {
                                            isScale = true;
                                            MergeLayer._instance.expEffect.transform.position = new Vector3(MergeLayer._instance.mergePos.position.x, MergeLayer._instance.mergePos.position.y, MergeLayer._instance.expEffect.transform.position.z);
                                            MergeLayer._instance.expEffect.SetActive(true);

                                            Sequence expSeq = DOTween.Sequence();
                                            // The exp effect flies from mergePos to endPos in 0.3
                                            // s, keeping its own z. The appended callback then
                                            // applies the merge's results.
                                            expSeq.Append(MergeLayer._instance.expEffect.transform.DOMove(new Vector3(MergeLayer._instance.endPos.position.x, MergeLayer._instance.endPos.position.y, MergeLayer._instance.expEffect.transform.position.z), 0.3f));
                                            expSeq.AppendCallback(() =>
                                            {
                                                isScale = false;
                                                MergeLayer._instance.expEffect.SetActive(false);
                                                // Experience gained is 2^(id-2), for example 1 at id
                                                // 2 and 8 at id 5.
                                                UserData._instance.currentExp += Mathf.Pow(2, id - 2);
                                                // On this path, reaching upExp only sets
                                                // MergeLayer.isUp. The level texts and bars are
                                                // updated only when the total stays below the
                                                // threshold.
                                                if (UserData._instance.currentExp >= UserData._instance.upExp)
                                                {
                                                    MergeLayer._instance.isUp = true;
                                                }
                                                else
                                                {
                                                    MergeLayer._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.BoxLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                    MergeLayer._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                    MergeLayer._instance.BoxSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                }
                                                // The source slot is cleared before the target is set,
                                                // so if both are the same park, the merged id wins.
                                                AppData.Instance.ballLv[index] = 0;
                                                // The target slot's index is read from the hidden
                                                // target ball's Park, before that ball is destroyed
                                                // at the end of this callback.
                                                AppData.Instance.ballLv[target.transform.parent.parent.gameObject.GetComponent<Park>().index] = id;
                                                MergeLayer._instance.CloseMergeBtn.gameObject.SetActive(true);
                                                // These refreshes run after the ballLv writes above,
                                                // unlike the tail of OnEndDrag, which ran before
                                                // them. As there, ShowballParks is called on both
                                                // sides of CreateGift.
                                                MergeLayer._instance.ShowballParks();
                                                MergeLayer._instance.CreateGift();
                                                MergeLayer._instance.ShowballParks();
                                                MergeLayer._instance.RefreshGetSpeed();

                                                MergeLayer._instance.CreateOrRefresh();
                                                MergeLayer._instance.PayBtn.enabled = true;
                                                transform.localPosition = Vector3.zero;
                                                Destroy(target);
                                            });


                                        }



                                    });



                            }));

                        }
                        else
                        {
                            // Regular merge. image1 and image2 start at this ball's position,
                            // which is now the target slot, and move 1.5 units right and left and
                            // back over 0.2 s. image2's completion drives the rest.
                            Image image = MergeLayer._instance.image1;
                            Sprite s = ballImage.sprite;
                            MergeLayer._instance.image2.sprite = s;
                            image.sprite = s;
                            MergeLayer._instance.image1.gameObject.SetActive(true);
                            MergeLayer._instance.image2.gameObject.SetActive(true);
                            MergeLayer._instance.image1.transform.position = transform.position;
                            MergeLayer._instance.image2.transform.position = transform.position;
                            Vector3[] path = new Vector3[] {MergeLayer._instance.image1.transform.position,
                                        MergeLayer._instance.image1.transform.position - new Vector3(-1.5f, 0, 0),
                                        MergeLayer._instance.image1.transform.position,
                                        };
                            MergeLayer._instance.image1.transform.DOPath(path, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad);

                            path = new Vector3[] {MergeLayer._instance.image2.transform.position,
                                        MergeLayer._instance.image2.transform.position - new Vector3(1.5f, 0, 0),
                                        MergeLayer._instance.image2.transform.position,
                                        };
                            MergeLayer._instance.image2.transform.DOPath(path, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad).OnComplete(() =>
                                {
                                    MonoSingleton<SoundManager>.Instance.Play(SoundId.Merge);
                                    EffectItem e = EffectPool._instance.CreateOne(transform.position, 4);
                                    e.transform.parent = transform;
                                    e.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
                                    e.GetComponent<ParticleSystem>().Play();
                                    MergeLayer._instance.image1.gameObject.SetActive(false);
                                    MergeLayer._instance.image2.gameObject.SetActive(false);

                                    // isScale guards the 0.2 s grow to 1.5 and the 0.2 s shrink
                                    // back to 1, and is cleared as soon as that ends, before the
                                    // exp flight starts. UpdateId is called on this ball before
                                    // the grow.
                                    if (!isScale)
                                    {
                                        isScale = true;
                                        GetComponent<BaseImage>().UpdateId();
                                        Sequence scaleSeq = DOTween.Sequence();
                                        scaleSeq.Append(transform.DOScale(1.5f, 0.2f));
                                        scaleSeq.Append(transform.DOScale(1f, 0.2f));
                                        scaleSeq.AppendCallback(() =>
                                        {
                                            isScale = false;
                                            MergeLayer._instance.expEffect.transform.position = new Vector3(transform.position.x, transform.position.y, MergeLayer._instance.expEffect.transform.position.z);
                                            MergeLayer._instance.expEffect.SetActive(true);

                                            Sequence expSeq = DOTween.Sequence();
                                            expSeq.Append(MergeLayer._instance.expEffect.transform.DOMove(new Vector3(MergeLayer._instance.endPos.position.x, MergeLayer._instance.endPos.position.y, MergeLayer._instance.expEffect.transform.position.z), 0.3f));
                                            expSeq.AppendCallback(() =>
                                            {
                                                MergeLayer._instance.expEffect.SetActive(false);
                                                // Same 2^(id-2) experience as on the new-level path.
                                                UserData._instance.currentExp += Mathf.Pow(2, id - 2);
                                                if (UserData._instance.currentExp >= UserData._instance.upExp)
                                                {
                                                    // On a level-up, the surplus over upExp carries into
                                                    // the new level and the threshold becomes
                                                    // (int)(6·2.2^(MyLevel-1)): 13 on reaching level 2
                                                    // and 29 on reaching level 3. At most one level is
                                                    // gained per merge, so any surplus above the new
                                                    // threshold stays in currentExp.
                                                    UserData._instance.MyLevel++;
                                                    var overExp = UserData._instance.currentExp - UserData._instance.upExp;
                                                    UserData._instance.upExp = (int)(6f * Mathf.Pow(2.2f, UserData._instance.MyLevel - 1));
                                                    UserData._instance.currentExp = overExp;
                                                    MergeLayer._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.BoxLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                    MergeLayer._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                    MergeLayer._instance.BoxSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);

                                                    // With fewer than 12 entries in ballLv, a level-up
                                                    // adds a park and no coins. From 12 entries on, it
                                                    // grants (int)(400000·3.3^(MyLevel-10)) coins, about
                                                    // 4,356,000 at level 12.
                                                    if (AppData.Instance.ballLv.Count < 12)
                                                    {
                                                        MergeLayer._instance.CreatePark();
                                                        MergeLayer._instance.upPark.text = "球坪+1";
                                                        MergeLayer._instance.getCoin = 0;
                                                        MergeLayer._instance.upCoin.text = "金币+0";
                                                        MergeLayer._instance.upCoin.gameObject.SetActive(false);
                                                        MergeLayer._instance.upPark.gameObject.SetActive(true);
                                                    }
                                                    else
                                                    {
                                                        MergeLayer._instance.upPark.text = "球坪+0";
                                                        MergeLayer._instance.getCoin = (int)(400000 * Mathf.Pow(3.3f, UserData._instance.MyLevel - 10));
                                                        MergeLayer._instance.upCoin.text = "金币+" + UserData._instance.SetNumGUI(MergeLayer._instance.getCoin);
                                                        MergeLayer._instance.upCoin.gameObject.SetActive(true);
                                                        MergeLayer._instance.upPark.gameObject.SetActive(false);
                                                    }
                                                    MergeLayer._instance.upLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.upDiamond.gameObject.SetActive(true);
                                                    // Diamonds are ceil(MyLevel/4) + 3, so level 4 gives
                                                    // 4 and level 5 gives 5.
                                                    MergeLayer._instance.getDiamond = (int)Mathf.Ceil(UserData._instance.MyLevel / 4f) + 3;
                                                    MergeLayer._instance.upDiamond.text = "钻石+" + UserData._instance.SetNumGUI(MergeLayer._instance.getDiamond);
                                                    MergeLayer._instance.LvUpUI.SetActive(true);

                                                    MonoSingleton<SoundManager>.Instance.Play(SoundId.UpLv);
                                                }
                                                else
                                                {
                                                    MergeLayer._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.BoxLv.text = UserData._instance.MyLevel.ToString();
                                                    MergeLayer._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                    MergeLayer._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                    MergeLayer._instance.BoxSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                }
                                                // The source slot is cleared before the target is
                                                // written, in the same order as on the new-level
                                                // path.
                                                AppData.Instance.ballLv[index] = 0;
                                                AppData.Instance.ballLv[target.transform.parent.parent.gameObject.GetComponent<Park>().index] = id;
                                                MergeLayer._instance.ShowballParks();
                                                MergeLayer._instance.CreateGift();
                                                MergeLayer._instance.ShowballParks();
                                                MergeLayer._instance.RefreshGetSpeed();
                                                MergeLayer._instance.CreateOrRefresh();
                                                MergeLayer._instance.PayBtn.enabled = true;
                                                // The first merge of the day below the top level (FirstAD_Merge is reset daily) opens
                                                // AdvancedDlg, which offers a ball of this level or, after a video, of the top level.
                                                if (AppData.Instance.FirstAD_Merge == 0 && id < AppData.Instance.MaxBallLv)
                                                {
                                                    AppData.Instance.FirstAD_Merge = 1;
                                                    MonoSingleton<UIMgr>.Instance.nowId = id;
                                                    MonoSingleton<UIMgr>.Instance.advancedDlg.SetActive(true);
                                                }
                                                // The target is destroyed only after its Park index
                                                // has been read for ballLv.
                                                Destroy(target);
                                            });
                                        });
                                    }
                                });
                        }

                        // The merge counters and the daily and achievement refreshes run
                        // immediately on the drop, on both merge paths, before any animation ends.
                        AppData.Instance.mergeTimes_20++;
                        MergeLayer._instance.RefreshDailyMaskNum();
                        MergeLayer._instance.RefreshAchieveNum();
                        AppData.Instance._MergeTimes++;
                    }
                }
                else if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id < 1)
                {
                    // A ball with id below 1, such as an unopened id -1 item, cannot be swapped
                    // with, so the dragged ball returns.
                    transform.SetParent(myParent);
                    transform.localPosition = Vector3.zero;
                    MergeLayer._instance.PayBtn.enabled = true;
                }
                else
                {
                    // Swap: each ballLv slot takes the other ball's id, and the two transforms
                    // exchange parents, both centred.
                    AppData.Instance.ballLv[index] = target.GetComponent<DragOnPic>().id;
                    AppData.Instance.ballLv[target.transform.parent.parent.gameObject.GetComponent<Park>().index] = id;
                    transform.SetParent(target.transform.parent);
                    transform.localPosition = Vector3.zero;
                    target.transform.SetParent(myParent);
                    target.transform.localPosition = Vector3.zero;
                    MergeLayer._instance.PayBtn.enabled = true;
                }
            }
        }
        else if (target.tag == "des")
        {
            //3.抛售金币
            AppData.Instance.ballLv[index] = 0;
            // A sold ball is parked under the sell area and hidden, then destroyed below.
            transform.SetParent(target.transform);
            transform.localPosition = Vector3.zero;
            transform.gameObject.SetActive(false);
            double num = 0;
            // The sale price rises with id. Id 1 yields 100·growth1^rate, and higher ids yield
            // 3.1^(id-2)·1600·growth2^rate, where rate is coinRatesDic[id]. With rate 0, id 3
            // yields 4960.
            if (id == 1)
            {
                num = 100 * Mathf.Pow(AppData.Instance.growth1, AppData.Instance.coinRatesDic[id]);
            }
            else
            {
                num = Mathf.Pow(3.1f, id - 2) * 1600 * Mathf.Pow(AppData.Instance.growth2, AppData.Instance.coinRatesDic[id]);
            }
            // The price is handed to UIMgr.CollectCoin, starting at the sell area and ending at
            // coinEnd. This method does not add it to CoinNum itself.
            MonoSingleton<UIMgr>.Instance.CollectCoin(target.transform, MonoSingleton<UIMgr>.Instance.coinEnd, 10, num, 0);
            MergeLayer._instance.PayBtn.enabled = true;
            cg.blocksRaycasts = true;
            // The sell branch runs its own refresh and SaveData, then destroys this ball and
            // returns instead of falling through to the shared tail.
            MergeLayer._instance.ShowballParks();
            MergeLayer._instance.CreateGift();
            MergeLayer._instance.ShowballParks();
            MergeLayer._instance.RefreshGetSpeed();
            MergeLayer._instance.CreateOrRefresh();

            AppData.Instance.SaveData();
            Destroy(gameObject);
            return;
        }
        else if (target.tag == "AirportMain")
        {
            //指向机头，切换
            MonoSingleton<SoundManager>.Instance.Play(SoundId.SwithTank);
            // Dropping on AirportMain keeps the ball in its slot and makes its id the current
            // tank. Only allBalls[id - 1] is left shown, and ShowBallInfo's up trigger and
            // mergeEffect are replayed.
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            AppData.Instance.curTank = id;
            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
            {
                if (i + 1 == AppData.Instance.curTank)
                {
                    ShowBallInfo._instance.allBalls[i].SetActive(true);
                }
                else
                {
                    ShowBallInfo._instance.allBalls[i].SetActive(false);
                }
            }
            ShowBallInfo._instance.CheckInfo();
            ShowBallInfo._instance.animator.SetTrigger("up");
            // Switching mergeEffect off then on re-enables it even when it was already active, so
            // behaviour tied to its enabling runs again.
            ShowBallInfo._instance.mergeEffect.SetActive(false);
            ShowBallInfo._instance.mergeEffect.SetActive(true);
            MergeLayer._instance.PayBtn.enabled = true;

        }
        else//1.拖不到目标上，回归原位
        {
            // Any other tag: the ball returns to its slot.
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            MergeLayer._instance.PayBtn.enabled = true;
        }
        // Shared tail. For merges it runs before the tween callbacks write ballLv, so this refresh
        // and save see the pre-merge slot values; the callbacks refresh again once those values
        // change.
        cg.blocksRaycasts = true;
        MergeLayer._instance.ShowballParks();
        MergeLayer._instance.CreateGift();
        MergeLayer._instance.ShowballParks();
        MergeLayer._instance.RefreshGetSpeed();
        MergeLayer._instance.CreateOrRefresh();

        AppData.Instance.SaveData();
    }

    /// <summary>
    /// Clears the grey drag tint from a ball reported as eventData.pointerEnter, then re-runs
    /// Refresh on this ball, which rewrites its label, sprite and addCoinNum.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        GameObject curt = eventData.pointerEnter;
        if (curt != null && curt.tag == "ball")
        {
            curt.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        Refresh();
    }
    /// <summary>
    /// Opens an id -1 item: the clicked object is replaced, in the same parent, by a new ball
    /// loaded from Resources and given giftId when one is set. Clicks on ordinary balls do nothing
    /// here.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        GameObject curt = eventData.pointerEnter;
        if (curt.GetComponent<BaseImage>() && curt.GetComponent<BaseImage>().id == -1)
        {
            GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("TankUIPrefabs/Tank"), curt.transform.parent);
            DragOnPic dragOn = go.GetComponent<DragOnPic>();
            if (curt.GetComponent<DragOnPic>().giftId != -1)
            {
                dragOn.id = curt.GetComponent<DragOnPic>().giftId;
            }
            // The sprite path is built from the id, so giftId 5 loads TankSprites/5.
            dragOn.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOn.id));
            go.transform.localPosition = Vector3.zero;
            // Deactivating first hides the item and stops its handlers right away, since Destroy
            // only removes it at the end of the frame.
            curt.gameObject.SetActive(false);
            Destroy(curt.gameObject);
        }
    }

    /// <summary>
    /// After the base refresh, re-derives the label, sprite and income from id. The whole step is
    /// skipped when _id is unassigned.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        //名字
        if (_id != null)
        {
            _id.text = id.ToString();
            //图片
            ballImage.sprite = UserData._instance.ballInfoSprites[id - 1];
            //金币
            addCoinNum = Mathf.Pow(2, id - 1) * 25;
            // The label shows half the per-tick payout, matching the per-second texts in the merge
            // panel. Id 4 pays 200 and shows +100, or pays 1000 and shows +500 in five-coin mode.
            double num = 0;
            if (UserData._instance.isFiveCoin)
            {
                num = addCoinNum*5;
            }
            else
            {
                num = addCoinNum;
            }
            addCoinNumT.text = "+"+UserData._instance.SetNumGUI(num/2);
        }

    }
}
