/*
 * Plays level mode through the game process. ToLevel opens the level list, presses the trial
 * level's button and taps to start. Each test then feeds contacts between Ball and named course
 * objects, with frame waits. Asserts read the echoed commands and printed states in order. Two
 * tests also reopen the saved prefs under SaveLock to check which levels were saved.
 */
using System.IO;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The level mode through the start: level 0 (the trial level) is one road, its boxes, key, pads and end checkpoint.</summary>
public class LevelTests
{
    /// <summary>
    /// press names a button and an index among its active copies; ExpBtn 0 is the trial level, and
    /// the pointer-down click is the tap that starts the run.
    /// </summary>
    const string ToLevel = "click MergeLayer OnBtnListener PointBtn; frames 1; press PointLayer ExpBtn 0; frames 1; click OnButtonPressed OnPointerDown; ";
    /// <summary>
    /// The 100 frames let the splash give way to the merge screen before the first click.
    /// </summary>
    const string Play = "frames 100; " + ToLevel;

    [Fact]
    public void TheLevelListShowsTheLevelsAndStartsTheOneTapped()
    {
        // A new player's list: the tutorial's StarBtn, the trial level's ExpBtn; level 1 is locked, its buttons hidden.
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener PointBtn; frames 1; state; press PointLayer StarBtn 1; frames 1; "
            + "press PointLayer ExpBtn 0; frames 1; state");
        var list = output.IndexOf("layer: PointLayer");
        Assert.True(list >= 0, output);
        // locked marks the echoed StarBtn 1 press; the text from there up to the ExpBtn press must
        // hold no start-level SDK call, so the locked press started nothing.
        var locked = output.IndexOf("> press PointLayer StarBtn 1");
        Assert.Contains("error: no active StarBtn number 1", output);
        Assert.DoesNotContain("uMStartLevel", output.Substring(locked, output.IndexOf("> press PointLayer ExpBtn") - locked));
        Assert.Contains("point: 第1关", output);
        Assert.Contains("point: 金币关", output);
        Assert.Contains("SDK uMStartLevel: level-0", output);
        Assert.Contains("layer: MainLayer", output.Substring(list));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheLevelListShowsTheTutorialAgainAfterGoalsList()
    {
        // Going through the goal game's level list and back first, StarBtn 0 on the level list
        // must still start the tutorial, reported to the SDK as level -1.
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener GoalGameBtn; click PointLayer onBtnLisenter ReturnBtn; "
            + "click CheckLayer OnBtnListener ReturnMergeBtn; click MergeLayer OnBtnListener PointBtn; frames 1; press PointLayer StarBtn 0", StartRun.Reached(7));
        Assert.Contains("SDK uMStartLevel: level--1", output);
    }

    [Fact]
    public void TheTapStartsTheRunAndTheBallTakesAKeyAndPassesTheCheckpoint()
    {
        // Contacts are fed by name, so no physics has to run: touching Key(Clone) raises keys to 1
        // and EndStop passes the checkpoint with the success sound.
        var output = StartRun.Run(Play + "frames 100; state; contact Ball Key(Clone); contact Ball EndStop; frames 120; state");
        Assert.Contains("layer: RunLayer", output);
        Assert.Contains("SoundsEffect/Success0.wav", output);
        Assert.Contains("keys=1", output);
        Assert.DoesNotContain("dialog:", output);
    }

    [Fact]
    public void TheSkillEarnedOnTheModeScreenIsSpentOnTheSaucers()
    {
        // R_propBtn on the mode screen earns the skill through the box dialog; after closing it
        // and returning, the run's SkillInfo must show one skill.
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener R_propBtn; frames 10; "
            + "click OpenBoxDlg onBtnLisenter CloseBtn; frames 150; click CheckLayer OnBtnListener ReturnMergeBtn; "
            + ToLevel + "frames 10; state; click SkillInfo SkillBtn; frames 30; state; contact Skill_0(Clone) Box_0(Clone)", StartRun.Reached(7));
        // Everything from the first skillNum: 1 on is the run with the skill held; spending it on
        // Box_0 must show no ad, no contact error and leave 0.
        var run = output.IndexOf("skillNum: 1");
        Assert.True(run >= 0, output);
        var used = output.Substring(run);
        Assert.Contains("uMStatistics: 66", used);
        Assert.DoesNotContain("ShowAd", used);
        Assert.Contains("skillNum: 0", used);
        Assert.DoesNotContain("no contact", used);
        Assert.DoesNotContain("error", used);
    }

    [Fact]
    public void AFailedCheckpointOffersARevive_AndAMissedJumpAfterItEndsTheRun()
    {
        // EndStop after only 30 frames fails the checkpoint short of its target and brings up
        // ReliveDlg; after the revive, a Jump contact is missed and the run ends on the result
        // screen.
        var output = StartRun.Run(Play + "frames 30; contact Ball EndStop; frames 400; state; click ReliveDlg OnBtnListener ReliveBtn; frames 30; state; "
            + "contact Ball Jump; frames 400; state; click ResultLayer OnBtnListener ReturnMainBtn; frames 1; state");
        var revive = output.IndexOf("dialog: ReliveDlg");
        Assert.True(revive >= 0, output);
        // The revive text counts progress out of 10 toward the target.
        Assert.Contains("/10</color> 离目标还差", output);
        var after = output.Substring(revive);
        Assert.Contains("hearts=2", after);
        Assert.Contains("SoundsEffect/VO_Ready.wav", after);
        Assert.Contains("SoundsEffect/VO_GO.wav", after);
        var result = after.IndexOf("layer: ResultLayer");
        Assert.True(result >= 0, output);
        Assert.Contains("currentPoint: 第0关", after);
        Assert.Contains("layer: MergeLayer", after.Substring(result));
        // The failed level pays nothing: coins and diamonds stay 0 back on the merge screen.
        Assert.Contains("coins=0 diamonds=0", after.Substring(result));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void PassingTheLevelShowsItsStarsPaysTheRewardAndUnlocksTheNext()
    {
        var output = StartRun.Run(Play + "frames 100; contact Ball EndStop; frames 800; state; click ResultLayer OnBtnListener GetBtn; frames 200; state; "
            + "click MergeLayer OnBtnListener PointBtn; frames 10; state");
        var result = output.IndexOf("layer: ResultLayer");
        Assert.True(result >= 0, output);
        Assert.Contains("diaNumT: 钻石+2", output);
        Assert.Contains("currentPoint: 体验关", output);
        Assert.Contains("SoundsEffect/Star3.wav", output);
        // Searching on from the result index ties the paid figures, star text and unlock sound to
        // the merge screen shown after GetBtn.
        var paid = output.IndexOf("layer: MergeLayer", result);
        Assert.True(paid >= 0, output);
        Assert.Contains("diamonds=2 hearts=3 keys=1", output.Substring(paid));
        Assert.Contains("星级表现：<color=#239DB8>3</color> / 3", output.Substring(paid));
        Assert.Contains("SoundsEffect/Jiesuo.wav", output.Substring(paid));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void WarAndTheMoreModesOpenOnlyOnceTheirLevelsArePassed()
    {
        const string Gates = "click MergeLayer OnBtnListener WarBtn; click MergeLayer OnBtnListener MoreBtn; state; ";
        // With no level progress, neither button may leave MergeLayer.
        var fresh = StartRun.Run("frames 100; " + Gates);
        Assert.Contains("layer: MergeLayer", fresh.Substring(fresh.LastIndexOf("> state")));

        // Reached(4) saves furthest level 4, so isOpenWar is false because 4 < 5; passing level 1
        // through stop1 and EndStop must then open war.
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener PointBtn; frames 1; press PointLayer StarBtn 1; frames 1; click OnButtonPressed OnPointerDown; "
            + "frames 600; contact Ball stop1; frames 800; contact Ball EndStop; frames 800; state; click ResultLayer OnBtnListener GetBtn; frames 200; "
            + "click MergeLayer OnBtnListener WarBtn; state", StartRun.Reached(4));
        Assert.Contains("layer: ResultLayer", output);
        Assert.Contains("layer: MatchLayer", output.Substring(output.LastIndexOf("> state")));
    }

    [Fact]
    public void ASecondRunOfJumpPadsAimsFromItsFirstPad()
    {
        // OutJump leaves the first run of pads; the Jump after it starts a second run, and the
        // game must stay on RunLayer without an exception.
        var output = StartRun.Run(Play + "frames 100; contact Ball Jump; frames 5; contact Ball Jump; frames 5; contact Ball Jump; frames 5; "
            + "contact Ball OutJump; frames 5; contact Ball Jump; frames 30; state");
        Assert.Contains("layer: RunLayer", output.Substring(output.LastIndexOf("> state")));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ABallSteeredAsideEndsTheFastEndStretchOnceBackInTheMiddle()
    {
        // Back at x = 0 the ball runs the rest at its own speed, as one that was never steered does.
        var output = StartRun.Run(Play + "frames 100; swipe 300 0; frames 10; contact Ball EndStop; frames 415; state; frames 30; state");
        var late = output.IndexOf("> frames 30");
        Assert.DoesNotContain("layer: ResultLayer", output.Substring(0, late));
        Assert.Contains("layer: ResultLayer", output.Substring(late));
    }

    [Fact]
    public void ACoinStopPassesTheLevelAndUnlocksTheNext()
    {
        // Reached(5) saves furthest level 5: war is open, the more modes are shut.
        var data = StartRun.Reached(5);
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener PointBtn; frames 1; press PointLayer StarBtn 1; frames 1; "
            + "click OnButtonPressed OnPointerDown; frames 100; contact Ball CoinStop; frames 300; state", data);
        Assert.Contains("layer: ResultLayer", output);
        // Reopen reloads the prefs this process shares with other tests, so the file path is set
        // and read inside SaveLock.
        lock (StartRun.SaveLock)
        {
            Settings.PrefsFile = Path.Combine(data, "playerprefs.txt");
            var saved = StartRun.Reopen();
            // After the CoinStop pass, isLock[6] must read 1 while isLock[4] stays 0.
            Assert.Equal(1, saved.isLock[6]);
            Assert.Equal(0, saved.isLock[4]);
        }
    }
}
