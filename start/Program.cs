// The start: what Unity and the game's scene files do, on the engine stand-in. It registers the scene
// builders, calls the game's [RuntimeInitializeOnLoadMethod] methods, then runs frames and reads commands
// (one a line) from standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        Boot();
        Commands.Run(Console.In, Console.Out);
        return 0;
    }

    public static void Boot()
    {
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Scenes.Register();
        UnityEngine.StandIn.SdkController.Register();
        UnityEngine.StandIn.GameServers.Start();
        foreach (var m in typeof(UIMgr).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
    }
}
