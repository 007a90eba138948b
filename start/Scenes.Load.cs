// The objects of the scene "LoadScene": the managers that DontDestroyOnLoad keeps, and UIMgr with every
// layer and dialog under its roots.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static IEnumerable<Type> Subclasses<T>()
    {
        return typeof(UIMgr).Assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(T)).OrderBy(t => t.Name);
    }

    static Component Add(Type t, Transform parent)
    {
        var go = new GameObject(t.Name);
        go.transform.SetParent(parent, false);
        var c = go.AddComponent(t);
        _made.Add(c);
        return c;
    }

    static void BuildLoadScene()
    {
        Add<App>();
        var ui = Add<UIMgr>();
        // Saved inactive, as LoadUI's search for inactive ones implies: each wakes when first shown.
        foreach (var t in Subclasses<BaseLayer>()) Add(t, Field<Transform>(ui, "_layerRoot")).gameObject.SetActive(false);
        foreach (var t in Subclasses<BaseDlg>()) Add(t, Field<Transform>(ui, "_dlgRoot")).gameObject.SetActive(false);
        var rank = Add<RankPage>(ui.transform);
        rank.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(ui.rankingPage);
        ui.rankingPage = rank.gameObject;
        Set(Add<ResourceManager>(), "syncLoadAssets", new List<string> { "ui" });
        Add<SoundManager>();
        var configs = Add<ConfigManager>();
        Add<EventManager>();
        Configs.LoadAll(configs, Path.Combine(DataDir, "Config"), Add<LocalizationManager>());
        Add<Net.HTTP>();
        Add<SDKTool>();
        Add<UserData>();
        Finish();
    }

    static void BuildSample2()
    {
        Add<UserData>();
        Add<GameInfo>();
        Finish();
    }
}
