using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>Runs the start as a player would: a separate process, commands on its standard input.</summary>
public static class StartRun
{
    public static string NewDataDir()
    {
        var d = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        Directory.CreateDirectory(d);
        return d;
    }

    /// <summary>Guards the prefs file and the game's data, which the tests share in this process.</summary>
    public static readonly object SaveLock = new object();

    /// <summary>What a new process sees: the prefs read again from their file, GameData decrypted again.</summary>
    public static AppData Reopen()
    {
        typeof(PlayerPrefs).GetMethod("Reload", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        typeof(GameData).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        return new AppData();
    }

    /// <summary>
    /// A new data folder holding the saved progress of a player whose furthest level is maxPoint, written
    /// through the game's AppData, with war and the more modes open from levels 5 and 7 as the game opens them,
    /// and what <paramref name="more"/> sets.
    /// </summary>
    public static string Reached(int maxPoint, Action<AppData> more = null)
    {
        var d = NewDataDir();
        lock (SaveLock)
        {
            Settings.PrefsFile = Path.Combine(d, "playerprefs.txt");
            var data = Reopen();
            data.MaxPoint = maxPoint;
            data.isOpenWar = maxPoint >= 5;
            data.isOpenMore = maxPoint >= 7;
            more?.Invoke(data);
            data.SaveData();
            PlayerPrefs.Save();
        }
        return d;
    }

    public static string Run(string commands, string dataDir = null)
    {
        var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        psi.Environment["STANDIN_DATA"] = dataDir ?? NewDataDir();
        using (var p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            var output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
            p.StandardInput.Close();
            if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("the start did not finish"); }
            return output.Result + err.Result;
        }
    }
}
