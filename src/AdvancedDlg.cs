/*
 * Handles the screen shown when a ball upgrade offers a better ball. Enabling it records statistic
 * 126 and fills two image-and-name pairs, one for the highest ball level and one for the current
 * ball. The hide button calls CreateBall2 and closes the dialog. The ad button records statistic
 * 127 and plays a video ad, and CreateBall3 runs through AdBack only when the ad succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级获得高级球界面
/// </summary>
public class AdvancedDlg : MonoBehaviour
{
    [Header("最大等会的球的皮肤")]public Image maxBall;
    [Header("最大等会的球的名字")] public Text maxBallName;

    [Header("当前球的皮肤")] public Image nowBall;
    [Header("当前球的名字")] public Text nowBallName;
    private void OnEnable()
    {
        SDKTool._instan.UMStatistics(126, "升级获得高级球界面展示次数");

        Info();

    }

    private void Update()
    {

    }


    public void Info()
    {
        // Ball levels start at 1 but the sprite and name arrays start at 0, so level 1 reads index
        // 0; a level of 0, or one above the array length, throws.
        maxBall.sprite = UserData._instance.ballInfoSprites[AppData.Instance.MaxBallLv - 1];
        maxBallName.text= UserData._instance.ballInfoNames[AppData.Instance.MaxBallLv - 1];

        // The current id uses the same rule as MaxBallLv: id minus one picks the array slot.
        nowBall.sprite= UserData._instance.ballInfoSprites[MonoSingleton<UIMgr>.Instance.nowId - 1];
        nowBallName.text= UserData._instance.ballInfoNames[MonoSingleton<UIMgr>.Instance.nowId - 1];
    }

    public void BtnClickList(GameObject obj)
    {
        /*隐藏按钮*/
        if (obj.name== "HideBtn")
        {
            MergeLayer._instance.CreateBall2();
            gameObject.SetActive(false);
        }

        /*广告领取按钮*/
        if (obj.name == "AdReceiveBtn")
        {
            SDKTool._instan.UMStatistics(127, "升级获得高级球界面广告获取次数");

            // Counters and the better ball are applied only in the success callback. The failure
            // callback gives the declined ball (CreateBall2) and closes the dialog.
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1",
               () =>
               {
                   // A successful ad adds one to both ad counters and refreshes MergeLayer's daily
                   // and achievement counts before AdBack gives the ball.
                   AppData.Instance.getADTimes_5++;
                   MergeLayer._instance.RefreshDailyMaskNum();
                   MergeLayer._instance.RefreshAchieveNum();
                   AppData.Instance._GetADTimes++;
                   AdBack();


               },
               () =>
               {
                   MergeLayer._instance.CreateBall2();
                   gameObject.SetActive(false);

               }
           );
        }


    }

    private void AdBack()
    {

        MergeLayer._instance.CreateBall3();
        gameObject.SetActive(false);

    }
}
