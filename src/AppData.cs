/*
 * Holds the player's saved state as public fields whose initializers are the new-player defaults.
 * The constructor loads these fields from GameData, and SaveData writes them back. Both directions
 * run through Sync, which names each stored member once with its key, and the typed helpers read
 * or write depending on the save flag. Bools and doubles go through the string store as text, and
 * the lists and the dictionary are flattened to comma text. Before writing, SaveData pulls the
 * live currency from UserData when that instance exists.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// 游戏存档数据：构造时从 GameData 读出，SaveData 写回 GameData。
/// The initial values below are what a new player starts with. Lists are saved as "1,0,3", the
/// dictionary as "1:0,2:3", doubles as invariant text.
/// </summary>
public class AppData : Singleton<AppData>
{
    #region 设置
    public bool isMusicOn = true;
    public bool isEffectOn = true;
    public float volume = 1f;
    public bool isShock = true;
    #endregion

    #region 货币（UserData 存活时以它的值为准）
    /// <summary>
    /// These ten values are overwritten from UserData in SaveData whenever UserData._instance is
    /// alive, so a change made only here is lost at the next save while UserData exists.
    /// </summary>
    public double CoinNum = 0;
    public double DiamondNum = 0;
    public double getSpeed = 1;
    public double _xinNum = 3;
    public int KeyNum = 0;
    public int NewStarNum = 0;
    public int MyLevel = 1;
    public double currentExp = 0;
    public float _endTimer = 0;
    public float F_cointimer = 0;
    #endregion

    #region 合成
    /// <summary>当前使用的球（从 1 开始）</summary>
    public int curTank = 1;
    public int MaxBallLv = 1;
    /// <summary>
    /// 每个球坪上球的等级，0 为空。Starts with 4 slots; a level-up adds one until 12 (level 10 is
    /// the first to pay coins instead, DragOnPic).
    /// </summary>
    public List<int> ballLv = new List<int>() { 1, 1, 0, 0 };
    /// <summary>每个等级的球购买涨价次数，等级 1-30</summary>
    public Dictionary<int, int> coinRatesDic = Enumerable.Range(1, 30).ToDictionary(lv => lv, lv => 0);
    /// <summary>
    /// These are the per-purchase price multipliers in MergeLayer. With n = coinRatesDic[L], level
    /// 1 costs 100 × growth1^n and a level L above 1 costs 3.1^(L−2) × 1600 × growth2^n. For
    /// example, level 1 after two buys costs 100 × 1.07² ≈ 114.5. Saved values replace these
    /// defaults on load.
    /// </summary>
    public float growth1 = 1.07f;
    public float growth2 = 1.175f;
    public int _MergeTimes = 0;
    #endregion

    #region 闯关
    /// <summary>当前关卡：-1 教学关，0 体验关，1-50</summary>
    public int CurrentPoint = -1;
    public int MaxPoint = 0;
    public int _passPoint = 0;
    public int AllStarNum = 0;
    /// <summary>
    /// A saved list shorter than these 52 entries is padded from this default by IntList, and a
    /// longer one is kept whole.
    /// </summary>
    public List<int> isLock = Enumerable.Repeat(0, 52).ToList();
    public List<int> pointStarList = Enumerable.Repeat(0, 51).ToList();
    public bool isOpenWar = false;
    public bool isOpenMore = false;
    public double R_propNum = 0;
    public int SceneIndex = 0;
    #endregion

    #region 本次运行
    /// <summary>
    /// isCreateNum and AdNum have no line in Sync, so they return to these values on every launch.
    /// </summary>
    public int isCreateNum = 0;
    public int AdNum = 0;
    #endregion

    #region 灌篮、跳跃、无尽
    public int GoalCurrentID = 0;
    public int GoalMaxID = 0;
    public List<int> goalStarList = Enumerable.Repeat(0, 3).ToList();
    public int jumpCheckpointId = 0;
    public int jumpMaxID = 0;
    public List<int> jumpStarList = Enumerable.Repeat(0, 12).ToList();
    public bool isLockEndless = false;
    public bool isLockJump = false;
    public bool isPassEndlessTeach = false;
    public int endlessMax = 0;
    #endregion

    #region 拖尾、角色、舞蹈
    public int _tailIndex = 0;
    public List<int> _gotTailIndex = new List<int>() { 1, 0, 0 };
    public int peopleIndex = 0;
    public int animaIndex = 0;
    public List<int> peopleLock = new List<int>() { 1, 0, 0, 0, 0 };
    public List<int> animaLock = new List<int>() { 1, 0, 0, 0, 0 };
    #endregion

    #region 对战、排行
    public List<int> AI_LvList = new List<int>() { 1, 1 };
    public int MaxKill = 0;
    public int warWinTimes = 0;
    public int kill = 0;
    public int successNum = 0;
    public int gameNum = 0;
    public int rankIndex = 0;
    public int headId = 0;
    public string nickName = "";
    /// <summary>"-1" 表示还没从服务器拿到 id</summary>
    public string deviceID = "-1";
    #endregion

    #region 每日任务
    public int FirstAD_Merge = 0;
    public int getXinNum = 0;
    public int getDiamondNum = 0;
    public int getNiudanNum = 0;
    public int mergeTimes_20 = 0;
    public int war_Rank = 0;
    public int getBoxes = 0;
    public int getADTimes_5 = 0;
    public int useDiaTimes_5 = 0;
    public List<int> isGetMask = new List<int>() { 0, 0, 0, 0, 0 };
    public bool adRewardYes = false;
    public int _GetADTimes = 0;
    #endregion

    #region SDK 与开关配置（本次运行）
    /// <summary>
    /// Nothing in this region, gkcp included, appears in Sync, so it is never stored and starts
    /// from these values each run.
    /// </summary>
    public string appid = "";
    public string projectid = "";
    public string packagename = "";
    public string version = "";
    public string apptype = "";
    public string wxCheck = "1";
    public string phbcp = "";
    public string rwcp = "";
    public int phbNum = 0;
    public int rwNum = 0;
    /// <summary>每几次结算播一次插屏</summary>
    public int gkcp = 3;
    #endregion

    public AppData()
    {
        // A key that was never saved keeps the field initializer. GameData._instance must already
        // exist here, because every helper dereferences it.
        Sync(false);
    }

    /// <summary>
    /// 保存到 GameData；先取 UserData 中的实时货币。Only changed values are written, as each GameData
    /// setter re-encrypts and flushes the whole store.
    /// </summary>
    public void SaveData()
    {
        // The copy is skipped when UserData is not alive, and the values already held here are
        // saved instead.
        UserData user = UserData._instance;
        if (user != null)
        {
            CoinNum = user.CoinNum;
            DiamondNum = user.DiamondNum;
            getSpeed = user.getSpeed;
            _xinNum = user._xinNum;
            KeyNum = user._keyNum;
            NewStarNum = user._newStarNum;
            MyLevel = user.MyLevel;
            currentExp = user.currentExp;
            _endTimer = user._endTimer;
            F_cointimer = user.F_cointimer;
        }
        // Each helper compares with the stored value first and writes only the keys that changed.
        Sync(true);
    }

    /// <summary>
    /// One line per persisted member, used both to load (save false) and to save.
    /// </summary>
    private void Sync(bool save)
    {
        // The key strings are what find earlier saves: renaming one makes that value fall back to
        // its default for existing players. A member left out of Sync is neither loaded nor saved,
        // and the order of lines does not matter because each line touches only its own key.
        Bool(save, "isMusicOn", ref isMusicOn);
        Bool(save, "isEffectOn", ref isEffectOn);
        Float(save, "volume", ref volume);
        Bool(save, "isShock", ref isShock);

        Num(save, "CoinNum", ref CoinNum);
        Num(save, "DiamondNum", ref DiamondNum);
        Num(save, "getSpeed", ref getSpeed);
        Num(save, "_xinNum", ref _xinNum);
        Int(save, "KeyNum", ref KeyNum);
        Int(save, "NewStarNum", ref NewStarNum);
        Int(save, "MyLevel", ref MyLevel);
        Num(save, "currentExp", ref currentExp);
        Float(save, "_endTimer", ref _endTimer);
        Float(save, "F_cointimer", ref F_cointimer);

        Int(save, "curTank", ref curTank);
        Int(save, "MaxBallLv", ref MaxBallLv);
        IntList(save, "ballLv", ref ballLv);
        // The dictionary is filled in place, so it needs no ref, unlike the lists, whose instances
        // are replaced on load.
        IntDict(save, "coinRatesDic", coinRatesDic);
        Float(save, "growth1", ref growth1);
        Float(save, "growth2", ref growth2);
        Int(save, "_MergeTimes", ref _MergeTimes);

        Int(save, "CurrentPoint", ref CurrentPoint);
        Int(save, "MaxPoint", ref MaxPoint);
        Int(save, "_passPoint", ref _passPoint);
        Int(save, "AllStarNum", ref AllStarNum);
        IntList(save, "isLock", ref isLock);
        IntList(save, "pointStarList", ref pointStarList);
        Bool(save, "isOpenWar", ref isOpenWar);
        Bool(save, "isOpenMore", ref isOpenMore);
        Num(save, "R_propNum", ref R_propNum);
        Int(save, "SceneIndex", ref SceneIndex);

        Int(save, "GoalCurrentID", ref GoalCurrentID);
        Int(save, "GoalMaxID", ref GoalMaxID);
        IntList(save, "goalStarList", ref goalStarList);
        Int(save, "jumpCheckpointId", ref jumpCheckpointId);
        Int(save, "jumpMaxID", ref jumpMaxID);
        IntList(save, "jumpStarList", ref jumpStarList);
        Bool(save, "isLockEndless", ref isLockEndless);
        Bool(save, "isLockJump", ref isLockJump);
        Bool(save, "isPassEndlessTeach", ref isPassEndlessTeach);
        Int(save, "endlessMax", ref endlessMax);

        Int(save, "_tailIndex", ref _tailIndex);
        IntList(save, "_gotTailIndex", ref _gotTailIndex);
        Int(save, "peopleIndex", ref peopleIndex);
        Int(save, "animaIndex", ref animaIndex);
        IntList(save, "peopleLock", ref peopleLock);
        IntList(save, "animaLock", ref animaLock);

        IntList(save, "AI_LvList", ref AI_LvList);
        Int(save, "MaxKill", ref MaxKill);
        Int(save, "warWinTimes", ref warWinTimes);
        Int(save, "kill", ref kill);
        Int(save, "successNum", ref successNum);
        Int(save, "gameNum", ref gameNum);
        Int(save, "rankIndex", ref rankIndex);
        Int(save, "headId", ref headId);
        Str(save, "nickName", ref nickName);
        Str(save, "deviceID", ref deviceID);

        Int(save, "FirstAD_Merge", ref FirstAD_Merge);
        Int(save, "getXinNum", ref getXinNum);
        Int(save, "getDiamondNum", ref getDiamondNum);
        Int(save, "getNiudanNum", ref getNiudanNum);
        Int(save, "mergeTimes_20", ref mergeTimes_20);
        Int(save, "war_Rank", ref war_Rank);
        Int(save, "getBoxes", ref getBoxes);
        Int(save, "getADTimes_5", ref getADTimes_5);
        Int(save, "useDiaTimes_5", ref useDiaTimes_5);
        IntList(save, "isGetMask", ref isGetMask);
        Bool(save, "adRewardYes", ref adRewardYes);
        Int(save, "_GetADTimes", ref _GetADTimes);
    }

    private static void Int(bool save, string key, ref int value)
    {
        if (!save)
        {
            value = GameData._instance.GetInt(key, value);
        }
        else if (GameData._instance.GetInt(key, ~value) != value)
        {
            GameData._instance.SetInt(key, value);
        }
    }

    private static void Float(bool save, string key, ref float value)
    {
        if (!save)
        {
            value = GameData._instance.GetFloat(key, value);
        }
        else if (GameData._instance.GetFloat(key, float.NaN) != value)
        {
            GameData._instance.SetFloat(key, value);
        }
    }

    /// <summary>
    /// 字符串里不能有 GameData 的分隔符 "|*|"、"|#|"，保存时去掉。
    /// </summary>
    private static void Str(bool save, string key, ref string value)
    {
        if (!save)
        {
            value = GameData._instance.GetString(key, value);
            return;
        }
        // Only the stored copy is stripped; the field keeps any separators until the next load, so
        // "a|*|b" is stored as "ab". A missing key reads as null and always differs from the text.
        string text = (value ?? string.Empty).Replace("|*|", string.Empty).Replace("|#|", string.Empty);
        if (GameData._instance.GetString(key, null) != text)
        {
            GameData._instance.SetString(key, text);
        }
    }

    private static void Bool(bool save, string key, ref bool value)
    {
        // On save Str leaves text untouched, so parsing it returns the same value. On load, Str
        // replaces text with the stored "True"/"False", or keeps the default's text when the key
        // is missing.
        string text = value.ToString();
        Str(save, key, ref text);
        value = bool.Parse(text);
    }

    private static void Num(bool save, string key, ref double value)
    {
        // The "R" format with the invariant culture gives text that parses back to the same
        // double, with '.' as the separator whatever the device locale; 1234.5 is stored as
        // "1234.5".
        string text = value.ToString("R", CultureInfo.InvariantCulture);
        Str(save, key, ref text);
        value = double.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A saved list shorter than the initial one is padded from it, so every index the code
    /// reads exists.
    /// </summary>
    private static void IntList(bool save, string key, ref List<int> value)
    {
        // The early return on save leaves the list instance as it was.
        string text = string.Join(",", value);
        Str(save, key, ref text);
        if (save)
        {
            return;
        }
        // Empty entries are dropped, so an empty stored string loads as an empty list that then
        // takes every element from the default. For example, a default of {1,1,0,0} with stored
        // "3,2" gives {3,2,0,0}.
        List<int> loaded = text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        for (int i = loaded.Count; i < value.Count; i++)
        {
            loaded.Add(value[i]);
        }
        value = loaded;
    }

    /// <summary>
    /// Saved as "1:0,2:3"; loading overwrites the keys found and keeps the others.
    /// </summary>
    private static void IntDict(bool save, string key, Dictionary<int, int> value)
    {
        string text = string.Join(",", value.Select(pair => pair.Key + ":" + pair.Value));
        Str(save, key, ref text);
        if (save)
        {
            return;
        }
        // Items that do not split into exactly two parts are skipped, including the single empty
        // item from an empty string. Keys absent from the text keep their current values, and keys
        // in the text that the dictionary lacks are added.
        foreach (string[] pair in text.Split(',').Select(item => item.Split(':')).Where(item => item.Length == 2))
        {
            value[int.Parse(pair[0])] = int.Parse(pair[1]);
        }
    }
}
