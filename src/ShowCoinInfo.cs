/*
 * Places the coin info panel for the device type and lets the player watch a video ad for a
 * diamond or heart reward shown in OpenBoxDlg. Enabling starts a 0.5 second delay before
 * positioning. Each reward button logs a statistic and shows the ad; the callback passed to ShowAd
 * then sets up the shared dialog through its static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowCoinInfo : MonoBehaviour
{
    public Transform coinInfoObj;
    public List<Vector3> v3;

    private static System.Action im;

    private void OnEnable()
    {
        StartCoroutine(OutTime());
    }

    IEnumerator OutTime()
    {
        yield return new WaitForSeconds(0.5f);
        // v3 needs at least two entries: index 1 for devices IsIphoneXDevice reports, index 0 for
        // others.
        if(SDKTool._instan.IsIphoneXDevice)
        {
            coinInfoObj.localPosition = v3[1];
        }
        else
        {
            coinInfoObj.localPosition = v3[0];
        }
    }

  
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 看广告获得钻石
    /// </summary>
    public void ShowAdforDiamond()
    {
        SDKTool._instan.UMStatistics(9, "主界面直接广告获得钻石");
        Debug.Log("点击...");
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            // The ad counters are incremented and the merge layer's daily and achievement counts
            // refreshed before the dialog opens.
            AppData.Instance.getADTimes_5++;
            MergeLayer._instance.RefreshDailyMaskNum();
            MergeLayer._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes += 1;
            AdBack();
        });

    }

    private void AdBack()
    {
        // The dialog is asked to show first, then its instance is filled in: 20 diamonds, isReward
        // false, Diamond as the only visible reward icon, and every OtherObj entry shown.
        MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>(null);
        OpenBoxDlg._instance.isReward = false;
        OpenBoxDlg._instance.getButtonShow.text = "不差钱";
        OpenBoxDlg._instance.addNum = 20;
        OpenBoxDlg._instance.RewardT.text = "钻石20";
        OpenBoxDlg._instance.isThreeShow = true;
        OpenBoxDlg._instance.Skin.SetActive(false);
        OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
        OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
        OpenBoxDlg._instance.Ball.SetActive(false);
        OpenBoxDlg._instance.Coin.SetActive(false);
        OpenBoxDlg._instance.Diamond.SetActive(true);
        OpenBoxDlg._instance.Xin.SetActive(false);
        OpenBoxDlg._instance.R_prop.SetActive(false);
        OpenBoxDlg._instance.R_obj.SetActive(false);
        foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
        {
            item.SetActive(true);
        }
    }

    /// <summary>
    /// 看广告获得心
    /// </summary>
    public void ShowAdforXin()
    {
        SDKTool._instan.UMStatistics(8, "主界面直接广告获得复活心");

        Debug.Log("点击...");

        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            // Same dialog setup for 2 hearts with Xin as the visible icon; unlike the diamond
            // path, this one leaves isReward and the ad counters as they were.
            MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>(null);
            OpenBoxDlg._instance.getButtonShow.text = "领取";
            OpenBoxDlg._instance.addNum = 2;
            OpenBoxDlg._instance.isThreeShow = true;
            OpenBoxDlg._instance.RewardT.text = "复活爱心2";
            OpenBoxDlg._instance.Skin.SetActive(false);
            OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
            OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
            OpenBoxDlg._instance.Ball.SetActive(false);
            OpenBoxDlg._instance.Coin.SetActive(false);
            OpenBoxDlg._instance.Xin.SetActive(true);
            OpenBoxDlg._instance.R_prop.SetActive(false);
            OpenBoxDlg._instance.R_obj.SetActive(false);
            foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
            {
                item.SetActive(true);
            }
        });
    }
}
