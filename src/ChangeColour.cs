/*
 * Plain serializable data holder with no behaviour: three integer times, the third defaulting to
 * 20, two colour lists, a material list, another colour list and one colour.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class ChangeColour
{
    [Header("时间1")]
    public int ChangeTime1;
    [Header("时间2")]
    public int ChangeTime2;
    [Header("时间3")]
    public int ChangeTime3 = 20;
    [Header("颜色值1")]
    public List<Color> ColorNum1;
    [Header("颜色值2")]
    public List<Color> ColorNum2;
    public List<Material> MaterialTwo;
    [Header("科技主题障碍物的颜色值")]
    public List<Color> themeColorNum;
    [Header("无尽模式中障碍物的颜色")]
    public Color color3;
}
