/*
 * Holds the scene objects for the play modes and switches between them. Each Show method turns on
 * one mode's player, camera and backdrop and calls the Hide methods of the others. HideEndless
 * also ends a live endless run, restores moved jump objects and clears the random road. Start
 * applies the chosen character texture and scene colour, hides the AI, level and goal setups, and
 * fills ALL_Players. The class also spawns gear obstacles inside a diamond around the origin and
 * offers AnimListener, a coroutine the UI scripts use to run code once an Animation clip stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scene-wide singleton through MonoSingleton; the other scripts here reach it as
/// MonoSingleton&lt;GameInfo&gt;.Instance.
/// </summary>
public class GameInfo : MonoSingleton<GameInfo>
{
    [Header("玩家和AI信息")]
    public List<PlayerInfo> ALL_Players=new List<PlayerInfo>();
    public GameMode _gameMode;
    [Header("角色材质")]
    public Material peopleMat;
    [Header("材质贴图列表")]
    public List<Texture> textureList;
    [Header("灌篮模式不同的bgm文件")]
    public List<SonicBloom.Koreo.Koreography> _koreographyList;
    [Header("投篮模式玩家与篮筐")]
    public GameObject s_Player;
    public GameObject s_Camera;
    [Header("关卡模式玩家球和摄像机")]
    public GameObject p_Player;
    public GameObject p_Camera;
    [Header("进球模式玩家篮筐和摄像机")]
    public GameObject g_Player;
    public GameObject g_Camera;
    [Header("对战模式box生成位置集合")]
    public List<Vector3> PointList;
    [Header("无尽模式")]
    public GameObject g_EndlessPlayer;
    [Header("无尽模式背景")]
    public GameObject g_EndlessCanvas;
    [Header("无尽模式道路")]
    public GameObject g_EndlessRoad;
    [Header("游戏灯光")]
    public Transform Lighting;
    [Header("AI球")]
    public List<AIPlayerControl> AIPlayers;
    [Header("是否在游戲中")]
    public bool isPlaying;
    [Header("头像贴图列表")]
    public List<Sprite> _touxiangList;
    [Header("地图左侧生成的齿轮")]
    public Transform LeftList;
    [Header("地图右侧生成的齿轮")]
    public Transform RightList;
    [Header("模型摄像机颜色设置")]
    public Camera MainCamera;
    [Header("关卡模式复活点数组")]
    public List<Transform> ReliveList;
    [Header("关卡模式复活初始点数组")]
    public List<Transform> ReliveStartList;
    [Header("普通关磁力")]
    public GameObject cili;
    [Header("体验关磁力")]
    public GameObject cili_Exp;
    [Header("无尽模式的竹子特效")]
    public GameObject zhuzi;
    [Header("跳跃模式下显示的东西")]
    public JumpInfoObj jumpInfoObj;
    public FogMode _exponentialSquared;
    public FogMode _linear;
    [Header("投篮模式背景图")]
    public Image _shootBG;
    [Header("灌篮模式背景图")]
    public Image _goalBG;
    [Header("灌篮模式背景列表")]
    public List<Sprite> _bgList;
    [Header("灌篮模式场景显示")]
    public List<GameObject> bgObjList;
    public float _fogStartDistance = 60f;
    public float _fogEndDistance = 110f;
    [Header("跳跃模式是否解锁新关卡")]
    public bool isUnlock_Jump = false;
    private Vector3 jumpStartPos=new Vector3(0,0,-16);
    // Start is called before the first frame update
    void Start()
    {
        // peopleIndex must be a valid index into textureList, or this throws. The texture is set
        // on the shared material, so every renderer that uses peopleMat changes.
        peopleMat.mainTexture = textureList[AppData.Instance.peopleIndex];

        // The camera background is taken from RoadPool's fog colours at the current scene index,
        // so that list must cover every scene index.
        MainCamera.backgroundColor= RoadPool._instance.fogColorList[AppData.Instance.SceneIndex];
        Lighting.localRotation = Quaternion.Euler(new Vector3(50, -30, 0));
        // All three setups start hidden. HidePoint and HideGoal each also run HideEndless, so the
        // endless and jump objects are hidden as well.
        HideAI();
        HidePoint();
        HideGoal();
        for (int i = 0; i < AIPlayers.Count; i++)
        {
            ALL_Players.Add(AIPlayers[i].AI_playerInfo);
        }

        // The player's info is appended after the AI loop, so its position in the list is
        // AIPlayers.Count.
        ALL_Players.Add(PlayerControl._instance.playerInfo);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Clear empties the existing list objects before fresh lists replace the fields, so any other
    /// holder of the old lists also sees them empty.
    /// </summary>
    public void DesReliveList()
    {
        ReliveStartList.Clear();
        ReliveStartList = new List<Transform>();
        ReliveList.Clear();
        ReliveList = new List<Transform>();
    }

    #region 设置各个玩法下的环境
    //投篮游戏下的环境
    public void ShowShoot()
    {
        // The other modes are hidden first. HideEndless turns g_EndlessCanvas off, so the canvas
        // has to be switched back on after these calls.
        HideAI();
        HidePoint();
        HideGoal();
        HideEndless();
        HideJumpGame();
        g_EndlessCanvas.SetActive(true);
        _shootBG.gameObject.SetActive(true);
        s_Player.SetActive(true);
        s_Camera.SetActive(true);
    }
    public void HideShoot()
    {
        s_Player.SetActive(false);
        s_Camera.SetActive(false);
        _shootBG.gameObject.SetActive(false);
    }
    //对战游戏下的环境
    public void ShowAI()
    {
        // Activates and re-initialises each AI and shows its name label, then hides the shoot,
        // goal, endless and jump objects.
        for (int i = 0; i < AIPlayers.Count; i++)
        {
            AIPlayers[i].gameObject.SetActive(true);
            AIPlayers[i].Init();
            AIPlayers[i].AI_Name.gameObject.SetActive(true);
        }
        HideShoot();
        HideGoal();
        HideEndless();
        HideJumpGame();
    }
    public void HideAI()
    {
        for (int i = 0; i < AIPlayers.Count; i++)
        {
            // Top is turned off here, but ShowAI never turns it back on.
            AIPlayers[i].Top.SetActive(false);
            AIPlayers[i].AI_Name.gameObject.SetActive(false);
            AIPlayers[i].gameObject.SetActive(false);
        }
    }
    public void ShowPoint()
    {
        // Only the endless and shoot objects are hidden here. The goal and AI objects are left in
        // whatever state they are in.
        p_Player.SetActive(true);
        p_Camera.SetActive(true);
        HideEndless();
        s_Player.SetActive(false);
        s_Camera.SetActive(false);
    }
    public void HidePoint()
    {
        // This also turns off the player's two magnet objects, which ShowPoint does not turn back
        // on.
        PlayerControl._instance.Cili.SetActive(false);
        PlayerControl._instance.Cili_Exp.SetActive(false);
        p_Player.SetActive(false);
        p_Camera.SetActive(false);
        HideEndless();
    }
    public void ShowGoal()
    {
        g_Player.SetActive(true);
        g_Camera.SetActive(true);
        // As in ShowShoot, HideEndless switches the canvas off first, so it is re-enabled next,
        // this time with the goal background instead of the shoot one.
        HideEndless();
        g_EndlessCanvas.SetActive(true);
        _shootBG.gameObject.SetActive(false);
        _goalBG.gameObject.SetActive(true);
        s_Player.SetActive(false);
        s_Camera.SetActive(false);
    }
    public void HideGoal()
    {
        _goalBG.gameObject.SetActive(false);
        g_Player.SetActive(false);
        g_Camera.SetActive(false);
        HideEndless();
    }

    /// <summary>
    /// Turns the other modes off directly rather than through their Hide methods. HideEndless is
    /// not called, so the endless road is not cleared here.
    /// </summary>
    public void EndlessPlayer()
    {
        _shootBG.gameObject.SetActive(false);
        _goalBG.gameObject.SetActive(false);
        jumpInfoObj.jumpBg.gameObject.SetActive(false);
        zhuzi.SetActive(true);
        cili.SetActive(false);
        cili_Exp.SetActive(false);
        HideAI();
        g_EndlessCanvas.SetActive(true);
        g_EndlessPlayer.SetActive(true);
        g_EndlessRoad.SetActive(true);
        g_Player.SetActive(false);
        g_Camera.SetActive(false);
        p_Player.SetActive(false);
        p_Camera.SetActive(false);
        HideJumpGame();
        s_Player.SetActive(false);
        s_Camera.SetActive(false);
    }
    public void HideEndless()
    {
        // Marks a running endless player as dead. The checks skip this when the singleton is
        // missing or the player is already inactive.
        if (G_EndlessPlayer.Instance != null&& G_EndlessPlayer.Instance.gameObject.activeInHierarchy)
        {
            G_EndlessPlayer.Instance.death = true;
        }
        #region 还原跳跃模式下移动的物体
        if (jumpInfoObj.pool_JumpObjWork.childCount != 0)
        {
            //存储需要还原的瓶子
            List<JumpObj> jumpObjs = new List<JumpObj>();
            // Children are copied into a list before any OnRestore call. If restoring moves a
            // bottle out of pool_JumpObjWork, the loop still visits each bottle exactly once.
            for (int i = 0; i < jumpInfoObj.pool_JumpObjWork.childCount; i++)
            {
                jumpObjs.Add(jumpInfoObj.pool_JumpObjWork.GetChild(i).GetComponent<JumpObj>());
            }
            for (int i = 0; i < jumpObjs.Count; i++)
            {
                jumpObjs[i].OnRestore();
            }
        }
        #endregion


        #region 关闭跳跃模式下生成的随机道路
        // desAll runs only while the road is still active, before the road object is switched off
        // below.
        if (G_EndlessRoad.Instance != null && G_EndlessRoad.Instance.gameObject.activeInHierarchy)
        {
            G_EndlessRoad.Instance.desAll();
        }
        #endregion

        jumpInfoObj.xuehua.SetActive(false);
        g_EndlessCanvas.SetActive(false);
        g_EndlessPlayer.SetActive(false);
        g_EndlessRoad.SetActive(false);
        HideJumpGame();
        zhuzi.SetActive(false);
    }
    /// <summary>
    /// Does the same as the tail of HideEndless, but without killing the player, restoring bottles,
    /// clearing the road or hiding the snow effect.
    /// </summary>
    public void Hide()
    {
        g_EndlessCanvas.SetActive(false);
        g_EndlessPlayer.SetActive(false);
        g_EndlessRoad.SetActive(false);
        HideJumpGame();
        zhuzi.SetActive(false);
    }
    public void ShowJumpGame()
    {
        cili.SetActive(false);
        cili_Exp.SetActive(false);

        UserData._instance.endlessNewRecord = false;
        // The jump count comes from the config entry for the current jump checkpoint id.
        UserData._instance.jumpNum = ConfigManager.Instance.jumpConfig.GetJumpInfo(AppData.Instance.jumpCheckpointId).JumpNum;
        // Both objects start at jumpStartPos, z = -16.
        jumpInfoObj.g_JumpBall.transform.position = jumpStartPos;
        jumpInfoObj.jumpObj.transform.position = jumpStartPos;
        HideAI();
        jumpInfoObj.g_JumpBall.SetActive(true);
        jumpInfoObj.jumpObj.SetActive(true);
        ChangeBg();
        UserData._instance.jumpBool = false;
        UserData._instance.ReviveTime = 1;
        g_EndlessCanvas.SetActive(true);
        g_EndlessPlayer.SetActive(true);
        g_Player.SetActive(false);
        g_Camera.SetActive(false);
        p_Player.SetActive(false);
        p_Camera.SetActive(false);
        // Revive runs half a second later, after the ball and the jump object have been placed and
        // activated.
        StartCoroutine(DelayedRevive());
    }

    /// <summary>
    /// If ShowJumpGame is called twice within 0.5 s, two of these coroutines run and Revive is
    /// called twice.
    /// </summary>
    IEnumerator DelayedRevive()
    {
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<GameInfo>.Instance.isUnlock_Jump = false;
        g_EndlessPlayer.GetComponent<G_EndlessPlayer>().Revive(false);
    }

    public void HideJumpGame()
    {
        jumpInfoObj.g_JumpBall.SetActive(false);
        jumpInfoObj.jumpObj.SetActive(false);
    }
    #endregion
    /// <summary>
    /// 动画监听器
    /// </summary>
    /// <param name="anim"></param>//动画组件
    /// <param name="animName"></param>//动画名称
    /// <param name="act"></param>//动画结束后要做的事情
    /// <returns></returns>
    public IEnumerator AnimListener(Animation anim, string animName, Action act = null)
    {
        while (true)
        {
            if (anim.IsPlaying(animName))
            {
                yield return null;
            }
            else
            {
                if (act != null) act();
                break;
            }
        }
    }

    #region 生成齿轮
    /// <summary>
    /// Picks x in [-8, 8] and z within ±(8 − |x|), so gears land inside the diamond |x| + |z| ≤ 8.
    /// For example, x = −3 gives z in [−5, 5]. The gear goes under LeftList when x &lt; 0 and under
    /// RightList otherwise, so x = 0 counts as right.
    /// </summary>
    public void CreateChilun()//开局生成齿轮
    {
        float x = UnityEngine.Random.Range(-8f, 8f);
        float minZ = 0, maxZ = 0;
        if (x >= 0)
        {
            minZ = -(8 - x);
            maxZ = (8 - x);
        }
        else
        {
            minZ = -(8 + x);
            maxZ = (8 + x);
        }
        BoxItem obs = BoxPool._instance.CreateOne(new Vector3(x, 0, UnityEngine.Random.Range(minZ, maxZ)), ObsType.Chilun, new Vector3(1, 1, 1), ColorType.black, false, false);
        if (x < 0)
        {
            obs.transform.SetParent(MonoSingleton<GameInfo>.Instance.LeftList);
        }
        else
        {
            obs.transform.SetParent(MonoSingleton<GameInfo>.Instance.RightList);
        }
    }
    /// <summary>
    /// Waits 10 s. If both sides have a gear, it does nothing. If only the left has one, it adds a
    /// right gear. Otherwise, including when both sides are empty, it spawns a left gear with x in
    /// [−8, 0].
    /// </summary>
    public IEnumerator CreateChilunLeft()
    {
        yield return new WaitForSeconds(10);
        if (LeftList.childCount > 0 && RightList.childCount > 0) yield break;
        else if (LeftList.childCount > 0 && RightList.childCount == 0)
        {
            CreateChilunRight1();
            yield break;
        }
        else
        {
            float x = UnityEngine.Random.Range(-8f, 0);
            float minZ = 0, maxZ = 0;
            if (x >= 0)
            {
                minZ = -(8 - x);
                maxZ = (8 - x);
            }
            else
            {
                minZ = -(8 + x);
                maxZ = (8 + x);
            }

            BoxItem obs = BoxPool._instance.CreateOne(new Vector3(x, 0, UnityEngine.Random.Range(minZ, maxZ)), ObsType.Chilun, new Vector3(1, 1, 1), ColorType.black, false, false);
            obs.transform.SetParent(LeftList);
        }
    }
    public void CreateChilunLeft1()//开局生成齿轮
    {
        float x = UnityEngine.Random.Range(-8f, 0);
        float minZ = 0, maxZ = 0;
        if (x >= 0)
        {
            minZ = -(8 - x);
            maxZ = (8 - x);
        }
        else
        {
            minZ = -(8 + x);
            maxZ = (8 + x);
        }
        BoxItem obs = BoxPool._instance.CreateOne(new Vector3(x, 0, UnityEngine.Random.Range(minZ, maxZ)), ObsType.Chilun, new Vector3(1, 1, 1), ColorType.black, false, false);
        obs.transform.SetParent(MonoSingleton<GameInfo>.Instance.LeftList);
    }
    /// <summary>
    /// Mirror of CreateChilunLeft. When both sides are empty it spawns only a right gear, with x in
    /// [0, 8].
    /// </summary>
    public IEnumerator CreateChilunRight()
    {
        yield return new WaitForSeconds(10);
        if (RightList.childCount > 0 && LeftList.childCount > 0)
        { yield break; }
        else if (RightList.childCount > 0 && LeftList.childCount == 0)
        {
            CreateChilunLeft1();
            yield break;
        }
        else
        {
            float x = UnityEngine.Random.Range(0f, 8f);
            float minZ = 0, maxZ = 0;
            if (x >= 0)
            {
                minZ = -(8 - x);
                maxZ = (8 - x);
            }
            else
            {
                minZ = -(8 + x);
                maxZ = (8 + x);
            }
            BoxItem obs = BoxPool._instance.CreateOne(new Vector3(x, 0, UnityEngine.Random.Range(minZ, maxZ)), ObsType.Chilun, new Vector3(1, 1, 1), ColorType.black, false, false);
            obs.transform.SetParent(RightList);
        }
    }
    public void CreateChilunRight1()//开局生成齿轮
    {
        float x = UnityEngine.Random.Range(0f, 8f);
        float minZ = 0, maxZ = 0;
        if (x >= 0)
        {
            minZ = -(8 - x);
            maxZ = (8 - x);
        }
        else
        {
            minZ = -(8 + x);
            maxZ = (8 + x);
        }
        BoxItem obs = BoxPool._instance.CreateOne(new Vector3(x, 0, UnityEngine.Random.Range(minZ, maxZ)), ObsType.Chilun, new Vector3(1, 1, 1), ColorType.black, false, false);
        obs.transform.SetParent(MonoSingleton<GameInfo>.Instance.RightList);
    }
    #endregion
    /// <summary>
    /// One random index in [0, jumpColor1.Count) picks the material colour, the background sprite
    /// and the fog colour together. jumpBgSprite and fogColorList therefore need at least as many
    /// entries as jumpColor1; with 4 colours the index runs 0 to 3.
    /// </summary>
    public void ChangeBg()
    {
        jumpInfoObj.jumpBg.gameObject.SetActive(true);
        jumpInfoObj.jumpColorID = UnityEngine.Random.Range(0, jumpInfoObj.jumpColor1.Count);
        jumpInfoObj.jumpMaterial.color = jumpInfoObj.jumpColor1[jumpInfoObj.jumpColorID];
        jumpInfoObj.jumpBg.sprite = jumpInfoObj.jumpBgSprite[jumpInfoObj.jumpColorID];
        // Fog switches to the mode stored in _exponentialSquared, with a fixed density of 0.023.
        RenderSettings.fogMode = _exponentialSquared;
        RenderSettings.fogDensity = 0.023f;
        RenderSettings.fogColor = jumpInfoObj.fogColorList[jumpInfoObj.jumpColorID];
    }
}
