/*
 * Plays war mode through the game process from a level-7 save, where war is open. War waits 100
 * frames and clicks WarBtn. The tests then wait out matchmaking and feed contacts between AI
 * balls, the player's Ball and course objects. They read the countdown, kill counts, boxes and
 * podium from printed states, splitting the output on the echoed state commands.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.StandIn;
using Xunit;

public class WarTests
{
    // The matchmaking lasts 3 to 8 s and the match 60 s: 4300 frames after WarBtn the results show.
    const string War = "frames 100; click MergeLayer OnBtnListener WarBtn; ";

    [Fact]
    public void MatchmakingRevealsTheAIPlayersThenStartsTheMatch()
    {
        // ReturnBtn during matchmaking must go back to MergeLayer; a second WarBtn then reaches
        // the match within 600 frames.
        var output = StartRun.Run(War + "frames 5; state; click MatchLayer onBtnLisenter ReturnBtn; frames 5; state; "
            + "click MergeLayer OnBtnListener WarBtn; frames 600; state", StartRun.Reached(7));
        var states = output.Split("> state");
        Assert.Contains("layer: MatchLayer", states[1]);
        // During matchmaking the AI names still show as question marks.
        Assert.Contains("_name_1: ???", states[1]);
        Assert.Contains("layer: MergeLayer", states[2]);
        Assert.Contains("layer: RunLayer", states[3]);
        Assert.Matches("Name_Boxex: User_\\w+ ", states[3]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheMatchCountsDownWhileBallsBumpFallAndScore()
    {
        // The bumped AI ball leaves Dead and falls into waterDown for one kill; 600 + 10 + 10 +
        // 3700 = 4320 frames passes the 4300 the match needs.
        var output = StartRun.Run(War + "frames 600; swipe 300 0; frames 10; contact AIBall_0 Ball; leave AIBall_0 Dead; "
            + "contact AIBall_0 waterDown; frames 10; state; frames 3700; state", StartRun.Reached(7));
        var states = output.Split("> state");
        // 5\d accepts 50 to 59 seconds left.
        Assert.Matches("warTime: 5\\dS", states[1]);
        Assert.Contains("KillNumT: 击杀：1", states[1]);
        Assert.Contains("layer: MatchResultLayer", states[2]);
        Assert.Contains("KillnumT: 1", states[2]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void AFirstPlacePaysItsRewardsAndUploadsTheScore()
    {
        var data = StartRun.Reached(7);
        var output = StartRun.Run(War + "frames 600; contact AIBall_0 Ball; contact AIBall_0 waterDown; frames 3700; "
            + "click MatchResultLayer OnBtnListener ReturnMainBtn; frames 300; state", data);
        Assert.Contains("figures: coins=22 diamonds=5", output);
        var server = File.ReadAllText(Path.Combine(data, "server-players.json"));
        // \s* lets the whitespace between the saved fields vary.
        Assert.Matches("\"kill\": 1,\\s*\"successNum\": 1,\\s*\"gameNum\": 1", server);
    }

    [Fact]
    public void ASecondMatchShowsItsOwnPodium()
    {
        var data = StartRun.Reached(7);
        // 4300 frames end the first match; AgainBtn starts a second, and 4400 more end it.
        var output = StartRun.Run(War + "frames 4300; click MatchResultLayer OnBtnListener AgainBtn; frames 4400; state", data);
        var last = output.Substring(output.LastIndexOf("> state"));
        // [1] takes the second NameT line on the last result screen; the podium's second name must
        // be that player.
        var second = Regex.Matches(last, "NameT: (.+)")[1].Groups[1].Value;
        Assert.Contains("RankNameList_1: " + second, last);
        // Both matches were won, and both wins are kept.
        lock (StartRun.SaveLock)
        {
            Settings.PrefsFile = Path.Combine(data, "playerprefs.txt");
            // A count of 2 shows the second win was added to the first, not written over it.
            Assert.Equal(2, StartRun.Reopen().warWinTimes);
        }
    }

    [Fact]
    public void APausedMatchStopsItsCountdownUntilItGoesOn()
    {
        var output = StartRun.Run(War + "frames 700; click RunLayer OnBtnListener PauseBtn; state; frames 600; state; "
            + "click RunLayer OnBtnListener GoOnBtn; frames 60; state", StartRun.Reached(7));
        // Three readings: at pause, still the same 600 frames later, and one second less 60 frames
        // after going on.
        var t = Regex.Matches(output, "warTime: (\\d+)S").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(new[] { t[0], t[0], t[0] - 1 }, t);
    }

    [Fact]
    public void GearsHitLateInTheMatchAreNotRebuiltAfterIt()
    {
        // The gears are hit at 3700 frames; 1200 frames later the match is over, and a contact
        // with Chilun must fail because no gear was rebuilt.
        var output = StartRun.Run(War + "frames 3700; contact AIBall_0 Chilun; contact AIBall_1 Chilun; frames 1200; "
            + "state; contact Ball Chilun", StartRun.Reached(7));
        Assert.Contains("error: no active object named Chilun", output.Substring(output.LastIndexOf("> state")));
    }

    [Fact]
    public void AnAIBallThatHitsTheGearShedsItsBoxesOnce()
    {
        // Eight bumps of AIBall_0 into the player's Ball, each followed by 150 frames, come before
        // the gear hit.
        var bumps = string.Concat(Enumerable.Repeat("contact AIBall_0 Ball; leave Ball Dead; frames 150; ", 8));
        var states = StartRun.Run(War + "frames 700; " + bumps + "state; contact AIBall_0 Chilun; frames 1; state", StartRun.Reached(7)).Split("> state");
        // Boxes takes the largest box count among the board rows.
        int Boxes(string s) => Regex.Matches(s, "Name_Boxex: User_\\w+ +(\\d+)").Max(m => int.Parse(m.Groups[1].Value));
        var before = Boxes(states[1]);
        // The gear sheds 40 percent, cut down by the int cast: with 7 boxes, 7 - (int)2.8 = 7 - 2
        // = 5.
        Assert.Equal(before - (int)(before * 0.4f), Boxes(states[2]));
    }
}
