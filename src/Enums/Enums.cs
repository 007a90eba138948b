/// <summary>
/// 广告平台
/// </summary>
public enum AdType {
    /// <summary>
    /// Values follow declaration order, so inserting a member renumbers every later one.
    /// </summary>
    Banner,
    Interstitial,//插屏广告
    Video,
    ScreenVide,
    Inffeed,

}


//颜色枚举
public enum ColorType {
    white,
    black,
    yellow,
    red,
    green,
    blue,
    pink,
    orange,
    deep_blue,
    purple,
}

/// <summary>
/// 物品类型
/// </summary>
public enum CommodityType {
    Weapon, //武器
    Gold,//金币
}

/// <summary>
/// 事件Key
/// </summary>
public enum EventKey {
    EventNone,
    EventLanguageChange,
}

/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode {
    Checkpoint,
    WarMode,
    Goal,
    EndlessGame,
    JumpGame,
    Shoot,
}

public enum GoalItemType {
    GoalItem_Ball,
    GoalItem_Dia,
    GoalItem_Boom,
    GoalItem_BSK,
}

public enum PlayerType {
    Player,
    AIPlayer,
}

public static class Macros {
    public const string version = "";
}

namespace Enums {

    /// <summary>
    /// Dlg的ID
    /// </summary>
    public enum DlgId {
        /// <summary>
        /// DlgNone is 0 and so is the default value.
        /// </summary>
        DlgNone,
        DlgExit,
        DlgRank,
        DlgNotice,
        DlgOpenbox,
        DlgReward,
        DlgRelive,
        DlgSkin,
        DlgPeople,//更多玩法
    }

    /// <summary>
    /// Layer的ID
    /// </summary>
    public enum LayerId {
        /// <summary>
        /// LayerNone is 0 and so is the default value.
        /// </summary>
        LayerNone,
        LayerSplash,
        LayerMain,
        LayerRun,
        LayerResult,
        LayerMerge,
        LayerMatchResult,
        LayerMatch,
        LayerPoint,
        LayerGoalRun,
        LayerGoalResult,
        LayerCheck
    }

    /// <summary>
    /// 音效ID
    /// </summary>
    public enum SoundId {
        /// <summary>
        /// Numbered by position, so add new sounds at the end to keep the existing numbers.
        /// </summary>
        MusicPoint,//检查点
        MusicWar,//大逃杀
        MusicMerge,//合战
        DownGround,//砸地
        DownFeng,//砸风扇
        Pass,//通关
        Dead,//死亡
        Caidai,//彩蛋
        S1,//S1
        S2,//S2
        S3,//S3
        S4,//S4
        S5,//S5
        S6,//S6
        Btn,//点击按钮
        BuyBall,//购买大球
        Coin,//收获金币
        GetNewball,//购买获得新大球
        MakeCoin,//造币机
        Merge,//合战界面点击球
        Openbox,//开宝箱
        SwithTank,//切换坦克
        UpLv,//升级
        Down,//降落
        Jianci,
        Bulge,
        Tiaoban,
        DownWater,
        VO_3,
        VO_2,
        VO_GO,
        VO_Ready,
        Daojishi,
        BallCollider,
        CollectBox,
        GetKey,
        CollectKey,
        Box_Coin,
        Open_BoxUI,
        Success,//胜利
        Jiesuo,//解锁
        Match,//准备比赛
        Success0,//胜利
        Fail,//失败
        Star1,//星星1星
        Star2,//星星2星
        Star3,//星星3星
        Niudan,
        MusicGoal_1,//目标赛进去音乐
        MusicGoal_2,//目标赛音乐
        MusicGoal_3,//目标赛慢动作音乐
        jump,
        jindan,
        Boom,
        GetDia,
        R_prop,
    }

    /// <summary>
    /// 音效种类
    /// </summary>
    public enum SoundType {
        SoundMusic,
        SoundEffect,
    }
}

namespace JalveTia.Comp {
    /// <summary>
    /// States are numbered in order, so a later state compares greater than an earlier one.
    /// </summary>
    public enum InitState {
        NothingInited,
        FirstInited,
        SecondInited,
    }
}

namespace Net {
    public enum RPC {
        /// <summary>
        /// Codes are explicit, so reordering keeps them; each one must stay unique.
        /// </summary>
        RPCLevel = 1001,
        RPCLogin = 1002,
        RPCUpScore = 1003,
        RPCRanking = 1004,
        RPCBackstage = 1005,
    }
}

//作用范围
public enum _propType
{
    /// <summary>
    /// def is 0, so a default value means no target.
    /// </summary>
    def,//没有
    My,//作用自己
    AI//作用AI
}
