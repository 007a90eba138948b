/*
 * Plain data record for one player, with fields only and no methods.
 */
using UnityEngine;

public class PlayerInfo
{
    public int _index;
    public string _name;
    public int _boxNum;
    public int _killNum;
    public GameObject Top;
    public int _touxiangIndex;
    public Info_Rank info_rank;
}
