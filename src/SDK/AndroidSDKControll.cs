/*
 * Wraps one Java class, reached through Unity's AndroidJavaClass, behind a lazily created single
 * instance, so that game code can show and hide ads, pay, log in, share, send analytics events and
 * query device or channel state on Android. Init must run first, because it is the only place the
 * Java class handle is created. Until then every method only logs and returns, and the boolean
 * queries fall back to the values last cached on SDKTool. Each call logs its arguments and then
 * forwards them to a static Java method by name, so the names, argument counts and types must
 * match the Java side exactly. Completion callbacks never go to Java; they are kept on fields of
 * the SDKTool instance, where SDKTool's CallbackAd and CallbackPay run the ad and pay ones, so
 * SDKTool._instan is a required shared object.
 */
using UnityEngine;
using System;

namespace SDK
{
    /// <summary>
    /// Holds a single Java class handle, and every public method below is a guarded pass-through to
    /// it.
    /// </summary>
    internal class AndroidSDKControll
    {
        private static AndroidSDKControll ins = null;
        /// <summary>
        /// The instance is created on first access and then reused. The constructor does nothing,
        /// so the instance can do real work only after Init.
        /// </summary>
        public static AndroidSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new AndroidSDKControll();
                }
                return ins;
            }
        }

        /// <summary>
        /// Only Init assigns this handle. While it is still null, the checks in each method turn
        /// calls into logged no-ops.
        /// </summary>
        AndroidJavaClass jc;

        public AndroidSDKControll()
        {
            
        }

        public void Init()
        {
            Debug.Log("初始化安卓sdk....");
            // The string is the fully qualified Java class name. Calling Init again replaces the
            // handle and runs the Java init a second time.
            jc = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            
            // The Java class's static init runs once per Init call. The other wrappers do not
            // track whether it has run; they only test the handle.
            jc.CallStatic("init");
        }
       

        #region SDK调用
        /// <summary>
        /// SDK广告调用
        /// </summary>
        public void ShowAd(string type, string adid, Action ac=null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // A null callback keeps whatever adCallback was stored before. SDKTool.ShowAd assigns
            // adCallback itself before calling here, so on that path a null argument has already
            // cleared the old one.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // SDKTool._instan must be set (SDKTool.Awake does this), or this assignment throws
                // a NullReferenceException; the same holds for every SDKTool access in this class.
                SDKTool._instan.adCallback = ac;
            }
            // Only the two strings are passed to Java; the Action stays on the C# side.
            jc.CallStatic("showAd",type, adid);
        }

        public void HideAd(string type, string sceneType)
        {
            Debug.Log("HideAd----> type :" + type + "  sceneType" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            jc.CallStatic("hideAd", type, sceneType);
        }

        /// <summary>
        /// SDK支付
        /// </summary>
        /// <param name="type"></param>
        /// <param name="adid"></param>
        public void Pay(string type, int adid,string code)
        {
            Debug.Log("Pay----> type :" + type + "  adid :" + adid);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // adid goes over as a Java int and code as a String, so the Java pay method must
            // accept (String, int, String). No callback is stored here, because SDKTool.Pay sets
            // payCallback before it calls this method.
            jc.CallStatic("pay", type, adid, code);
        }

        /// <summary>
        /// SDK登录
        /// </summary>
        public void Login(string type)
        {
            Debug.Log("Login----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("login", type);
        }

        /// <summary>
        /// SDK退出登录
        /// </summary>
        /// <param name="type"></param>
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
         
            jc.CallStatic("loginOut", type);
        }

        /// <summary>
        /// SDK分享
        /// </summary>
        public void Share(string type,Action ac=null)
        {
            Debug.Log("Share----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // This follows the same rule as ShowAd: a null callback leaves the existing
            // shareCallback in place.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.shareCallback = ac;
            }
            jc.CallStatic("share", type);

        }

        /// <summary>
        /// 好友赠送
        /// </summary>
        /// <param name="type"></param>
        public void InvitationFriend(string type, Action ac)
        {
            Debug.Log("InvitationFriend----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // ac has no default value, but null is still accepted and keeps the earlier
            // invitationFriendCallback.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.invitationFriendCallback = ac;
            }
            jc.CallStatic("invitationFriend", type);

        }

        /// <summary>
        /// 友盟
        /// </summary>
        /// <param name="id"></param>
        /// <param name="scene"></param>
        public void UMStatistics(int id, string scene)
        {
            Debug.Log("UMStatistics----> id :" + id + "  scene :" + scene);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // id goes over as a Java int and scene as a String. SDKTool passes an empty scene when
            // its caller gives none.
            jc.CallStatic("uMStatistics", id, scene);
        }

        /// <summary>
        /// 关卡开始
        /// </summary>
        /// <param name="level"></param>
        public void UMStartLevel(string level)
        {
            Debug.Log("uMStartLevel----> level :" + level);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // SDKTool adds the prefix before calling here, so a level of "3" arrives as "level-3".
            jc.CallStatic("uMStartLevel", level);
        }

        /// <summary>
        /// 关卡完成
        /// </summary>
        /// <param name="level"></param>
        public void UMFinishLevel(string level)
        {
            Debug.Log("UMFinishLevel----> level :" + level);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("uMFinishLevel", level);
        }
        /// <summary>
        /// 关卡失败
        /// </summary>
        /// <param name="level"></param>
        public void UMFailLevel(string level)
        {
            Debug.Log("UMFailLevel----> level :" + level);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("uMFailLevel", level);
        }

        /// <summary>
        /// Firebase统计
        /// </summary>
        /// <param name="id"></param>
        /// <param name="selectLevel"></param>
        /// <param name="fireLevel"></param>
        /// <param name="speedLevel"></param>
        /// <param name="coinNumber"></param>
        public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("FirebaseStatistics----> id :" + id );
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Only id is logged, but all five values are forwarded. The level and coin values are
            // strings, so callers must format any numbers themselves.
            jc.CallStatic("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// Face统计
        /// </summary>
        /// <param name="id"></param>
        /// <param name="selectLevel"></param>
        /// <param name="fireLevel"></param>
        /// <param name="speedLevel"></param>
        /// <param name="coinNumber"></param>
        public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("fBStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The argument list matches FirebaseStatistics; only the Java method name differs.
            jc.CallStatic("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// 幸运宝箱统计
        /// </summary>
        /// <param name="str"></param>
        public void TrackStatistics(string str)
        {
            Debug.Log("TrackStatistics----> str :" + str);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("trackStatistics", str);
        }

        /// <summary>
        /// adjust统计
        /// </summary>
        /// <param name="id"></param>
        public void AdjustStatistics(string id)
        {
            Debug.Log("AdjustStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("adjustStatistics", id);
        }
        /// <summary>
        /// 退出
        /// </summary>
        public void Exit()
        {
            Debug.Log("Exit---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
           // The Java method is named doExit, not exit.
           jc.CallStatic("doExit");
        }

        /// <summary>
        /// 检查是否有退出广告
        /// </summary>
        /// <returns></returns>
        public bool IsExit()
        {
            // Without a handle, the last cached SDKTool value is returned unchanged, so before
            // Init this reports whatever the Inspector or earlier calls left there.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isExit;
            }
            // The Java answer both refreshes the SDKTool cache and is returned, so other code that
            // reads SDKTool.isExit sees the latest query.
            SDKTool._instan.isExit = jc.CallStatic<bool>("isExit");
            Debug.Log("IsExit---->" + SDKTool._instan.isExit);
            return SDKTool._instan.isExit;

        }

        /// <summary>
        /// 检查是否有横幅
        /// </summary>
        /// <returns></returns>
        public bool IsBanner()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isBanner;
            }
            // The pattern matches IsExit: return the cached value when there is no handle,
            // otherwise query Java and overwrite the cache.
            SDKTool._instan.isBanner = jc.CallStatic<bool>("isBanner");
            Debug.Log("IsBanner---->" + SDKTool._instan.isBanner);
            return SDKTool._instan.isBanner;
        }

        /// <summary>
        /// 检查是否有插屏
        /// </summary>
        /// <returns></returns>
        public bool IsInterstitial()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isInterstitial;
            }
            SDKTool._instan.isInterstitial = jc.CallStatic<bool>("isInterstitial");
            Debug.Log("IsInterstitial---->" + SDKTool._instan.isInterstitial);
            return SDKTool._instan.isInterstitial;
        }

        /// <summary>
        /// 检查是否视频ad
        /// </summary>
        /// <returns></returns>
        public bool IsVideo()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isVideo;
            }
            SDKTool._instan.isVideo = jc.CallStatic<bool>("isVideo");
            Debug.Log("IsVideo---->" + SDKTool._instan.isVideo);
            return SDKTool._instan.isVideo;
        }

        /// <summary>
        /// 检查是否有全屏视频
        /// </summary>
        /// <returns></returns>
        public bool IsScreenVide()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isScreenVide;
            }
            // The Java method is isScreenVideo, which is spelled differently from this wrapper and
            // its field.
            SDKTool._instan.isScreenVide = jc.CallStatic<bool>("isScreenVideo");
            Debug.Log("IsScreenVide---->" + SDKTool._instan.isScreenVide);
            return SDKTool._instan.isScreenVide;
        }

        /// <summary>
        /// 是否显示FPS
        /// </summary>
        /// <returns></returns>
        public bool IsFPS()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isFPS;
            }
            SDKTool._instan.isFPS = jc.CallStatic<bool>("isFPS");
            Debug.Log("IsFPS---->" + SDKTool._instan.isFPS);
            return SDKTool._instan.isFPS;
        }

        /// <summary>
        /// 是否联网
        /// </summary>
        /// <returns></returns>
        public bool IsNetwork()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isNetwork;
            }
            // The Java method is getIsNetwork.
            SDKTool._instan.isNetwork = jc.CallStatic<bool>("getIsNetwork");
            Debug.Log("IsNetwork---->" + SDKTool._instan.isNetwork);
            return SDKTool._instan.isNetwork;
        }

        /// <summary>
        /// 跳转商店
        /// </summary>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop----> type:" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpShop", type);
        }

        /// <summary>
        /// 跳转apk下载
        /// </summary>
        public void JumpApk(string url)
        {
            Debug.Log("JumpApk---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpApk", url);
        }

        /// <summary>
        /// 跳转webView
        /// </summary>
        public void JumpWebView(string url)
        {
            Debug.Log("JumpWebView---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpWebView", url);
        }

        /// <summary>
        /// 震动
        /// </summary>
        public void Vibrations(int time, bool isVibrations)
        {
            Debug.Log("Vibrations---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Both values are forwarded to the Java method getVibrations, and SDKTool supplies 50
            // and true by default. This code does not fix the unit of time.
            jc.CallStatic("getVibrations", time, isVibrations);
        }

        /// <summary>
        /// 获取app版本号
        /// </summary>
        public void GetAppVersion()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            
            // SDKTool._instan.version must reference a Text. The returned string overwrites its
            // text directly, and nothing is returned to the caller.
            SDKTool._instan.version.text = jc.CallStatic<string>("getAppVersion");
            Debug.Log("GetAppVersion---->" + SDKTool._instan.version.text);
        }

        #endregion


    }

}
