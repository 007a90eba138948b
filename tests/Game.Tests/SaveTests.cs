/*
 * Checks AppData persistence inside the test process. Each test points the prefs at a new
 * temporary file under SaveLock and writes through AppData or GameData. StartRun.Reopen then
 * reloads that file and drops the GameData instance, as a new start would.
 */
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SavedProgressComesBackInAFreshAppData()
    {
        lock (StartRun.SaveLock)
        {
            Settings.PrefsFile = Path.Combine(Path.GetTempPath(), "save-test-" + Path.GetRandomFileName(), "prefs.txt");
            var data = StartRun.Reopen();
            data.CoinNum = 1234.5;
            data.curTank = 3;
            data.ballLv[1] = 7;
            data.coinRatesDic[2] = 4;
            data.nickName = "Ann";
            data.isMusicOn = false;
            data.SaveData();
            PlayerPrefs.Save();
            // The nickname must not appear as plain text in the prefs file, yet must come back
            // after reopening.
            Assert.DoesNotContain("Ann", File.ReadAllText(Settings.PrefsFile));

            var again = StartRun.Reopen();
            Assert.Equal(1234.5, again.CoinNum);
            Assert.Equal(3, again.curTank);
            Assert.Equal(7, again.ballLv[1]);
            Assert.Equal(4, again.coinRatesDic[2]);
            Assert.Equal("Ann", again.nickName);
            Assert.False(again.isMusicOn);
        }
    }

    [Fact]
    public void ClearedDataStaysCleared()
    {
        lock (StartRun.SaveLock)
        {
            Settings.PrefsFile = Path.Combine(Path.GetTempPath(), "save-test-" + Path.GetRandomFileName(), "prefs.txt");
            StartRun.Reopen();
            GameData._instance.SetInt("logInNum", 3);
            GameData._instance.ClearData();
            Assert.Equal(0, GameData._instance.GetInt("logInNum", 0));
            // A key written after ClearData must not bring the cleared logInNum back on the next
            // reopen.
            GameData._instance.SetInt("getReward", 1);
            StartRun.Reopen();
            Assert.Equal(0, GameData._instance.GetInt("logInNum", 0));
        }
    }
}
