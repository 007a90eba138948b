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

    [Header("开始按钮")]
    public GameObject StartBtn;

    [Header("开始动画")]
    public Animation ReadyAnima;

    [Header("提示语动画")]
    public Animation TipAnima;

    [Header("提示语显示")]
    public Image TipImage;

    [Header("提示语显示列表")]
    public List<Sprite> tipSprites;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The layer is reused between runs: the tap button comes back (Shoot mode starts without a
    /// tap), the big move button shows only in Endless once its tutorial is passed, and the
    /// progress, miss markers and effects of the last run are cleared.
    /// </summary>
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        StartBtn.SetActive(MonoSingleton<GameInfo>.Instance._gameMode != GameMode.Shoot);
        T_slider.fillAmount = 0;
        _perfectEffect.SetActive(false);
        for (int i = 0; i < _loseList.Count; i++)
        {
            _loseList[i].SetActive(false);
        }
        ReadyAnima.gameObject.SetActive(false);
        TipAnima.gameObject.SetActive(false);
        // Jump mode counts the landings up to the level's jumps, from 1 for the start platform.
        jumpInfo2.jumpInfoObj.SetActive(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame);
        jumpInfo2.jumpNum = 1;
        jumpInfo2.jumpNumT.text = jumpInfo2.jumpNum.ToString();
        jumpInfo2.jumpAllNumT.text = UserData._instance.jumpNum.ToString();
        r_Btn.SetActive(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame && AppData.Instance.isPassEndlessTeach);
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
        ReadyAnima.gameObject.SetActive(true);
        ReadyAnima.Play("readyAnima");
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(ReadyAnima, "readyAnima", () =>
        {
            ReadyAnima.gameObject.SetActive(false);
            if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
            {
                StartGoal();
            }
            else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
            {
                G_EndlessPlayer.Instance.InSituRevive();
            }
            else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
            {
                StartJump();
            }
        }));
    }

    /// <summary>
    /// Praise for a swish or diamond in Goal mode and for a centre-landing streak in Jump mode.
    /// </summary>
    public void ShowPraise()
    {
        // A praise still showing is left to finish.
        if (!TipAnima.gameObject.activeInHierarchy)
        {
            TipImage.sprite = tipSprites[Random.Range(0, tipSprites.Count)];
            TipAnima.gameObject.SetActive(true);
            TipAnima.Play("TipAnima");
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(TipAnima, "TipAnima", () =>
            {
                TipAnima.gameObject.SetActive(false);
            }));
        }
    }

    /// <summary>
    /// Praise for a basket in Shoot mode.
    /// </summary>
    public void ShowShootPraise()
    {
        ShowPraise();
    }

    /// <summary>
    /// r_Btn, the big move, is shown by the endless tutorial stop: there the press is free and
    /// passes the tutorial; later presses spend a big move prop. G_EndlessPlayer.LateUpdate ends
    /// the big move after 7 s.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
        switch (btn.name)
        {
            case "r_Btn":
                {
                    if (AppData.Instance.isPassEndlessTeach)
                    {
                        if (AppData.Instance.R_propNum < 1)
                        {
                            break;
                        }
                        AppData.Instance.R_propNum--;
                    }
                    AppData.Instance.isPassEndlessTeach = true;
                    R_teachUI.SetActive(false);
                    R_teachAnima.gameObject.SetActive(false);
                    Mengban.gameObject.SetActive(true);
                    G_EndlessPlayer player = G_EndlessPlayer.Instance;
                    player._isR = true;
                    player.R_Effect.SetActive(true);
                    player.PropCollision.SetActive(true);
                    player.R_suduxian.SetActive(true);
                    player.R_camera.gameObject.SetActive(true);
                    player.SwitchMove = true;
                    break;
                }
        }
    }
}
