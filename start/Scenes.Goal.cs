// What the scenes hold for the Goal and Shoot modes. "LoadScene": the mode select's play counts and skin strip
// (CheckLayer), GoalRunLayer's tap button, ready countdown (as RunLayer's), big move button (hidden, wired to its
// listener), miss markers and praise sprites. "Sample_2": the Goal basket (with its net "InBox" and rim "Quan") and
// camera, the four ball prefabs (ball, diamond, bomb, shoot ball), one Koreography per Goal level, the "LoseCube" under
// the baskets, and the Shoot player with its hoop, the hoop's path and the player's positions, and the floor ("Plane")
// the shot balls bounce on.
using System.Collections.Generic;
using System.Linq;
using SonicBloom.Koreo;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildGoalUI(UIMgr ui)
    {
        var layers = Field<Transform>(ui, "_layerRoot");
        var check = layers.GetComponentInChildren<CheckLayer>(true);
        ListCounts["CheckLayer.playerNum"] = 3;
        if (ui.morePlayers.Count == 0) ui.morePlayers.AddRange(new[] { 5, 3, 2 });
        Object.Destroy(check.skinInfo);
        check.skinInfo = Prefab<SkinInfo>("skinInfo");

        var run = layers.GetComponentInChildren<GoalRunLayer>(true);
        ListCounts["GoalRunLayer._loseList"] = 3;
        ListCounts["GoalRunLayer.tipSprites"] = 3;
        run.StartBtn.AddComponent<Image>();
        run.StartBtn.AddComponent<OnButtonPressed>();
        run.r_Btn.SetActive(false);
        run.r_Btn.AddComponent<Button>().onClick.AddListener(() => run.OnBtnListener(run.r_Btn));
        Clip(run.ReadyAnima.gameObject, "readyAnima", false, "Play_Ready", "Play_GO");
        run.ReadyAnima.gameObject.AddComponent<DaojishiControl>();
    }

    static void BuildGoal(GameInfo info)
    {
        // Goal: the basket is the player, the shaking camera is the mode's camera.
        var goal = _made.OfType<GoalControl>().First();
        Object.Destroy(info.g_Player);
        info.g_Player = goal.gameObject;
        Object.Destroy(info.g_Camera);
        info.g_Camera = _made.OfType<GoalCameraShake>().First().gameObject;
        GoalCollider(Child(goal, "InBox"), "InBox", true);
        GoalCollider(Child(goal, "Quan"), "Quan", false);
        GoalCollider(new GameObject("LoseCube"), "LoseCube", true);
        var pool = _made.OfType<GoalPool>().First();
        for (int i = 0; i < pool.goalList.Count; i++)
        {
            pool.goalList[i].name = ((GoalItemType)i).ToString();
            pool.goalList[i].AddComponent<Rigidbody>();
            pool.goalList[i].AddComponent<SphereCollider>();
        }
        // Each level's song: bgmPoints events, evenly spaced over bgmLength seconds, on the track its level listens to.
        info._koreographyList = new List<Koreography>();
        foreach (var g in MonoSingleton<ConfigManager>.Instance.goalInfoConfig.infos)
        {
            var koreo = new Koreography { name = "Goal" + g.id };
            var track = new KoreographyTrack { EventID = "GoalPlayer" + g.id };
            for (int k = 0; k < g.bgmPoints; k++)
            {
                int at = (int)(k * g.bgmLength / g.bgmPoints * koreo.SampleRate);
                track.AddEvent(new KoreographyEvent { StartSample = at, EndSample = at });
            }
            koreo.AddTrack(track);
            info._koreographyList.Add(koreo);
        }

        // Shoot: the player and the hoop under one object, as GameInfo shows and hides them together.
        var shooter = info.s_Player.GetComponent<ShootPlayer>();
        var hoop = _made.OfType<ShootControl>().First();
        info.s_Player = new GameObject("ShootGame");
        shooter.transform.SetParent(info.s_Player.transform, false);
        hoop.transform.SetParent(info.s_Player.transform, false);
        shooter.gameObject.SetActive(true);
        info.s_Player.SetActive(false);
        shooter.zList = new List<float> { 0, -4, -8 };
        hoop.Lankuang.localPosition = new Vector3(0, 5, 20);
        GoalCollider(Child(hoop.Lankuang, "InBox"), "InBox", true);
        GoalCollider(Child(info.s_Player.transform, "Plane"), "Plane", false);
        foreach (var x in new[] { -3f, 3f }) Child(hoop.moveList, "Point" + x).transform.localPosition = new Vector3(x, 5, 20);
    }

    /// <summary>A collider the balls' contacts report, with the tag the scripts test.</summary>
    static GameObject GoalCollider(GameObject go, string tag, bool trigger)
    {
        go.tag = tag;
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }
}
