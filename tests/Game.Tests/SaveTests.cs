using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class SaveTests
{
    /// <summary>What a new process sees: the prefs read again from their file, GameData decrypted again.</summary>
    static AppData Reopen()
    {
        typeof(PlayerPrefs).GetMethod("Reload", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        typeof(GameData).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        return new AppData();
    }

    [Fact]
    public void SavedProgressComesBackInAFreshAppData()
    {
        Settings.PrefsFile = Path.Combine(Path.GetTempPath(), "save-test-" + Path.GetRandomFileName(), "prefs.txt");
        var data = Reopen();
        data.CoinNum = 1234.5;
        data.curTank = 3;
        data.ballLv[1] = 7;
        data.coinRatesDic[2] = 4;
        data.nickName = "Ann";
        data.isMusicOn = false;
        data.SaveData();
        PlayerPrefs.Save();
        Assert.DoesNotContain("Ann", File.ReadAllText(Settings.PrefsFile));

        var again = Reopen();
        Assert.Equal(1234.5, again.CoinNum);
        Assert.Equal(3, again.curTank);
        Assert.Equal(7, again.ballLv[1]);
        Assert.Equal(4, again.coinRatesDic[2]);
        Assert.Equal("Ann", again.nickName);
        Assert.False(again.isMusicOn);
    }
}
