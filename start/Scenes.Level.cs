// What the scenes hold for the level mode. "LoadScene": the level list's entry prefab and its tutorial entry (the one
// child of the list's parent), their buttons calling PointInfo.Go, MainLayer's tap area, RunLayer's ready countdown
// (its clip's events call DaojishiControl's voice), key slots, progress sprites, praise sprites, skill button and
// obstacle-tutorial tap, ResultLayer's stars, keys and return button. "Sample_2": the ball's collider, body and one
// mesh per ball, the tails, the two skill points, the saucer's own collider, the key's prefab, and one road prefab per
// name in RoadNameConfig at "RoadPer/Road_<level>/<name>".
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildLevelUI(UIMgr ui)
    {
        var layers = Field<Transform>(ui, "_layerRoot");
        var list = layers.GetComponentInChildren<PointLayer>(true);
        if (list.pointInfo.GetComponent<PointInfo>() == null)
        {
            Object.Destroy(list.pointInfo);
            list.pointInfo = Prefab<PointInfo>("pointInfo");
        }
        ListCounts["PointInfo.stars"] = 3;
        var entry = list.pointInfo.GetComponent<PointInfo>();
        foreach (var button in new[] { entry.StarBtn, entry.ExpBtn, entry.AgainBtn })
            button.gameObject.AddComponent<EntryButton>();
        // The tutorial entry leads the list with its start button; the list never sets its buttons.
        if (list.teachInfo == null) list.teachInfo = Add<PointInfo>(list.parent, "teachInfo");
        list.teachInfo.StarBtn.gameObject.AddComponent<EntryButton>();
        list.teachInfo.point.text = "教学关";
        list.teachInfo.ExpBtn.gameObject.SetActive(false);
        list.teachInfo.AgainBtn.gameObject.SetActive(false);
        list.teachInfo.NoAgain.SetActive(false);
        list.teachInfo.jiesuoAnima.gameObject.SetActive(false);
        list.teachInfo.effect.SetActive(false);

        var main = layers.GetComponentInChildren<MainLayer>(true);
        Add<OnButtonPressed>(main.transform, "StartBtn").gameObject.AddComponent<Image>();

        var run = layers.GetComponentInChildren<RunLayer>(true);
        Clip(run.ReadyAnima.gameObject, "readyAnima", false, "Play_Ready", "Play_GO");
        run.ReadyAnima.gameObject.AddComponent<DaojishiControl>();
        ListCounts["RunLayer.collectPos"] = 3;
        // One progress bar per road count (1 to 4), and the praise sprites: 0-6 for a wide pass, 7 on for a close one.
        AtLeast("RunLayer.slider_Sprites", 4);
        AtLeast("RunLayer.slider_di_Sprites", 4);
        AtLeast("RunLayer.tipSprites", 10);
        Object.Destroy(run.skillInfo);
        run.skillInfo = Add<SkillInfo>(run.transform, "skillInfo").gameObject;
        ListCounts["SkillInfo.teachSkillBGList"] = 2;
        run.ObsTeachUI.AddComponent<Image>();
        run.ObsTeachUI.AddComponent<OnTeachPressed>();

        var result = layers.GetComponentInChildren<ResultLayer>(true);
        ListCounts["ResultLayer.starAnima"] = 3;
        ListCounts["ResultLayer.keyList"] = 3;
        Child(result, "ReturnMainBtn").AddComponent<Button>();
    }

    static void BuildLevel(GameInfo info)
    {
        var player = info.p_Player.GetComponent<PlayerControl>();
        var ball = player.TriggerObj;
        // The ball is a trigger body while it runs (a solid one only in a checkpoint's pit), with one mesh per ball.
        if (ball.GetComponent<Rigidbody>() == null) ball.gameObject.AddComponent<Rigidbody>();
        if (ball.GetComponent<SphereCollider>() == null) ball.gameObject.AddComponent<SphereCollider>();
        ball.GetComponent<SphereCollider>().isTrigger = true;
        for (int i = ball.players.Count; i < 30; i++)
        {
            var mesh = Child(ball, "Ball_" + i);
            mesh.AddComponent<MeshRenderer>();
            ball.players.Add(mesh);
        }
        ListCounts["PlayerControl.tailList"] = AppData.Instance._gotTailIndex.Count;
        foreach (var x in new[] { -3f, 3f })
        {
            var point = Child(player.skillPoint, "SkillPoint" + x).transform;
            point.localPosition = new Vector3(x, 0, 0);
            player.skilItemPointList.Add(point);
        }

        // The saucer pulls what enters its own collider.
        ListCounts["SkillItem.pointList"] = 2;
        foreach (var skill in _made.OfType<SkillPool>().First().skillList)
        {
            var item = skill.GetComponent<SkillItem>();
            Object.Destroy(item.box.gameObject);
            item.box = skill.AddComponent<BoxCollider>();
            item.box.isTrigger = true;
        }
        // BoxPool's slot 28 is the key.
        var key = _made.OfType<BoxPool>().First().boxList[28];
        key.name = "Key";
        key.tag = "Key";

        foreach (var road in MonoSingleton<ConfigManager>.Instance.roadNameConfig.infos)
        {
            var quota = MonoSingleton<ConfigManager>.Instance.boxInfoConfig.GetBoxNumInfo(road.id).boxNum;
            var stars = MonoSingleton<ConfigManager>.Instance.starsInfoConfig.GetStarNumInfo(road.id).starNum_CheckPoint;
            int count = road.roadName.Count;
            // Enough boxes on each road for its quota and, over the whole level, for three stars.
            int extra = System.Math.Max(1, (stars[2] - quota.Take(count).Sum() + count - 1) / count);
            for (int k = 0; k < count; k++)
            {
                string stop = k < count - 1 ? "stop" : road.id > 0 && road.id % 5 == 0 ? "CoinStop" : "EndStop";
                string down = count >= 3 && k == count - 2 ? "Down_71" : null;
                Resources.Registry["RoadPer/Road_" + road.id + "/" + road.roadName[k]] = PointRoad(road.roadName[k], quota[k] + extra, stop, k + 1, down);
            }
        }
    }

    /// <summary>
    /// A straight road: its boxes in the lane, a key and the pieces the ball can meet off the lane, the saucers'
    /// stop, and at its end the checkpoint (its pit, frame, rails, fail counter and next target; a coin stop keeps
    /// its counter third) and the End marker.
    /// </summary>
    static GameObject PointRoad(string name, int boxes, string stop, int order, string down)
    {
        var go = Prefab<RoadItem>(name);
        var road = go.GetComponent<RoadItem>();
        float length = boxes + 20;
        road.MoveRoad = null;
        road.DownTriger = null;
        road.End.localPosition = new Vector3(0, 0, length);
        for (int i = 0; i < boxes; i++) Marker(road.Box_Parent, ObsType.Box, new Vector3(0, 0, 6 + i));
        Marker(road.Box_Parent, ObsType.Key, new Vector3(2, 0.5f, length / 2));
        Piece(go.transform, "Obs", new Vector3(-3, 0.5f, length / 2));
        Piece(go.transform, "Dead", new Vector3(5, 0, length / 2));
        Piece(go.transform, "Tiaoban", new Vector3(-2, 0, length / 3));
        // Three pads: touching a pad's "Jump" aims the ball at the next pad; "OutJump" ends the jumps.
        var pads = Child(road, "Pads").transform;
        pads.localPosition = new Vector3(0, 0, length / 4);
        for (int i = 0; i < 3; i++)
        {
            var pad = Child(pads, "Pad" + i).transform;
            pad.localPosition = new Vector3(0, 0, 6 * i);
            Piece(pad, "Jump", Vector3.zero);
        }
        Piece(pads, "OutJump", new Vector3(0, 0, 13));
        Piece(go.transform, "SkillStop", new Vector3(0, 0, length - 6)).AddComponent<SkillStop>();

        // The level's checkpoints are named in order (stop1, stop2, ...), its last one by its tag.
        var mark = Piece(go.transform, stop, new Vector3(0, 0, length - 4));
        if (stop == "stop") mark.name = "stop" + order;
        road.Keng.SetParent(mark.transform, false);
        road.Kuang.SetParent(mark.transform, false);
        if (stop == "CoinStop")
        {
            road.isEndCoin = true;
            road.textMeshPro.transform.SetParent(mark.transform, false);
            road.Langan = null;
        }
        else
        {
            road.Langan.SetParent(mark.transform, false);
            road.Langan.gameObject.AddComponent<Animation>();
            Child(road.Langan, "Left");
            Child(road.Langan, "Right");
            var no = Child(mark.transform, "NoAnima");
            no.AddComponent<Animation>();
            Child(no.transform, "Current").AddComponent<TextMeshPro>();
            Child(no.transform, "Target").AddComponent<TextMeshPro>();
            road.Mubiao.transform.SetParent(mark.transform, false);
            road.Mubiao.AddComponent<TextMeshPro>();
        }
        if (stop != "stop")
        {
            for (int i = 0; i < 3; i++)
            {
                road._Yanhua1.Add(Child(road, "Yanhua1_" + i));
                road._Yanhua2.Add(Child(road, "Yanhua2_" + i));
            }
        }
        if (down != null)
        {
            // The road's end drops away: the trigger's first child is the piece that slides off.
            var drop = Piece(go.transform, down, road.End.localPosition);
            Child(drop.transform, "Slide");
            road.DownTriger = drop.GetComponent<BoxCollider>();
        }
        return go;
    }

    /// <summary>A child the ball's contacts report, tagged as the scripts test it.</summary>
    static GameObject Piece(Transform parent, string tag, Vector3 at)
    {
        var go = Child(parent, tag);
        go.transform.localPosition = at;
        go.tag = tag;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static void Marker(Transform parent, ObsType type, Vector3 at)
    {
        var go = new GameObject(type.ToString());
        go.transform.SetParent(parent, false);
        go.transform.localPosition = at;
        go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        var choose = go.AddComponent<ObsChoose>();
        choose.ObsType = type;
        choose.color = ColorType.white;
    }
}

/// <summary>
/// A level entry's StarBtn, ExpBtn or AgainBtn: the scene's click call to its entry's PointInfo.Go, which each copy
/// of the entry prefab wires to its own entry.
/// </summary>
public class EntryButton : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(GetComponentInParent<PointInfo>().Go);
    }
}
