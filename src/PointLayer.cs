/*
 * Builds and refreshes a scrolling list of 100 level rows for one of three game modes, chosen from
 * GameInfo._gameMode each time the layer is shown. OnShow sets the mode's teach entry and tip,
 * then either instantiates the rows (when parent has a single child) or rewrites the rows already
 * held in points, and finally calls SetOffset, which keeps the ScrollRect disabled until the
 * content has moved to the reached level. Each row's state comes from AppData: stars come from the
 * mode's star list, the cap and max ID decide which rows are reached, and the row equal to the max
 * ID plays an animation once when a mode-specific unlock flag is set, clearing that flag. OnShow
 * also reads and advances the stored "TeachMergeTimes" value to choose a teach overlay, and
 * onBtnLisenter routes the return button by mode.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PointLayer : BaseLayer
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever PointLayer woke last; it is static so it can be
    /// reached without a reference to this component.
    /// </summary>
    public static PointLayer _instance;

    [Header("初始偏移设置完成之前滑轮失效")]
    public ScrollRect scroll;
    [Header("体验关提示")]
    public Text expTip;
    [Header("跳转当前关卡位置")]
    public RectTransform content;
    [Header("关卡信息预设")]
    public GameObject pointInfo;
    [Header("关卡信息贴图")]
    public List<Sprite> pointSprites;
    [Header("预设挂载父节点")]
    public Transform parent;
    [Header("存储关卡信息")]
    public List<PointInfo> points;

    [Header("教学关卡点击教学")]
    public GameObject PointTeach;
    [Header("体验关点击教学")]
    public GameObject ExpTeach;
    [Header("教学内容")]
    public Text teachTip;
    [Header("教学关卡不同的index")]
    public PointInfo teachInfo;

    private void Awake()
    {
        _instance = this;
    }

    #region 生命周期

    /// <summary>
    /// The three mode branches share one shape: set teachInfo and teachTip, build or refresh rows,
    /// disable scroll, then call SetOffset. A mode outside these three skips all of that and leaves
    /// rows and scrolling as they were, while the expTip text and teach overlay checks below still
    /// run.
    /// </summary>
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        if (MonoSingleton<GameInfo>.Instance._gameMode ==GameMode.Checkpoint)
        {
            // Check mode shows this teach entry with index -1, while the other modes set it to 0
            // and hide the entry.
            teachInfo.gameObject.SetActive(true);
            teachInfo.index = -1;
            teachTip.text = "* 左右前后控制球的移动方向\n* 所有黑色的内容都是不可碰撞的障碍物";
            // On first show parent holds a single child, so CreateCheck instantiates the rows;
            // afterwards the count is higher and RefreshCheck rewrites them in place. Rows built
            // while another mode was active are reused here and rewritten by RefreshCheck rather
            // than rebuilt.
            if (parent.childCount == 1)
            {
                CreateCheck();
            }
            else
            {
                RefreshCheck();
            }
            // Check mode passes MaxPoint to SetOffset as it is, while Goal and Jump pass their max
            // ID minus one; for example MaxPoint 6 makes the content jump to 380 and slide to 570.
            scroll.enabled = false;
            //初始偏移
            SetOffset(AppData.Instance.MaxPoint);
        }else if (MonoSingleton<GameInfo>.Instance._gameMode ==GameMode.Goal)
        {
            // Goal and Jump modes hide this teach entry. Check mode shows it again.
            teachInfo.gameObject.SetActive(false);
            teachInfo.index = 0;
            teachTip.text = "* 左右控制篮框移动方向\n* 避开炸弹";
            // Same build-or-refresh test as Check mode, so the rows from the first build are kept
            // for the life of this layer and only rewritten by RefreshGoal.
            if (parent.childCount == 1)
            {
                CreateGoal();
            }
            else
            {
                RefreshGoal();
            }
            // SetOffset gets GoalMaxID - 1; for example GoalMaxID 6 gives SetOffset(5), which
            // jumps to 190 and slides to 380. A GoalMaxID of 4 or less keeps the content at zero.
            scroll.enabled = false;
            //初始偏移
            SetOffset(AppData.Instance.GoalMaxID-1);
        }else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            teachInfo.gameObject.SetActive(false);
            teachInfo.index = 0;
            teachTip.text = "* 左右控制球的移动方向\n* 小心掉落在柱子外";
            // Jump rows are built or refreshed by the same single-child test used in the other two
            // modes.
            if (parent.childCount == 1)
            {
                CreateJump();
            }
            else
            {
                RefreshJump();
            }
            // SetOffset gets jumpMaxID - 1, the same adjustment used in Goal mode; jumpMaxID 3
            // gives SetOffset(2), which resets the content to zero and enables scrolling at once.
            scroll.enabled = false;
            //初始偏移
            SetOffset(AppData.Instance.jumpMaxID-1);
        }

        // Set on every show, whatever mode branch ran above.
        expTip.text = "<color=#FECD22><size=20>高级球球</size></color>体验";
        // This check runs before the PointTeach check and moves the stored value from 2 to 3, so
        // on that same call the PointTeach check reads 3 and hides PointTeach. Once the value is
        // 3, neither overlay is shown by this method again. Both checks also need MaxBallLv to be
        // exactly 1.
        if (GameData._instance.GetInt("TeachMergeTimes", 0) == 2 && AppData.Instance.MaxBallLv == 1)
        {
            ExpTeach.SetActive(true);
            GameData._instance.SetInt("TeachMergeTimes", 3);
        }
        else
        {
            ExpTeach.SetActive(false);
        }
        // A stored value of 1 shows PointTeach on every show of this layer, since this method does
        // not change the value from 1.
        if (GameData._instance.GetInt("TeachMergeTimes", 0) == 1 && AppData.Instance.MaxBallLv == 1)
        {
            PointTeach.SetActive(true);
        }
        else
        {
            PointTeach.SetActive(false);
        }
    }

    /// <summary>
    /// 设置偏移
    /// </summary>
    /// <param name="_maxID"></param>
    private void SetOffset(int _maxID)
    {
        // For _maxID of 3 or less the content is reset to zero and scrolling is allowed at once.
        // Above that the content first jumps to 190 × (_maxID − 4) and then tweens one further 190
        // step to 190 × (_maxID − 3) over 0.5 seconds; for example _maxID 10 jumps to 1140 and
        // slides to 1330.
        if (_maxID <= 3)
        {
            content.offsetMax = new Vector2(0, 0);
            //设置完成之后允许摇摆
            scroll.enabled = true;
        }
        else
        {
            // The jump before the tween keeps the visible slide one 190 step long however far down
            // the target is, instead of sliding from zero.
            content.offsetMax = new Vector2(0, 190 * (_maxID - 4));
            var seq = DOTween.Sequence();
            seq.Append(DOTween.To(value =>
            {
                // Floor keeps each tweened y value whole; a tween value of 1234.7 is written as
                // 1234.
                content.offsetMax = new Vector2(0, (float)System.Math.Floor(value));
            }, 190 * (_maxID - 4), 190 * (_maxID - 3), 0.5f));
            // Appended after the tween, so scrolling comes back only once the slide has finished;
            // until then the ScrollRect stays disabled from OnShow.
            seq.AppendCallback(delegate ()
            {
                scroll.enabled = true;
            });
        }
    }
    #endregion
    #region 分开生成正关卡

    /// <summary>
    /// Instantiates 100 rows under parent and fills points. Index 0 is the experience row, which
    /// uses ExpBtn where others use StarBtn or AgainBtn; multiples of 5 above 0 are coin rows with
    /// an X100 reward and no stars; the rest are numbered normal rows. Rows above 50 get
    /// jiesuoAnima and no buttons whatever MaxPoint is; up to 50, rows above MaxPoint look the
    /// same, the row equal to MaxPoint gets the start state, and rows below it get the replay
    /// state.
    /// </summary>
    public void CreateCheck()
    {
        // Clearing empties the old list object before points is pointed at a fresh list; neither
        // step destroys any row GameObject.
        points.Clear();
        points = new List<PointInfo>();
        for (int i = 0; i < 100; i++)
        {
            // Each clone is parented under parent straight away, so parent's child count grows by
            // one per row and later shows take the refresh path.
            GameObject go = Instantiate(pointInfo, parent);
            PointInfo info = go.GetComponent<PointInfo>();
            //设置默认信息
            info.effect.SetActive(false);
            //设置关卡信息
            info.index = i;
            // Index 0 gets the experience tip; every other row reads its required level from
            // pointLvConfig for i, so the config must answer for indexes 1 to 99.
            if (info.index == 0)
            {
                info.tip.text = "<color=#FECD22><size=20>高级球球</size></color>体验";
            }
            else
            {
                info.tip.text = "把球球升级到<color=#FECD22><size=20>" +
                MonoSingleton<ConfigManager>.Instance.pointLvConfig.GetPointLvInfo(i).lv.ToString() + "</size></color>级";
            }


            // Coin rows are 5, 10 and so on up to 95. Index 0 is excluded explicitly because 0 % 5
            // is also 0 and it must stay the experience row.
            if (info.index % 5 == 0 && info.index != 0)
            {
                info.point.text = "金币关";
                //奖励部分
                info.coinReward.SetActive(true);
                info.coinNum.text = "X100";

                // The star strip is hidden for coin rows, so starShow and stars are not written on
                // this path and keep whatever the prefab or an earlier pass left.
                info.normalStar.SetActive(false); 

                //解锁状态
                if (info.index > 50)
                {
                    // Coin rows 55 to 95 end up here regardless of MaxPoint, with jiesuoAnima
                    // shown and every button hidden.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else if(info.index > AppData.Instance.MaxPoint)
                {
                    // A coin row not yet reached gets the same look as a row past 50.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                   
                }
                else if (info.index == AppData.Instance.MaxPoint)
                {
                    //刚解开的关卡 解锁动效
                    if (PlayerControl._instance.isUnlock)
                    {
                        // All buttons are hidden while the clip plays; the callback passed to
                        // AnimListener picks the final button afterwards.
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);

                        // The flag is cleared as soon as the matching row is found, before the
                        // clip ends, so the animation runs at most once per setting of the flag.
                        // Showing the layer again before the clip ends takes the plain start path
                        // instead of replaying.
                        PlayerControl._instance.isUnlock = false;
                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.jiesuoAnima.Play("jiesuoAnima");
                        // The callback captures info, so it updates this particular row even
                        // though the loop has moved on by the time it runs.
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                        {
                            //调整状态
                            //音效 视觉效果
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                            // The effect stays on for the newly reached row until the next Create
                            // or Refresh call switches it off again at the start of that row's
                            // pass.
                            info.effect.SetActive(true);

                            info.jiesuoAnima.gameObject.SetActive(false);
                            //关卡状态 解锁结束
                            if(info.index == 0)
                            {
                                info.StarBtn.gameObject.SetActive(false);
                                info.ExpBtn.gameObject.SetActive(true);
                            }
                            else
                            {
                                info.StarBtn.gameObject.SetActive(true);
                                info.ExpBtn.gameObject.SetActive(false);
                            }
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                        }));
                    }
                    else
                    {
                        // Reached without the unlock flag set: the start state is shown straight
                        // away, with no clip, sound or effect.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                        if (info.index == 0)
                        {
                            info.StarBtn.gameObject.SetActive(false);
                            info.ExpBtn.gameObject.SetActive(true);
                        }
                        else
                        {
                            info.StarBtn.gameObject.SetActive(true);
                            info.ExpBtn.gameObject.SetActive(false);
                        }
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                }
                else
                {
                    // Coin rows already passed show NoAgain and no button, where passed normal
                    // rows show AgainBtn instead.
                    info.jiesuoAnima.gameObject.SetActive(false);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(true);
                }
            }
            else
            {
                // Normal rows are labelled with index itself, so row 7 reads as level 7; Jump and
                // Goal rows add one to the index instead.
                if (info.index == 0)
                {
                    info.point.text = "高等级球体验关";
                }
                else
                {
                    info.point.text = "第" + (info.index).ToString() + "关";
                }
                info.coinReward.SetActive(false);

                info.normalStar.SetActive(true);
                //奖励部分
                //解锁状态
                if (info.index > 50)
                {
                    // Rows past 50 show a zero count with all stars off and do not read
                    // pointStarList, so in Check mode that list is read only for normal indexes up
                    // to 49.
                    info.starShow.text = "星级表现：<color=#239DB8>" + 0 + "</color> / 3";
                    for (int j = 0; j < info.stars.Count; j++)
                    {
                        info.stars[j].SetActive(false);
                    }
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else
                {
                    //奖励部分
                    if (AppData.Instance.pointStarList[i] < 3)
                    {
                        // A count below three uses one color markup and exactly three uses the
                        // other; for example 2 stars reads as "2 / 3" in the first color.
                        info.starShow.text = "星级表现：<color=#FF0500>" + AppData.Instance.pointStarList[i] + "</color> / 3";
                    }
                    else
                    {
                        info.starShow.text = "星级表现：<color=#239DB8>" + AppData.Instance.pointStarList[i] + "</color> / 3";
                    }
                    for (int j = 0; j < info.stars.Count; j++)
                    {
                        // stars[j] is lit for every j below the stored count: with 2 stars and
                        // three star objects, stars 0 and 1 are on and star 2 is off. A count of 0
                        // turns all off, and a count at or above stars.Count lights all.
                        if (j >= AppData.Instance.pointStarList[i])
                        {
                            info.stars[j].SetActive(false);
                        }
                        else
                        {
                            info.stars[j].SetActive(true);
                        }
                    }
                    //解锁状态
                    if (info.index > AppData.Instance.MaxPoint)
                    {
                        // A normal row not yet reached still shows its stored star count, but gets
                        // jiesuoAnima and no buttons.
                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                    else if(info.index == AppData.Instance.MaxPoint)
                    {
                        //刚解开的关卡 解锁动效
                        if (PlayerControl._instance.isUnlock)
                        {
                            // The same PlayerControl flag is checked on both coin and normal rows,
                            // but only the one row whose index equals MaxPoint can consume it.
                            PlayerControl._instance.isUnlock = false;
                            info.StarBtn.gameObject.SetActive(false);
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                            info.jiesuoAnima.gameObject.SetActive(true);
                            info.jiesuoAnima.Play("jiesuoAnima");
                            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                            {
                                //调整状态
                                //音效 视觉效果
                                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                                info.effect.SetActive(true);

                                info.jiesuoAnima.gameObject.SetActive(false);
                                //关卡状态 解锁结束
                                if (info.index == 0)
                                {
                                    info.StarBtn.gameObject.SetActive(false);
                                    info.ExpBtn.gameObject.SetActive(true);
                                }
                                else
                                {
                                    info.StarBtn.gameObject.SetActive(true);
                                    info.ExpBtn.gameObject.SetActive(false);
                                }
                                info.AgainBtn.gameObject.SetActive(false);
                                info.NoAgain.SetActive(false);

                            }));
                        }
                        else
                        {
                            info.jiesuoAnima.gameObject.SetActive(false);
                            //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                            if (info.index == 0)
                            {
                                info.StarBtn.gameObject.SetActive(false);
                                info.ExpBtn.gameObject.SetActive(true);
                            }
                            else
                            {
                                info.StarBtn.gameObject.SetActive(true);
                                info.ExpBtn.gameObject.SetActive(false);
                            }
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);
                        }
                    }
                    else
                    {
                        info.jiesuoAnima.gameObject.SetActive(false);
                        info.StarBtn.gameObject.SetActive(false);
                        // For passed rows, index 0 keeps ExpBtn so the experience row always opens
                        // through it; any other passed row gets AgainBtn.
                        if (info.index == 0)
                        {
                            info.ExpBtn.gameObject.SetActive(true);
                            info.AgainBtn.gameObject.SetActive(false);
                        }
                        else
                        {
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(true);
                        }
                        info.NoAgain.SetActive(false);
                        
                    }
                    
                }

            }

            // Rows are added in index order, which is what lets the Refresh methods treat the list
            // position as the row index.
            points.Add(info);
        }
    }

    /// <summary>
    /// Applies the same decisions as CreateCheck to the rows already in points, without
    /// instantiating anything. The row count comes from points.Count, so an empty list leaves every
    /// row untouched.
    /// </summary>
    public void RefreshCheck()
    {
        for (int i = 0; i < points.Count; i++)
        {
            PointInfo info = points[i];
            //设置默认信息
            info.effect.SetActive(false);
            //设置关卡信息
            info.index = i;
            // Index is reassigned from the list position, so rows first built by another mode take
            // on Check mode's numbering, including the experience row at 0.
            if (info.index == 0)
            {
                info.tip.text = "<color=#FECD22><size=20>高级球球</size></color>体验";
            }
            else
            {
                info.tip.text = "把球球升级到<color=#FECD22><size=20>" +
                MonoSingleton<ConfigManager>.Instance.pointLvConfig.GetPointLvInfo(i).lv.ToString() + "</size></color>级";
            }


            // Same coin-row test as CreateCheck: 5 to 95 in steps of 5, never 0.
            if (info.index % 5 == 0 && info.index != 0)
            {
                info.point.text = "金币关";
                //奖励部分
                info.coinReward.SetActive(true);
                info.coinNum.text = "X100";

                info.normalStar.SetActive(false);

                //解锁状态
                if (info.index > 50)
                {
                    // Coin rows past 50 stay in the jiesuoAnima state on every refresh,
                    // independent of MaxPoint.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else if (info.index > AppData.Instance.MaxPoint)
                {
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);

                }
                else if (info.index == AppData.Instance.MaxPoint)
                {
                    //刚解开的关卡 解锁动效
                    if (PlayerControl._instance.isUnlock)
                    {
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);

                        // Cleared before the clip plays, exactly as in CreateCheck, so a refresh
                        // reached through either path consumes the flag once.
                        PlayerControl._instance.isUnlock = false;
                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                        {
                            //调整状态
                            //音效 视觉效果
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                            info.effect.SetActive(true);

                            info.jiesuoAnima.gameObject.SetActive(false);
                            //关卡状态 解锁结束
                            if (info.index == 0)
                            {
                                info.StarBtn.gameObject.SetActive(false);
                                info.ExpBtn.gameObject.SetActive(true);
                            }
                            else
                            {
                                info.StarBtn.gameObject.SetActive(true);
                                info.ExpBtn.gameObject.SetActive(false);
                            }
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                        }));
                    }
                    else
                    {
                        // Index 0 never reaches the coin branch, so StarBtn is shown here without
                        // the index-0 test used elsewhere.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                        info.StarBtn.gameObject.SetActive(true);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                }
                else
                {
                    // Passed coin rows show NoAgain only.
                    info.jiesuoAnima.gameObject.SetActive(false);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(true);
                }
            }
            else
            {
                if (info.index == 0)
                {
                    info.point.text = "高等级球体验关";
                }
                else
                {
                    info.point.text = "第" + (info.index).ToString() + "关";
                }
                // Hides the coin reward a row may still show from an earlier Check pass where it
                // was a coin row.
                info.coinReward.SetActive(false);

                info.normalStar.SetActive(true);

                //奖励部分
                
                if (info.index > 50)
                {
                    // Rows past 50 are forced to a zero count with every star off, overwriting any
                    // stars an earlier pass lit.
                    info.starShow.text = "星级表现：<color=#239DB8>" + 0 + "</color> / 3";
                    for (int j = 0; j < info.stars.Count; j++)
                    {
                        info.stars[j].SetActive(false);
                    }
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else
                {
                    if (AppData.Instance.pointStarList[i] < 3)
                    {
                        // Reads pointStarList by list position i, which equals info.index on this
                        // path.
                        info.starShow.text = "星级表现：<color=#FF0500>" + AppData.Instance.pointStarList[i] + "</color> / 3";
                    }
                    else
                    {
                        info.starShow.text = "星级表现：<color=#239DB8>" + AppData.Instance.pointStarList[i] + "</color> / 3";
                    }
                    for (int j = 0; j < info.stars.Count; j++)
                    {
                        // Sets every star object explicitly, so stars lit in an earlier pass for a
                        // higher count are switched off when the stored count is lower.
                        if (j >= AppData.Instance.pointStarList[i])
                        {
                            info.stars[j].SetActive(false);
                        }
                        else
                        {
                            info.stars[j].SetActive(true);
                        }
                    }
                    //解锁状态
                    if (info.index > AppData.Instance.MaxPoint)
                    {
                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                    else if (info.index == AppData.Instance.MaxPoint)
                    {
                        //刚解开的关卡 解锁动效
                        if (PlayerControl._instance.isUnlock)
                        {
                            // The flag is cleared before the clip plays, so only one animation
                            // starts even if both coin and normal branches are visited in the same
                            // pass.
                            PlayerControl._instance.isUnlock = false;
                            info.StarBtn.gameObject.SetActive(false);
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                            info.jiesuoAnima.gameObject.SetActive(true);
                            info.jiesuoAnima.Play("jiesuoAnima");
                            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                            {
                                //调整状态
                                //音效 视觉效果
                                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                                info.effect.SetActive(true);

                                info.jiesuoAnima.gameObject.SetActive(false);
                                //关卡状态 解锁结束
                                if (info.index == 0)
                                {
                                    info.StarBtn.gameObject.SetActive(false);
                                    info.ExpBtn.gameObject.SetActive(true);
                                }
                                else
                                {
                                    info.StarBtn.gameObject.SetActive(true);
                                    info.ExpBtn.gameObject.SetActive(false);
                                }
                                info.AgainBtn.gameObject.SetActive(false);
                                info.NoAgain.SetActive(false);

                            }));
                        }
                        else
                        {
                            // Reached without the flag: the start state appears directly, with
                            // ExpBtn only for index 0.
                            info.jiesuoAnima.gameObject.SetActive(false);
                            //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                            if (info.index == 0)
                            {
                                info.StarBtn.gameObject.SetActive(false);
                                info.ExpBtn.gameObject.SetActive(true);
                            }
                            else
                            {
                                info.StarBtn.gameObject.SetActive(true);
                                info.ExpBtn.gameObject.SetActive(false);
                            }
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);
                        }
                    }
                    else
                    {
                        // Passed rows: replay state, except index 0, which keeps ExpBtn.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        info.StarBtn.gameObject.SetActive(false);
                        if (info.index == 0)
                        {
                            info.ExpBtn.gameObject.SetActive(true);
                            info.AgainBtn.gameObject.SetActive(false);
                        }
                        else
                        {
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(true);
                        }
                        
                        info.NoAgain.SetActive(false);
                        
                    }

                }

            }

        }
    }
    #endregion

    #region 跳球跳生成

    /// <summary>
    /// Instantiates 100 rows for Jump mode; every row is a numbered normal row, with no coin or
    /// experience row. Rows above 11 are fixed in the jiesuoAnima state; from 0 to 11 the state
    /// follows jumpMaxID, and GameInfo.isUnlock_Jump is the one-time animation flag. jumpStarList
    /// must have entries for indexes 0 to 11.
    /// </summary>
    public void CreateJump()
    {
        points.Clear();
        points = new List<PointInfo>();
        for (int i = 0; i < 100; i++)
        {
            GameObject go = Instantiate(pointInfo, parent);
            PointInfo info = go.GetComponent<PointInfo>();
            //设置默认信息
            info.effect.SetActive(false);
            //设置关卡信息
            info.index = i;

            // Reads the same pointLvConfig table as Check mode, but for every index from 0, so the
            // config must answer for 0 as well.
            info.tip.text = "把球球升级到<color=#FECD22><size=20>" +
            MonoSingleton<ConfigManager>.Instance.pointLvConfig.GetPointLvInfo(i).lv.ToString() + "</size></color>级";

            // Labels are one-based: index 4 reads as level 5.
            info.point.text = "第" + (info.index + 1).ToString() + "关";
            info.coinReward.SetActive(false);

            info.normalStar.SetActive(true);
            //奖励部分
            //解锁状态
            if (info.index > 11)
            {
                // Rows past 11 show a zero count with all stars off and never read jumpStarList.
                info.starShow.text = "星级表现：<color=#239DB8>" + 0 + "</color> / 3";
                for (int j = 0; j < info.stars.Count; j++)
                {
                    info.stars[j].SetActive(false);
                }
                info.jiesuoAnima.gameObject.SetActive(true);
                info.StarBtn.gameObject.SetActive(false);
                info.ExpBtn.gameObject.SetActive(false);
                info.AgainBtn.gameObject.SetActive(false);
                info.NoAgain.SetActive(false);
            }
            else
            {
                //奖励部分
                if (AppData.Instance.jumpStarList[info.index] < 3)
                {
                    // Star count and color markup follow the same rule as Check mode, read from
                    // jumpStarList for this index.
                    info.starShow.text = "星级表现：<color=#FF0500>" + AppData.Instance.jumpStarList[info.index] + "</color> / 3";
                }
                else
                {
                    info.starShow.text = "星级表现：<color=#239DB8>" + AppData.Instance.jumpStarList[info.index] + "</color> / 3";
                }
                for (int j = 0; j < info.stars.Count; j++)
                {
                    // With 3 stored stars and three star objects every star is lit; with 1 only
                    // the first.
                    if (j >= AppData.Instance.jumpStarList[info.index])
                    {
                        info.stars[j].SetActive(false);
                    }
                    else
                    {
                        info.stars[j].SetActive(true);
                    }
                }
                //解锁状态
                if (info.index > AppData.Instance.jumpMaxID)
                {
                    // A row above jumpMaxID gets jiesuoAnima and no buttons; since rows past 11
                    // are already capped above, this test only matters for indexes up to 11.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else if (info.index == AppData.Instance.jumpMaxID)
                {
                    //刚解开的关卡 解锁动效
                    if (MonoSingleton<GameInfo>.Instance.isUnlock_Jump)
                    {
                        // Jump mode keeps its flag on GameInfo rather than on PlayerControl, so
                        // clearing it here does not affect Check mode's flag.
                        MonoSingleton<GameInfo>.Instance.isUnlock_Jump = false;
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);

                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                        {
                            //调整状态
                            //音效 视觉效果
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                            // With no experience row in Jump mode, the callback always ends on
                            // StarBtn.
                            info.effect.SetActive(true);
                            info.jiesuoAnima.gameObject.SetActive(false);
                            info.StarBtn.gameObject.SetActive(true);
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                        }));
                    }
                    else
                    {
                        // Reached without the flag: StarBtn is shown at once.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                        info.StarBtn.gameObject.SetActive(true);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                }
                else
                {
                    // Rows below jumpMaxID get AgainBtn; Jump mode has no coin rows, so NoAgain is
                    // never shown here.
                    info.jiesuoAnima.gameObject.SetActive(false);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(true);
                    info.NoAgain.SetActive(false);
                }
            }
            // Added in index order, so RefreshJump can rely on points[i] being row i.
            points.Add(info);
        }
    }

    /// <summary>
    /// Rewrites the existing rows with CreateJump's rules and no instantiation; the row count comes
    /// from points.Count, so rows built by Check or Goal mode are renumbered one-based here.
    /// </summary>
    public void RefreshJump()
    {
        for (int i = 0; i < points.Count; i++)
        {
            PointInfo info = points[i];
            //设置默认信息
            info.effect.SetActive(false);
            //设置关卡信息
            info.index = i;
            info.tip.text = "把球球升级到<color=#FECD22><size=20>" +
            MonoSingleton<ConfigManager>.Instance.pointLvConfig.GetPointLvInfo(i).lv.ToString() + "</size></color>级";
            info.point.text = "第" + (info.index + 1).ToString() + "关";
            // Hides any coin reward left on a row from an earlier Check pass.
            info.coinReward.SetActive(false);

            info.normalStar.SetActive(true);
            //奖励部分
            //解锁状态
            if (info.index > 11)
            {
                // Rows past 11 are forced back to zero stars, overwriting anything an earlier pass
                // lit.
                info.starShow.text = "星级表现：<color=#239DB8>" + 0 + "</color> / 3";
                for (int j = 0; j < info.stars.Count; j++)
                {
                    info.stars[j].SetActive(false);
                }
                info.jiesuoAnima.gameObject.SetActive(true);
                info.StarBtn.gameObject.SetActive(false);
                info.ExpBtn.gameObject.SetActive(false);
                info.AgainBtn.gameObject.SetActive(false);
                info.NoAgain.SetActive(false);
            }
            else
            {
                //奖励部分
                if (AppData.Instance.jumpStarList[info.index] < 3)
                {
                    // jumpStarList is read only for indexes 0 to 11 on this path.
                    info.starShow.text = "星级表现：<color=#FF0500>" + AppData.Instance.jumpStarList[info.index] + "</color> / 3";
                }
                else
                {
                    info.starShow.text = "星级表现：<color=#239DB8>" + AppData.Instance.jumpStarList[info.index] + "</color> / 3";
                }
                for (int j = 0; j < info.stars.Count; j++)
                {
                    // Every star object is set explicitly, so no star lit in an earlier pass
                    // survives a lower stored count.
                    if (j >= AppData.Instance.jumpStarList[info.index])
                    {
                        info.stars[j].SetActive(false);
                    }
                    else
                    {
                        info.stars[j].SetActive(true);
                    }
                }
                //解锁状态
                if (info.index > AppData.Instance.jumpMaxID)
                {
                    // Row not yet reached in Jump mode.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else if (info.index == AppData.Instance.jumpMaxID)
                {
                    //刚解开的关卡 解锁动效
                    if (MonoSingleton<GameInfo>.Instance.isUnlock_Jump)
                    {
                        // Cleared before the clip starts, so reopening the layer during the clip
                        // shows the plain start state.
                        MonoSingleton<GameInfo>.Instance.isUnlock_Jump = false;
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);

                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                        {
                            //调整状态
                            //音效 视觉效果
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                            info.effect.SetActive(true);

                            // The row ends on StarBtn once the clip callback runs.
                            info.jiesuoAnima.gameObject.SetActive(false);
                            info.StarBtn.gameObject.SetActive(true);
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                        }));
                    }
                    else
                    {
                        // Reached without the flag: start state shown at once.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                        info.StarBtn.gameObject.SetActive(true);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                }
                else
                {
                    // Passed rows get AgainBtn.
                    info.jiesuoAnima.gameObject.SetActive(false);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(true);
                    info.NoAgain.SetActive(false);
                }
            }
        }
    }
    #endregion

    #region 三叶菇

    /// <summary>
    /// Instantiates 100 rows for Goal mode using the same layout as Jump mode, but only rows 0 to 2
    /// ever follow progress: anything above 2 is fixed in the jiesuoAnima state. GoalMaxID decides
    /// reached rows, goalStarList must have entries for indexes 0 to 2, and
    /// GoalControl._instance.isUnlock is the one-time animation flag.
    /// </summary>
    public void CreateGoal()
    {
        points.Clear();
        points = new List<PointInfo>();
        for (int i = 0; i < 100; i++)
        {
            GameObject go = Instantiate(pointInfo, parent);
            PointInfo info = go.GetComponent<PointInfo>();
            //设置默认信息
            info.effect.SetActive(false);
            //设置关卡信息
            info.index = i;

            // Reads pointLvConfig for every index from 0, the same table the other modes use.
            info.tip.text = "把球球升级到<color=#FECD22><size=20>" +
            MonoSingleton<ConfigManager>.Instance.pointLvConfig.GetPointLvInfo(i).lv.ToString() + "</size></color>级";

            // One-based labels: index 0 reads as level 1.
            info.point.text = "第" + (info.index+1).ToString() + "关";
            info.coinReward.SetActive(false);

            info.normalStar.SetActive(true);
            //奖励部分
            //解锁状态
            if (info.index > 2)
            {
                // Rows past 2 show a zero count with all stars off and never read goalStarList.
                info.starShow.text = "星级表现：<color=#239DB8>" + 0 + "</color> / 3";
                for (int j = 0; j < info.stars.Count; j++)
                {
                    info.stars[j].SetActive(false);
                }
                info.jiesuoAnima.gameObject.SetActive(true);
                info.StarBtn.gameObject.SetActive(false);
                info.ExpBtn.gameObject.SetActive(false);
                info.AgainBtn.gameObject.SetActive(false);
                info.NoAgain.SetActive(false);
            }
            else
            {
                //奖励部分
                if (AppData.Instance.goalStarList[info.index] < 3)
                {
                    // Star count and color markup follow the same rule as the other modes, read
                    // from goalStarList for this index.
                    info.starShow.text = "星级表现：<color=#FF0500>" + AppData.Instance.goalStarList[info.index] + "</color> / 3";
                }
                else
                {
                    info.starShow.text = "星级表现：<color=#239DB8>" + AppData.Instance.goalStarList[info.index] + "</color> / 3";
                }
                for (int j = 0; j < info.stars.Count; j++)
                {
                    // With 2 stored stars, the first two star objects are lit and the rest are
                    // off.
                    if (j >= AppData.Instance.goalStarList[info.index])
                    {
                        info.stars[j].SetActive(false);
                    }
                    else
                    {
                        info.stars[j].SetActive(true);
                    }
                }
                //解锁状态
                if (info.index > AppData.Instance.GoalMaxID)
                {
                    // A row above GoalMaxID gets jiesuoAnima and no buttons; this test only
                    // matters for indexes 0 to 2.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else if (info.index == AppData.Instance.GoalMaxID)
                {
                    //刚解开的关卡 解锁动效
                    if (GoalControl._instance.isUnlock)
                    {
                        // The flag lives on GoalControl._instance, so that instance must exist
                        // when the row equal to GoalMaxID is reached.
                        GoalControl._instance.isUnlock = false;
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);

                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                        {
                            //调整状态
                            //音效 视觉效果
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                            // The callback runs after the clip, so the sound and effect follow the
                            // animation rather than starting with it.
                            info.effect.SetActive(true);

                            info.jiesuoAnima.gameObject.SetActive(false);
                            info.StarBtn.gameObject.SetActive(true);
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                        }));
                    }
                    else
                    {
                        // Reached without the flag: StarBtn is shown at once.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                        info.StarBtn.gameObject.SetActive(true);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                }
                else
                {
                    // Passed rows get AgainBtn; Goal mode has no coin rows, so NoAgain stays
                    // hidden.
                    info.jiesuoAnima.gameObject.SetActive(false);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(true);
                    info.NoAgain.SetActive(false);

                }
            }
            // Added in index order, so RefreshGoal can rely on points[i] being row i.
            points.Add(info);
        }
    }

    /// <summary>
    /// Rewrites the existing rows with CreateGoal's rules and no instantiation; rows built by
    /// another mode are renumbered one-based and capped after index 2.
    /// </summary>
    public void RefreshGoal()
    {
        for (int i = 0; i < points.Count; i++)
        {
            PointInfo info = points[i];
            //设置默认信息
            info.effect.SetActive(false);
            //设置关卡信息
            info.index = i;
            info.tip.text = "把球球升级到<color=#FECD22><size=20>" + 
            MonoSingleton<ConfigManager>.Instance.pointLvConfig.GetPointLvInfo(i).lv.ToString()+"</size></color>级";
            info.point.text = "第" + (info.index + 1).ToString() + "关";
            // Hides any coin reward left on a row from an earlier Check pass.
            info.coinReward.SetActive(false);

            info.normalStar.SetActive(true);
            //奖励部分
            //解锁状态
            if (info.index > 2)
            {
                // Rows past 2 are forced back to zero stars, overwriting stars lit by an earlier
                // Check or Jump pass.
                info.starShow.text = "星级表现：<color=#239DB8>" + 0 + "</color> / 3";
                for (int j = 0; j < info.stars.Count; j++)
                {
                    info.stars[j].SetActive(false);
                }
                info.jiesuoAnima.gameObject.SetActive(true);
                info.StarBtn.gameObject.SetActive(false);
                info.ExpBtn.gameObject.SetActive(false);
                info.AgainBtn.gameObject.SetActive(false);
                info.NoAgain.SetActive(false);
            }
            else
            {
                //奖励部分
                if (AppData.Instance.goalStarList[info.index] < 3)
                {
                    // goalStarList is read only for indexes 0 to 2 on this path.
                    info.starShow.text = "星级表现：<color=#FF0500>" + AppData.Instance.goalStarList[info.index] + "</color> / 3";
                }
                else
                {
                    info.starShow.text = "星级表现：<color=#239DB8>" + AppData.Instance.goalStarList[info.index] + "</color> / 3";
                }
                for (int j = 0; j < info.stars.Count; j++)
                {
                    // Every star object is set explicitly, so stale stars from an earlier pass are
                    // cleared.
                    if (j >= AppData.Instance.goalStarList[info.index])
                    {
                        info.stars[j].SetActive(false);
                    }
                    else
                    {
                        info.stars[j].SetActive(true);
                    }
                }
                //解锁状态
                if (info.index > AppData.Instance.GoalMaxID)
                {
                    // Row not yet reached in Goal mode.
                    info.jiesuoAnima.gameObject.SetActive(true);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(false);
                    info.NoAgain.SetActive(false);
                }
                else if (info.index == AppData.Instance.GoalMaxID)
                {
                    //刚解开的关卡 解锁动效
                    if (GoalControl._instance.isUnlock)
                    {
                        // Cleared before the clip starts, so the animation runs once per setting
                        // of the GoalControl flag.
                        GoalControl._instance.isUnlock = false;
                        info.StarBtn.gameObject.SetActive(false);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);

                        info.jiesuoAnima.gameObject.SetActive(true);
                        info.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(info.jiesuoAnima, "jiesuoAnima", () =>
                        {
                            //调整状态
                            //音效 视觉效果
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);

                            info.effect.SetActive(true);

                            // The row ends on StarBtn once the clip callback runs.
                            info.jiesuoAnima.gameObject.SetActive(false);
                            info.StarBtn.gameObject.SetActive(true);
                            info.ExpBtn.gameObject.SetActive(false);
                            info.AgainBtn.gameObject.SetActive(false);
                            info.NoAgain.SetActive(false);

                        }));
                    }
                    else
                    {
                        // Reached without the flag: start state shown at once.
                        info.jiesuoAnima.gameObject.SetActive(false);
                        //级数或者金币不足时激活开始按钮 但点击关卡界面下方会有白条提示
                        info.StarBtn.gameObject.SetActive(true);
                        info.ExpBtn.gameObject.SetActive(false);
                        info.AgainBtn.gameObject.SetActive(false);
                        info.NoAgain.SetActive(false);
                    }
                }
                else
                {
                    // Passed rows get AgainBtn.
                    info.jiesuoAnima.gameObject.SetActive(false);
                    info.StarBtn.gameObject.SetActive(false);
                    info.ExpBtn.gameObject.SetActive(false);
                    info.AgainBtn.gameObject.SetActive(true);
                    info.NoAgain.SetActive(false);
                }
            }
        }
    }
    #endregion
    #region 数据刷新
    void Update()
    {

    }
    #endregion
    #region 点击事件
    /// <summary>
    /// Called with the pressed button and dispatched on its GameObject name, so renaming a button
    /// in the scene stops it matching. The click sound plays for any button, but only "ReturnBtn"
    /// does anything further.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);

        // The button is disabled here and enabled again at the end of this same call, after the
        // switch has run.
        button.enabled = false;
        switch (button.name)
        {
            case "ReturnBtn":
                // Check mode returns to MergeLayer; Goal, Jump and any other mode return to
                // CheckLayer.
                if(MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
                {
                    MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                }
                else
                {
                    MonoSingleton<UIMgr>.Instance.ShowLayer<CheckLayer>();
                }

                break;
        }

        button.enabled = true;
    }

    #endregion
}
