/*
 * Binds native functions linked into the iOS player through DllImport("__Internal") and exposes
 * them on a lazily created single instance, using the same call names as the Android wrapper. Each
 * wrapper logs and then calls the native function directly, with no handle and no null guard, so
 * Init has nothing to set up on the C# side. Completion callbacks are stored on SDKTool's fields,
 * as they are on Android, and pay and restore share one field. Ad, network and display flags are
 * not queried here. Instead, the string-taking Is... methods parse a value into SDKTool's cached
 * fields, which the rest of the game reads.
 */
using System;

using UnityEngine;


namespace SDK
{
    public class IosSDKControll
    {

        /// <summary>
        /// The "__Internal" library name binds each extern to a C function of the same name inside
        /// the app binary, so every name and parameter list here must match the native code
        /// exactly.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void init();
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void showAd(string type, string adid);
        /// <summary>
        /// Native pay takes only type and id. The Android call also sends a code string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void pay(string type, int id);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void hideAd(string type, string sceneType);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void login(string type);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void loginOut(string type);
        /// <summary>
        /// The native function takes no arguments, so the iOS vibration length cannot be chosen
        /// from C#.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void vibrations();
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void jumpShop(string type);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void uMStatistics(int id, string scene);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void adjustStatistics(string id);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void share(string type);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void invitationFriend(string type);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void trackStatistics(string type);
        /// <summary>
        /// Same parameter shape as pay.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void restorePurchase(string type, int id);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void uMStartLevel(string level);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void uMFailLevel(string level);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void uMFinishLevel(string level);

