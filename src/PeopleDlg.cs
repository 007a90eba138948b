/*
 * Drives a selection dialog with two tabs: one lists characters and one lists dances. Each tab is
 * built from a lock list in AppData, where a value of 1 marks an unlocked entry. OnShow applies
 * the saved choices to a preview, which is a texture on a shared material plus an animation clip.
 * It then builds the rows from the peopleItem prefab, or on later opens reapplies state to the
 * rows it built before. Tapping an unlocked row stores its index and refreshes every row; tapping
 * a locked row shows a video ad, then after a lock animation unlocks and selects the entry. Update
 * mirrors the player's totals into the header texts every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PeopleDlg : BaseDlg
{
    /// <summary>
    /// Header texts that Update rewrites every frame from the UserData totals.
    /// </summary>
    public Text coin;
    public Text getSpeed;
    public Text xin;
    public Text diamond;
    [Header("动作")]
    public Animation showPeopleAnima;
    /// <summary>
    /// Selection effect; it is turned off and on again after each choice so that it restarts.
    /// </summary>
    [Header("选择特效")]
    public GameObject showEffect;
    [Header("角色信息显示")]
    public GameObject PeopleInfo;
    [Header("动作信息显示")]
    public GameObject AnimaInfo;
    [Header("选中角色隐藏的图")]
    public GameObject peopleBg;
    [Header("选中动作隐藏的图")]
    public GameObject animaBg;
    [Header("信息预设")]
    public GameObject peopleItem;
    [Header("角色头像列表")]
    public List<Sprite> iconList1;
    [Header("角色信息父节点")]
    public Transform peopleParent;
    [Header("存储角色信息")]
    public List<PeopleItem> peopleList;
    [Header("动作头像列表")]
    public List<Sprite> iconList2;
    [Header("动作信息父节点")]
    public Transform animaParent;
    [Header("存储动作信息")]
    public List<PeopleItem> animaList;
    /// <summary>
    /// The default matches animaIndex 0, because names are People0Dance followed by animaIndex + 1.
    /// </summary>
    private string _animaName = "People0Dance1";

    public override void OnShow(object obj)
    {
        showEffect.SetActive(false);
        // The character look comes from swapping the texture on the shared material, so the clip
        // name never varies by character and always begins with People0.
        GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
        // Example: animaIndex 2 gives the clip People0Dance3.
        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
        showPeopleAnima.Play(_animaName);
        base.OnShow(obj);
        // Every open starts on the character tab; each background image is shown only while the
        // other tab's panel is hidden.
        PeopleInfo.SetActive(true);
        AnimaInfo.SetActive(false);
        peopleBg.SetActive(false);
        animaBg.SetActive(true);
        // An empty parent means the rows were never built; otherwise the existing rows are reused
        // and their state is reapplied from AppData.
        if (peopleParent.childCount == 0)
        {
            CreatePeopleInfo();
        }
        else
        {
            RefreshPeopleInfo();
        }

        if (animaParent.childCount == 0)
        {
            CreateAnimaInfo();
        }
        else
        {
            RefreshAnimaInfo();
        }

    }

    private void CreatePeopleInfo()
    {
        // The serialized list is emptied and then replaced by a fresh list that receives one entry
        // per created row.
        peopleList.Clear();
        peopleList = new List<PeopleItem>();
        // One row per lock entry; iconList1 is indexed in parallel and must be at least this long.
        for (int i = 0; i < AppData.Instance.peopleLock.Count; i++)
        {
            GameObject go = Instantiate(peopleItem, peopleParent);
            // item is declared inside the loop body, so each handler below captures its own row;
            // handlers read item.index rather than i, because a C# for-loop variable is shared
            // across iterations and would hold its final value when a tap arrives.
            PeopleItem item = go.GetComponent<PeopleItem>();
            item.index = i;
            item.icon.sprite = iconList1[i];
            // A value of 1 means unlocked; any other value is treated as locked.
            if (AppData.Instance.peopleLock[i] == 1)
            {
                if (i == AppData.Instance.peopleIndex)
                {
                    // The current selection gets no click handler, so tapping it again does
                    // nothing.
                    item.seleck.SetActive(true);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    // Listeners are cleared before any are added, so a row never carries more than
                    // one handler.
                    item.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    item.seleck.SetActive(false);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    item.itemBtn.onClick.RemoveAllListeners();
                    // Selecting an unlocked row saves its index and updates the preview;
                    // RefreshPeopleInfo then clears the previous selection and removes this row's
                    // handler.
                    item.itemBtn.onClick.AddListener(() =>
                     {
                         AppData.Instance.peopleIndex = item.index;
                         item.seleck.SetActive(true);
                         item.islock.SetActive(false);
                         item.adShow.SetActive(false);
                         item.openEffect.SetActive(false);
                         // The dance index is unchanged, so the same clip restarts with the new
                         // texture.
                         GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                         _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                         showPeopleAnima.Play(_animaName);
                         // Deactivating first makes the effect restart even when it is already
                         // showing.
                         showEffect.SetActive(false);
                         showEffect.SetActive(true);
                         RefreshPeopleInfo();
                     });
                }
            }
            else
            {
                item.seleck.SetActive(false);
                item.islock.SetActive(true);
                item.adShow.SetActive(true);
                item.openEffect.SetActive(false);
                item.itemBtn.onClick.RemoveAllListeners();
                item.itemBtn.onClick.AddListener(() =>
                  {

                      // The button stays disabled until the unlock animation finishes or the ad
                      // fails, which blocks repeated taps from requesting a second ad. If the ad
                      // never calls back, the button stays disabled.
                      item.itemBtn.enabled = false;
                      // The second callback only re-enables the button and leaves the row locked.
                      SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                      {

                          // The unlock steps are the callback passed, along with this clip name,
                          // to the GameInfo.AnimListener coroutine, which runs on this dialog.
                          item.jiesuoAnima.Play("LockImgAnim");
                          StartCoroutine(GameInfo.Instance.AnimListener(item.jiesuoAnima, "LockImgAnim", () =>
                         {
                             item.openEffect.SetActive(false);
                             item.openEffect.SetActive(true);
                             item.seleck.SetActive(true);
                             item.islock.SetActive(false);
                             item.adShow.SetActive(false);
                             AppData.Instance.peopleIndex = item.index;
                             // Setting the entry to 1 is what later refreshes read to show this
                             // row as unlocked and selectable.
                             AppData.Instance.peopleLock[item.index] = 1;
                             // The statistics id is 343 plus the character index, so index 2 gives
                             // 345.
                             SDKTool._instan.UMStatistics(343 + AppData.Instance.peopleIndex, "角色" + AppData.Instance.peopleIndex + "广告解锁");
                             Debug.LogError((343 + AppData.Instance.peopleIndex) + "-------角色" + AppData.Instance.peopleIndex + "广告解锁");
                             // The button is re-enabled only here or in the ad's second callback.
                             item.itemBtn.enabled = true;
                             GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                             _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                             showPeopleAnima.Play(_animaName);
                             showEffect.SetActive(false);
                             showEffect.SetActive(true);
                             // Refreshing reapplies every row, which clears the old selection and
                             // removes this row's handler now that it is selected.
                             RefreshPeopleInfo();
                         }));
                      }, () => item.itemBtn.enabled = true);
                  });
            }
            peopleList.Add(item);
        }
    }

    /// <summary>
    /// Reapplies state from AppData to the rows already built, using the same rules as
    /// CreatePeopleInfo; it loops over peopleList.Count, so the row count stays as built even if
    /// peopleLock changes length.
    /// </summary>
    private void RefreshPeopleInfo()
    {
        for (int i = 0; i < peopleList.Count; i++)
        {
            PeopleItem item = peopleList[i];
            // Reassigned because the handlers read item.index, and it must match the row's
            // position in peopleLock.
            item.index = i;
            item.icon.sprite = iconList1[i];
            if (AppData.Instance.peopleLock[i] == 1)
            {
                if (i == AppData.Instance.peopleIndex)
                {
                    item.seleck.SetActive(true);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    item.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    item.seleck.SetActive(false);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    // Clearing first matters here because refreshes repeat; without it, each
                    // refresh would stack one more handler on the row.
                    item.itemBtn.onClick.RemoveAllListeners();
                    item.itemBtn.onClick.AddListener(() =>
                    {
                        AppData.Instance.peopleIndex = item.index;
                        item.seleck.SetActive(true);
                        item.islock.SetActive(false);
                        item.adShow.SetActive(false);
                        item.openEffect.SetActive(false);
                        GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);
                        RefreshPeopleInfo();
                    });
                }
            }
            else
            {
                item.seleck.SetActive(false);
                item.islock.SetActive(true);
                item.adShow.SetActive(true);
                item.openEffect.SetActive(false);
                // The old handler is removed so that a locked row ends up with only the ad
                // handler.
                item.itemBtn.onClick.RemoveAllListeners();
                item.itemBtn.onClick.AddListener(() =>
                {

                    item.itemBtn.enabled = false;
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {

                        item.jiesuoAnima.Play("LockImgAnim");
                        StartCoroutine(GameInfo.Instance.AnimListener(item.jiesuoAnima, "LockImgAnim", () =>
                        {
                            item.openEffect.SetActive(false);
                            item.openEffect.SetActive(true);
                            item.seleck.SetActive(true);
                            item.islock.SetActive(false);
                            item.adShow.SetActive(false);
                            AppData.Instance.peopleIndex = item.index;
                            // Same unlock path as in CreatePeopleInfo, so a row unlocked after a
                            // refresh is saved the same way.
                            AppData.Instance.peopleLock[item.index] = 1;
                            SDKTool._instan.UMStatistics(343 + AppData.Instance.peopleIndex, "角色" + AppData.Instance.peopleIndex + "广告解锁");
                            Debug.LogError((343 + AppData.Instance.peopleIndex) + "-------角色" + AppData.Instance.peopleIndex + "广告解锁");
                            item.itemBtn.enabled = true;
                            GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                            _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                            showPeopleAnima.Play(_animaName);
                            showEffect.SetActive(false);
                            showEffect.SetActive(true);
                            RefreshPeopleInfo();
                        }));
                    }, () => item.itemBtn.enabled = true);
                });
            }
        }
    }


    /// <summary>
    /// Builds the dance tab like CreatePeopleInfo, but from animaLock, iconList2 and animaIndex,
    /// under animaParent with the same row prefab.
    /// </summary>
    private void CreateAnimaInfo()
    {
        animaList.Clear();
        animaList = new List<PeopleItem>();
        for (int i = 0; i < AppData.Instance.animaLock.Count; i++)
        {
            GameObject go = Instantiate(peopleItem, animaParent);
            PeopleItem item = go.GetComponent<PeopleItem>();
            item.index = i;
            item.icon.sprite = iconList2[i];
            if (AppData.Instance.animaLock[i] == 1)
            {
                if (i == AppData.Instance.animaIndex)
                {
                    item.seleck.SetActive(true);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    // The current dance gets no handler, so tapping it again does nothing.
                    item.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    item.seleck.SetActive(false);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    item.itemBtn.onClick.RemoveAllListeners();
                    item.itemBtn.onClick.AddListener(() =>
                    {
                        AppData.Instance.animaIndex = item.index;
                        item.seleck.SetActive(true);
                        item.islock.SetActive(false);
                        item.adShow.SetActive(false);
                        item.openEffect.SetActive(false);
                        // The texture still comes from peopleIndex, so changing the dance keeps
                        // the current character on the preview.
                        GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                        // Example: picking row 1 sets animaIndex to 1 and plays People0Dance2.
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);
                        RefreshAnimaInfo();
                    });
                }
            }
            else
            {
                item.seleck.SetActive(false);
                item.islock.SetActive(true);
                item.adShow.SetActive(true);
                item.openEffect.SetActive(false);
                item.itemBtn.onClick.RemoveAllListeners();
                item.itemBtn.onClick.AddListener(() =>
                  {

                      // Disabled here and re-enabled only by the unlock callback or the ad's
                      // second callback.
                      item.itemBtn.enabled = false;
                      SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                      {

                          item.jiesuoAnima.Play("LockImgAnim");
                          StartCoroutine(GameInfo.Instance.AnimListener(item.jiesuoAnima, "LockImgAnim", () =>
                         {
                             item.openEffect.SetActive(false);
                             item.openEffect.SetActive(true);
                             item.seleck.SetActive(true);
                             item.islock.SetActive(false);
                             item.adShow.SetActive(false);
                             AppData.Instance.animaIndex = item.index;
                             // Marks the dance unlocked, which refreshes read to show the row as
                             // selectable.
                             AppData.Instance.animaLock[item.index] = 1;
                             // The statistics id is 348 plus the dance index, so index 1 gives
                             // 349.
                             SDKTool._instan.UMStatistics(348 + AppData.Instance.animaIndex, "舞蹈" + AppData.Instance.animaIndex + "广告解锁");
                             Debug.LogError((348 + AppData.Instance.animaIndex) + "----------舞蹈" + AppData.Instance.animaIndex + "广告解锁");
                             item.itemBtn.enabled = true;
                             GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                             _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                             showPeopleAnima.Play(_animaName);
                             showEffect.SetActive(false);
                             showEffect.SetActive(true);
                             // Refreshes only the dance tab, since character rows are not affected
                             // by a dance change.
                             RefreshAnimaInfo();
                         }));
                      }, () => item.itemBtn.enabled = true);
                  });
            }
            animaList.Add(item);
        }
    }

    /// <summary>
    /// Dance counterpart of RefreshPeopleInfo; it iterates animaList, so the row count stays as
    /// built.
    /// </summary>
    private void RefreshAnimaInfo()
    {
        for (int i = 0; i < animaList.Count; i++)
        {
            PeopleItem item = animaList[i];
            item.index = i;
            // iconList2 must still cover every built row, or this index goes out of range.
            item.icon.sprite = iconList2[i];
            if (AppData.Instance.animaLock[i] == 1)
            {
                if (i == AppData.Instance.animaIndex)
                {
                    item.seleck.SetActive(true);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    item.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    item.seleck.SetActive(false);
                    item.islock.SetActive(false);
                    item.adShow.SetActive(false);
                    item.openEffect.SetActive(false);
                    item.itemBtn.onClick.RemoveAllListeners();
                    // The handler is replaced on each refresh, so repeated refreshes never stack
                    // taps.
                    item.itemBtn.onClick.AddListener(() =>
                    {
                        AppData.Instance.animaIndex = item.index;
                        item.seleck.SetActive(true);
                        item.islock.SetActive(false);
                        item.adShow.SetActive(false);
                        item.openEffect.SetActive(false);
                        GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);
                        RefreshAnimaInfo();
                    });
                }
            }
            else
            {
                item.seleck.SetActive(false);
                item.islock.SetActive(true);
                item.adShow.SetActive(true);
                item.openEffect.SetActive(false);
                item.itemBtn.onClick.RemoveAllListeners();
                item.itemBtn.onClick.AddListener(() =>
                {

                    item.itemBtn.enabled = false;
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {

                        item.jiesuoAnima.Play("LockImgAnim");
                        StartCoroutine(GameInfo.Instance.AnimListener(item.jiesuoAnima, "LockImgAnim", () =>
                        {
                            item.openEffect.SetActive(false);
                            item.openEffect.SetActive(true);
                            item.seleck.SetActive(true);
                            item.islock.SetActive(false);
                            item.adShow.SetActive(false);
                            AppData.Instance.animaIndex = item.index;
                            // Same unlock effect as in CreateAnimaInfo for rows reached after a
                            // refresh.
                            AppData.Instance.animaLock[item.index] = 1;
                            SDKTool._instan.UMStatistics(348 + AppData.Instance.animaIndex, "舞蹈" + AppData.Instance.animaIndex + "广告解锁");
                            Debug.LogError((348 + AppData.Instance.animaIndex) + "----------舞蹈" + AppData.Instance.animaIndex + "广告解锁");
                            item.itemBtn.enabled = true;
                            GameInfo.Instance.peopleMat.mainTexture = GameInfo.Instance.textureList[AppData.Instance.peopleIndex];
                            _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                            showPeopleAnima.Play(_animaName);
                            showEffect.SetActive(false);
                            showEffect.SetActive(true);
                            RefreshAnimaInfo();
                        }));
                    }, () => item.itemBtn.enabled = true);
                });
            }
        }
    }

    /// <summary>
    /// Handles the dialog's buttons by the clicked GameObject's name, so renaming a button in the
    /// scene drops it to the default case; the click sound plays for every name, including
    /// unmatched ones.
    /// </summary>
    public void OnBtnListener(GameObject obj)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

        switch (obj.name)
        {
            case "PeopleBtn":
                PeopleInfo.SetActive(true);
                AnimaInfo.SetActive(false);
                peopleBg.SetActive(false);
                animaBg.SetActive(true);
                break;
            case "AnimaBtn":
                // Showing the dance tab hides its background and shows the character tab's
                // background instead.
                PeopleInfo.SetActive(false);
                AnimaInfo.SetActive(true);
                peopleBg.SetActive(true);
                animaBg.SetActive(false);
                break;
            case "ClosePeopleBtn":
                // Closing only deactivates the dialog; the rows stay under their parents, so a
                // later OnShow refreshes them instead of rebuilding them.
                this.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Polls UserData every frame while the dialog is active and formats each total through
    /// SetNumGUI.
    /// </summary>
    void Update()
    {
        coin.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        getSpeed.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed);
        xin.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        diamond.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
    }
}
