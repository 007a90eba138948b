using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run HUD of the Goal, Endless, Jump and Shoot modes; Awake publishes the single instance
/// through _instance. The start button (OnButtonPressed) starts the current mode through it.
/// </summary>
public class GoalRunLayer : BaseLayer
{
    public static GoalRunLayer _instance;

    [Header("跳跃模式信息")]
    public JumpInfo2 jumpInfo2;

    [Header("左右滑球蒙版")]
    public Image Mengban;

    [Header("未进球标记")]
    public List<GameObject> _loseList;

    [Header("音乐进度条")]
    public Image T_slider;

    [Header("连续完美进球特效")]
    public GameObject _perfectEffect;

    [Header("大招按钮")]
    public GameObject r_Btn;

    [Header("大招教学UI")]
    public GameObject R_teachUI;

    [Header("大招教学动画")]
    public Animation R_teachAnima;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Goal mode: the song was loaded and stopped by PointInfo; the tap starts the game and the
    /// song, whose events spawn the balls.
    /// </summary>
    public void StartGoal()
    {
        GoalControl._instance.isGame = true;
        GoalControl._instance.musicPlayer.Play();
    }

    /// <summary>
    /// Endless mode: the tap starts the endless player's run.
    /// </summary>
    public void StartEndless()
    {
        G_EndlessPlayer.Instance.StartGame();
    }

    /// <summary>
    /// Jump mode: the tap sets the ball jumping from its start platform.
    /// </summary>
    public void StartJump()
    {
        JumpBallInfo._instance.jumpIng = true;
    }

    /// <summary>
    /// After a revive (GoalControl.Relive, JumpBallInfo.Revive, ReliveDlg): the ready animation,
    /// then play resumes.
    /// </summary>
    public void PlayReadyAnim()
    {
    }

    /// <summary>
    /// Praise for a swish or diamond in Goal mode and for a centre-landing streak in Jump mode.
    /// </summary>
    public void ShowPraise()
    {
    }

    /// <summary>
    /// Praise for a basket in Shoot mode.
    /// </summary>
    public void ShowShootPraise()
    {
    }
}
