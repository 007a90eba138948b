/*
 * Plain serializable settings with no behaviour: two flags, a distance, and a speed and second
 * distance defaulting to 0.2 and 0.5.
 */
using UnityEngine;

[System.Serializable]
public class DaTiao
{
    [Header("是否大跳")]
    public bool daTiao;
    [Header("角色下降或者上升多少米")]
    public float downNum;
    [Header("上升或者下降false是下降,true是上升")]
    public bool DaTiaoUpOrDown;
    [Header("大跳的速度")]
    public float daTiaoSpeed = 0.2f;
    [Header("大跳的距离")]
    public float daTiaoJuLl = 0.5f;
}
