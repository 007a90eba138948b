/*
 * Checks start-up, saved progress and the back key by running the game process on a new empty data
 * folder or on one saved at level 7, then reading its printed state.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsTheSplashThenTheMergeScreen()
    {
        var output = StartRun.Run("frames 20; state; frames 100; state");
        var splash = output.IndexOf("layer: SplashLayer");
        Assert.True(splash >= 0, output);
        // Looking for MergeLayer only after the splash index requires the splash first, then the
        // merge screen.
        Assert.Contains("layer: MergeLayer", output.Substring(splash));
        Assert.Contains("loadSliderText: 100%", output);
        Assert.Contains("第一次登陆", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ProgressIsKeptBetweenStarts()
    {
        // Both runs use the same folder, so the second process starts from what the first one
        // saved.
        var data = StartRun.Reached(7);
        var first = StartRun.Run("frames 100; click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener XinBtn; frames 150; state", data);
        Assert.Contains("figures: coins=0 diamonds=0 hearts=5 keys=0 level=1 ball=1", first);
        var second = StartRun.Run("frames 100; state", data);
        Assert.Contains("figures: coins=0 diamonds=0 hearts=5 keys=0 level=1 ball=1", second);
    }

    [Fact]
    public void BackKeyClosesTheOpenDialog()
    {
        var output = StartRun.Run("frames 100; click MergeLayer OnBtnListener SetBtn; frames 1; state; key Escape; frames 2; state");
        var open = output.IndexOf("dialog: SetDlg");
        Assert.True(open >= 0, output);
        // Skipping 10 characters lands inside the 14-character "dialog: SetDlg" just found, so
        // only a second occurrence after Escape could match.
        Assert.DoesNotContain("dialog: SetDlg", output.Substring(open + 10));
    }
}
