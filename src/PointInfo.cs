/*
 * Starts a level from a level-select entry. Go reads the current game mode from GameInfo and
 * records index as the current level in AppData under that mode's own field. Goal mode swaps the
 * background, music, fog and Koreographer event binding, then shows GoalRunLayer. Jump mode logs
 * the start and hands off to GameInfo.ShowJumpGame before showing the same layer. Checkpoint mode
 * rebuilds the road pools from the level's road config, applies the next rotating scene theme and
 * shows MainLayer.
 */
using System.Collections.Generic;
using Enums;
using SonicBloom.Koreo;
using UnityEngine;
using UnityEngine.UI;

public class PointInfo : MonoBehaviour
{
    #region 属性
    /// <summary>
    /// Zero-based level number. Go copies it into CurrentPoint, GoalCurrentID or jumpCheckpointId
    /// depending on the mode, and the analytics text shows it as index + 1.
    /// </summary>
    [Header("关卡下标")]
    public int index;
    //Text
    [Header("关卡显示")]
    public Text point;
    [Header("过关建议")]
    public Text tip;
    //星级表现
    [Header("普通关卡星级表现显示")]
    public GameObject normalStar;
    [Header("星级表现")]
    public Text starShow;
    [Header("星星列表")]
    public List<GameObject> stars;
    //金币奖励显示
    [Header("金币关卡奖励显示")]
    public GameObject coinReward;
    [Header("奖励显示")]
    public Text coinNum;
    //按钮
    [Header("开始体验")]
    public Button ExpBtn;
    [Header("开始游戏")]
    public Button StarBtn;
    [Header("再来一次")]
    public Button AgainBtn;
    [Header("不可重来")]
    public GameObject NoAgain;
    [Header("锁")]
    public Animation jiesuoAnima;
    [Header("解锁特效")]
    public GameObject effect;


    #endregion

    #region 生命周期



    private void Start()
    {
       

    }
    private void Update()
    {
        
    }

    #endregion




    #region 功能区