        private static IosSDKControll ins = null;
        /// <summary>
        /// The instance is created on first access. The class has no instance fields, so the
        /// instance only groups the wrappers.
        /// </summary>
        public static IosSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new IosSDKControll();
                }
                return ins;
            }
        }

        public void Init()
        {
            Debug.Log("Ios...SDK初始化...");
            // Only forwards to native init; nothing in this class depends on it having run.
            init();
        }

        

        #region SDK调用
        /// <summary>
        ///  SDK 广告调用
        /// </summary>
        public void ShowAd(string type, string adid, Action ac = null)
        {
            Debug.Log("ShowAd----> type:" + type + "  adid:" + adid);


            // A null ac keeps any callback already on SDKTool. A non-null one replaces it before
            // the native call, so it is in place before the native side can finish the ad.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            // The native function receives only the two strings; the Action stays on SDKTool.
            showAd(type, adid);
        }

        public void HideAd(string type, string sceneType)
        {
            Debug.Log("HideAd----> type:" + type + "  sceneType:" + sceneType);
            hideAd(type, sceneType);
        }

        /// <summary>
        /// sdk支付
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public void Pay(string type, int id,Action ac = null)
        {
            Debug.Log("Pay----> type:" + type + "  id:" + id);
            // Only a non-null callback replaces the stored one; the native pay starts either way.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
            }
            pay(type, id);
        }

        /// <summary>
        /// sdk支付恢复支付
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public void RestorePurchase(string type, int id, Action ac = null)
        {
            // This logs under the Pay label, so restore and buy calls look alike in the log.
            Debug.Log("Pay----> type:" + type + "  id:" + id);
            // As with Pay, the callback is stored only when one is given, and it shares
            // payCallback with normal purchases.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
            }
            restorePurchase(type, id);
        }

        /// <summary>
        /// sdk登录
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public void Login(string type)
        {
            Debug.Log("Login----> type:" + type);

            // No callback is stored for login or logout.
            login(type);
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="type"></param>
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type:" + type);

            loginOut(type);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type"></param>
        public void Share(string type, Action ac)
        {
            Debug.Log("Share----> type:" + type);
            // ac has no default here, unlike on Android, but null is still accepted and keeps the
            // old shareCallback.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.shareCallback = ac;
            }
            share(type);
        }
        /// <summary>
        /// 赠送好友
        /// </summary>
        /// <param name="type"></param>
        public void InvitationFriend(string type, Action ac)
        {
            Debug.Log("InvitationFriend----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.invitationFriendCallback = ac;
            }
            invitationFriend(type);
        }

        /// <summary>
        /// 友盟
        /// </summary>
        /// <param name="id"></param>
        public void UMStatistics(int id, string scene)
        {
            Debug.Log("UMStatistics----> id:" + id);
            // scene is forwarded, but only id is logged.
            uMStatistics(id, scene);
        }

        /// <summary>
        /// 关卡开始
        /// </summary>
        /// <param name="level"></param>
        public void UMStartLevel(string level)
        {
            Debug.Log("UMStatistics----> level"+ level);
            // This wrapper adds no prefix; the level string goes to native exactly as given.
            uMStartLevel(level);


        }

        /// <summary>
        /// 关卡完成
        /// </summary>
        /// <param name="level"></param>
        public void UMFinishLevel(string level)
        {
            Debug.Log("UMFinishLevel----> level" + level);
            uMFinishLevel(level);
        }

        /// <summary>
        /// 关卡失败
        /// </summary>
        /// <param name="level"></param>
        public void UMFailLevel(string level)
        {
            Debug.Log("UMFailLevel----> level" + level);
            uMFailLevel(level);

        }

        /// <summary>
        /// adjust统计
        /// </summary>
        /// <param name="id"></param>
        public void AdjustStatistics(string id)
        {
            Debug.Log("AdjustStatistics----> id:" + id);
            adjustStatistics(id);
        }

        /// <summary>
        /// ios第三方统计
        /// </summary>
        /// <param name="type"></param>
        public void TrackStatistics(string type)
        {
            Debug.Log("TrackStatistics----> id:" + type);
            trackStatistics(type);
        }
        /// <summary>
        /// 震动
        /// </summary>
        public void Vibrations()
        {
            Debug.Log("Vibrations---->");
            vibrations();
        }

        /// <summary>
        /// 跳转应用商店
        /// </summary>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop---->  type：" + type);
            jumpShop(type);
        }


        #region 回调函数

        /// <summary>
        /// 是否有横幅
        /// </summary>
        /// <param name="str"></param>
        public void IsBanner(string str)
        {
            Debug.Log("IsBanner----> str :" + str);
            // A string equal to "false" clears the flag. Any string that matches neither literal,
            // including null, leaves SDKTool.isBanner as it was, so an unrecognised value keeps
            // the previous state.
            if (str == "ture")
            {
                SDKTool._instan.isBanner = true;
            }
            else if (str == "false")
            {
                SDKTool._instan.isBanner = false;
            }
        }
        /// <summary>
        /// 是否有插屏
        /// </summary>
        /// <param name="str"></param>
        public void IsInterstitial(string str)
        {
            Debug.Log("IsInterstitial----> str :" + str);
            // The parsing matches IsBanner, applied to isInterstitial.
            if (str == "ture")
            {
                SDKTool._instan.isInterstitial = true;
            }
            else if (str == "false")
            {
                SDKTool._instan.isInterstitial = false;
            }
        }
        /// <summary>
        /// 是否有视频
        /// </summary>
        /// <param name="str"></param>
        public void IsVideo(string str)
        {
            Debug.Log("IsVideo----> str :" + str);
            // The parsing matches IsBanner, applied to isVideo.
            if (str == "ture")
            {
                SDKTool._instan.isVideo = true;
            }
            else if (str == "false")
            {
                SDKTool._instan.isVideo = false;
            }
        }
        /// <summary>
        /// 是否有全屏视频
        /// </summary>
        /// <param name="str"></param>
        public void IsScreenVide(string str)
        {
            Debug.Log("IsScreenVide----> str :" + str);
            // The parsing matches IsBanner, applied to isScreenVide.
            if (str == "ture")
            {
                SDKTool._instan.isScreenVide = true;
            }
            else if (str == "false")
            {
                SDKTool._instan.isScreenVide = false;
            }
        }
        /// <summary>
        /// 是否显示FPS
        /// </summary>
        /// <param name="str"></param>
        public void IsFPS(string str)
        {
            Debug.Log("IsFPS----> str :" + str);
            // The parsing matches IsBanner, applied to isFPS.
            if (str == "ture")
            {
                SDKTool._instan.isFPS = true;
            }
            else if (str == "false")
            {
                SDKTool._instan.isFPS = false;
            }
        }
        /// <summary>
        /// 是否联网
        /// </summary>
        /// <param name="str"></param>
        public void IsNetwork(string str)
        {
            Debug.Log("IsNetwork----> str :" + str);
            // The parsing matches IsBanner, applied to isNetwork.
            if (str == "ture")
            {
                SDKTool._instan.isNetwork = true;
            }
            else if (str == "false")
            {
                SDKTool._instan.isNetwork = false;
            }
        }

        #endregion

        #endregion







    }
}
