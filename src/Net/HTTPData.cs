/*
 * Message classes that LitJson maps to and from JSON by field name, so renaming a field changes
 * the wire format. Every reply extends ResponseData, whose error SendData sets itself on a network
 * failure.
 */
namespace Net
{
    public class ResponseData
    {
        public string error;
    }

    public class RequestData
    {

    }

    public class LoginRequest : RequestData
    {
        public string deviceId;
        public int headId;
        public string nickName;
    }
    /// <summary>
    /// Login copies all of these into AppData when error is empty, and takes deviceId only if the
    /// local id is "-1".
    /// </summary>
    public class LoginResponse : ResponseData
    {
        public string deviceId;
        public int headId;
        public string nickName;
        public int kill;
        public int rankIndex;
        public int gameNum;
        public int successNum;
    }

    /// <summary>
    /// UpBackInfo posts a fresh instance, so only these defaults carry values and the other fields
    /// stay null.
    /// </summary>
    public class BackControlRequest:RequestData
    {
        public string appid;
        public string version= "1.0.0";
        public string projectid;
        public string packagename;
        public string userid;
        public string apptype = "0";
        public string imei= string.Empty;
    }

    public class BackControlResponse:ResponseData
    {

    }

    public class RankRequest : RequestData
    {
        public string rankIndex;
    }

    public class RankResponse : ResponseData
    {
        public string rankInfos;
    }

    public class LevelRequest : RequestData
    {
        public string deviceId;
        public int gameId = 10015;
        public string deviceType = "ios";
        public string startLevel = "-1";
        public string finishLevel = "-1";
        public string failLevel = "-1";
        public string timeStamp = "-1";
    }
    public class LevelResponse : ResponseData
    {
        public string deviceID;
    }

    public class UpScoreRequest : RequestData
    {
        public string deviceId;
        public int kill;
        public int successNum;
        public int gameNum;
    }
    public class UpScoreResponse : ResponseData
    {
        public int rankIndex;
        public int successNum;
    }
}
