/// <summary>
/// One leaderboard row; score is stored as a string.
/// </summary>
[System.Serializable]
public class RankInfo
{
    //排名
    public int rankIndex;
    //userId
    public string id;
    //昵称
    public string nickName;
    //头像地址
    public string avatarUrl;
    //历史最高成绩
    public string score;
}

/// <summary>
/// Local player's ranking summary; defaults to rank 1.
/// </summary>
[System.Serializable]
public class RankData
{
    /// <summary>
    /// 皮肤id
    /// </summary>
    public int headId;
    /// <summary>
    /// 击杀数量
    /// </summary>
    public int kill;
    /// <summary>
    /// 成功数量
    /// </summary>
    public int successNum;
    /// <summary>
    /// 游戏局数
    /// </summary>
    public int gameNum;
    /// <summary>
    /// 排名
    /// </summary>
    public int rankIndex = 1;
    /// <summary>
    /// 昵称
    /// </summary>
    public string nickName = "玩家";

}
