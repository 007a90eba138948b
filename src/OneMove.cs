/*
 * Inspector settings for moving one transform: a flag, a trigger distance, a speed and an end
 * position; UnilateralOne holds none.
 */
using System;
using UnityEngine;

[Serializable]
public class OneMove
{
    [Header("单个移动的物体")]
    public Transform obj;
    [Header("是否移动")]
    public bool oneMoveBool;
    [Header("触发的距离")]
    public float distance = 30;
    [Header("速度")]
    public float speed = 1;
    [Header("终点的坐标")]
    public Vector3 endV3 = Vector3.zero;
}

[Serializable]
public class UnilateralOne
{
    
}
