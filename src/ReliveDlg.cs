/*
 * Shows the revive prompt after a failed run and runs a countdown that ends the run if the player
 * does nothing. OnShow picks the panel for the game mode, resets the countdown state, fills in the
 * progress text and plays the entry animation. The animation listener's callback sets isStart, and
 * only then does Update count frames, drain the bar, move the image and reveal the skip button. At
 * zero, Update ends the level the same way as the skip button. OnBtnListener handles both buttons,
 * and reviving spends a heart or grants one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReliveDlg : BaseDlg
{
    //图片
    [Header("图片")] public RectTransform image;
    //普通关卡复活显示差距
    [Header("普通关卡复活显示差距")] public Text normalFailed;
    //金币关卡复活显示
    [Header("金币关卡复活显示")] public Text coinFailed;
    //复活按钮呼吸动画
    [Header("复活按钮呼吸动画")] public Animation reliveBtnAnima;
    //跳过按钮--复活UI弹出后2秒出现
    [Header("跳过按钮--复活UI弹出后2秒出现")] public Button CloseBtn;
    //UI弹出动画
    [Header("UI弹出动画")] public Animation reliveDlgAnima;
    //倒计时进度条
    [Header("倒计时进度条")] public Image slider;
    
    //计时是否开始
    private bool isStart;
    //计时器
    private int _frames;
    /// <summary>
    /// Starts at 5 and is reset in OnShow. Each 60-frame tick lowers it by one: at 3 the skip
    /// button shows, and at 0 the timeout ends the level.
    /// </summary>
    private int _secondsLeft = 5;
    
    //关卡UI
    [Header("关卡UI")] public GameObject checkpointUI;
    //无尽关UI
    [Header("无尽关UI")] public GameObject endlessGameUI;
    
    public override void OnShow(object obj)
    {
        // While the merge layer is on screen nothing is set up, base.OnShow included. isStart,
        // _frames and _secondsLeft then keep whatever values they had before.
        if (MergeLayer._instance != null && MonoSingleton<UIMgr>.Instance.IsShowLayer(MergeLayer._instance))
        {
            return;
        }
        // Every mode other than Checkpoint gets the endless panel, not just EndlessGame.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            checkpointUI.SetActive(true);
            endlessGameUI.SetActive(false);
        }
        else
        {
            checkpointUI.SetActive(false);
            endlessGameUI.SetActive(true);
        }
        base.OnShow(obj);
        SDKTool._instan.UMStatistics(68,"复活界面展示次数");
        
        isStart = false;
        // (0,96) is where Update's path starts when the bar is full, since (1 - 1) * -1587.5 = 0.
        image.localPosition = new Vector2(0,96);
        CloseBtn.gameObject.SetActive(false);
        slider.fillAmount = 1;
        _frames = 0;
        _secondsLeft = 5;

        // Clamped so the text never shows a negative gap. Needing 10 boxes with 7 gives 3, but
        // having 12 gives -2, which becomes 0.
        var shortfall = PlayerTrigger._instance.needBoxNum - PlayerTrigger._instance.MyBoxNum;
        if (shortfall <= 0)
        {
            shortfall = 0;
        }

        // Point 0 and points not divisible by 5 show the box count; 5, 10, 15 and so on show the
        // coin text. For example, point 7 gives the count and point 10 gives coins.
        if (AppData.Instance.CurrentPoint == 0 || AppData.Instance.CurrentPoint % 5 != 0)
        {
            normalFailed.gameObject.SetActive(true);
            coinFailed.gameObject.SetActive(false);
            normalFailed.text = "<color=#AF9000>" + PlayerTrigger._instance.MyBoxNum + "</color>" +
                                "<color=#FFE407>/" + PlayerTrigger._instance.needBoxNum + "</color>" + "\n离目标还差" +
                                "<color=#FFE407>" + shortfall + "</color>" + "个";
        }
        else
        {
            normalFailed.gameObject.SetActive(false);
            coinFailed.gameObject.SetActive(true);
            coinFailed.text = "<color=#FFE407>海量金币</color>" + "快到手啦！";
        }
        
        reliveDlgAnima.Play("reliveDlgAnima");
        // Until this callback runs, isStart stays false, so Update does nothing: the bar stays
        // full and the skip button stays hidden.
        StartCoroutine(
            MonoSingleton<GameInfo>.Instance.AnimListener(reliveDlgAnima, "reliveDlgAnima", () =>
                {
                    isStart = true;
                    // This sound and pulse mark the first second. Update repeats them on each
                    // later 60-frame tick.
                    MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Daojishi);
                    reliveBtnAnima.Play("reliveBtnAnima");
                }
            ));

    }

    /// <summary>
    /// Counts frames, not seconds: every 60 frames is one tick and _secondsLeft goes down by one, so
    /// the full countdown is 300 frames (5 seconds at 60 fps).
    /// </summary>
    private void Update()
    {
        if (isStart)
        {
            _frames++;
            if (_frames % 60 == 0)
            {
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Daojishi);
                reliveBtnAnima.Play("reliveBtnAnima");
                _secondsLeft--;
                // When _secondsLeft reaches 3, two ticks (120 frames) have passed. This is the point
                // where the skip button appears, as the header describes.
                if (_secondsLeft == 3)
                {
                    CloseBtn.gameObject.SetActive(true);
                }
                if (_secondsLeft <= 0)
                {
                    isStart = false;
                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                    {
                        PlayerTrigger._instance.DeadRes();
                    }
                    else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
                    {
                        // Goal mode also clears the play flags and stops its music and the
                        // background sound before the results. Other non-Checkpoint modes go
                        // straight to ResultLayer.
                        MonoSingleton<GameInfo>.Instance.isPlaying = false;
                        GoalControl._instance.isGame = false;
                        GoalControl._instance.musicPlayer.Stop();
                        MonoSingleton<SoundManager>.Instance.PauseBG();
                        MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
                    }
                    else
                    {
                        MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
                    }
                    MonoSingleton<UIMgr>.Instance.HideDlg<ReliveDlg>();
                    // The return skips the bar and image update on the last frame, so the bar is
                    // not redrawn after the dialog is hidden.
                    return;
                }
            }

            // Example: at _frames = 150 the bar is 1 - 150/300 = 0.5 full. It reaches 0 on the same
            // frame _secondsLeft reaches 0, because 5 ticks × 60 = 300.
            slider.fillAmount = 1 - _frames / 300f;

            // Moves the image around a loop of about ±190.5 by ±96: left along the top, down the
            // left side, right along the bottom, up the right side, then back along the top. At
            // fill 0.5 the third branch gives x = -190.5 + 1555.102 * 0.125 ≈ 3.9 and y = -96,
            // near the bottom middle.
            if (slider.fillAmount > 0.875f)
            {
                image.localPosition = new Vector2((1 - slider.fillAmount) * -1587.5f, 96);
            }
            else if (slider.fillAmount <= 0.875f && slider.fillAmount > 0.625f)
            {
                image.localPosition = new Vector2(-190.5f, 96 - 783.67346f * (0.875f - slider.fillAmount));
            }
            else if (slider.fillAmount <= 0.625f && slider.fillAmount > 0.375f)
            {
                image.localPosition = new Vector2(-190.5f + 1555.102f * (0.625f - slider.fillAmount), -96);
            }
            else if (slider.fillAmount <= 0.375f && slider.fillAmount > 0.125f)
            {
                image.localPosition = new Vector2(190.5f, -96 + 783.67346f * (0.375f - slider.fillAmount));
            }
            else if (slider.fillAmount <= 0.125)
            {
                // At fill 0 this gives x = 190.5 - 1587.5 * 0.12 = 0, back at the starting point
                // (0,96).
                image.localPosition = new Vector2(190.5f - 1587.5f * (0.12f - slider.fillAmount), 96);
            }
        }
    }

    /// <summary>
    /// Chooses its action by the clicked object's name. Any other name only plays the button sound.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        switch (btn.name)
        {
            case "ReliveBtn":
                // These three statistics calls depend only on the mode, and Checkpoint logs none
                // of them. The heart check below runs for every mode.
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
                {
                    SDKTool._instan.UMStatistics(283,"左右灌篮复活");
                }
                
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                {
                    SDKTool._instan.UMStatistics(292,"左右滑球复活");
                }
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                {
                    SDKTool._instan.UMStatistics(342,"左右弹球复活");
                }

                // With no hearts left the player still revives, but the count goes up instead of
                // down, for example from 0 to 1. isNoXin_Relive records that this revive came
                // without a heart.
                if (UserData._instance._xinNum <= 0)
                {
                    SDKTool._instan.UMStatistics(70,"爱心不足广告获取复活次数");
                    UserData._instance._xinNum++;
                    UserData._instance.isNoXin_Relive = true;

                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                    {
                        // Only Checkpoint shows the no-heart tip. The mode revive calls after it
                        // match those in the heart-paying branch.
                        RunLayer._instance.NoXinTip.SetActive(true);
                        PlayerControl._instance.ReliveTimes += 1;
                        PlayerControl._instance.Relive();
                    }
                    
                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                    {
                        PlayerCollision.Instance.Hide();
                        GoalRunLayer._instance.PlayReadyAnim();
                    }
                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                    {
                        JumpBallInfo._instance.Revive();
                    }

                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
                    {
                        GoalControl._instance.Relive();
                    }

                    // Hiding here, rather than after the branch, means each branch closes the
                    // dialog itself. The countdown's isStart is not cleared, but the next OnShow
                    // resets it.
                    MonoSingleton<UIMgr>.Instance.HideDlg<ReliveDlg>();
                }
                else
                {
                    SDKTool._instan.UMStatistics(69,"爱心复活次数");
                    // The paid revive costs one heart, for example 3 becomes 2, and the mode
                    // revive calls run the same as in the no-heart branch.
                    UserData._instance._xinNum--;
                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                    {
                        PlayerControl._instance.ReliveTimes += 1;
                        PlayerControl._instance.Relive();
                    }
                    
                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
                    {
                        PlayerCollision.Instance.Hide();
                        GoalRunLayer._instance.PlayReadyAnim();
                    }

                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
                    {
                        JumpBallInfo._instance.Revive();
                    }

                    if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
                    {
                        GoalControl._instance.Relive();
                    }

                    MonoSingleton<UIMgr>.Instance.HideDlg<ReliveDlg>();
                }

                break;
            // Skipping works like a timeout: each mode ends the level in its own way.
            case "CloseBtn":
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                {
                    PlayerTrigger._instance.DeadRes();
                }
                else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
                {
                    MonoSingleton<GameInfo>.Instance.isPlaying = false;
                    GoalControl._instance.isGame = false;
                    GoalControl._instance.musicPlayer.Stop();
                    MonoSingleton<SoundManager>.Instance.PauseBG();
                    MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
                }
                else 
                {
                    MonoSingleton<UIMgr>.Instance.ShowLayer<ResultLayer>();
                }
 
                // Closes the dialog after the level is ended, in the same order as the timeout in
                // Update.
                MonoSingleton<UIMgr>.Instance.HideDlg<ReliveDlg>();
                break;
        }
    }
}
