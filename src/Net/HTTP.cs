/*
 * Sends JSON POSTs with UnityWebRequest and routes the replies. The RPC overload of Send wraps a
 * request as {rpc, msgs} for rankUrl, while the other overload posts the bare request to backUrl;
 * both run SendData as a coroutine. SendData turns a network failure into a response with error
 * set and passes a 200 reply's data object to the callback. It hands rpc 1004 replies to RankPage
 * instead, and it stores a config reply that has no data key in AppData. Start logs in once and
 * copies the returned stats into AppData.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Net
{
    public class HTTP : MonoSingleton<HTTP>
    {
      /// <summary>
      /// 正式
      /// </summary>
        string rankUrl = "https://rank.example/BallSprintServer/";
        /// <summary>
        /// UpBackInfo rebuilds this with query parameters just before sending, and the bare-request
        /// Send posts to whatever this holds at that moment.
        /// </summary>
        string backUrl = "http://ad.example:57588/login/check";

        /// <summary>
        /// UnityWebRequest timeout in seconds, applied to every request.
        /// </summary>
        public int timeOut = 5;
        [Header("跳过按钮延时多少秒出来--秒")]
        public int delayed = 3;

        private string _url = "https://admin.example/api/Statical/index";
        void Start()
        {
            Login();
        }

        public void Login()
        {
            LoginRequest request = new LoginRequest
            {
                deviceId = AppData.Instance.deviceID,
                headId = AppData.Instance.headId,
                nickName = AppData.Instance.nickName
            };
            Send(RPC.RPCLogin, request, (LoginResponse data) =>
            {
                if (string.IsNullOrEmpty(data.error))
                {
                    // "-1" means no device id yet, so the server's id is adopted only then. The
                    // other stats are always replaced.
                    if (AppData.Instance.deviceID=="-1")
                    {
                        AppData.Instance.deviceID = data.deviceId;
                    }
                    AppData.Instance.rankIndex = data.rankIndex;
                    AppData.Instance.nickName = data.nickName;
                    AppData.Instance.headId = data.headId;
                    AppData.Instance.kill= data.kill;
                    AppData.Instance.gameNum = data.gameNum;
                    AppData.Instance.successNum = data.successNum;
                }
                
            });
        }

        /// <summary>
        /// The query string built from AppData carries the parameters, and the posted body is a
        /// fresh BackControlRequest with only its defaults. The reply is read by SendData's userid
        /// branch. The empty callback matters, because SendData parses nothing when the callback is
        /// null.
        /// </summary>
        public void UpBackInfo()
        {
            BackControlRequest request = new BackControlRequest();
            backUrl = "http://ad.example:57588/login/check" + "?appid=" + AppData.Instance.appid + "&version=" + AppData.Instance.version + "&projectid=" + AppData.Instance.projectid + "&packagename=" + AppData.Instance.packagename + "&apptype=" + AppData.Instance.apptype;
            Send(request, (BackControlResponse data) =>
            {
            });
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        public IEnumerator SendData<T>(string data, Action<T> callback = null, string url = "https://rank.example/BallSprintServer/") where T : ResponseData, new()
        {
            // Overwrites _url on each call. Non-200 replies that are not network errors reach no
            // callback, and a null callback means the body is never parsed.
            _url = url;
            using (UnityWebRequest request = new UnityWebRequest(_url, "POST"))
            {
                request.timeout = timeOut;
                byte[] postBytes = Encoding.UTF8.GetBytes(data);
                request.uploadHandler = new UploadHandlerRaw(postBytes);
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();

                if (request.isNetworkError)
                {
                    if (callback != null)
                    {
                        T response = new T();
                        response.error = request.error;
                        callback(response);
                    }
                }
                else
                {
                    if (request.responseCode == 200)
                    {
                        if (callback != null)
                        {
                            Debug.Log("返回的东西.." + request.downloadHandler.text);
                            JsonData jsonData = JsonMapper.ToObject(request.downloadHandler.text);
                            if (jsonData.Keys.Contains("rpc"))
                            {
                                // rpc 1004 goes to RankPage.Back with the data JSON, and the
                                // callback is not called for it.
                                if (jsonData["rpc"].ToString()=="1004")
                                {
                                    MonoSingleton<RankPage>.Instance.Back(jsonData["data"].ToJson());
                                }
                                else
                                {
                                    callback(JsonMapper.ToObject<T>(jsonData["data"].ToJson()));
                                }
                                
                            }
                            else if (!jsonData.Keys.Contains("data"))
                            {
                                if (jsonData.Keys.Contains("userid"))
                                {
                                    AppData.Instance.wxCheck = JsonMapper.ToObject(jsonData["switch"].ToJson())["wxCheck"].ToString();
                                    if (SplashLayer._instance != null)
                                    {
                                        if (AppData.Instance.wxCheck=="0")
                                        {
                                            SplashLayer._instance.CopyrightInfo.SetActive(true);
                                        }
                                        else
                                        {
                                            SplashLayer._instance.CopyrightInfo.SetActive(false);
                                        }
                                    }


                                    // phbcp and rwcp are stored as JSON text. num and gkcp go
                                    // through int.Parse, so they must be plain JSON numbers.
                                    AppData.Instance.phbcp = jsonData["gameConfig"]["giftData"][0]["phbcp"].ToJson();

                                    AppData.Instance.phbNum = int.Parse(jsonData["gameConfig"]["giftData"][0]["num"].ToJson());


                                    AppData.Instance.rwcp = jsonData["gameConfig"]["giftData"][1]["rwcp"].ToJson();

                                    AppData.Instance.rwNum = int.Parse(jsonData["gameConfig"]["giftData"][1]["num"].ToJson());

                                    // 关卡次数
                                    AppData.Instance.gkcp = int.Parse(jsonData["gameConfig"]["cpConfig"]["gkcp"].ToJson());
                                }
                            }
                            else
                            {
                                callback(JsonMapper.ToObject<T>(jsonData["data"].ToJson()));
                            }
                            
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 每个Rpc操作
        /// </summary>
        public void Send<T>(RPC rpc, RequestData requestData, Action<T> callback = null) where T : ResponseData, new()
        {
            // Wraps the request as {"rpc": rpc, "msgs": request}, and SendData reads the matching
            // reply from its data key.
            var map = new Dictionary<string, object>
            {
                { "rpc", rpc },
                { "msgs", requestData }
            };
            StartCoroutine(SendData<T>(JsonMapper.ToJson(map), callback, rankUrl));
        }

        /// <summary>
        /// Serializes the request alone and posts it to backUrl as it stands at this moment.
        /// </summary>
        public void Send<T>(RequestData requestData, Action<T> callback = null) where T : ResponseData, new()
        {
            StartCoroutine(SendData<T>(JsonMapper.ToJson(requestData), callback, backUrl));
        }
    }
}
