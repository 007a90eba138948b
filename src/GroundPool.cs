/*
 * Places themed ground pieces under road segments from per-prefab pools and tracks them for
 * recycling. Create picks a prefab from themeGround or themeGroundStart by theme and slope id,
 * takes a unit, moves it to the segment's groundParent and files it in startGroundItemList or
 * groundItemList. G_EndlessRoad.desObj recycles groundItemList from the front, and desAll restores
 * both lists and starts them empty. Theme 0 gets no ground.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ground prefabs of one theme; Create reads the entry whose index is the slope id.
/// </summary>
[System.Serializable]
public class GroundType
{
    public List<GameObject> groundName;
}

/// <summary>
/// One GroundType per theme at index themeId - 1, so theme 1 is entry 0.
/// </summary>
[System.Serializable]
public class ThemeGround
{
   public List<GroundType> groundType;
}

public class GroundPool :  BaseBehavior
{
    public static GroundPool _instance;
    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    private Pool_Comp m_groundPool;

    [Header("不同主题的起始路段地面预制")]
    public ThemeGround themeGroundStart;

    [Header("不同主题的地面预制")]
    public ThemeGround themeGround;

    [Header("起始路段的地面")]
    public List<GroundItem> startGroundItemList;

    [Header("生成的地面列表")]
    public List<GroundItem> groundItemList;

    int id;
   Vector3 position = Vector3.zero;
   Vector3 scale = new Vector3(1f, 1f, 1f);

    string part = string.Empty;
    string groundName = string.Empty;
    string _name = string.Empty;

    #region 两个公共函数

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond() { }

    protected override void OnUpdate()
    {

    }

    #endregion

    private void OnEnable()
    {

    }

    /// <summary>
    /// Restores every tracked piece and then replaces both lists, so the next Create calls start
    /// fresh lists.
    /// </summary>
    public void desAll()
    {
        if (groundItemList.Count != 0)
        {
            for (int i = 0; i < groundItemList.Count; i++)
            {
                groundItemList[i].restore();

            }
        }

        if(startGroundItemList.Count != 0)
        {
            for (int i = 0; i < startGroundItemList.Count; i++)
            {
                startGroundItemList[i].restore();

            }
        }

        groundItemList = new List<GroundItem>();
        startGroundItemList = new List<GroundItem>();
    }

    /// <summary>
    /// tiao marks a slope or jump-spot piece, upOrDown names which kind, and startRoad selects the
    /// start table and list. Both tables need an entry for the theme, and that entry needs one for
    /// the slope id, or the indexing throws.
    /// </summary>
    public void Create(RoadPerfad roadPerfad, bool tiao = false, string upOrDown = "zhengChang",bool startRoad = false)
    {
        if (UserData._instance.themeId == 0)
        {
            return;
        }

            id = 0;
            switch (UserData._instance.themeId)
            {
                // Only theme 1 picks a slope ground; other themes, and theme 1 on a flat segment,
                // use ground 0.
                case 1:
                    if (!tiao)
                    {
                        id = 0;
                    }
                    else
                    {
                        // Slope names map to prefab indexes: down 1, ping 2, up 3. Any other name
                        // with tiao set keeps ground 0.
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
                default:
                    break;
            }

            // The pool is looked up by the chosen prefab's name, and that same prefab becomes its
            // template.
            if (startRoad)
            {
                _name = themeGroundStart.groundType[UserData._instance.themeId - 1].groundName[id].name;
                m_groundPool = Singletons.Get<Pool_Comp>(_name);
                m_groundPool.getList<GroundItem>().setTemplate(themeGroundStart.groundType[UserData._instance.themeId - 1].groundName[id]);
            }
            else
            {
                _name = themeGround.groundType[UserData._instance.themeId - 1].groundName[id].name;
                m_groundPool = Singletons.Get<Pool_Comp>(_name);
                m_groundPool.getList<GroundItem>().setTemplate(themeGround.groundType[UserData._instance.themeId - 1].groundName[id]);
            }
            
            m_groundPool.transform.parent = transform;

            GroundItem groundItem = m_groundPool.takeUnit<GroundItem>();

           

            // On every call the pool's own transform goes back to its parent's origin at unit
            // scale.
            m_groundPool.transform.localPosition = position;
            m_groundPool.transform.localScale = scale;
        
            if(roadPerfad.groundParent == null)
        {
            Debug.Log(roadPerfad.gameObject.name);
        }
            // World position is used, so the piece lands on the segment's groundParent whatever
            // the pool's transform is.
            groundItem.transform.position = roadPerfad.groundParent.position;
            groundItem.transform.localScale = scale;
        // Start ground goes to its own list, which desObj never recycles.
        if (startRoad)
        {
            startGroundItemList.Add(groundItem.GetComponent<GroundItem>());
        }
        else
        {
            groundItemList.Add(groundItem.GetComponent<GroundItem>());
        }

    }
}
