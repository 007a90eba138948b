// Stands in for the game's two servers: the ranking server (POST /BallSprintServer/ with {"rpc":code,"msgs":request},
// answered {"rpc":code,"data":...}: 1002 login, 1003 score upload, 1004 a page of 20 ranking rows) and the switch server
// (/login/check?appid=...: userid, switch.wxCheck, gameConfig.giftData, gameConfig.cpConfig.gkcp). One HTTP listener on
// a free loopback port keeps what the game sends and answers from it: the players in server-players.json, the switch
// values in server-switch.json (written with plain defaults on first use), both in Settings.DataPath, so a second start
// sees the same players. Start() maps the game's host names to it (UnityWebRequest.HostMap).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine.Networking;

namespace UnityEngine.StandIn
{
    public static class GameServers
    {
        public class Player { public string deviceId, nickName; public int headId, kill, successNum, gameNum; }

        public const int PageSize = 20;
        public const string DefaultSwitch = "{\"userid\":\"1\",\"switch\":{\"wxCheck\":\"1\"},\"gameConfig\":{\"giftData\":[{\"phbcp\":1,\"num\":3},{\"rwcp\":1,\"num\":3}],\"cpConfig\":{\"gkcp\":3}}}";
        public static readonly string[] Hosts = { "rank.example", "ad.example", "admin.example" };
        public static string Address { get; private set; }
        public static string PlayersFile => Path.Combine(Settings.DataPath, "server-players.json");
        public static string SwitchFile => Path.Combine(Settings.DataPath, "server-switch.json");
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonSerializerOptions Indented = new JsonSerializerOptions(Json) { WriteIndented = true };
        static readonly object s_Lock = new object();
        static HttpListener s_Listener;

        /// <summary>Starts the listener once, on a free loopback port, and maps the game's hosts to it.</summary>
        public static void Start()
        {
            lock (s_Lock)
            {
                if (s_Listener != null) return;
                for (int tries = 0; ; tries++)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    var listener = new HttpListener();
                    listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                    try { listener.Start(); } catch (HttpListenerException) when (tries < 5) { continue; }
                    s_Listener = listener;
                    Address = "127.0.0.1:" + port;
                    break;
                }
                foreach (var host in Hosts) UnityWebRequest.HostMap[host] = Address;
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { s_Listener.Stop(); } catch (Exception) { } };
                new Thread(Serve) { IsBackground = true, Name = "GameServers" }.Start();
            }
        }

        static void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = s_Listener.GetContext(); } catch (Exception) { return; }
                int code = 200;
                string answer;
                try
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                    lock (s_Lock)
                        answer = path == "/BallSprintServer" ? Ranking(JsonNode.Parse(body)) : path == "/login/check" ? Switch() : null;
                    if (answer == null) { code = 404; answer = "{\"error\":\"not found\"}"; }
                }
                catch (Exception ex) { code = 400; answer = JsonSerializer.Serialize(new { error = ex.Message }); }
                try
                {
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.StatusCode = code;
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                catch (Exception) { }
            }
        }

        static string Str(JsonNode n) { return n == null ? null : n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString(); }
        static int Int(JsonNode n) { int v; return int.TryParse(Str(n), out v) ? v : 0; }

        public static List<Player> LoadPlayers()
        {
            return File.Exists(PlayersFile) ? JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(PlayersFile), Json) ?? new List<Player>() : new List<Player>();
        }

        static void Save(List<Player> players)
        {
            Directory.CreateDirectory(Settings.DataPath);
            File.WriteAllText(PlayersFile, JsonSerializer.Serialize(players, Indented));
        }

        /// <summary>Best first: most wins, then most kills, then fewest games; a tie keeps the order of arrival.</summary>
        static List<Player> Ranked(List<Player> players)
        {
            return players.OrderByDescending(p => p.successNum).ThenByDescending(p => p.kill).ThenBy(p => p.gameNum).ToList();
        }

        static string Ranking(JsonNode request)
        {
            int rpc = Int(request["rpc"]);
            var msgs = request["msgs"] ?? new JsonObject();
            var players = LoadPlayers();
            var me = players.FirstOrDefault(p => p.deviceId == Str(msgs["deviceId"]));
            object data;
            switch (rpc)
            {
                case 1002: // login: a new device ("-1") gets a new id; a known one gets what is kept for it
                    if (me == null)
                    {
                        string id = Str(msgs["deviceId"]);
                        if (string.IsNullOrEmpty(id) || id == "-1")
                            id = (players.Select(p => { long n; return long.TryParse(p.deviceId, out n) ? n : 0; }).Concat(new[] { 10000L }).Max() + 1).ToString();
                        string nick = Str(msgs["nickName"]);
                        me = new Player { deviceId = id, headId = Int(msgs["headId"]), nickName = string.IsNullOrEmpty(nick) ? "玩家" + id : nick };
                        players.Add(me);
                        Save(players);
                    }
                    data = new { me.deviceId, me.headId, me.nickName, me.kill, rankIndex = Ranked(players).IndexOf(me), me.gameNum, me.successNum };
                    break;
                case 1003: // score upload: keeps the totals, answers the rank
                    if (me == null) { data = new { error = "unknown device" }; break; }
                    me.kill = Int(msgs["kill"]);
                    me.successNum = Int(msgs["successNum"]);
                    me.gameNum = Int(msgs["gameNum"]);
                    Save(players);
                    data = new { rankIndex = Ranked(players).IndexOf(me), me.successNum };
                    break;
                case 1004: // a page of the ranking, from the row asked for
                    int from = Math.Max(0, Int(msgs["rankIndex"]));
                    data = new { rankingData = Ranked(players).Skip(from).Take(PageSize).Select((p, i) => new { rankIndex = from + i, p.nickName, p.headId, p.kill, p.successNum, p.gameNum }).ToList() };
                    break;
                default:
                    data = new { error = "unknown rpc " + rpc };
                    break;
            }
            return JsonSerializer.Serialize(new Dictionary<string, object> { ["rpc"] = rpc, ["data"] = data }, Json);
        }

        static string Switch()
        {
            if (!File.Exists(SwitchFile))
            {
                Directory.CreateDirectory(Settings.DataPath);
                File.WriteAllText(SwitchFile, DefaultSwitch);
            }
            return JsonNode.Parse(File.ReadAllText(SwitchFile)).ToJsonString();
        }
    }
}
