/*
 * A Unity component that makes itself the global instance on Awake, survives scene loads and
 * initialises the Android wrapper. It then serves as the game's entry point to that wrapper and as
 * the shared store of SDK state. Its public booleans are the cache that both platform wrappers
 * read and write, and its Action fields hold the callback for the ad, pay, share or invite in
 * progress. Results come back as strings to CallbackAd and CallbackPay, which run and clear the
 * stored callback. SetVersionInfo unpacks a semicolon-separated info string into AppData and then
 * asks the HTTP singleton to send it.
 */
using System;
using UnityEngine;


public class SDKTool : MonoBehaviour
{
    public static SDKTool _instan;


    [Header("版本号")]
    public UnityEngine.UI.Text version;

    //是否有退出广告
    [Header("是否渠道退出")]
    public bool isExit;
    //是否有视频ad
    [Header("是否有视频")]
    public bool isVideo;
    //是否有插屏
    [Header("是否有插屏")]
    public bool isInterstitial;
    //是否有横幅
    [Header("是否有横幅")]
    public bool isBanner;
    //是否有全屏视频
    [Header("是否有全屏视频")]
    public bool isScreenVide;
    //是否显示FPS
    [Header("是否显示FPS")]
    public bool isFPS;
    //是否联网
    [Header("是否联网")]
    public bool isNetwork;
    [Header("玩家数据")]
    public string playerData = "-1";

    [Header("添加广告成功回调")]
    public Action adCallback;
    //支付成功回调
    public Action payCallback;
    //分享成功回调
    public Action shareCallback;
    //赠送成功回调
    public Action invitationFriendCallback;

    public bool IsIphoneXDevice;
    private string mLevel = String.Empty;
    [Header("添加广告失败回调")]
    private Action failCallback;
    public void Awake()
    {
        _instan = this;
        // DontDestroyOnLoad keeps this object, and therefore _instan, valid across scene changes.
        // A second SDKTool awaking later would overwrite _instan.
        DontDestroyOnLoad(this);

        // Only the Android wrapper is initialised here.
        SDK.AndroidSDKControll.Ins.Init();

    }

    /// <summary>
    /// sdk支付
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public void Pay(string type, int adid, string code, Action ac = null)
    {
        Debug.Log("Pay----> type :" + type + "  adid :" + adid + " code:" + code);
        // This is assigned even when ac is null, which clears any earlier pay callback.
        payCallback = ac;
        SDK.AndroidSDKControll.Ins.Pay(type, adid, code);
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    public void ShowAd(string type, string adid, Action ac = null, Action _failCallback = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
        // Both callbacks are replaced on every call, so a null clears the earlier one. The Android
        // wrapper then stores ac again only when it is non-null.
        adCallback = ac;
        failCallback = _failCallback;



        SDK.AndroidSDKControll.Ins.ShowAd(type, adid, ac);
    }
    /// <summary>
    /// 隐藏广告
    /// </summary>
    public void HideAd(string type, string sceneType = "")
    {
        SDK.AndroidSDKControll.Ins.HideAd(type, sceneType);
    }

    /// <summary>
    /// 友盟
    /// </summary>
    /// <param name="id"></param>
    /// <param name="scene"></param>
    public void UMStatistics(int id, string scene = "")
    {
        SDK.AndroidSDKControll.Ins.UMStatistics(id, scene);
    }

    /// <summary>
    /// 友盟关卡开始
    /// </summary>
    /// <param name="level"></param>
    public void UMStartLevel(string level)
    {
        mLevel = "level-" + level;
        SDK.AndroidSDKControll.Ins.UMStartLevel(mLevel);
    }

    /// <summary>
    /// 友盟关卡完成
    /// </summary>
    /// <param name="level"></param>
    public void UMFinishLevel(string level)
    {
        mLevel = "level-" + level;
        SDK.AndroidSDKControll.Ins.UMFinishLevel(mLevel);
    }

    /// <summary>
    /// 友盟关卡失败
    /// </summary>
    /// <param name="level"></param>
    public void UMFailLevel(string level)
    {
        mLevel = "level-" + level;
        SDK.AndroidSDKControll.Ins.UMFailLevel(mLevel);
    }

    /// <summary>
    /// 幸运宝箱统计
    /// </summary>
    /// <param name="str"></param>
    public void TrackStatistics(string str)
    {
        SDK.AndroidSDKControll.Ins.TrackStatistics(str);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void Exit()
    {
        Debug.Log("Exit---->");
        SDK.AndroidSDKControll.Ins.Exit();
    }

    /// <summary>
    /// 震动
    /// </summary>
    public void Vibrations(int time = 50, bool isVibrations = true)
    {
        SDK.AndroidSDKControll.Ins.Vibrations(time, isVibrations);
    }

    public void CallbackAd(string str)
    {
        if (str == "true")
        {
            if (adCallback != null)
                adCallback();
            adCallback = null;
            Debug.Log("广告播放成功---->");
        }
        else if (str == "false")
        {
            // A failed ad resets timeScale to 1 and drops the success callback, so a later "true"
            // finds nothing to run.
            Time.timeScale = 1;
            _instan.adCallback = null;
            Debug.Log("广告播放失败---->");
            if (failCallback != null)
            {
                Debug.Log("广告播放回调---->");
                // The handler is copied and the field cleared before invoking it. This lets the
                // handler start another ad and register a new fail callback without that callback
                // being wiped.
                Action fail = failCallback;
                failCallback = null;
                fail();
            }
        }
        else if (str == "isiPhoneX")
        {
            IsIphoneXDevice = true;
        }

    }

    public void CallbackPay(string str)
    {
        if (str == "true")
        {

            // Any string other than "true" or "isiPhoneX" leaves payCallback stored for a later
            // call.
            if (payCallback != null)
                payCallback();
            payCallback = null;
            Debug.Log("广告播放成功---->");
        }
        else if (str == "isiPhoneX")
        {
            IsIphoneXDevice = true;
        }
    }
    public void SetVersionInfo(string _str)
    {
        Debug.Log(_str);
        // The string needs at least five ';'-separated parts, in the order appid, projectid,
        // packagename, version, apptype. With fewer parts the indexing throws and AppData is left
        // partly filled. For example, "a;b;c;d;e" sets appid to "a" and apptype to "e", and any
        // extra parts are ignored.
        string[] s = _str.Split(';');
        foreach (var item in s)
        {
            Debug.LogError(item);
        }
        AppData.Instance.appid = s[0];
        AppData.Instance.projectid = s[1];
        AppData.Instance.packagename = s[2];
        AppData.Instance.version = s[3];
        AppData.Instance.apptype = s[4];
        MonoSingleton<Net.HTTP>.Instance.UpBackInfo();
    }
}
