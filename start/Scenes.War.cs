// What the scenes hold for war mode. "LoadScene": the matchmaking, match HUD and result layers' lists (one slot per
// AI player or per player, the podium's ball models, the result row prefab carrying ResultInfo). "Sample_2": the two
// AI balls (AIPlayerControl, its front sensor carrying CollisionControl, the ball carrying AIPlayerTrigger under its
// size node), the war platforms (ground "Plane", edge "Dead", "water" and "waterDown" areas), the gear's blade
// ("Chilun", an "Obs") and the box spawn points.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    const int WarAIs = 2;     // AI_LvList holds two levels, one per AI player (lv_Index)
    const int WarBalls = 32;  // an AI's ball level is up to curTank + 1, with 30 balls

    static T Part<T>(GameObject go) where T : Component
    {
        var c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    /// <summary>A list that more than one mode indexes gets as many entries as the one that needs most.</summary>
    static void AtLeast(string list, int n)
    {
        ListCounts.TryGetValue(list, out int had);
        ListCounts[list] = System.Math.Max(had, n);
    }

    static void BuildWarLayers(UIMgr ui)
    {
        var root = Field<Transform>(ui, "_layerRoot");
        var match = root.GetComponentInChildren<MatchLayer>(true);
        Part<Animation>(match.gameObject);
        foreach (var list in new[] { "_touxiang", "_load", "_name", "_lv", "Touxiang" }) ListCounts["MatchLayer." + list] = WarAIs;

        var run = root.GetComponentInChildren<RunLayer>(true);
        Part<Image>(run.Hei_di);
        ListCounts["RunLayer.rankList"] = WarAIs + 1;
        AtLeast("RunLayer.tipSprites", 1);
        run.rankColorList = new List<Color> { new Color(1f, 0.84f, 0f, 1f), new Color(0.75f, 0.75f, 0.75f, 1f), new Color(0.8f, 0.5f, 0.2f, 1f) };
        for (int i = 0; i <= WarAIs; i++)
        {
            var row = Child(run, "Rank_" + i);
            run._Ranks.Add(new Info_Rank
            {
                rankPos = row.transform,
                Top = Child(row.transform, "Top"),
                RankT = Child(row.transform, "RankT").AddComponent<Text>(),
                Name_Boxex = Child(row.transform, "Name_Boxex").AddComponent<Text>(),
            });
        }

        var result = root.GetComponentInChildren<MatchResultLayer>(true);
        Part<Animation>(result.gameObject);
        ListCounts["MatchResultLayer.rewardPos"] = 3;
        ListCounts["MatchResultLayer.Balls"] = 3;
        ListCounts["MatchResultLayer.sprites"] = 2;
        ListCounts["MatchResultLayer.RankNameList"] = 3;
        foreach (var list in new[] { "First", "Second", "Third" }) ListCounts["MatchResultLayer." + list] = WarBalls;
        Object.Destroy(result.resultInfo);
        result.resultInfo = Prefab<ResultInfo>("resultInfo");
    }

    static void BuildWar(GameInfo info, PlayerControl player, BoxPool boxes, RoadPool roads)
    {
        // The balls meet as "Player"s: the player's on layer 10, the AI balls on layer 12.
        var ball = player.TriggerObj;
        ball.tag = "Player";
        ball.gameObject.layer = 10;

        for (int i = 0; i < WarAIs; i++)
        {
            var ai = Add<AIPlayerControl>(null, "AIPlayer_" + i);
            ai.lv_Index = i;
            ai.transform.localPosition = new Vector3(i == 0 ? -7f : 7f, 0f, 0f); // at the platform's sides
            var front = Add<CollisionControl>(ai.transform, "AIFront_" + i);
            front.control = ai;
            front.index = i;
            front.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            var size = Child(ai, "ControlObj").transform;
            var aiBall = Add<AIPlayerTrigger>(size, "AIBall_" + i);
            Object.Destroy(aiBall.ControlObj.gameObject);
            aiBall.ControlObj = size;
            aiBall.AIPlayerControl = ai;
            aiBall.tag = "Player";
            aiBall.gameObject.layer = 12;
            aiBall.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            ai.AITriggerObj = aiBall;
            info.AIPlayers.Add(ai);
        }
        ListCounts["AIPlayerTrigger.players"] = WarBalls;
        foreach (var ai in info.AIPlayers)
        {
            ai.EnemyList.Add(ball.transform);
            foreach (var other in info.AIPlayers) if (other != ai) ai.EnemyList.Add(other.AITriggerObj.transform);
        }

        // A war platform holds none of a level road's parts: its ground, edge and water only. It is the diamond
        // |x| + |z| <= 8 that the boxes and gears are dropped in; the boxes fall about five points on it.
        foreach (var road in roads.roadList)
        {
            var item = road.GetComponent<RoadItem>();
            foreach (var f in Serialized(typeof(RoadItem)))
            {
                var part = f.GetValue(item) as Object;
                if (part == null) continue;
                Object.Destroy(part is Component c ? c.gameObject : part);
                f.SetValue(item, null);
            }
            foreach (var tag in new[] { "Plane", "Dead", "water", "waterDown" })
            {
                var area = Child(item, tag);
                area.tag = tag;
                area.AddComponent<BoxCollider>().isTrigger = tag != "Plane";
            }
        }
        var blade = boxes.boxList[4].GetComponent<BoxItem>().son_chilun;
        blade.name = "Chilun";
        blade.tag = "Obs";
        blade.gameObject.AddComponent<BoxCollider>();
        info.PointList = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 0, 4), new Vector3(0, 0, -4), new Vector3(4, 0, 0), new Vector3(-4, 0, 0) };
    }
}
