/*
 * Holds the settings for one jump level and parses them from a table row. Scalar cells go through
 * TryParse, so bad text becomes 0. Two cells hold semicolon-separated lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class JumpInfo
{
    public int Index;
    [Header("过关奖励的钻石")]
    public int Diamonds;
    [Header("跳跃关卡时候，跳板左右移动的速度")]
    public float ObjMoveSpeed;
    [Header("跳跃关卡时候，跳板随机移动的概率")]
    public int RandomNum;
    [Header("跳跃模式中跳板的大小随机概率")]
    public int JumpObjSizeRandom;
    [Header("跳跃模式每关中，长距离板子的概率")]
    public int JumpDisRandom;
    [Header("跳跃模式中，远距离的数值")]
    public int JumpDisFar;
    [Header("跳跃多少次就过关")]
    public int JumpNum;
    [Header("跳跃模式中跳板的大小范围")]
    public List<float> JumpObjSize = new List<float>();
    [Header("跳跃模式中两个板子之间的随机值，不包括后面这个值")]
    public List<int> JumpObjDis = new List<int>();

    /// <summary>
    /// Needs at least 10 cells. The column order differs from the field order: cells 5 and 6 are
    /// the lists, and cells 7 to 9 are JumpDisRandom, JumpDisFar and JumpNum.
    /// </summary>
    public static JumpInfo Parse(List<string> list)
    {
        JumpInfo info = new JumpInfo();
        int.TryParse(list[0], out info.Index);
        int.TryParse(list[1], out info.Diamonds);
        float.TryParse(list[2], out info.ObjMoveSpeed);
        int.TryParse(list[3], out info.RandomNum);
        int.TryParse(list[4], out info.JumpObjSizeRandom);

        // "0.8;1.2" gives JumpObjSize [0.8, 1.2]. A part that does not parse adds 0, so the list
        // always has one entry per part.
        string[] sizes = list[5].Split(';');
        foreach (string sizeText in sizes)
        {
            float size = 0f;
            float.TryParse(sizeText, out size);
            info.JumpObjSize.Add(size);
        }

        // Cell 6 is split the same way. "2;5" gives JumpObjDis [2, 5], and a bad part becomes 0.
        string[] distances = list[6].Split(';');
        foreach (string distanceText in distances)
        {
            int distance = 0;
            int.TryParse(distanceText, out distance);
            info.JumpObjDis.Add(distance);
        }

        int.TryParse(list[7], out info.JumpDisRandom);
        int.TryParse(list[8], out info.JumpDisFar);
        int.TryParse(list[9], out info.JumpNum);
        return info;
    }
}
