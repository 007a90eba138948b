/*
 * Drives the mode-selection screen: on each show it fills in player counts, level, experience,
 * selected skin and a derived magnet-range value, slides the scroll content into place and works
 * out the lock state of the two lockable modes. CreateOrFreshSkin builds a 30-entry skin strip
 * once between two spacer objects, then only restyles those same entries on later calls. Update
 * rewrites the currency texts every frame. OnBtnListener dispatches taps by GameObject name: it
 * starts a mode by configuring GameInfo, fog and the next layer, or runs a rewarded video whose
 * success callback grants the reward.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckLayer : BaseLayer
{
    /// <summary>
    /// Static handle set in Awake, so it points at the most recently awakened CheckLayer.
    /// </summary>
    public static CheckLayer _instance;
    [Header("左右滑球锁")]public Animation endlessSuo;
    [Header("左右滑球解锁特效")] public GameObject jiesuo1;
    [Header("左右滑球解锁按钮")] public Button AdBtn1;
    [Header("左右弹球锁")] public Animation jumpSuo;
    [Header("左右弹球解锁特效")] public GameObject jiesuo2;
    [Header("左右弹球解锁按钮")] public Button AdBtn2;
    [Header("投篮模式解锁")] public Animation shootSuo;
    [Header("投篮模式解锁特效")] public GameObject jiesuo3;
    [Header("投篮模式解锁按钮")] public Button AdBtn3;
    [Header("三个玩法对应的人数显示")] public List<Text> playerNum;
    [Header("未解锁显示左右滑球人数")] public Text endlessPeopleNum;
    [Header("未解锁显示左右弹球人数")] public Text jumpPeopleNum;
    [Header("滑动条适配")] public RectTransform rect;
    public RectTransform content;
    [Header("等级")] public Text Lv;
    [Header("经验值")] public Image exp_Slider;
    [Header("金币")] public Text coinT;
    [Header("收益速度")] public Text speedT;
    [Header("爱心")] public Text xinT;
    [Header("钻石")] public Text diaT;
    [Header("大招")] public Text propT;
    [Header("皮肤预制")] public GameObject skinInfo;
    [Header("创建皮肤父节点")] public Transform skinParent;
    [Header("第一个与最后一个创建的空对象")] public GameObject kongSkin;
    [Header("存储创建的皮肤预制")] public List<GameObject> skinInfoList;
    [Header("主界面皮肤名字显示")] public Text skinName;
    [Header("主界面磁力范围显示")] public Text ciliT;

    private void Awake()
    {
        _instance = this;
    }
    private void Start()
    {
        // Long screens get a taller scroll area (980 against 770) at the same 720 width.
        if (MonoSingleton<App>.Instance.longScreen)
        {
            rect.sizeDelta = new Vector2(720, 980);
        }
        else
        {
            rect.sizeDelta = new Vector2(720, 770);
        }
    }
    /// <summary>
    /// Deactivates the two unlock effects before the base show runs, so an effect from an earlier
    /// unlock never reappears when the screen opens again.
    /// </summary>
    public override void OnShow(object obj)
    {
        jiesuo1.SetActive(false);
        jiesuo2.SetActive(false);
        base.OnShow(obj);
        // Each label is a UIMgr.morePlayers value followed by a suffix meaning "ten thousand
        // playing". The locked-state labels endlessPeopleNum and jumpPeopleNum reuse entries 1 and
        // 2, the same values as playerNum[1] and playerNum[2].
        playerNum[0].text = MonoSingleton<UIMgr>.Instance.morePlayers[0].ToString() + "万人在玩";
        playerNum[1].text = MonoSingleton<UIMgr>.Instance.morePlayers[1].ToString() + "万人在玩";
        endlessPeopleNum.text = MonoSingleton<UIMgr>.Instance.morePlayers[1].ToString() + "万人在玩";
        playerNum[2].text = MonoSingleton<UIMgr>.Instance.morePlayers[2].ToString() + "万人在玩";
        jumpPeopleNum.text = MonoSingleton<UIMgr>.Instance.morePlayers[2].ToString() + "万人在玩";

        //滑动条适配
        content.offsetMax = new Vector2(0, 200);
        // Tweens the content's top offset from 200 down to 0 over 0.6 seconds. Each step is
        // floored to a whole number, so the content slides in by whole units; the callback
        // appended after it does nothing.
        Sequence moveSequence = DOTween.Sequence();
        moveSequence.Append(DOTween.To(value =>
        {
            content.offsetMax = new Vector2(0, (int)Math.Floor(value));// 向下取整

        }, 200, 0, 0.6f));
        moveSequence.AppendCallback(() =>
        {

        });

        // curTank is 1-based, hence the -1 when indexing the name list.
        skinName.text = UserData._instance.ballInfoNames[AppData.Instance.curTank - 1];
        // Computes sqrt((0.68 + 0.05·curTank)² + 0.75²) × 100 and truncates it. For curTank = 1:
        // 0.73² + 0.75² = 0.5329 + 0.5625 = 1.0954, sqrt ≈ 1.0466, so the label shows 104.
        int ciliNum = (int)(Mathf.Pow(Mathf.Pow((0.68f + (0.05f * AppData.Instance.curTank)), 2) + Mathf.Pow(0.75f, 2), 0.5f) * 100);
        ciliT.text = "磁力范围:" + ciliNum.ToString();
        CreateOrFreshSkin();
        Lv.text = UserData._instance.MyLevel.ToString();
        // Float division gives the fill fraction; currentExp 30 of upExp 120 fills a quarter of
        // the bar.
        exp_Slider.fillAmount = (float)UserData._instance.currentExp / (float)UserData._instance.upExp;
        // Three states for the swipe mode: not yet marked and MaxBallLv at least 8 plays the
        // unlock animation now; already marked hides lock and ad button; otherwise the lock stays
        // and the ad button offers the unlock.
        if (!AppData.Instance.isLockEndless && AppData.Instance.MaxBallLv >= 8)
        {
            Debug.LogError("解锁1...");
            AdBtn1.gameObject.SetActive(true);
            endlessSuo.gameObject.SetActive(true);
            endlessSuo.Play("mainJiesuo");
            // The flag is only set when AnimListener's callback runs after the animation. If the
            // layer is disabled first, OnDisable stops the coroutine, the flag stays false and the
            // next OnShow takes this branch again.
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(endlessSuo, "mainJiesuo", () =>
            {
                jiesuo1.SetActive(true);
                AppData.Instance.isLockEndless = true;
                endlessSuo.gameObject.SetActive(false);
                AdBtn1.gameObject.SetActive(false);
            }));
        }
        else if (AppData.Instance.isLockEndless)
        {
            endlessSuo.gameObject.SetActive(false);
            AdBtn1.gameObject.SetActive(false);
        }
        else
        {
            endlessSuo.gameObject.SetActive(true);
            AdBtn1.gameObject.SetActive(true);
        }
        // Same three-state logic for the bounce mode, but the automatic unlock needs MaxBallLv of
        // at least 9.
        if (!AppData.Instance.isLockJump && AppData.Instance.MaxBallLv >= 9)
        {
            Debug.LogError("解锁2...");
            AdBtn2.gameObject.SetActive(true);
            jumpSuo.gameObject.SetActive(true);
            jumpSuo.Play("mainJiesuo");
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(jumpSuo, "mainJiesuo", () =>
            {
                jiesuo2.SetActive(true);
                AppData.Instance.isLockJump = true;
                jumpSuo.gameObject.SetActive(false);
                AdBtn2.gameObject.SetActive(false);
            }));
        }
        else if (AppData.Instance.isLockJump)
        {
            jumpSuo.gameObject.SetActive(false);
            AdBtn2.gameObject.SetActive(false);
        }
        else
        {
            jumpSuo.gameObject.SetActive(true);
            AdBtn2.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Stops pending AnimListener coroutines started by this layer so their callbacks do not run
    /// while it is hidden.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// The first call, with no children under skinParent, creates spacer + 30 skins + spacer (32
    /// objects). Later calls restyle the existing entries instead, so they depend on skinInfoList
    /// still holding those 32 objects.
    /// </summary>
    public void CreateOrFreshSkin()
    {
        if (skinParent.childCount == 0)
        {
            skinInfoList.Clear();
            skinInfoList = new List<GameObject>();
            // Leading spacer at list index 0, so the skin entries start at index 1.
            skinInfoList.Add(Instantiate(kongSkin, skinParent));
            // The loop index i is 0-based while levels and curTank are 1-based, hence the i + 1
            // comparisons below.
            for (int i = 0; i < 30; i++)
            {
                // Every entry is first reset to the default look (scale 1, white, no lock, no
                // highlight) and then adjusted, so only the branches below decide the final state.
                GameObject skinO = Instantiate(skinInfo, skinParent);
                SkinInfo skinSc = skinO.GetComponent<SkinInfo>();
                skinSc.info.localScale = new Vector3(1f, 1f, 1f);
                skinSc.skin.sprite = UserData._instance.ballInfoSprites[i];
                skinSc.skin.color = Color.white;
                skinSc.suo.SetActive(false);
                skinSc.choose.SetActive(false);
                // A skin counts as unlocked when MaxBallLv reaches its 1-based position; with
                // MaxBallLv = 5, skins 1–5 are white and skins 6–30 are black with the lock shown.
                if (AppData.Instance.MaxBallLv >= i + 1)
                {
                    skinSc.skin.color = Color.white;
                    skinSc.suo.SetActive(false);
                }
                else
                {
                    skinSc.skin.color = Color.black;
                    skinSc.suo.SetActive(true);
                }
                // The currently selected skin is enlarged to 1.6 and gets its highlight.
                if (AppData.Instance.curTank == i + 1)
                {
                    skinSc.info.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    skinSc.choose.SetActive(true);
                }
                skinInfoList.Add(skinO);
            }
            // Trailing spacer, so the last real skin sits at list index 30.
            skinInfoList.Add(Instantiate(kongSkin, skinParent));
        }
        else
        {
            // Skips the spacers at both ends. Here list index i is already the 1-based skin
            // number, so the sprite uses i - 1 and the level checks use i directly.
            for (int i = 1; i < skinInfoList.Count - 1; i++)
            {
                SkinInfo skinSc = skinInfoList[i].GetComponent<SkinInfo>();
                skinSc.info.localScale = new Vector3(1f, 1f, 1f);
                skinSc.skin.sprite = UserData._instance.ballInfoSprites[i - 1];
                skinSc.skin.color = Color.white;
                skinSc.suo.SetActive(false);
                skinSc.choose.SetActive(false);
                if (AppData.Instance.MaxBallLv >= i)
                {
                    skinSc.skin.color = Color.white;
                    skinSc.suo.SetActive(false);
                }
                else
                {
                    skinSc.skin.color = Color.black;
                    skinSc.suo.SetActive(true);
                }
                if (AppData.Instance.curTank == i)
                {
                    skinSc.info.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    skinSc.choose.SetActive(true);
                }
            }
        }

    }
    /// <summary>
    /// Refreshes coins, income per second, hearts, diamonds and special-move count every frame, so
    /// the labels follow any change without explicit refresh calls.
    /// </summary>
    private void Update()
    {
        coinT.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        speedT.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed) + "/秒";
        xinT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        diaT.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        propT.text = UserData._instance.SetNumGUI(AppData.Instance.R_propNum);
    }
    /// <summary>
    /// Cases match the tapped GameObject's name, so renaming a button in the scene silently drops
    /// it out of this switch. The click sound plays before any case runs.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
        switch (btn.name)
        {
            case "AdBtn1":
                {
                    // Runs the same unlock sequence as OnShow's automatic path, but only from the
                    // ad's first callback. The second callback is empty, so the lock and button
                    // stay as they are in that case.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AdBtn1.gameObject.SetActive(false);
                        endlessSuo.gameObject.SetActive(true);
                        endlessSuo.Play("mainJiesuo");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(endlessSuo, "mainJiesuo", () =>
                        {
                            jiesuo1.SetActive(true);
                            AppData.Instance.isLockEndless = true;
                            endlessSuo.gameObject.SetActive(false);
                            AdBtn1.gameObject.SetActive(false);

                        }));
                    }, () =>
                    {

                    });
                }
                break;
            case "AdBtn2":
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AdBtn2.gameObject.SetActive(false);
                        jumpSuo.gameObject.SetActive(true);
                        jumpSuo.Play("mainJiesuo");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(jumpSuo, "mainJiesuo", () =>
                        {
                            jiesuo2.SetActive(true);
                            AppData.Instance.isLockJump = true;
                            jumpSuo.gameObject.SetActive(false);
                            AdBtn2.gameObject.SetActive(false);
                        }));
                    }, () =>
                    {

                    });
                }
                break;
            case "ReturnMergeBtn":
                {
                    MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                }
                break;
            case "GoalGameBtn":
                {
                    // Goal mode: sets the mode, marks play as running, clears pooled goal objects
                    // and resets GoalControl before the point layer appears.
                    MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Goal;
                    MonoSingleton<SoundManager>.Instance.PauseBG();
                    MonoSingleton<GameInfo>.Instance.HideAI();
                    MonoSingleton<GameInfo>.Instance.HidePoint();
                    MonoSingleton<GameInfo>.Instance.ShowGoal();
                    MonoSingleton<GameInfo>.Instance.isPlaying = true;
                    GoalPool._instance.DesObjAll();
                    GoalControl._instance.Init();

                    // Linear fog from 20 to 1500 units in a fixed grey-blue; the shoot mode sets
                    // the same values.
                    RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                    RenderSettings.fogColor = new Color(0.6901961f, 0.7294118f, 0.78431374f, 1f);
                    RenderSettings.fogStartDistance = 20f;
                    RenderSettings.fogEndDistance = 1500;

                    MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                    break;
                }
            case "EndlessGameBtn":
                {
                    // Swipe mode uses exponential-squared fog with density 0.023 and the colour at
                    // index 8 of RoadPool's list, then lets GameInfo set up the endless player.
                    SDKTool._instan.UMStatistics(287, "开始左右滑球");
                    MonoSingleton<GameInfo>.Instance.HideAI();
                    MonoSingleton<GameInfo>.Instance.HidePoint();
                    MonoSingleton<GameInfo>.Instance.HideGoal();
                    MonoSingleton<SoundManager>.Instance.PauseBG();
                    RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._exponentialSquared;
                    RenderSettings.fogColor = RoadPool._instance.fogColorList[8];
                    RenderSettings.fogDensity = 0.023f;

                    MonoSingleton<GameInfo>.Instance._gameMode = GameMode.EndlessGame;
                    MonoSingleton<GameInfo>.Instance.EndlessPlayer();

                    MonoSingleton<UIMgr>.Instance.ShowLayer<GoalRunLayer>();
                    break;
                }
            case "JumpGameBtn":
                {
                    // The null check lets this run before any JumpBallInfo exists; when one
                    // exists, its jumpIng flag is cleared before the mode switches.
                    if (JumpBallInfo._instance != null)
                    {
                        JumpBallInfo._instance.jumpIng = false;
                    }
                    MonoSingleton<GameInfo>.Instance._gameMode = GameMode.JumpGame;

                    MonoSingleton<SoundManager>.Instance.PauseBG();

                    MonoSingleton<GameInfo>.Instance.ChangeBg();
                    MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                    break;
                }
            case "StartShootBtn":
                {
                    // Shoot mode mirrors goal mode's setup but resets ShootPlayer and opens
                    // GoalRunLayer instead.
                    MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Shoot;
                    MonoSingleton<GameInfo>.Instance.isPlaying = true;
                    MonoSingleton<SoundManager>.Instance.PauseBG();
                    MonoSingleton<GameInfo>.Instance.ShowShoot();
                    GoalPool._instance.DesObjAll();
                    ShootPlayer._instance.Init();

                    RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                    RenderSettings.fogColor = new Color(0.6901961f, 0.7294118f, 0.78431374f, 1f);
                    RenderSettings.fogStartDistance = 20f;
                    RenderSettings.fogEndDistance = 1500;

                    MonoSingleton<UIMgr>.Instance.ShowLayer<GoalRunLayer>();
                    break;
                }
            case "R_propBtn":
                {
                    SDKTool._instan.UMStatistics(285, "滑球大招主界面广告获得");
                    // On the reward callback, two ad counters go up and MergeLayer refreshes its
                    // daily and achievement badges before the reward dialog opens.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5++;
                        MergeLayer._instance.RefreshDailyMaskNum();
                        MergeLayer._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes++;
                        // The dialog is shown first and then configured through
                        // OpenBoxDlg._instance: the claim label, an amount of 1, and only the
                        // special-move visuals left active.
                        MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                        OpenBoxDlg._instance.getButtonShow.text = "领取";
                        OpenBoxDlg._instance.addNum = 1;
                        OpenBoxDlg._instance.isThreeShow = true;
                        OpenBoxDlg._instance.RewardT.text = "无敌大招1";
                        OpenBoxDlg._instance.Skin.SetActive(false);
                        OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                        OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                        OpenBoxDlg._instance.Ball.SetActive(false);
                        OpenBoxDlg._instance.Coin.SetActive(false);
                        OpenBoxDlg._instance.Xin.SetActive(false);
                        OpenBoxDlg._instance.R_prop.SetActive(true);
                        OpenBoxDlg._instance.R_obj.SetActive(true);
                        foreach (GameObject go in OpenBoxDlg._instance.OtherObj)
                        {
                            go.SetActive(false);
                        }
                    });
                }
                break;
            case "PeopleBtn":
                {
                    MonoSingleton<UIMgr>.Instance.ShowDlg<PeopleDlg>();
                    break;
                }
            case "TailBtn":
                {
                    MonoSingleton<UIMgr>.Instance.ShowDlg<SkinDlg>();
                    break;
                }
            case "XinBtn":
                {
                    SDKTool._instan.UMStatistics(135, "玩法选择爱心广告点击次数");
                    // On reward, hearts fly from this button's position to UIMgr.xinEnd and
                    // getXinNum increases by one, alongside the same ad counters as the
                    // special-move reward.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5++;
                        MergeLayer._instance.RefreshDailyMaskNum();
                        MergeLayer._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes++;
                        MonoSingleton<UIMgr>.Instance.CollectCoin(btn.transform, MonoSingleton<UIMgr>.Instance.xinEnd, 2, 2, 2);
                        AppData.Instance.getXinNum++;

                    });
                    break;
                }
        }
    }
}
