// The objects of the scene "LoadScene": the managers that DontDestroyOnLoad keeps, and UIMgr with every
// layer and dialog under its roots.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Finds every concrete type in UIMgr's assembly that derives from T, leaving out T itself and
    /// abstract types, and sorts them by name so the layers and dialogs are always added in the
    /// same order.
    /// </summary>
    static IEnumerable<Type> Subclasses<T>()
    {
        return typeof(UIMgr).Assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(T)).OrderBy(t => t.Name);
    }

    /// <summary>
    /// Makes a new object named after the type under the given parent, keeping the parent's local
    /// space, and adds the component. It records the component in _made, where later steps look it
    /// up with OfType.
    /// </summary>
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
        // The dialogs go under _dlgRoot in the same way as the layers above and are also saved
        // inactive.
        foreach (var t in Subclasses<BaseDlg>()) Add(t, Field<Transform>(ui, "_dlgRoot")).gameObject.SetActive(false);
        ListCounts["UIMgr.openBtnList"] = 2;
        // The new inactive rank page replaces the UIMgr's rankingPage. The old one is destroyed,
        // and WireRanking completes the new one below.
        var rank = Add<RankPage>(ui.transform);
        rank.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(ui.rankingPage);
        ui.rankingPage = rank.gameObject;
        // The ResourceManager's syncLoadAssets holds just one name: "ui".
        Set(Add<ResourceManager>(), "syncLoadAssets", new List<string> { "ui" });
        Add<SoundManager>();
        var configs = Add<ConfigManager>();
        Add<EventManager>();
        // Loads the Config folder under DataDir into the ConfigManager, together with the
        // LocalizationManager made on this line.
        Configs.LoadAll(configs, Path.Combine(DataDir, "Config"), Add<LocalizationManager>());
        Add<Net.HTTP>();
        Add<SDKTool>();
        Add<UserData>();
        WireRanking(rank, ui);
        BuildWarLayers(ui);
        BuildGoalUI(ui);
        BuildDialogs(ui);
        BuildLevelUI(ui);
        BuildMergeUI(ui);
        Finish();
    }

    /// <summary>The game's world: the player's ball, the mode controllers and every pool with its prefabs.</summary>
    static void BuildSample2()
    {
        Add<UserData>();
        var info = Add<GameInfo>();
        var player = Add<PlayerControl>();
        // The ball hangs under the player as its TriggerObj; BuildWar and BuildLevel both reach it
        // through that field.
        player.TriggerObj = Add<PlayerTrigger>(player.transform, "Ball");
        info.p_Player = player.gameObject;
        Add<CameraMove>();

        var boxes = Add<BoxPool>();
        // There are 45 box prefabs. BuildWar takes the gear blade from slot 4, and BuildLevel uses
        // slot 28 as the key.
        Prefabs<BoxItem>(boxes.boxList, 45, "Box", typeof(MeshRenderer), typeof(BoxCollider), typeof(SphereCollider), typeof(Rigidbody));
        ListCounts["BoxPool.box_Color"] = 10;
        ListCounts["BoxPool.peopleMatList"] = 5;
        Prefabs<EffectItem>(Add<EffectPool>().effectList, 14, "Effect");
        // Four goal items, which BuildGoal renames by index after GoalItemType.
        Prefabs<GoalItem>(Add<GoalPool>().goalList, 4, "GoalItem");
        Prefabs<OtherItem>(Add<OtherPool>().otherPrefabList, 4, "Other");
        Prefabs<SkillItem>(Add<SkillPool>().skillList, 2, "Skill");
        var scenes = Add<ScenePool>();
        // Seven scene sets with three prefabs each.
        for (int i = 0; i < 7; i++)
        {
            var s = new SceneInfo { seceneInfos = new List<GameObject>() };
            Prefabs<SceneItem>(s.seceneInfos, 3, "Scene" + i);
            scenes.SceneInfos.Add(s);
        }
        var roads = Add<RoadPool>();
        Prefabs<RoadItem>(roads.roadList, 3, "WarRoad");
        Prefabs<RoadItem>(roads.AddStartRoadList, 1, "StartRoad");
        // Nine fog colours, made by Grey from 0 to 8.
        for (int i = 0; i < 9; i++) roads.fogColorList.Add(Grey(i));
        ListCounts["RoadPool.NewRoadTexture"] = 7;
        ListCounts["RoadPool.textures"] = 2;
        ListCounts["GameInfo.textureList"] = 5;
        ListCounts["GameInfo._touxiangList"] = 10;
        ListCounts["GameInfo._bgList"] = 3;
        ListCounts["GameInfo.bgObjList"] = 3;

        // The modes' own objects are saved inactive: each mode shows its own.
        info.g_EndlessPlayer = Add<G_EndlessPlayer>().gameObject;
        info.g_EndlessRoad = Add<G_EndlessRoad>().gameObject;
        Add<GroundPool>();
        Add<ThemeWallPool>();
        Add<GoalControl>();
        Add<JumpBallInfo>().gameObject.SetActive(false);
        Add<ShootControl>();
        // BuildGoal reads the ShootPlayer from this object, then replaces s_Player with a
        // "ShootGame" parent that holds the player and the hoop.
        info.s_Player = Add<ShootPlayer>().gameObject;
        Add<GoalCameraShake>();
        info.g_EndlessPlayer.SetActive(false);
        info.g_EndlessRoad.SetActive(false);
        info.s_Player.SetActive(false);
        // The builders run after every object above exists. BuildWar tags and layers the ball, and
        // BuildLevel then gives the same ball its body and collider.
        BuildWar(info, player, boxes, roads);
        BuildEndless(info);
        BuildGoal(info);
        WireTrailNames();
        BuildLevel(info);
        BuildMerge();
        Finish();
    }
}
