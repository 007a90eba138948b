using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the start as a player would: a separate process, commands on its standard input.</summary>
public static class StartRun
{
    public static string NewDataDir()
    {
        var d = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        Directory.CreateDirectory(d);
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
