/*
 * Runs the game process on data folders that hold the server files: server-players.json for the
 * ranking players and server-switch.json for the switch config. Seed writes players into the first
 * before a run. Count tallies literal matches. Tests read the logged rpc messages from the output
 * and the files after the run.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Login, score upload, world ranking and the switch config, through the start, against the servers stand-in.</summary>
public class ServerTests
{
    /// <summary>A data folder whose ranking server already keeps these players (name, kills, wins, games).</summary>
    static string Seed(params (string name, int kill, int wins, int games)[] players)
    {
        var d = StartRun.NewDataDir();
        // Device ids follow list position from 20000, so two seeded players get 20000 and 20001,
        // and the upload test expects the new device to get 20002.
        var rows = players.Select((p, i) => "{\"deviceId\":\"" + (20000 + i) + "\",\"nickName\":\"" + p.name + "\",\"headId\":0,\"kill\":" + p.kill + ",\"successNum\":" + p.wins + ",\"gameNum\":" + p.games + "}");
        File.WriteAllText(Path.Combine(d, "server-players.json"), "[" + string.Join(",", rows) + "]");
        return d;
    }

    /// <summary>
    /// Escape makes part match literally, so braces, quotes and newlines in the searched fragments
    /// count as plain text.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    [Fact]
    public void ANewDeviceGetsAnIdAndTheNextStartLogsInWithIt()
    {
        var data = StartRun.NewDataDir();
        // In an empty folder the first id handed out is 10001; the same login in both runs shows
        // the id was saved and reused.
        const string login = "{\"rpc\":1002,\"data\":{\"deviceId\":\"10001\",\"headId\":0,\"nickName\":\"玩家10001\"";
        Assert.Contains(login, StartRun.Run("frames 30", data));
        Assert.Contains(login, StartRun.Run("frames 30", data));
        // One player row after two starts means the second start did not register again.
        Assert.Equal(1, Count(File.ReadAllText(Path.Combine(data, "server-players.json")), "deviceId"));
    }

    [Fact]
    public void AScoreUploadIsKeptAndAnswersTheRank()
    {
        // A new player (no games) ranks above Q (one game); once it has played, below Q.
        var data = Seed(("P", 9, 5, 6), ("Q", 0, 0, 1));
        // The war's end (RunLayer.LoadResult) shows the result screen, which uploads the score.
        var output = StartRun.Run("frames 120; click UIMgr ShowLayer MatchResultLayer; frames 2; click UIMgr RankingPageShowHide true; frames 3; state", data).Replace("\r", "");
        // Before the upload the new player, with no games, is first; the upload answer then places
        // it second.
        Assert.Contains("{\"rpc\":1002,\"data\":{\"deviceId\":\"20002\",\"headId\":0,\"nickName\":\"玩家20002\",\"kill\":0,\"rankIndex\":1", output);
        Assert.Contains("{\"rpc\":1003,\"data\":{\"rankIndex\":2,\"successNum\":0}}", output);
        Assert.Matches("\"deviceId\": \"20002\"[^}]*\"gameNum\": [1-9]", File.ReadAllText(Path.Combine(data, "server-players.json")));
        Assert.Equal(2, Count(output, "rankIndex: 3\n  nickName: 自己"));
    }

    [Fact]
    public void TheRankingPanelPagesByTwentyAndMarksThePlayersRow()
    {
        var output = StartRun.Run("frames 120; click MergeLayer OnBtnListener RankBtn; frames 3; state; drag rankScrollView rankScrollView; frames 3; state; "
            + "click RankPage OnBtnListener RankingBtn; frames 3; state; click MergeLayer OnBtnListener RankBtn; frames 3; state; "
            + "click RankPage OnBtnListener OpenBtn; frames 3; state", Seed(Enumerable.Range(0, 25).Select(i => ("P" + i, 100 - i, 50 - i, 60)).ToArray()));
        // Skip(1) drops the text before the first state, so states[0] is the first state.
        var states = output.Split("> state").Skip(1).ToArray();
        Assert.Equal(21, Count(states[0], "nickName:"));
        Assert.Contains("nickName: P19", states[0]);
        // Dragging the list loads the rest: all 25 players plus two own-player rows make 27.
        Assert.Equal(27, Count(states[1], "nickName:"));
        Assert.Equal(2, Count(states[1], "nickName: 自己"));
        Assert.DoesNotContain("panel: ranking", states[2]);
        Assert.Equal(21, Count(states[3], "nickName:"));
        Assert.DoesNotContain("panel: ranking", states[4]);
        Assert.Equal(3, Count(output, "\"rpc\":1004"));
    }

    [Fact]
    public void TheSwitchServerSetsTheCopyrightLineAndTheInterstitialPace()
    {
        var data = StartRun.NewDataDir();
        // Two visits to MatchResultLayer give the interstitial pace two chances to show an ad.
        const string results = "frames 20; state; frames 100; click UIMgr ShowLayer MatchResultLayer; click UIMgr ShowLayer MergeLayer; click UIMgr ShowLayer MatchResultLayer";
        var first = StartRun.Run(results, data);
        Assert.DoesNotContain("CopyrightInfo", first);
        Assert.Equal(0, Count(first, "SDK ad shown: Interstitial"));
        var file = Path.Combine(data, "server-switch.json");
        File.WriteAllText(file, File.ReadAllText(file).Replace("\"wxCheck\":\"1\"", "\"wxCheck\":\"0\"").Replace("\"gkcp\":3", "\"gkcp\":2"));
        var second = StartRun.Run(results, data);
        Assert.Contains("CopyrightInfo: Copyright notice", second);
        Assert.Equal(1, Count(second, "SDK ad shown: Interstitial"));
        // An empty config must not make the start fail on missing keys.
        File.WriteAllText(file, "{}");
        Assert.DoesNotContain("KeyNotFoundException", StartRun.Run("frames 20", data));
    }
}
