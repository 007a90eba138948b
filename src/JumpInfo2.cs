/*
 * Groups the jump-mode UI node, its two count texts and the level's jump count.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class JumpInfo2
{
    [Header("跳跃模式UI节点")]
    public GameObject jumpInfoObj;
    [Header("本关要跳跃的次数显示")]
    public Text jumpAllNumT;
    [Header("本关已经跳跃的次数显示")]
    public Text jumpNumT;

    [Header("本关跳跃的次数")]
    public int jumpNum = 1;
}
