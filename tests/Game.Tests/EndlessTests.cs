/*
 * Endless, jump and goal mode runs are scripted through StartRun.Run, and assertions are made on
 * the returned output. Modes opens the mode menu after 100 frames, and Tap sends a pointer-down to
 * OnButtonPressed. Contact commands stand in for collisions between named objects. Saved data from
 * StartRun.Reached(7, ...) is shared between runs where a result must survive a restart.
 */
using System.Linq;
using Xunit;

public class EndlessTests
{
    const string Modes = "frames 100; click MergeLayer OnBtnListener MoreBtn; frames 5; ";
    const string Tap = "click OnButtonPressed OnPointerDown; ";

    [Fact]
    public void EndlessRunRevivesThenPaysDoubleCoinsForANewRecord()
    {
        var output = StartRun.Run(Modes + "click CheckLayer OnBtnListener EndlessGameBtn; frames 10; " + Tap + "frames 150; contact Ball Other_1(Clone); "
            + "contact Ball Item_Obs; frames 100; state; click ReliveDlg OnBtnListener ReliveBtn; frames 30; contact Ball Item_Obs; frames 100; state; "
            + "click ResultLayer OnBtnListener DoubleGetBtn; frames 100; state", StartRun.Reached(7));
        Assert.Contains("dialog: ReliveDlg", output);
        Assert.Contains("text2: 新记录", output);
        Assert.Contains("endlessCoinNum: 金币+2", output);
        // The result screen offered 金币+2, and DoubleGetBtn must leave 4 coins, twice that amount.
        Assert.Contains("coins=4 diamonds=0 hearts=2", output);
    }

    [Fact]
    public void FirstRunStopsForTheBigMoveThenStreamsTheRoad()
    {
        var output = StartRun.Run(Modes + "click CheckLayer OnBtnListener EndlessGameBtn; frames 10; " + Tap + "frames 400; press GoalRunLayer r_Btn; frames 800", StartRun.Reached(7));
        var press = output.IndexOf("> press GoalRunLayer");
        // The output is cut at the echoed press: the next-segment text may appear only after r_Btn
        // has been pressed.
        Assert.DoesNotContain("下一段", output.Substring(0, press));
        Assert.Contains("下一段", output.Substring(press));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void JumpLevelIsClearedOnTheLastPlatformAndPaysDiamonds()
    {
        // Eighteen platform landings are repeated, each followed by 33 frames.
        var landings = string.Concat(Enumerable.Repeat("contact JumpBallInfo/player TiaoBan; frames 33; ", 18));
        var output = StartRun.Run(Modes + "click CheckLayer OnBtnListener JumpGameBtn; frames 10; press PointLayer StarBtn 0; frames 60; " + Tap + "frames 33; "
            + "contact JumpBallInfo/player jump_xin; " + landings + "state; contact JumpBallInfo/player TiaoBan; frames 300; state; "
            + "click ResultLayer OnBtnListener GetBtn; frames 100; state", StartRun.Reached(7));
        // These asserts search the whole output, so the 19 may come from either dump.
        Assert.Contains("jumpNumT: 19", output);
        Assert.Contains("第1关2星通关", output);
        Assert.Contains("text2: 完美通关", output);
        Assert.Contains("diaNumT: 钻石+2", output);
        // GetBtn pays the 钻石+2 shown, undoubled, so the count rises from 0 to 2.
        Assert.Contains("coins=0 diamonds=2", output);
    }

    [Fact]
    public void VideosUnlockBothModesForGood()
    {
        var data = StartRun.Reached(7);
        var first = StartRun.Run(Modes + "state; click CheckLayer OnBtnListener AdBtn1; frames 5; click CheckLayer OnBtnListener AdBtn2; frames 5; state", data);
        Assert.Contains("endlessPeopleNum", first);
        // Only the last CheckLayer dump of the first run, and the whole second run, must lack
        // PeopleNum, so the unlock has to be saved.
        Assert.DoesNotContain("PeopleNum", first.Substring(first.LastIndexOf("layer: CheckLayer")));
        var second = StartRun.Run(Modes + "state", data);
        Assert.DoesNotContain("PeopleNum", second);
    }

    [Fact]
    public void TheBigMoveButtonShowsOnlyInEndlessOnceItsTutorialIsPassed()
    {
        const string Run = "click CheckLayer OnBtnListener EndlessGameBtn; frames 10; " + Tap;
        const string End = "frames 500; contact Ball Item_Obs; frames 100; click ReliveDlg OnBtnListener CloseBtn; frames 100; click ResultLayer OnBtnListener GetBtn; frames 100; ";
        // One big-move prop is seeded into the saved data.
        var data = StartRun.Reached(7, d => d.R_propNum = 1);
        var first = StartRun.Run(Modes + Run + "frames 400; press GoalRunLayer r_Btn; " + End
            + "click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener GoalGameBtn; press PointLayer StarBtn 0; frames 5; press GoalRunLayer r_Btn", data);
        // In goal mode the button must be reported as not active, even after its tutorial has been
        // passed in endless mode.
        Assert.Contains("error: no active r_Btn", first.Substring(first.LastIndexOf("> press")));

        var second = StartRun.Run(Modes + "state; " + Run + "frames 60; press GoalRunLayer r_Btn; " + End + "click MergeLayer OnBtnListener MoreBtn; frames 1; state", data);
        // Dump 1 is before the endless run and dump 2 is after it, so pressing r_Btn uses the prop
        // and the count falls from 1 to 0.
        Assert.Contains("propT: 1", second.Split("> state")[1]);
        Assert.Contains("propT: 0", second.Split("> state")[2]);
        Assert.DoesNotContain("Exception", first + second);
    }
}
