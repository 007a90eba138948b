/*
 * Drives a seven-day daily check-in dialog whose state is stored in GameData under the keys
 * getReward and logInNum. OnEnable reads that state, derives the slot index currentNum from the
 * login count, and paints each slot through three parallel object lists: yiling for claimed,
 * current for claimable today, and notyet for later days. When UserData reports a new day,
 * OnEnable resets the claim state, advances and saves the count, and repaints. GetReward, and
 * WatchGet inside its ad callback, record the claim, mark the slot, open OpenBoxDlg set up with
 * that day's diamond reward, and close this dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每日签到
/// </summary>
public class RewardDlg : BaseDlg {
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static RewardDlg _Instance;

    public GameObject GetBtn;
    /// <summary>
    /// yiling, current and notyet are read at the same index i, so current and notyet need at least
    /// yiling.Count entries; after each paint exactly one of the three is active per slot.
    /// </summary>
    public List<GameObject> yiling;
    public List<GameObject> current;
    public List<GameObject> notyet;
    /// <summary>
    /// Holds the value read from UserData and is later passed to GameData.SetString as the key
    /// under which today's date is stored.
    /// </summary>
    private string lastLogIn;
    private int _logInNum;
    /// <summary>
    /// Slot index in the seven-day cycle, (logInNum - 1) % 7; GetReward and WatchGet use whatever
    /// value OnEnable last left here.
    /// </summary>
    private int currentNum;
    /// <summary>
    /// Mirror of the persisted getReward value; OnEnable's later branches read it to choose between
    /// a claimable and a claimed slot.
    /// </summary>
    private int getReward;
    /// <summary>
    /// True when the latest OnEnable saw CheckLastLogIn return 1, false otherwise.
    /// </summary>
    public bool firstDay;
    [Header("不能领取按钮")]
    public GameObject OkBtn;

    private void Awake() {
        _Instance = this;
    }

    void OnEnable() {
        // OkBtn is shown only when AppData.adRewardYes is set, which the WatchGet callback does;
        // otherwise it stays hidden.
        OkBtn.SetActive(false);
        if (AppData.Instance.adRewardYes) {
            OkBtn.SetActive(true);
        }

        // lastLogIn is refreshed from UserData on every enable, before the branch that writes
        // today's date under it.
        lastLogIn = UserData._instance.lastLogIn;
        //获取领取状态
        //领取状态：0：没领 1：直接领取 2：看广告领取
        getReward = GameData._instance.GetInt("getReward", 0);

        // Hidden by default; only the branches that leave today's slot unclaimed turn it back on.
        GetBtn.SetActive(false);
       
        _logInNum = GameData._instance.GetInt("logInNum", 0);
        // A missing logInNum reads as 0. The C# remainder keeps the dividend's sign: a count of 0
        // gives -1 and no slot is painted claimed, 1 gives slot 0, 7 gives slot 6, and 8 wraps
        // back to slot 0.
        currentNum = (_logInNum - 1) % 7;

        // Provisional paint from the saved count, with slots up to and including currentNum shown
        // as claimed; every branch below repaints with its own rule. Slots at index 7 or above
        // never fall within currentNum, so they stay notyet.
        for (int i = 0; i < yiling.Count; i++) {
            if (i <= currentNum) {
                yiling[i].SetActive(true);
                current[i].SetActive(false);
                notyet[i].SetActive(false);
            }
            else {
                yiling[i].SetActive(false);
                current[i].SetActive(false);
                notyet[i].SetActive(true);
            }
        }
       
        // A return value of 1 selects the new-day path; any other value keeps the stored count and
        // claim state.
        if (UserData._instance.CheckLastLogIn() == 1) {

            //每天第一次登陆
            firstDay = true;

            // Resetting the mirror and the stored value together keeps them in step for GetReward,
            // WatchGet and later OnEnable calls.
            getReward = 0;
            Debug.LogError("今天第一次登陆..." + _logInNum);
            //未领取
            GameData._instance.SetInt("getReward", 0);
            //第几次领取+1
            _logInNum++;
            // Once saved, the count lets later OnEnable calls that skip this branch derive the
            // same currentNum.
            GameData._instance.SetInt("logInNum", _logInNum);
            //当天时间
            GameData._instance.SetString(lastLogIn, DateTime.Now.ToString("yyyy-MM-dd").Replace("-", string.Empty));

            // Recomputed because _logInNum just grew; for example, a stored count of 3 becomes 4
            // and currentNum moves from 2 to 3.
            currentNum = (_logInNum - 1) % 7;

            for (int i = 0; i < yiling.Count; i++) {
                // Three-way paint: earlier slots are claimed, today's slot is claimable, and later
                // slots are not yet reached.
                if (i < currentNum) {
                    yiling[i].SetActive(true);
                    current[i].SetActive(false);
                    notyet[i].SetActive(false);
                }
                else if (i == currentNum) {
                    // Today's slot shows its claimable state; GetReward and WatchGet later flip it
                    // to yiling.
                    yiling[i].SetActive(false);
                    current[i].SetActive(true);
                    notyet[i].SetActive(false);
                }
                else {
                    yiling[i].SetActive(false);
                    current[i].SetActive(false);
                    notyet[i].SetActive(true);
                }
            }

            // On a new day today's slot is unclaimed by construction, so the claim button is
            // shown.
            GetBtn.SetActive(true);
        }
        else {
            //没有
            firstDay = false;

            // Same day with getReward still 0, so currentNum comes from the unchanged stored count
            // and the slot is painted claimable again.
            if (getReward == 0) {
                //第一种可能性（登录 领取领取页面 未点击领取退出）
                currentNum = (_logInNum - 1) % 7;

                // Same rule as the new-day paint, leaving earlier slots claimed and today's slot
                // claimable.
                for (int i = 0; i < yiling.Count; i++) {
                    if (i < currentNum) {
                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum) {
                        yiling[i].SetActive(false);
                        current[i].SetActive(true);
                        notyet[i].SetActive(false);
                    }
                    else {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }
                //button常亮
                GetBtn.SetActive(true);

            }
            else {
                // Already claimed today, either directly or through an ad. The slot shows as
                // claimed, and the button stays hidden.
                currentNum = (_logInNum - 1) % 7;

                // Differs from the loop above only at i == currentNum, where yiling is activated
                // instead of current.
                for (int i = 0; i < yiling.Count; i++) {
                    if (i < currentNum) {
                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum) {
                        // Today's slot is painted as claimed, matching the hidden GetBtn below.
                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }

                GetBtn.SetActive(false);
            }

        }
    }
    /// <summary>
    /// 直接领取
    /// </summary>
    public void GetReward() {
        MergeLayer._instance.CloseSliderBarUI();

        //埋点统计
        SDKTool._instan.UMStatistics(111, "签到直接领取");
        //领取状态：1
        getReward = 1;
        // Persisting 1 makes any later OnEnable that does not see a new day take the claimed
        // branch and keep GetBtn hidden.
        GameData._instance.SetInt("getReward", getReward);

        //替换当前按钮图片
        yiling[currentNum].SetActive(true);
        // Indexes with currentNum as left by the last OnEnable, so these writes hit the same slot
        // that was painted claimable there.
        current[currentNum].SetActive(false);
        notyet[currentNum].SetActive(false);

        // Keyed on the day of the seven-day cycle, the slot painted above. Diamond amounts by day
        // are 10, 20, 30, 30, 40, 50, 50.
        switch (currentNum + 1) {
            // currentNum 0 lands here; the other cases repeat this block with only addNum and the
            // RewardT label changed.
            case 1:
                // The dialog is shown first, and its fields are then written through
                // OpenBoxDlg._instance.
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                // isReward, the getButtonShow text and isThreeShow are the same in every case;
                // only the amount fields vary.
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                // addNum is the amount field, while RewardT is display text built separately, so a
                // change to one needs the same change to the other.
                OpenBoxDlg._instance.addNum = 10;
                OpenBoxDlg._instance.RewardT.text = "钻石10";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                // Diamond is the only reward icon switched on; the other reward objects are hidden
                // and every OtherObj entry is shown.
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            // A stored count of 2 or 9 gives currentNum 1 and lands here.
            case 2:
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 20;
                OpenBoxDlg._instance.RewardT.text = "钻石20";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            // A stored count of 3 gives currentNum 2 and lands here.
            case 3:
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 30;
                OpenBoxDlg._instance.RewardT.text = "钻石30";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            // Identical to case 3; day four repeats its reward.
            case 4:
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 30;
                OpenBoxDlg._instance.RewardT.text = "钻石30";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            // A stored count of 5 or 12 lands here.
            case 5:
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 40;
                OpenBoxDlg._instance.RewardT.text = "钻石40";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            // Same setup as case 7; only the case label differs.
            case 6:
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 50;
                OpenBoxDlg._instance.RewardT.text = "钻石50";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            // Last day of the cycle; the next new day takes logInNum from 7 to 8, which wraps
            // currentNum back to 0.
            case 7:
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;

                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 50;
                OpenBoxDlg._instance.RewardT.text = "钻石50";
                OpenBoxDlg._instance.isThreeShow = true;

                //这些都隐藏
                //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (var item in OpenBoxDlg._instance.OtherObj) {
                    item.SetActive(true);
                }
                break;
            default:
                break;
        }

        // Hiding GetBtn and deactivating this object close the dialog after OpenBoxDlg has been
        // opened.
        GetBtn.SetActive(false);
        // Deactivating the GameObject means the next activation runs OnEnable again, which
        // repaints from the saved state.
        gameObject.SetActive(false);
    }



    /// <summary>
    /// Performs the same claim as GetReward but only inside the callback passed to ShowAd,
    /// recording getReward as 2 and also updating ad counters on AppData and MergeLayer.
    /// </summary>
    public void WatchGet() {
        //看广告后领取
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () => {
            // Setting adRewardYes is what makes OnEnable show OkBtn the next time this dialog
            // opens.
            AppData.Instance.adRewardYes = true;
            // getADTimes_5 rises before the two MergeLayer refresh calls, while _GetADTimes rises
            // only after them.
            AppData.Instance.getADTimes_5++;
            MergeLayer._instance.RefreshDailyMaskNum();
            //成就次数
            MergeLayer._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;
            // From here on, the callback mirrors GetReward step for step, apart from the claim
            // value it saves.
            MergeLayer._instance.CloseSliderBarUI();

            //埋点统计
            SDKTool._instan.UMStatistics(111, "签到直接领取");
            //领取状态：2
            getReward = 2;
            // Persisting 2 rather than 1 records an ad claim; OnEnable treats any nonzero value
            // the same way.
            GameData._instance.SetInt("getReward", getReward);

            //替换当前按钮图片
            yiling[currentNum].SetActive(true);
            current[currentNum].SetActive(false);
            notyet[currentNum].SetActive(false);
            // Same day-to-reward mapping as in GetReward; the two switches have to be kept in step
            // by hand.
            switch (currentNum + 1) {
                case 1:
                    // As in GetReward, the dialog is shown before its fields are written.
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 10;
                    OpenBoxDlg._instance.RewardT.text = "钻石10";
                    // isThreeShow and isReward are set in every case, for both claim paths.
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    // Only Diamond is switched on among the reward icons, matching GetReward.
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                // Cases 2 to 7 repeat the case 1 setup with the amount changed, as in GetReward.
                case 2:
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 20;
                    OpenBoxDlg._instance.RewardT.text = "钻石20";
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                case 3:
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 30;
                    OpenBoxDlg._instance.RewardT.text = "钻石30";
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                case 4:
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 30;
                    OpenBoxDlg._instance.RewardT.text = "钻石30";
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                case 5:
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 40;
                    OpenBoxDlg._instance.RewardT.text = "钻石40";
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                case 6:
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 50;
                    OpenBoxDlg._instance.RewardT.text = "钻石50";
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                // Day seven: currentNum 6, reached when the stored count is 7, 14, 21 and so on.
                case 7:
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;

                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 50;
                    OpenBoxDlg._instance.RewardT.text = "钻石50";
                    OpenBoxDlg._instance.isThreeShow = true;

                    //这些都隐藏
                    //皮肤，飞靴，护盾球，球球，代币，钻石，心，飞靴，护盾
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (var item in OpenBoxDlg._instance.OtherObj) {
                        item.SetActive(true);
                    }
                    break;
                default:
                    break;
            }

            // These run inside the callback, so the claim dialog closes only once the ad callback
            // fires.
            GetBtn.SetActive(false);
            gameObject.SetActive(false);
        }, null);


        // This is outside the callback, so rewardTip is hidden on every WatchGet call, whether or
        // not the callback ever runs.
        MergeLayer._instance.rewardTip.SetActive(false);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close() {
        // Only deactivates the object; the saved getReward and logInNum are untouched, so
        // reopening on the same day repaints from them.
        gameObject.SetActive(false);
    }
}
