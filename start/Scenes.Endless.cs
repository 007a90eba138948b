// What the scene "Sample_2" holds for the Endless and Jump modes: the endless ball (its collider carrying
// PlayerCollision), the road segments that G_EndlessRoad loads from Resources ("Prefab/Road/..."), the themes'
// ground and wall prefabs, the coin among OtherPool's prefabs, the jump ball (JumpTrigger on its collider) and
// the jump platform prefab with its board, centre and gold egg; and where the "LoadScene" texts of these modes sit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void BuildEndless(GameInfo info)
    {
        var player = info.g_EndlessPlayer.GetComponent<G_EndlessPlayer>();
        var road = info.g_EndlessRoad.GetComponent<G_EndlessRoad>();
        // Each mode waits for its tap: StartGame clears death.
        player.death = true;
        Trigger(player.Ball, null).AddComponent<PlayerCollision>();
        Trigger(player.PropCollision, null).AddComponent<PropCollision>();
        Trigger(player.hideItem_Obs, null).AddComponent<HideItem_Obs>();
        var colours = new List<Color> { Color.red, Color.green, Color.blue, Color.yellow };
        player.changeColour.ColorNum1 = colours;
        player.changeColour.ColorNum2 = colours;
        player.changeColour.themeColorNum = colours;
        ListCounts["ChangeColour.MaterialTwo"] = 2;
        ListCounts["G_EndlessPlayer.Tail"] = AppData.Instance._gotTailIndex.Count;

        // The segments: the start ones (50 long), then ordinary, jump (a big-jump ramp; the "Down"/"Up" ones fall or
        // climb) and reward ones (100 long), whose far end asks for the next.
        foreach (var name in Field<List<string>>(road, "StartroadPrefabList2")) RoadPrefab("RoadStart/" + name, 0, false, false);
        foreach (var name in Field<List<string>>(road, "ordinaryRoadList2")) RoadPrefab(name, 0, false, true);
        foreach (var name in Field<List<string>>(road, "jumpRoadList2")) RoadPrefab(name, name.Contains("Down") ? -2 : name.Contains("Up") ? 2 : 0, true, true);
        foreach (var name in Field<List<string>>(road, "rewardRoadList2")) RoadPrefab(name, 0, false, true);
        // Theme 1's ground and walls: the start segment's, then flat, down, flat after a jump, up.
        var ground = _made.OfType<GroundPool>().First();
        var walls = _made.OfType<ThemeWallPool>().First();
        ground.themeGroundStart.groundType = new List<GroundType> { new GroundType { groundName = new List<GameObject>() } };
        ground.themeGround.groundType = new List<GroundType> { new GroundType { groundName = new List<GameObject>() } };
        walls.themeWallStart.wallsType = new List<WallsType> { new WallsType { wallObj = new List<GameObject>() } };
        walls.themeWall.wallsType = new List<WallsType> { new WallsType { wallObj = new List<GameObject>() } };
        Prefabs<GroundItem>(ground.themeGroundStart.groundType[0].groundName, 1, "GroundStart");
        Prefabs<GroundItem>(ground.themeGround.groundType[0].groundName, 4, "Ground");
        Prefabs<ThemeWallItem>(walls.themeWallStart.wallsType[0].wallObj, 1, "WallStart");
        Prefabs<ThemeWallItem>(walls.themeWall.wallsType[0].wallObj, 4, "Wall");
        // OtherPool's second prefab is the coin on the road.
        Trigger(_made.OfType<OtherPool>().First().otherPrefabList[1], "jindan");

        // Jump mode: the ball that flies from platform to platform, and the platform prefab.
        var ball = _made.OfType<JumpBallInfo>().First();
        info.jumpInfoObj.g_JumpBall = ball.gameObject;
        info.jumpInfoObj.jumpObj = Child(info, "jumpObj");
        ball.StartPoint = info.jumpInfoObj.jumpObj.transform;
        Trigger(ball.player, null).AddComponent<JumpTrigger>();
        info.jumpInfoObj.jumpColor1 = colours;
        info.jumpInfoObj.fogColorList = colours;
        ListCounts["JumpInfoObj.jumpBgSprite"] = colours.Count;
        var jumpObj = Prefab<JumpObj>("JumpObj").GetComponent<JumpObj>();
        Trigger(jumpObj.jindan, "jindan");
        jumpObj.moveInfo.obj = jumpObj.tiaoBanObj;
        jumpObj.xin.name = "jump_xin";
        jumpObj.xin.transform.SetParent(jumpObj.tiaoBanObj.transform, false);
        Trigger(jumpObj.xin, "jump_xin").AddComponent<Animation>();
        Trigger(Child(jumpObj.tiaoBanObj.transform, "TiaoBan"), "TiaoBan");
        ListCounts["JumpObj.objList"] = 3;
        road.jumpObj = jumpObj.gameObject;

        // Kept from "LoadScene": the mode select's play counts sit on the locks they are shown under, the revive
        // dialog's level texts under its level UI, the endless coins under the endless result, the jump HUD's counts
        // under its node, and the landing count carries its "numChange" animation.
        var layers = Field<Transform>(UIMgr.Instance, "_layerRoot");
        var check = layers.GetComponentInChildren<CheckLayer>(true);
        check.endlessPeopleNum.transform.SetParent(check.endlessSuo.transform, false);
        check.jumpPeopleNum.transform.SetParent(check.jumpSuo.transform, false);
        var relive = Field<Transform>(UIMgr.Instance, "_dlgRoot").GetComponentInChildren<ReliveDlg>(true);
        relive.normalFailed.transform.SetParent(relive.checkpointUI.transform, false);
        relive.coinFailed.transform.SetParent(relive.checkpointUI.transform, false);
        var result = layers.GetComponentInChildren<ResultLayer>(true);
        result.endlessCoinNum.transform.SetParent(result.endlessUi.transform, false);
        var hud = layers.GetComponentInChildren<GoalRunLayer>(true).jumpInfo2;
        hud.jumpNumT.transform.SetParent(hud.jumpInfoObj.transform, false);
        hud.jumpAllNumT.transform.SetParent(hud.jumpInfoObj.transform, false);
        if (hud.jumpNumT.GetComponent<Animation>() == null) hud.jumpNumT.gameObject.AddComponent<Animation>();
    }

    /// <summary>A collider the ball's contacts report (a trigger), with the tag the scripts test.</summary>
    static GameObject Trigger(GameObject go, string tag)
    {
        if (tag != null) go.tag = tag;
        go.AddComponent<SphereCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// A segment carrying RoadPerfad, registered for Resources.Load: its ground and walls, a coin point, an obstacle,
    /// a jump pad, a speed strip (a big-jump ramp on a jump segment) and, at its far end, the RoadEnd that asks for the next one.
    /// </summary>
    static void RoadPrefab(string name, float decline, bool ramp, bool asksNext)
    {
        var go = Prefab<RoadPerfad>(name.Substring(name.LastIndexOf('/') + 1));
        var r = go.GetComponent<RoadPerfad>();
        r.decline = decline;
        Child(r.coin_F, "coin_0");
        Trigger(Child(Child(r.Obstacles, "Obs_0").transform, "Item_Obs"), "Item_Obs");
        if (ramp) Trigger(Child(Child(r, "Ramp").transform, "DaTiaoBan"), "DaTiaoBan");
        else
        {
            Trigger(Child(r, "Item_Jump"), "Item_Jump").AddComponent<Animation>();
            Trigger(Child(r, "IncreaseSpeed"), "IncreaseSpeed");
        }
        if (asksNext) Child(r, "RoadEnd").AddComponent<RoadEnd>().transform.localPosition = new Vector3(0, 0, 50);
        Resources.Registry["Prefab/Road/" + name] = go;
    }
}
