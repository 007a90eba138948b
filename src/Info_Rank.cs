/*
 * Serializable group of UI references for one leaderboard row, which RunLayer.Sort1 fills and
 * moves.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Info_Rank
{
    public Transform rankPos;
    public GameObject Top;
    public Text RankT;
    public Text Name_Boxex;
}
