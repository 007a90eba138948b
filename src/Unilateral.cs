/*
 * Inspector settings for shrinking or stretching one transform from one side: horizontal and
 * vertical flags, a no-loop flag, speed, distance and trigger distance.
 */
using UnityEngine;

[System.Serializable]
public class Unilateral
{
    [Header("要单边缩进的物体")]

    [Header("如果要往右边单边缩进的时候要把Rotation的Y改成180")]
    [Header("如果要往下边单边缩进的时候要把Rotation的X改成180")]
    public Transform obj;

    [Header("是否要水平缩进")]
    public bool HorizontalBool;

    [Header("是否要竖直缩进")]
    public bool VerticalBool;

    [Header("是否单边不循环伸长")]
    public bool notLoopBool;

    [Header("速度，单边不循环的时候有正负数之分")]
    public float speed = 1;

    [Header("移动距离，确保是正数")]
    public float distance = 1;

    [Header("触发距离")]
    public float triggerDistance = 20;
}
