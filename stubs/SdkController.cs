// Stand-in for the native Android SDK controller that the game reaches through AndroidJavaClass by its Java
// class name: ads, analytics, vibration, sign-in and exit. A rewarded video ("Video") is answered, as the
// native side does, by sending CallbackAd("true") to the scene object holding SDKTool; other ads show and
// close with no callback; purchases are answered unpaid; the rest is logged. At init it sends
// SetVersionInfo with the values of the setting STANDIN_VERSION_INFO.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class SdkController
    {
        public const string JavaClass = "com.cloud.sdk.controls.SDKController";
        public static string VersionInfo = Environment.GetEnvironmentVariable("STANDIN_VERSION_INFO") ?? "1001;2001;game.standin;1.0;1";
        static readonly HashSet<string> Available = new HashSet<string> { "isBanner", "isInterstitial", "isVideo", "isScreenVideo", "getIsNetwork" };

        public static void Register() { AndroidJavaClass.Handlers[JavaClass] = Call; }

        static object Call(string method, object[] args)
        {
            string list = string.Join(", ", args ?? new object[0]);
            switch (method)
            {
                case "init":
                    Later("SetVersionInfo", VersionInfo);
                    return null;
                case "showAd":
                    Debug.Log("SDK ad shown: " + list);
                    if ((string)args[0] == "Video") Later("CallbackAd", "true");
                    return null;
                case "pay":
                    Debug.Log("SDK purchase refused (unpaid): " + list);
                    Later("CallbackPay", "false");
                    return null;
                default:
                    if (Available.Contains(method)) return true;
                    if (method.StartsWith("is")) return false;
                    Debug.Log("SDK " + method + ": " + list);
                    return null;
            }
        }

        /// <summary>As UnitySendMessage: the message reaches the object holding SDKTool on the next frame.</summary>
        static void Later(string message, string arg)
        {
            Action send = null;
            send = () =>
            {
                Engine.Tick -= send;
                var target = Engine.LiveObjects().FirstOrDefault(g => g._components.Any(c => c.GetType().Name == "SDKTool"));
                if (target != null) target.SendMessage(message, arg);
            };
            Engine.Tick += send;
        }
    }
}
