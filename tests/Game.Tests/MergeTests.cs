/*
 * Exercises the merge hub through the game process. The helpers build drag commands between parks
 * by full scene path: a move or merge between parks, a sale by dropping a ball on des, or a
 * purchase through PayBtn and the gift. Merged is the shared opening, where the balls in parks 0
 * and 1 merge and the merge panel closes. Asserts read the printed figures and panel fields.
 */
using Xunit;

public class MergeTests
{
    /// <summary>
    /// The trailing space lets a button name follow directly.
    /// </summary>
    const string M = "click MergeLayer OnBtnListener ";
    const string Park = "UIMgr/_layerRoot/MergeLayer/LayoutPark/Park";

    /// <summary>
    /// With onBall false the target is the park itself, for moving into an empty park; with true it
    /// is the ball already there, which asks for a merge.
    /// </summary>
    static string Drag(int from, int to, bool onBall = true) { return "drag " + Park + from + "/ballParent/ball(Clone) " + Park + to + (onBall ? "/ballParent/ball(Clone)" : "") + "; frames 1; "; }
    /// <summary>
    /// Dropping on des sells the ball; 100 frames let the sale settle before the next command.
    /// </summary>
    static string Sell(int from) { return "drag " + Park + from + "/ballParent/ball(Clone) UIMgr/_layerRoot/MergeLayer/des; frames 100; "; }
    /// <summary>
    /// Repeat joins n copies, so Buy(4) presses PayBtn and opens the gift four times, waiting 25
    /// frames after each.
    /// </summary>
    static string Buy(int n) { return string.Concat(System.Linq.Enumerable.Repeat(M + "PayBtn; frames 1; click GiftBox CreateBall; frames 25; ", n)); }
    // The two first balls merged into a new top level 2, its panel closed.
    const string Merged = "frames 100; drag " + Park + "0/ballParent/ball(Clone) " + Park + "1/ballParent/ball(Clone); frames 40; " + M + "CloseMergeBtn; ";

