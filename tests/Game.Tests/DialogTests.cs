/*
 * Each test drives the game with a semicolon-separated script of commands passed to StartRun.Run
 * and checks the text the run returns. In that output each command is echoed after "> ", so the
 * marks "> state" split it into state dumps: After takes the text from the last dump on, and
 * Split("> state") indexes each dump in order. A data argument, from StartRun.NewDataDir or
 * StartRun.Reached, is given to runs that need seeded or shared saved state. Between them, the
 * tests cover check-in and reward dialogs, the trail and character shops, failed videos, settings,
 * sound and language.
 */
using System;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Every script starts with these 100 frames, so the first click comes after them.
    /// </summary>
    const string Launch = "frames 100; ";

    /// <summary>
    /// This throws ArgumentOutOfRangeException when the mark is absent, because LastIndexOf gives
    /// -1, so a missing dump fails the test loudly.
    /// </summary>
    static string After(string output, string mark) { return output.Substring(output.LastIndexOf(mark)); }

    [Fact]
    public void CheckInByVideoPaysTheDayOnce()
    {
        var o = StartRun.Run(Launch + "click MergeLayer OnBtnListener RewardBtn; frames 1; state; click RewardDlg WatchGet; frames 5; "
            + "click OpenBoxDlg onBtnLisenter CloseBtn; frames 150; click MergeLayer OnBtnListener RewardBtn; frames 1; state");
        Assert.Contains("current_0: 可领取\n  notyet_1: 未到", o);
        Assert.Contains("GetBtn: 领取", o);
        // Only the second dump counts here: the day has been paid once (diamonds=10), and the
        // dialog now offers only the come-back-tomorrow button.
        var again = After(o, "> state");
        Assert.Contains("diamonds=10 ", again);
        Assert.Contains("OkBtn: 明天再来", again);
        Assert.DoesNotContain("GetBtn", again);
    }

    [Fact]
    public void RewardRevealTriplesAfterAVideo()
    {
        var o = StartRun.Run(Launch + "click MergeLayer OnBtnListener RewardBtn; click RewardDlg GetReward; frames 5; state; "
            + "click OpenBoxDlg onBtnLisenter WatchForBtn; frames 150; state");
        Assert.Contains("dialog: OpenBoxDlg\n  propNum: 0\n  getButtonShow: 不差钱\n  RewardT: 钻石10", o);
        // The last dump must show 30 diamonds, three times the 10 offered in the first dump, after
        // the video button.
        Assert.Contains("diamonds=30 ", After(o, "> state"));
    }

    [Fact]
    public void EighthCheckInPaysTheFirstDayOfTheCycle()
    {
        // Each run seeds seven earlier check-ins and a last login of yesterday, written as
        // yyyyMMdd. Both claim paths must then show the reward of day one, 钻石10.
        Func<string, string> day8 = claim => StartRun.Run(Launch + "click MergeLayer OnBtnListener RewardBtn; click RewardDlg " + claim + "; frames 5; state",
            StartRun.Reached(0, d =>
            {
                GameData._instance.SetInt("logInNum", 7);
                GameData._instance.SetString("LastLogIn", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            }));
        Assert.Contains("RewardT: 钻石10", day8("GetReward"));
        Assert.Contains("RewardT: 钻石10", day8("WatchGet"));
    }

    [Fact]
    public void TrailShopBuysChoosesAndGivesFreeDiamonds()
    {
        const string Shop = "click SkinShow onBtnLisenter ";
        var o = StartRun.Run(Launch + "click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener TailBtn; "
            + Shop + "NextBtn; " + Shop + "PayBtn; state; " + Shop + "NextBtn; " + Shop + "PayBtn; state; "
            + Shop + "FreeDiamondBtn; frames 150; " + Shop + "LastBtn; " + Shop + "LastBtn; state; " + Shop + "ChooseBtn; state",
            StartRun.Reached(7, d => d.DiamondNum = 100));
        // The dumps are in script order, with states[0] holding the text before the first dump.
        // With 100 diamonds seeded, the first purchase leaves 0 and selects the trail, and the
        // second purchase meets the not-enough-diamonds notice. The free diamonds raise the count
        // from 0 to 20, and the trail reached by the two LastBtn presses must still be chosen.
        var states = o.Split("> state");
        Assert.Contains("tailName: 星空拖尾\n  Yixuan: 已选择", states[1]);
        Assert.Contains("diamonds=0 ", states[1]);
        Assert.Contains("tailName: 火焰拖尾\n  NoDiamondUI: 钻石不足", states[2]);
        Assert.Contains("tailName: 普通拖尾\n  ChooseBtn: 选择", states[3]);
        Assert.Contains("diamonds=20 ", states[3]);
        Assert.Contains("tailName: 普通拖尾\n  Yixuan: 已选择", states[4]);
    }

    [Fact]
    public void CharacterUnlocksByVideoAndAnUnlockedOneIsChosen()
    {
        var o = StartRun.Run(Launch + "click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener PeopleBtn; "
            + "press PeopleDlg itemBtn 2; frames 5; state; press PeopleDlg itemBtn 0; frames 1; state", StartRun.Reached(7));
        const string Locked = "  adShow: 看广告解锁\n", Chosen = "  seleck: 已选择\n";
        Assert.Contains("345-------角色2广告解锁", o);
        // These asserts match the exact order of the entries' lines just before "figures", so any
        // change in how the dump lists entries breaks them.
        Assert.Contains(Locked + Chosen + Locked + Locked + "figures", o);
        Assert.Contains(Chosen + Locked + Locked + Locked + "figures", After(o, "> state"));
    }

    [Fact]
    public void AFailedVideoLeavesTheCharacterAndTheTrailShopUsable()
    {
        // Fail answers the pending video with CallbackAd false. The test then checks that a second
        // press or a further tap still works, with no "error:" line in the output.
        const string Fail = "click SDKTool CallbackAd false; frames 5; ", Shop = "click SkinShow onBtnLisenter ";
        var people = StartRun.Run(Launch + "click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener PeopleBtn; "
            + "press PeopleDlg itemBtn 2; " + Fail + "press PeopleDlg itemBtn 2; frames 5", StartRun.Reached(7));
        Assert.Contains("345-------角色2广告解锁", people);
        var shop = StartRun.Run(Launch + "click MergeLayer OnBtnListener MoreBtn; click CheckLayer OnBtnListener TailBtn; "
            + Shop + "NextBtn; " + Shop + "PayBtn; " + Shop + "FreeDiamondBtn; " + Fail + "press SkinShow showParent", StartRun.Reached(7));
        Assert.Contains("钻石不足界面展示次数", shop);
        Assert.DoesNotContain("error:", shop);
    }

    [Fact]
    public void SettingsSwitchMusicAndEffectsAndAreKept()
    {
        var data = StartRun.NewDataDir();
        // Both runs share one data directory, so the switches turned off in the first run must
        // keep the second run silent.
        var first = StartRun.Run(Launch + "click MergeLayer OnBtnListener SetBtn; press SetDlg MusicToggle; press SetDlg PowerToggle", data);
        Assert.Contains("AudioSource.stop MusicMerge", first);
        var second = StartRun.Run(Launch + "click MergeLayer OnBtnListener SetBtn", data);
        Assert.DoesNotContain("AudioSource.play", second);
        Assert.DoesNotContain("AndroidNativeAudio.play", second);
    }

    [Fact]
    public void SoundPlaysMusicAndEffectsAndFollowsFocus()
    {
        var o = StartRun.Run(Launch + "click MergeLayer OnBtnListener SetBtn; click App OnApplicationFocus false; click App OnApplicationFocus true");
        Assert.Contains("AudioSource.play MusicMerge", o);
        Assert.Contains("AndroidNativeAudio.play SoundsEffect/Btn.wav", o);
        // The pause line must be directly followed by the echoed focus command and then the resume
        // line.
        Assert.Contains("AudioSource.pause MusicMerge\n> click App OnApplicationFocus true\nAudioSource.resume MusicMerge", o);
    }

    [Fact]
    public void ChangingLanguageChangesShownTexts()
    {
        // The first dump must show English texts and the second Chinese ones, after
        // ChangeLanguage.
        var o = StartRun.Run(Launch + "click MergeLayer OnBtnListener SetBtn; frames 1; state; click LocalizationManager ChangeLanguage ChineseSimplified; state");
        Assert.Contains("music: Music", o);
        Assert.Contains("title: Settings", o);
        var changed = After(o, "> state");
        Assert.Contains("music: 音乐", changed);
        Assert.Contains("title: 设置", changed);
    }
}
