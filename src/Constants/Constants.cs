/*
 * Declares plain serializable records that the config assets fill from their table rows. Unity
 * stores these records inside the assets. Only IncreaseSpeedInfo parses itself. The other records
 * are filled field by field by their config's ReSet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Constants
{
    /// <summary>
    /// Serializable lets Unity save these records inside a ScriptableObject asset and show them in
    /// the Inspector.
    /// </summary>
    [Serializable]
    public class RoadNameInfo
    {
        public int id;
        [Header("关卡道路名字")]
        public List<string> roadName = new List<string>();
    }

    [Serializable]
    public class BoxNumInfo
    {
        public int id;
        public List<int> boxNum = new List<int>();
    }

    [Serializable]
    public class GoalInfo
    {
        public int id;
        public float bgmLength;
        public int bgmPoints;
        public int loseNum;
        public int diaNum;
        public int boomNum;
        public float _cd;
    }

    [Serializable]
    public class PointLvInfo
    {
        public int id;
        public int lv;
    }

    [Serializable]
    public class StartsInfo
    {
        public int id;
        /// <summary>
        /// There is one star list per game mode. Each list is filled from its own
        /// semicolon-separated column.
        /// </summary>
        public List<int> starNum_CheckPoint = new List<int>();
        public List<int> starNum_Goal = new List<int>();
        public List<int> starNum_Jump = new List<int>();
    }

    [Serializable]
    public class IncreaseSpeedInfo
    {
        /// <summary>
        /// IncreaseSpeedConfig.GetInfo looks records up by Index rather than by list position.
        /// </summary>
        public int Index;
        [Header("速度")]
        public int PlayerSpeed;
        [Header("跳跃速度")]
        public string JumpSpeed;
        [Header("球跳越的高度，数值越小，越高")]
        public string Acceleration;
        [Header("多少米内跑这个速度")]
        public int Distance;
        [Header("调整触发距离")]
        public string TriggerDistance;
        [Header("多少米内跑这个速度")]
        public int Distance1;
        [Header("多少米内跑这个速度")]
        public int Distance2;

        /// <summary>
        /// Expects at least 8 cells. Fewer cells make list indexing throw.
        /// </summary>
        public static IncreaseSpeedInfo Parse(List<string> list)
        {
            IncreaseSpeedInfo info = new IncreaseSpeedInfo();
            // TryParse sets the field to 0 when a cell is not an int, for example "fast", and the
            // parse carries on.
            int.TryParse(list[0], out info.Index);
            int.TryParse(list[1], out info.PlayerSpeed);
            info.JumpSpeed = list[2];
            info.Acceleration = list[3];
            int.TryParse(list[4], out info.Distance);
            info.TriggerDistance = list[5];
            int.TryParse(list[6], out info.Distance1);
            int.TryParse(list[7], out info.Distance2);
            return info;
        }
    }
}
