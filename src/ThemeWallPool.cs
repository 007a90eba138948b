/*
 * Spawns themed side walls for road segments from pools named after prefabs. Create picks a prefab
 * by theme, by a slope kind for theme 1, and by whether the segment is a start segment. It then
 * points the matching pool at that prefab, takes one unit and places it at the segment's ground.
 * desAll restores every spawned wall and starts both lists afresh. Theme 0 gets no walls.
 */
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wall prefabs of one theme, indexed by the slope id chosen in Create.
/// </summary>
[System.Serializable]
public class WallsType
{
    public List<GameObject> wallObj;
}

[System.Serializable]
public class ThemeWall
{
    public List<WallsType> wallsType;
}



public class ThemeWallPool : JalveTia.Comp.BaseBehavior
{
    public static ThemeWallPool _instance;

    [Tooltip("组件对象池")]
    private Pool_Comp themeWallPool;  

    [Header("不同主题的起始路段侧墙预制")]
    public ThemeWall themeWallStart;
    [Header("不同主题的侧墙预制")]
    public ThemeWall themeWall;

    [Header("生成起始路段的侧墙")]
    public List<ThemeWallItem> startWallsItemList;

    [Header("生成的侧墙列表")]
    public List<ThemeWallItem> wallsItemList;


    private int id;
    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1, 1, 1);

    private string _name = string.Empty;

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Restores every wall that Create has listed, then replaces both lists with empty ones.
    /// </summary>
    public void desAll()
    {
        if (wallsItemList.Count != 0)
        {
            for (int i = 0; i < wallsItemList.Count; i++)
            {
                wallsItemList[i].restore();
            }
        }
        if (startWallsItemList.Count != 0)
        {
            for (int i = 0; i < startWallsItemList.Count; i++)
            {
                startWallsItemList[i].restore();
            }
        }
        wallsItemList = new List<ThemeWallItem>();
        startWallsItemList = new List<ThemeWallItem>();
    }

    /// <summary>
    /// tiao and upOrDown matter only for theme 1. startRoad chooses themeWallStart over themeWall
    /// and decides which list the wall joins.
    /// </summary>
    public void Create(RoadPerfad roadPerfad, bool tiao = false, string upOrDown = "zhengChang", bool startRoad = false)
    {
        if(UserData._instance.themeId == 0)
        {
            return;
        }
        // Only theme 1 picks a slope wall; other themes, and theme 1 on a flat segment, use wall 0.
        id = 0;
        // Example: themeId 1, tiao true and "ping" give id 2, so the prefab is
        // wallsType[0].wallObj[2]. wallsType needs at least themeId entries, and wallObj needs
        // more than id entries.
        switch (UserData._instance.themeId)
        {
            case 1:
                if (!tiao)
                {
                    id = 0;
                }
                else
                {
                    // Any other string keeps wall 0.
                    if (upOrDown == "down")
                    {
                        id = 1;
                    }

                    if (upOrDown == "ping")
                    {
                        id = 2;
                    }

                    if (upOrDown == "up")
                    {
                        id = 3;
                    }
                }

                break;
            case 2:

                break;
            case 3:

                break;
            case 4:

                break;
            case 5:

                break;
            case 6:

                break;
            case 7:

                break;

        }

        if (startRoad)
        {
            _name = themeWallStart.wallsType[UserData._instance.themeId - 1].wallObj[id].name;
            // The pool is looked up by the prefab's name, and its template is set again on every
            // call.
            themeWallPool = JalveTia.Comp.Singletons.Get<Pool_Comp>(_name);
            themeWallPool.getList<ThemeWallItem>().setTemplate(themeWallStart.wallsType[UserData._instance.themeId - 1].wallObj[id]);
        }
        else
        {
            _name = themeWall.wallsType[UserData._instance.themeId - 1].wallObj[id].name;
            themeWallPool = JalveTia.Comp.Singletons.Get<Pool_Comp>(_name);
            themeWallPool.getList<ThemeWallItem>().setTemplate(themeWall.wallsType[UserData._instance.themeId - 1].wallObj[id]);
        }


        // The pool object is moved under this object and reset to the local origin and unit scale
        // on each call.
        themeWallPool.transform.parent = this.transform;


        var wallItem = themeWallPool.takeUnit<ThemeWallItem>();


       
        themeWallPool.transform.localPosition = position;
        themeWallPool.transform.localScale = scale;


        // The wall is placed at the world position of the segment's ground parent, which must be
        // set.
        wallItem.transform.position = roadPerfad.groundParent.position;
        wallItem.transform.localScale = scale;

        if (startRoad)
        {
            startWallsItemList.Add(wallItem.GetComponent<ThemeWallItem>());
        }
        else
        {
            wallsItemList.Add(wallItem.GetComponent<ThemeWallItem>());
        }
  
    }
}
