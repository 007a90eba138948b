/*
 * Groups the jump mode's scene objects, colour lists, material, background image and sprites into
 * one value; System.Serializable lets Unity show and save it as a nested block in a component's
 * inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class JumpInfoObj
{
    [Header("跳跃模式的雪花")]
    public GameObject xuehua;
    [Header("跳跃模式")]
    public GameObject g_JumpBall;
    [Header("跳跃模式的起始点")]
    public GameObject jumpObj;
    [Header("跳跃模式的柱子颜色1")]
    public List<Color> jumpColor1;
    [Header("跳跃模式的雾效的颜色")]
    public List<Color> fogColorList;
    [Header("跳跃模式的背景颜色id")]
    public int jumpColorID;
    [Header("跳跃模式中的柱子的材质球")]
    public Material jumpMaterial;
    [Header("跳跃模式中的背景")]
    public Image jumpBg;
    [Header("跳跃模式中的背景图片")]
    public List<Sprite> jumpBgSprite;

    [Header("跳跃生成的板子父节点")]
    public Transform pool_JumpObjWork;
}