    /// <summary>
    /// Game modes other than Checkpoint, Goal and JumpGame fall through every branch, so Go does
    /// nothing for them.
    /// </summary>
    public void Go()
    {
        //根据游戏模式做出不同选择
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)//普通模式
        {
            Go_CheckPoint();
        }
        else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)//定点投篮模式
        {
            AppData.Instance.GoalCurrentID = index;

            // Analytics ids step by 4 per level. For example, index 2 sends 271 + 8 = 279 with the
            // text for level 3.
            SDKTool._instan.UMStatistics(271+(index *4), "开始左右灌篮" + "第" + (index + 1) + "关");
         
             MonoSingleton<GameInfo>.Instance._goalBG.sprite = MonoSingleton<GameInfo>.Instance._bgList[AppData.Instance.GoalCurrentID];
             // Only the bgObjList entry whose position equals GoalCurrentID is switched on. If the
             // id is past the end of the list, every entry is hidden.
             for (int i = 0; i < MonoSingleton<GameInfo>.Instance.bgObjList.Count; i++)
              {
                   if (i == AppData.Instance.GoalCurrentID)
                   {
                       MonoSingleton<GameInfo>.Instance.bgObjList[i].SetActive(true);
                   }
                   else
                   {
                       MonoSingleton<GameInfo>.Instance.bgObjList[i].SetActive(false);
                   }
               }

            // Each of the first three goal levels gets its own music track and linear fog
            // settings. Any other id keeps whatever music and fog were already set.
            switch (AppData.Instance.GoalCurrentID)
            {
                case 0:
                    {
                        MonoSingleton<SoundManager>.Instance.Play(SoundId.MusicGoal_3, false, null);
                        RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                        // Color components are divided by 255 to fit Unity's 0–1 range. For
                        // example, 176 / 255 ≈ 0.69.
                        RenderSettings.fogColor = new Color(176 / 255.0f, 186 / 255.0f, 200 / 255.0f, 255 / 255.0f);
                        RenderSettings.fogStartDistance = 20;
                        RenderSettings.fogEndDistance = 1500;
                        break;
                    }
                case 1:
                    {
                        MonoSingleton<SoundManager>.Instance.Play(SoundId.MusicGoal_2, false, null);
                        RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                        // This level's fog alpha is 132 / 255 ≈ 0.52, where the other two levels
                        // use 1.
                        RenderSettings.fogColor = new Color(212 / 255.0f, 186 / 255.0f, 173 / 255.0f, 132 / 255.0f);
                        RenderSettings.fogStartDistance = 20;
                        RenderSettings.fogEndDistance = 3000;
                        break;
                    }
                case 2:
                    {
                        MonoSingleton<SoundManager>.Instance.Play(SoundId.MusicGoal_1, false, null);
                        RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                        RenderSettings.fogColor = new Color(183 / 255.0f, 212 / 255.0f, 173 / 255.0f, 255 / 255.0f);
                        RenderSettings.fogStartDistance = 20;
                        RenderSettings.fogEndDistance = 1500;
                        break;
                    }

                default:
                    break;
            }
            MonoSingleton<SoundManager>.Instance.PauseBG();
            GoalControl._instance.GetNUm();

            // All earlier event registrations are cleared and musicPlayer is unregistered before
            // the new one is added. That way, index 1 routes only the "GoalPlayer1" event id to
            // FireEventDebugLog.
            Koreographer.Instance.ClearEventRegister();
            Koreographer.Instance.UnregisterForAllEvents(GoalControl._instance.musicPlayer);
            Koreographer.Instance.RegisterForEvents("GoalPlayer" + index.ToString(), GoalControl._instance.FireEventDebugLog);
            // The level's koreography is loaded and then stopped, so the song is in place but not
            // playing when GoalRunLayer appears.
            GoalControl._instance.musicPlayer.LoadSong(MonoSingleton<GameInfo>.Instance._koreographyList[index], 0, true);
            GoalControl._instance.musicPlayer.Stop();
            MonoSingleton<UIMgr>.Instance.ShowLayer<GoalRunLayer>(null);
            
        }
        else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            AppData.Instance.jumpCheckpointId = index;

            // Jump levels use their own id range, starting at 294 for index 0 and stepping by 4
            // per level.
            SDKTool._instan.UMStatistics((294+index*4), "左右弹球" + "开始第" + (index + 1) + "关");
            Debug.LogError((294 + index * 4) + "----左右弹球" + "开始第" + (index + 1) + "关");

            MonoSingleton<GameInfo>.Instance.ShowJumpGame();
            MonoSingleton<UIMgr>.Instance.ShowLayer<GoalRunLayer>(null);
        }
       
    }
    void Go_CheckPoint()
    {//为普通关卡专门定制的
        // Checkpoint levels use linear fog from 60 to 110, much nearer than the goal levels' 20 to
        // 1500 or 3000.
        RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;

        RenderSettings.fogStartDistance = 60;
        RenderSettings.fogEndDistance = 110;



        SDKTool._instan.UMStartLevel(index.ToString());
        
        // The two tutorial checks are independent, so ids 2 and 4 are both sent if both tutorial
        // objects are active.
        if (PointLayer._instance.PointTeach.activeInHierarchy)
        {
            SDKTool._instan.UMStatistics(2, "新手引导教学关开始游戏");
            Debug.LogError("点击...");
        }
        if (PointLayer._instance.ExpTeach.activeInHierarchy)
        {
            SDKTool._instan.UMStatistics(4, "新手引导高等级球体验关开始游戏");
            Debug.LogError("点击...");
        }
        //普通关卡
        AppData.Instance.CurrentPoint = index;//记录当前关卡值
        MonoSingleton<SoundManager>.Instance.Play(SoundId.MusicPoint, false, null); 
        // The box and road pools are emptied first, so the roads created below are rebuilt from
        // this level's config.
        BoxPool._instance.DesObjAll();//清除掉所有Box
        RoadPool._instance.DesObjAll();//销毁所有路面和方块
        MonoSingleton<GameInfo>.Instance.DesReliveList();//销毁复活大厅的球
        //按照下标值创建对应的路面索引
    
        for (int i = 0; i < MonoSingleton<ConfigManager>.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName.Count; i++)
        {
            // One road is created per road name configured for CurrentPoint. After the last one,
            // endIndex ends at createRoadList.Count - 1, the last list slot.
            RoadPool._instance.CreatePointRoad(i,false);
            RoadPool._instance.endIndex = RoadPool._instance.createRoadList.Count - 1;
        }
        MonoSingleton<GameInfo>.Instance.HideAI();
        MonoSingleton<GameInfo>.Instance.HideGoal();
        MonoSingleton<GameInfo>.Instance.ShowPoint();

        // A single SceneIndex selects the road texture, the fog color and the camera background
        // together, so all three match. Both lists are read at indices 0 to 6.
        RoadPool._instance.NewRoadMat.mainTexture = RoadPool._instance.NewRoadTexture[AppData.Instance.SceneIndex];
        RenderSettings.fogColor = RoadPool._instance.fogColorList[AppData.Instance.SceneIndex];
        MonoSingleton<GameInfo>.Instance.MainCamera.backgroundColor = RoadPool._instance.fogColorList[AppData.Instance.SceneIndex];
        // The theme advances after use and wraps from 7 back to 0 (6 → 7 → 0), so each checkpoint
        // start takes the next theme no matter which level is chosen.
        AppData.Instance.SceneIndex++;
        if (AppData.Instance.SceneIndex >= 7)
        {
            AppData.Instance.SceneIndex = 0;
        }
        MonoSingleton<UIMgr>.Instance.ShowLayer<MainLayer>(null);
        
        
    }
    #endregion
}