    [Fact]
    public void BallsEarnMoveMergeAndSell()
    {
        // After 500 frames the starting balls have earned coins=50; moving ball 0 to park 2,
        // merging ball 1 into it and selling the result brings coins to 1650 and the top ball to
        // 2.
        var output = StartRun.Run("frames 500; state; " + Drag(0, 2, false) + Drag(1, 2) + "frames 40; state; " + M + "CloseMergeBtn; " + Sell(2) + "state");
        Assert.Contains("coins=50 diamonds=0 hearts=3 keys=0 level=1 ball=1", output);
        Assert.Contains("mergeName: Ball 2", output);
        Assert.Contains("coins=1650 diamonds=0 hearts=3 keys=0 level=1 ball=2", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void BoughtBallComesInAGiftAndRaisesThePrice()
    {
        // The gift's park takes a moved ball again once the gift has opened.
        var output = StartRun.Run(Merged + Sell(1) + Buy(1) + "state; " + Drag(0, 1, false) + Drag(1, 0, false) + Sell(0) + "state");
        Assert.Contains("_coinNum: 107", output);
        Assert.Contains("_id: 1", output);
        Assert.Contains("coins=1500 ", output);
        Assert.Contains("coins=1607", output);
        Assert.DoesNotContain("error:", output);
    }

    [Fact]
    public void StripChoosesTheBall()
    {
        // Dragging ScrollHelper onto itself is a swipe of zero length; the strip must still choose
        // Ball 1.
        var output = StartRun.Run(Merged + "drag UIMgr/_layerRoot/MergeLayer/ScrollHelper UIMgr/_layerRoot/MergeLayer/ScrollHelper; press MergeLayer ChooseBtn; state");
        Assert.Contains("_ballName: Ball 1", output);
        Assert.Contains("level=1 ball=1", output);
    }

    [Fact]
    public void StripChoosesTheSwipedBallAfterTheArrowsMoved()
    {
        // Two right-arrow presses move the strip between the swipe and ChooseBtn, yet the choice
        // must stay on ball 1.
        var output = StartRun.Run(Merged + "drag UIMgr/_layerRoot/MergeLayer/ScrollHelper UIMgr/_layerRoot/MergeLayer/ScrollHelper; "
            + "click ScrollHelper BtnRightGo; click ScrollHelper BtnRightGo; press MergeLayer ChooseBtn; state");
        Assert.Contains("level=1 ball=1", output);
    }

    [Fact]
    public void MergeBelowTheTopLevelUpsThePlayerAndOffersTheTopBall()
    {
        // The merges after Buy(4) and Buy(2) end in a merge below the top level; the ad button on
        // AdvancedDlg then collects the offered top ball and diamonds reach 4.
        var output = StartRun.Run(Merged + Sell(1) + Buy(4) + Drag(0, 1) + Drag(2, 3) + "frames 60; " + Drag(1, 3) + "frames 40; " + M + "CloseMergeBtn; "
            + Sell(3) + Buy(2) + Drag(0, 1) + "frames 60; state; click AdvancedDlg BtnClickList AdReceiveBtn; frames 90; state");
        Assert.Contains("upPark: 球坪+1", output);
        Assert.Contains("level=2 ball=3", output);
        Assert.Contains("nowBallName: Ball 2", output);
        Assert.Contains("maxBallName: Ball 3", output);
        Assert.Contains("_id: 3", output);
        Assert.Contains("diamonds=4 ", output);
    }

    [Fact]
    public void ChestSpendsAKeyForAPrize()
    {
        // With no key the screen shows its video offer: a hidden button cannot be pressed.
        var output = StartRun.Run("frames 100; " + M + "BoxBtn; frames 2; press BoxUI WatchKeyBtn; click BoxUI WatchForKey; frames 3; click BoxInfo OnBtn; frames 5; state");
        // Every press and click must find an active button, so no error line may appear.
        Assert.DoesNotContain("error:", output);
        Assert.Contains("keys=2", output);
        Assert.Contains("numText: ", output);
    }

    [Fact]
    public void TopBarVideoPaysTwoHeartsOrSixAfterTheTriplingVideo()
    {
        var output = StartRun.Run("frames 100; click ShowCoinInfo ShowAdforXin; frames 150; click OpenBoxDlg onBtnLisenter CloseBtn; frames 100; state; "
            + "click ShowCoinInfo ShowAdforXin; frames 10; click OpenBoxDlg onBtnLisenter WatchForBtn; frames 100; state");
        // Splitting on "> state" leaves the text before the first state in [0], so [1] and [2] are
        // the two states.
        var states = output.Split("> state");
        // Hearts start at 3: the plain video adds 2 for 5, and the tripled one adds 6 for 11.
        Assert.Contains("hearts=5 ", states[1]);
        Assert.Contains("hearts=11 ", states[2]);
    }

    [Fact]
    public void HoldingTheShowcasesRotateButtonLetsTheFingerTurnTheBall()
    {
        // Only the swipe between pointer-down and pointer-up may turn the ball; the output is cut
        // into before, held and after slices.
        var output = StartRun.Run("frames 100; swipe 100 0; frames 6; click ButtonPressed OnPointerDown; swipe 100 0; frames 6; click ButtonPressed OnPointerUp; swipe 100 0; frames 6");
        var held = output.IndexOf("> click ButtonPressed OnPointerDown");
        var released = output.IndexOf("> click ButtonPressed OnPointerUp");
        Assert.DoesNotContain("向左", output.Substring(0, held));
        Assert.Contains("向左", output.Substring(held, released - held));
        Assert.DoesNotContain("向左", output.Substring(released));
    }

    [Fact]
    public void DailyTaskPaysItsDiamondsOnce()
    {
        // Five XinBtn presses fill the daily task to 5/5.
        var ads = string.Concat(System.Linq.Enumerable.Repeat("click CheckLayer OnBtnListener XinBtn; frames 2; ", 5));
        // The second GetBtn press must fail, since the button is no longer active once the task
        // has paid.
        var output = StartRun.Run("frames 100; " + M + "MoreBtn; " + ads + "click CheckLayer OnBtnListener ReturnMergeBtn; " + M + "MaskBtn; press MergeLayer GetBtn; frames 100; state; press MergeLayer GetBtn", StartRun.Reached(7));
        Assert.Contains("maskPercent: 5/5", output);
        Assert.Contains("diamonds=10 ", output);
        Assert.Contains("error: no active GetBtn", output);
    }

    [Fact]
    public void HubOpensTheOtherScreens()
    {
        var back = "click UIMgr ShowLayer MergeLayer; ";
        // The Escape key closes RewardDlg before RankBtn is clicked.
        var output = StartRun.Run("frames 100; " + M + "PointBtn; state; " + back + M + "WarBtn; state; " + back + M + "RewardBtn; state; key Escape; frames 2; " + M + "RankBtn; state", StartRun.Reached(7));
        Assert.Contains("layer: PointLayer", output);
        Assert.Contains("layer: MatchLayer", output);
        Assert.Contains("dialog: RewardDlg", output);
        Assert.Contains("panel: ranking", output);
    }
}
