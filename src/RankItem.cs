/*
 * Fills one leaderboard row from a RankData: one-based rank, avatar, name and counts. It then
 * tints the texts by rank tier using RankPage's color list and picks a background that marks the
 * player's own row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜条目
/// </summary>
[System.Serializable]
public class RankItemInfo
{
    [Header("背景")]
    public Image bg;
    [Header("排名")]
    public Text rankIndex;
    [Header("头像")]
    public Image headImg;
    [Header("名字")]
    public Text nickName;
    [Header("胜局")]
    public Text successNum;
    [Header("击杀数")]
    public Text kill;
    [Header("游戏场数")]
    public Text gameName;

    //榜单前三的颜色
    [Header("颜色字体")]
    public List<Text> textList;
}
public class RankItem: MonoBehaviour
{
    [Header("信息")]
    public RankItemInfo rankItemInfo;
    private int _rankIndex;

    /// <summary>
    /// Set again on every InitInfo call: 0, 1 or 2 for ranks one to three, and 3 for every other
    /// rank.
    /// </summary>
    [Header("颜色ID")]
    private int colorId = 0;
    private void Start()
    {

    }
    private void Update()
    {
        
    }

    public void InitInfo(RankData data)
    {
        
        // data.rankIndex is zero-based, so 0 is shown as "1".
        _rankIndex = data.rankIndex + 1;

        rankItemInfo.rankIndex.text = _rankIndex.ToString();
        // A headId past the end of the avatar list gets a random avatar instead, so that row's
        // picture can change each time it is built.
        if (data.headId >= MonoSingleton<GameInfo>.Instance._touxiangList.Count)
        {
            rankItemInfo.headImg.sprite = MonoSingleton<GameInfo>.Instance._touxiangList[Random.Range(0, MonoSingleton<GameInfo>.Instance._touxiangList.Count)];
        }
        else
        {
            rankItemInfo.headImg.sprite = MonoSingleton<GameInfo>.Instance._touxiangList[data.headId];
        }
        
        rankItemInfo.nickName.text = data.nickName.ToString();
        rankItemInfo.successNum.text = data.successNum.ToString();
        rankItemInfo.kill.text = data.kill.ToString();
        rankItemInfo.gameName.text = data.gameNum.ToString();
        // For example, rank 2 gives colorId 1 and rank 7 gives colorId 3. RankPage.colorList must
        // therefore hold at least four colors.
        if (_rankIndex == 1)
        {
            colorId = 0;
        }
        else if (_rankIndex == 2)
        {
            colorId = 1;
        }
        else if (_rankIndex == 3)
        {
            colorId = 2;
        }
        else
        {
            colorId = 3;
        }

        rankItemInfo.rankIndex.color = MonoSingleton<RankPage>.Instance.colorList[colorId];
        rankItemInfo.nickName.color = MonoSingleton<RankPage>.Instance.colorList[colorId];
        rankItemInfo.successNum.color = MonoSingleton<RankPage>.Instance.colorList[colorId];
        rankItemInfo.kill.color = MonoSingleton<RankPage>.Instance.colorList[colorId];

        // Reads textList slots 0 to 2, so each row needs at least three extra texts assigned.
        rankItemInfo.textList[0].color = MonoSingleton<RankPage>.Instance.colorList[colorId];
        rankItemInfo.textList[1].color = MonoSingleton<RankPage>.Instance.colorList[colorId];
        rankItemInfo.textList[2].color = MonoSingleton<RankPage>.Instance.colorList[colorId];

        // Both sides are zero-based indices. On a match, the player's own row shows "自己" in place
        // of the nickname and uses bgList[0], while every other row uses bgList[1].
        if (data.rankIndex == AppData.Instance.rankIndex)
        {
            rankItemInfo.nickName.text = "自己";
            rankItemInfo.bg.sprite = MonoSingleton<RankPage>.Instance.bgList[0];
        }
        else
        {
            rankItemInfo.bg.sprite = MonoSingleton<RankPage>.Instance.bgList[1];
        }
    }
}
