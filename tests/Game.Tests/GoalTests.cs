/*
 * Drives the goal mini-game through the game process from a save at furthest level 7, where the
 * more modes are open. Each test starts with GoalLevel1, which opens the more-modes screen, picks
 * the goal game and starts its first level. Each test then adds contact, frame, click and state
 * commands. Asserts search the returned console text by position, using the index of a printed
 * layer or an echoed command to check only what came after it.
 */
using Xunit;

public class GoalTests
{
    /// <summary>
    /// Every command ends in "; ", which Run turns into a line break, so the trailing separator
    /// lets more commands be appended directly.
    /// </summary>
    const string GoalLevel1 = "frames 100; click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener GoalGameBtn; press PointLayer StarBtn 0; click OnButtonPressed OnPointerDown; frames 70; ";

    [Fact]
    public void GoalSongEndPassesTheLevelAndTheResultPaysDiamonds()
    {
        // After one ball lands InBox, the 3600-frame wait lets the level end on its own before
        // GetBtn collects the reward.
        var output = StartRun.Run(GoalLevel1 + "contact GoalItem_Ball(Clone) InBox; frames 3600; state; click ResultLayer OnBtnListener GetBtn; frames 120; state", StartRun.Reached(7));
        Assert.Contains("空心球...", output);
        var result = output.IndexOf("layer: ResultLayer");
        Assert.True(result >= 0, output);
        Assert.Contains("diaNumT: 钻石+2", output.Substring(result));
        Assert.Contains("currentPoint: 第1关", output.Substring(result));
        // Searching from the last echoed "> state" checks the figures after GetBtn, not the
        // earlier state printed on the result screen.
        Assert.Contains("diamonds=2", output.Substring(output.LastIndexOf("> state")));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void GoalMissesOfferARevive()
    {
        var miss = "contact GoalItem_Ball(Clone) LoseCube; ";
        // Three LoseCube contacts in a row bring up the revive dialog; a goal scored after
        // reviving must land with the dialog gone.
        var output = StartRun.Run(GoalLevel1 + miss + miss + miss + "frames 30; state; click ReliveDlg OnBtnListener ReliveBtn; frames 60; contact GoalItem_Ball(Clone) InBox; state", StartRun.Reached(7));
        var relive = output.IndexOf("dialog: ReliveDlg");
        Assert.True(relive >= 0, output);
        // Only text after the echoed ReliveBtn click is searched, so the dialog line printed
        // before it does not count against the next asserts.
        var after = output.Substring(output.IndexOf("> click ReliveDlg"));
        Assert.Contains("进球...", after);
        Assert.DoesNotContain("dialog: ReliveDlg", after);
        Assert.Contains("hearts=2", after);
    }

    [Fact]
    public void ShootBasketsMoveThePlayerOnToTheResult()
    {
        var bounces = "contact GoalItem_BSK(Clone) Plane; contact GoalItem_BSK(Clone) Plane; contact GoalItem_BSK(Clone) Plane; ";
        var basket = "swipe 40 300; frames 70; contact GoalItem_BSK(Clone) InBox; ";
        // Four shots are swiped: three baskets and, after the first, one LoseCube miss, so both
        // the missed and the passed messages must appear.
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener StartShootBtn; frames 5; "
            + basket + bounces + "frames 160; swipe 40 300; frames 70; contact GoalItem_BSK(Clone) LoseCube; " + bounces + "frames 100; "
            + basket + bounces + "frames 160; " + basket + "frames 100; state; click ResultLayer OnBtnListener GetBtn; frames 120; state", StartRun.Reached(7));
        Assert.Contains("未进...", output);
        Assert.Contains("过关...", output);
        Assert.Contains("layer: ResultLayer", output);
        Assert.Contains("diamonds=2", output.Substring(output.LastIndexOf("> state")));
        Assert.DoesNotContain("Exception", output);
    }
}
