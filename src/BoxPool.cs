/*
 * Hands out pooled objects of many ObsType kinds and takes them all back in one call. CreateOne
 * maps an ObsType to a slot in boxList, gets the pool named after that prefab and takes a BoxItem
 * from it. It then sets scale, colour material, rotation flag, active state, position and rotation
 * by slot, and records the unit in createBoxList. DesObjAll restores every recorded unit and
 * starts a fresh record, so it only reaches objects made through CreateOne. OnEnable runs 2000 Box
 * units through this take-and-restore cycle, and the second CreateOne overload adds a rotation, a
 * path and a people index.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class BoxPool : BaseBehavior
{
    /// <summary>
    /// Assigned only in OnInitFirst, so it is null until that step has run.
    /// </summary>
    public static BoxPool _instance;

    /// <summary>
    /// CreateOne reads slots 0 to 44 in the ObsType order of its switch, so this list needs 45
    /// prefabs in that order; each prefab's name also forms the key of its pool.
    /// </summary>
    [Header("Box预制")]
    public List<GameObject> boxList;

    /// <summary>
    /// Overwritten on every CreateOne call with the pool of the type just made; it holds no state
    /// between calls that anything here reads.
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp boxPool;

    /// <summary>
    /// Every unit handed out by CreateOne since the last DesObjAll; DesObjAll swaps in a new list
    /// object, so an outside reference to this list goes stale.
    /// </summary>
    [Header("生产的Box列表")]
    public List<GameObject> createBoxList;

    /// <summary>
    /// Indexed by colour slot 0 to 9 from ColorType; slot 0 must exist, because OnEnable makes
    /// white Boxes and any unmatched colour also falls back to 0.
    /// </summary>
    [Header("材质列表")]
    public List<Material> box_Color;

    [Header("人物贴图列表")]
    public List<Material> peopleMatList;

    /// <summary>
    /// Takes 2000 small white Box units at this object's position, then DesObjAll hands each one
    /// back through restore and empties the record, so the Box pool has built them before play asks
    /// for Boxes. It runs on every enable, so re-enabling also restores whatever createBoxList held
    /// at that moment.
    /// </summary>
    private void OnEnable() {
        for (int i = 0; i < 2000; i++){
            // The true isRotate has no effect here: Box maps to slot 0, which the isRotate branch
            // in CreateOne does not cover.
            CreateOne(this.transform.position, ObsType.Box, new Vector3(0.2f,0.2f,0.2f), ColorType.white ,true);
        }
        DesObjAll();
    }

    protected override void OnInitFirst() {
        _instance = this;
    }

    protected override void OnInitSecond() {
    }

    protected override void OnUpdate() {
    }

    //回收所有
    public void DesObjAll() {
        // Each entry needs a BoxItem component; for one without it GetComponent returns null and
        // the restore call throws, leaving the rest unrestored.
        for (int i = 0; i < createBoxList.Count; i++) {
            createBoxList[i].GetComponent<BoxItem>().restore();
        }
        // A new list rather than Clear, so code still holding the old list keeps its old entries.
        createBoxList = new List<GameObject>();
    }



    //生产材质
    public BoxItem CreateOne(Vector3 target,ObsType obsType, Vector3 scale, ColorType color, bool isRotate = false, bool isReady = false)
    {
        // index is the boxList slot for obsType; an ObsType not named in the switch stays 0 and
        // gets the Box prefab. Example: Obs_1 gives 16, Lipstick_3 gives 44.
        int index = 0;
        switch (obsType) {
            case ObsType.Box:
                index = 0;
                break;
            case ObsType.Zhuzi:
                index = 1;
                break;
            case ObsType.Shizijia:
                index = 2;
                break;
            case ObsType.Jianci:
                index = 3;
                break;
            case ObsType.Chilun:
                index = 4;
                break;
            case ObsType.Lunzi:
                index = 5;
                break;
            case ObsType.Bulge:
                index = 6;
                break;
            case ObsType.Dachui:
                index = 7;
                break;
            case ObsType.Chazi:
                index = 8;
                break;
            case ObsType.Zhadan:
                index = 9;
                break;
            case ObsType.Ball:
                index = 10;
                break;
            case ObsType.People:
                index = 11;
                break;
            case ObsType.Money:
                index = 12;
                break;
            case ObsType.Car_1:
                index = 13;
                break;
            case ObsType.Car_2:
                index = 14;
                break;
            case ObsType.Tiaoban:
                index = 15;
                break;
            case ObsType.Obs_1:
                index = 16;
                break;
            case ObsType.Obs_2:
                index = 17;
                break;
            case ObsType.Obs_3:
                index = 18;
                break;
            case ObsType.Obs_4:
                index = 19;
                break;
            case ObsType.Obs_5:
                index = 20;
                break;
            case ObsType.Obs_6:
                index = 21;
                break;
            case ObsType.Obs_7:
                index = 22;
                break;
            case ObsType.Obs_8:
                index = 23;
                break;
            case ObsType.Obs_9:
                index = 24;
                break;
            case ObsType.Qiu:
                index = 25;
                break;
            case ObsType.Coin:
                index = 26;
                break;
            case ObsType.Jindan:
                index = 27;
                break;
            case ObsType.Key:
                index = 28;
                break;
            case ObsType.Diamond:
                index = 29;
                break;
            case ObsType.Cylinder:
                index = 30;
                break;
            case ObsType.Hourglass:
                index = 31;
                break;
            case ObsType.Obs_10:
                index = 32;
                break;
            case ObsType.Spike:
                index = 33;
                break;
            case ObsType.Cross:
                index = 34;
                break;
            case ObsType.Triangle:
                index = 35;
                break;
            case ObsType.Pyramid:
                index = 36;
                break;
            case ObsType.Polyhedron:
                index = 37;
                break;
            case ObsType.Plane:
                index = 38;
                break;
            case ObsType.Gantanhao:
                index = 39;
                break;
            case ObsType.Gun_1:
                index = 40;
                break;
            case ObsType.Gun_2:
                index = 41;
                break;
            case ObsType.Lipstick_1:
                index = 42;
                break;
            case ObsType.Lipstick_2:
                index = 43;
                break;
            case ObsType.Lipstick_3:
                index = 44;
                break;
        }

        // The pool is looked up by the string "Pool_" plus the prefab's name, and its template is
        // set again on each call before any unit is taken.
        boxPool = Singletons.Get<Pool_Comp>("Pool_" + boxList[index].name);
        boxPool.getList<BoxItem>().setTemplate(boxList[index]);
        boxPool.transform.SetParent(transform);
        boxPool.transform.localPosition = new Vector3(0, 0, 0);
        boxPool.transform.localScale = new Vector3(1, 1, 1);
        var shuiguo = boxPool.takeUnit<BoxItem>();
        shuiguo.ObsType = obsType;
        // Info runs right after ObsType is set and before scale, material, active state and
        // position are applied, so it sees the new type but the unit's earlier transform.
        shuiguo.GetComponent<BoxItem>().Info();
        // Slots 0, 25, 29, 30 and 31 (Box, Qiu, Diamond, Cylinder, Hourglass) take the scale and a
        // colour material; their root object must carry a MeshRenderer.
        if (index == 0 || index == 25 || index == 29 || index == 30 || index == 31)
        {
            // Slot in box_Color; a ColorType not named here stays 0, the same slot as white.
            int colorIndex = 0;
            switch (color)
            {
                case ColorType.white:
                    colorIndex = 0;
                    break;
                case ColorType.black:
                    colorIndex = 1;
                    break;
                case ColorType.green:
                    colorIndex = 2;
                    break;
                case ColorType.yellow:
                    colorIndex = 3;
                    break;
                case ColorType.red:
                    colorIndex = 4;
                    break;
                case ColorType.blue:
                    colorIndex = 5;
                    break;
                case ColorType.pink:
                    colorIndex = 6;
                    break;
                case ColorType.orange:
                    colorIndex = 7;
                    break;
                case ColorType.deep_blue:
                    colorIndex = 8;
                    break;
                case ColorType.purple:
                    colorIndex = 9;
                    break;
            }
            shuiguo.transform.localScale = scale;
            shuiguo.transform.GetComponent<MeshRenderer>().material = box_Color[colorIndex];
        } 
        // Slots 16 and up, plus Zhadan (9) and Ball (10), take scale and isRotate; slots 25, 29,
        // 30 and 31 pass both branches and get the same scale twice. Slots 1 to 8 and 11 to 15 get
        // neither, and Box gets scale but no isRotate. Example: Chilun (4) keeps its earlier
        // scale, Obs_1 (16) gets both.
        if (index >= 16 || obsType == ObsType.Zhadan || obsType == ObsType.Ball)
        {
            shuiguo.transform.localScale = scale;
            shuiguo.isRotate = isRotate;
        }

        // isReady true leaves the unit placed but inactive; false shows it at once.
        if (isReady)
        {
            shuiguo.gameObject.SetActive(false);
        }
        else
        {
            shuiguo.gameObject.SetActive(true);
        }
        shuiguo.transform.position = target;
        // Local rotation goes back to identity here, while the overload below sets a world
        // rotation from its caller.
        shuiguo.transform.localRotation = Quaternion.identity;

        // Recorded so DesObjAll can restore it later.
        createBoxList.Add(shuiguo.gameObject);
        // startV3 holds the requested scale even for slots whose transform scale was left
        // unchanged above.
        shuiguo.GetComponent<BoxItem>().startV3 = scale;

        return shuiguo;
    }
    //生产材质
    public BoxItem CreateOne(Vector3 target, ObsType obsType, Vector3 scale, ColorType color, Quaternion rotation, List<Vector3> _moveList, int _peopleIndex ,bool isRotate = false, bool isReady = false)
    {
        // Same slot mapping as the first overload; a change to the ObsType order has to be made in
        // both switches and in boxList.
        int index = 0;
        switch (obsType)
        {
            case ObsType.Box:
                index = 0;
                break;
            case ObsType.Zhuzi:
                index = 1;
                break;
            case ObsType.Shizijia:
                index = 2;
                break;
            case ObsType.Jianci:
                index = 3;
                break;
            case ObsType.Chilun:
                index = 4;
                break;
            case ObsType.Lunzi:
                index = 5;
                break;
            case ObsType.Bulge:
                index = 6;
                break;
            case ObsType.Dachui:
                index = 7;
                break;
            case ObsType.Chazi:
                index = 8;
                break;
            case ObsType.Zhadan:
                index = 9;
                break;
            case ObsType.Ball:
                index = 10;
                break;
            case ObsType.People:
                index = 11;
                break;
            case ObsType.Money:
                index = 12;
                break;
            case ObsType.Car_1:
                index = 13;
                break;
            case ObsType.Car_2:
                index = 14;
                break;
            case ObsType.Tiaoban:
                index = 15;
                break;
            case ObsType.Obs_1:
                index = 16;
                break;
            case ObsType.Obs_2:
                index = 17;
                break;
            case ObsType.Obs_3:
                index = 18;
                break;
            case ObsType.Obs_4:
                index = 19;
                break;
            case ObsType.Obs_5:
                index = 20;
                break;
            case ObsType.Obs_6:
                index = 21;
                break;
            case ObsType.Obs_7:
                index = 22;
                break;
            case ObsType.Obs_8:
                index = 23;
                break;
            case ObsType.Obs_9:
                index = 24;
                break;
            case ObsType.Qiu:
                index = 25;
                break;
            case ObsType.Coin:
                index = 26;
                break;
            case ObsType.Jindan:
                index = 27;
                break;
            case ObsType.Key:
                index = 28;
                break;
            case ObsType.Diamond:
                index = 29;
                break;
            case ObsType.Cylinder:
                index = 30;
                break;
            case ObsType.Hourglass:
                index = 31;
                break;
            case ObsType.Obs_10:
                index = 32;
                break;
            case ObsType.Spike:
                index = 33;
                break;
            case ObsType.Cross:
                index = 34;
                break;
            case ObsType.Triangle:
                index = 35;
                break;
            case ObsType.Pyramid:
                index = 36;
                break;
            case ObsType.Polyhedron:
                index = 37;
                break;
            case ObsType.Plane:
                index = 38;
                break;
            case ObsType.Gantanhao:
                index = 39;
                break;
            case ObsType.Gun_1:
                index = 40;
                break;
            case ObsType.Gun_2:
                index = 41;
                break;
            case ObsType.Lipstick_1:
                index = 42;
                break;
            case ObsType.Lipstick_2:
                index = 43;
                break;
            case ObsType.Lipstick_3:
                index = 44;
                break;
        }

        boxPool = Singletons.Get<Pool_Comp>("Pool_" + boxList[index].name);
        boxPool.getList<BoxItem>().setTemplate(boxList[index]);
        boxPool.transform.SetParent(transform);
        boxPool.transform.localPosition = new Vector3(0, 0, 0);
        boxPool.transform.localScale = new Vector3(1, 1, 1);
        var shuiguo = boxPool.takeUnit<BoxItem>();
        shuiguo.ObsType = obsType;
        // The old list is emptied and then replaced by a new one filled by copying, so the unit
        // never shares a list object with the caller.
        shuiguo.Move_List.Clear();
        shuiguo.Move_List = new List<Vector3>();
        // Only a path of two or more points is copied; with zero or one point Move_List stays
        // empty. Example: three points give three entries, one point gives none.
        if (_moveList.Count > 1)
        {
            for (int i = 0; i < _moveList.Count; i++)
            {
                shuiguo.Move_List.Add(_moveList[i]);
            }
        }

        // peopleIndex is set only for People; other types keep whatever value the unit already
        // held.
        if(shuiguo.ObsType == ObsType.People)
        {
            shuiguo.peopleIndex = _peopleIndex;
        }

        // Info runs after ObsType, Move_List and peopleIndex are set, so it sees this call's
        // values for them.
        shuiguo.GetComponent<BoxItem>().Info();
        // Scale, colour and isRotate rules match the first overload slot for slot.
        if (index == 0 || index == 25 || index == 29 || index == 30 || index == 31)
        {
            int colorIndex = 0;
            switch (color)
            {
                case ColorType.white:
                    colorIndex = 0;
                    break;
                case ColorType.black:
                    colorIndex = 1;
                    break;
                case ColorType.green:
                    colorIndex = 2;
                    break;
                case ColorType.yellow:
                    colorIndex = 3;
                    break;
                case ColorType.red:
                    colorIndex = 4;
                    break;
                case ColorType.blue:
                    colorIndex = 5;
                    break;
                case ColorType.pink:
                    colorIndex = 6;
                    break;
                case ColorType.orange:
                    colorIndex = 7;
                    break;
                case ColorType.deep_blue:
                    colorIndex = 8;
                    break;
                case ColorType.purple:
                    colorIndex = 9;
                    break;
            }
            shuiguo.transform.localScale = scale;
            shuiguo.transform.GetComponent<MeshRenderer>().material = box_Color[colorIndex];
        }
        if (index >= 16 || obsType == ObsType.Zhadan || obsType == ObsType.Ball)
        {
            shuiguo.transform.localScale = scale;
            shuiguo.isRotate = isRotate;
        }

        if (isReady)
        {
            shuiguo.gameObject.SetActive(false);
        }
        else
        {
            shuiguo.gameObject.SetActive(true);
        }
        shuiguo.transform.position = target;
        // World rotation from the caller, where the first overload resets local rotation to
        // identity.
        shuiguo.transform.rotation = rotation;

        createBoxList.Add(shuiguo.gameObject);
        shuiguo.GetComponent<BoxItem>().startV3 = scale;

        return shuiguo;
    }
}
