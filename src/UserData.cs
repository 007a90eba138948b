/*
 * Keeps the player's session values in one scene object reached through a static instance. Awake
 * loads them from the GameData and AppData stores, and OnDisable writes coins, diamonds, income
 * speed and skin count back. Start turns saved boost timers into active flags and shows or hides
 * the ad-related objects. Update counts the boost timers down each frame while toggling their
 * effect objects on MergeLayer. It also offers helpers that wait on an animation, check the saved
 * login day, delay a callback and shorten large numbers with unit letters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UserData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until this object has woken; a second UserData would replace
    /// the first.
    /// </summary>
    public static UserData _instance = null;
    /// <summary>
    /// Public list and number fields are serialized, so values saved in the scene override the
    /// initializers written below, such as the reward lists.
    /// </summary>
    [Header("拖尾名字")]
    public List<string> TailName;
    //------------------------------------------------
    /// <summary>
    /// 每日任务顺序图标
    /// </summary>
    [Header("每日任务顺序图标")]
    public List<Sprite> dailySprites;
    /// <summary>
    /// 每日任务信息，string
    /// </summary>
    [Header("每日任务信息")]
    public List<string> dailyInfo;
    /// <summary>
    /// 获取每日任务状态
    /// </summary>
    [Header("每日任务数值列表--不可修改")]
    public List<int> dailyMask = new List<int>() { 20, 1, 1000, 5, 5};
    /// <summary>
    /// 每日任务奖励的钻石数量列表
    /// </summary>
    [Header("每日任务奖励钻石数量列表")]
    public List<int> dailyReward = new List<int>() { 5, 5, 5, 10, 5 };
    //------------------------------------------------
    /// <summary>
    /// 成就任务信息
    /// </summary>
    [Header("成就任务信息")]
    public List<string> achieveInfo;
    /// <summary>
    /// 获取成就任务的状态
    /// </summary>
    [Header("成就任务数值列表--不可修改")]
    public List<int> achieveMask = new List<int>() { 30, 3, 3, 1, 20, 100, 10, 10, 10, 100,
                                            200, 30, 15, 30, 300, 500, 50, 25, 50, 500,
                                            100, 100, 30, 80, 1000};
    /// <summary>
    /// 成就任务奖励的钻石数量列表
    /// </summary>
    [Header("成就任务奖励钻石数量列表")]
    public List<int> achieveReward = new List<int>(){ 3, 3, 3, 3, 3, 5, 5, 5, 5, 5,
        10, 10, 10, 10, 10, 20, 20, 20, 20, 20, 30, 30, 30, 30, 30};
    /// <summary>
    /// 钻石购买价格数组
    /// </summary>
    [Header("钻石购买价格数组")]
    public List<int> diaPriceList;
    /// <summary>
    /// 是否过关
    /// </summary>
    [Header("是否过关")]
    public bool isPass = false;
    //去除广告后需要隐藏的对象组
    [Header("去除广告后需要隐藏的对象组")]
    public List<GameObject> hideList;
    //去除广告后需要显示的对象组
    [Header("去除广告后需要显示的对象组")]
    public List<GameObject> showList;
    //去除广告按钮组
    [Header("主界面和设置界面去除广告按钮在购买一次后隐藏")]
    public List<GameObject> removeADbtns;
    //是否去除广告
    [Header("是否去除广告")]
    public bool isRemoveAD;
    //是否可以额外奖励
    public bool isThreeGet = false;
    /// <summary>
    /// 收益速度
    /// </summary>
    [Header("收益速度")]
    public double getSpeed ;
    /// <summary>
    /// 钻石数量
    /// </summary>
    [Header("钻石数量")]
    public double DiamondNum;
    /// <summary>
    /// 金币数量
    /// </summary>
    [Header("金币数量")]
    public double CoinNum;
    /// <summary>
    /// 皮肤碎片
    /// </summary>
    [Header("皮肤碎片")]
    public int SkinNum;
    /// <summary>
    /// 上次登录时间
    /// </summary>
    [Header("上次登录信息")]
    public string lastLogIn = "LastLogIn";
    /// <summary>
    /// Loaded in Awake from GameData under "_gameTimes"; nothing in this class increments or saves
    /// it.
    /// </summary>
    [Header("进入游戏的次数")]
    public int _gameTimes;//进入游戏的次数
    /// <summary>
    /// 玩家等级
    /// </summary>
    [Header("玩家当前等级")]
    public int MyLevel;
    /// <summary>
    /// 玩家经验值
    /// </summary>
    [Header("玩家当前等级经验值")]
    public double currentExp;
    /// <summary>
    /// Computed in Awake from MyLevel rather than loaded, so any Inspector value is replaced at
    /// startup.
    /// </summary>
    [Header("玩家当前等级升级需要的经验值")]
    public double upExp;
    [Header("球球皮肤数组")]
    public List<Sprite> ballInfoSprites;
    [Header("球球名字数组")]
    public List<string> ballInfoNames;
    [Header("球球皮肤简介")]
    public List<string> balllInfoWords;
    //---------------------------------------------------------
    /// <summary>
    /// 对于双倍获取速度的记录
    /// </summary>
    [Header("是否双倍获取速度")]
    public bool isDoubleSpeed;
    /// <summary>
    /// 左下角广告场景下双倍收益的计时器
    /// </summary>
    [Header("双倍获取速度计时器")]
    public float _endTimer = 0;
    //------------------------------------------
    /// <summary>
    /// 对于5倍获取的记录
    /// </summary>
    [Header("是否5倍获取")]
    public bool isFiveCoin;
    /// <summary>
    /// 左下角广告场景下5倍获取的计时器
    /// </summary>
    [Header("5倍获取计时器")]
    public float F_cointimer = 0;

    //-------------------------------------------
    /// <summary>
    /// 点击空投获取数量
    /// </summary>
    [Header("存储空投")]
    public int giftNum;
    //-------------------------------------
    /// <summary>
    /// 拥有的复活爱心数量
    /// </summary>
    [Header("拥有的复活爱心数量")]
    public double _xinNum;
    /// <summary>
    /// 复活界面点击缺少useabil的复活
    /// </summary>
    [Header("是否在复活界面缺少爱心点击复活")]
    public bool isClickRelive = false;
    //是否处于游戏中
    [Header("是否处于游戏中")]
    public bool isPlaying = false;
    //是否可以弹出打开宝箱的界面
    [Header("是否可以打开宝箱界面")]
    public bool isOpenBoxUI = false;
    //拥有的钥匙数量
    [Header("拥有的钥匙数量")]
    public int _keyNum = 0;
    //新获得的星星数量
    [Header("新获得的星星数量")]
    public int _newStarNum = 0;

    //现在选取的主题的ID
    [Header("当前所选的主题的ID")]
    public int themeId = 1;
    //当前关卡的速度，关卡模式下记录速度，便于复活取出速度
    [Header("当前关卡的速度,关卡模式")]
    public float checkpointSpeed;
    /// <summary>
    /// 当前速度档次
    /// </summary>
    [Header("当前速度档次")]
    public int speedId;
    /// <summary>
    /// 复活次数
    /// </summary>
    [Header("复活次数")]
    public int ReviveTime;

    [Header("每一局获得金币的数量")]
    public double getCoinNumOnce;

    [Header("无尽模式中是否打破记录")]
    public bool endlessNewRecord;
    [Header("在没有爱心的时候爱心复活--在结算界面看视频")]
    public bool isNoXin_Relive = false;
    [Header("跳跃是否结束")]
    public bool jumpBool = true;
    [Header("当前关卡的跳板数量")]
    public int jumpNum = 0;
    //--------------------------------------
    private void Awake()
    {
        // Assigned first; GameData._instance must already be set when this runs, or the next line
        // throws a NullReferenceException.
        _instance = this;
        _gameTimes = GameData._instance.GetInt("_gameTimes", 0);
        isRemoveAD = GameData._instance.GetBool("isRemoveAD", false);
        SkinNum = GameData._instance.GetInt("Skin", 0);
        getSpeed = AppData.Instance.getSpeed;
        CoinNum = AppData.Instance.CoinNum;//获取金币数量；
        _xinNum = AppData.Instance._xinNum;
        DiamondNum = AppData.Instance.DiamondNum;
        _keyNum = AppData.Instance.KeyNum;
        _newStarNum = AppData.Instance.NewStarNum;
        MyLevel = AppData.Instance.MyLevel;
        currentExp = AppData.Instance.currentExp;
        // Level 1 needs 6, level 2 needs (int)13.2 = 13, level 3 needs (int)29.04 = 29; the
        // requirement grows 2.2 times per level and the cast drops the fraction.
        upExp = (int)(6 * Mathf.Pow(2.2f, MyLevel - 1));
        // Caps rendering at 60 frames per second for the whole application, not only this scene.
        Application.targetFrameRate = 60;
        Refresh();
        //为了使得玩家在商店界面看到第一只Ball，简化强势买了一只Ball
        GameData._instance.SetBool("Player0", true);
    }
    //----------------------------------
    void Start()
    {
        // Three or more keys make the box screen available; the flag is set only here and is not
        // recomputed when _keyNum changes later in this class.
        if (_keyNum >= 3)
        {
            isOpenBoxUI = true;
        }
        else
        {
            isOpenBoxUI = false;
        }
        // The remaining double-income time is copied from AppData, and any positive value resumes
        // the boost; the effect object is toggled only when a MergeLayer exists.
        _endTimer = AppData.Instance._endTimer;
        if (AppData.Instance._endTimer > 0)
        {
            isDoubleSpeed = true;
            if (MergeLayer._instance != null)
                MergeLayer._instance.SpeedEffect.SetActive(true);//挂载在UI界面中，需要在游戏界面才隐藏
        }
        else
        {
            isDoubleSpeed = false;
            if (MergeLayer._instance != null)
                MergeLayer._instance.SpeedEffect.SetActive(false);
        }

        // Same pattern for the five-times coin boost and its AddEffect object.
        F_cointimer = AppData.Instance.F_cointimer;
        if (AppData.Instance.F_cointimer > 0)
        {
            isFiveCoin = true;
            if (MergeLayer._instance != null)
                MergeLayer._instance.AddEffect.SetActive(true);//挂载在UI界面中，需要在游戏界面才隐藏
        }
        else
        {
            isFiveCoin = false;
            if (MergeLayer._instance != null)
                MergeLayer._instance.AddEffect.SetActive(false);
        }
        // With ads removed, the purchase buttons and hideList go inactive and showList goes
        // active; otherwise each of the three lists is set the opposite way, so every listed
        // object ends in a known state.
        if (isRemoveAD)
        {
            foreach (GameObject g in removeADbtns)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in hideList)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in showList)
            {
                g.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject g in removeADbtns)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in hideList)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in showList)
            {
                g.SetActive(false);
            }
        }
    }
    //-----------------------------
    private void OnDisable()
    {

        // Only income speed, coins and diamonds go back to AppData, and the skin count to
        // GameData; the other values loaded in Awake are not written back here.
        AppData.Instance.getSpeed = getSpeed;
        AppData.Instance.CoinNum = CoinNum;//保存金币数量；
        AppData.Instance.DiamondNum = DiamondNum;
        GameData._instance.SetInt("Skin", SkinNum);

    }
    //--------------------------
    private void Update()
    {
        // Without a MergeLayer nothing below runs, so the boost timers pause instead of counting
        // down while no MergeLayer instance exists.
        if (MergeLayer._instance == null)
        {
            return;
        }
        // The effect object is activated every frame while the boost lasts, so it reappears even
        // if other code hides it.
        if (isDoubleSpeed)
        {
            MergeLayer._instance.SpeedEffect.SetActive(true);
            // Unscaled time keeps the countdown running when Time.timeScale is 0; on expiry the
            // timer is clamped to 0, so no negative remainder is kept.
            _endTimer -= Time.unscaledDeltaTime;
            if (_endTimer <= 0)
            {
                _endTimer = 0;
                isDoubleSpeed = false;
            }
        }
        else
        {
            MergeLayer._instance.SpeedEffect.SetActive(false);
        }

        if (isFiveCoin)
        {
            MergeLayer._instance.AddEffect.SetActive(true);
            // When the five-times timer runs out, every DragOnPic in MergeLayer is refreshed once,
            // on the frame the flag turns off.
            F_cointimer -= Time.unscaledDeltaTime;
            if (F_cointimer <= 0)
            {
                F_cointimer = 0;
                isFiveCoin = false;
                foreach (DragOnPic drag in MergeLayer._instance.drags)
                {
                    drag.Refresh();//刷新drag
                }
            }
        }
        else
        {
            MergeLayer._instance.AddEffect.SetActive(false);
        }
    }


    /// <summary>
    /// 界面设置
    /// </summary>
    public void Refresh()
    {
    }

    /// <summary>
    /// 动画监听器
    /// </summary>
    /// <param name="anim">动画组件</param>
    /// <param name="animName">动画名</param>
    /// <param name="act">回调函数</param>
    /// <returns></returns>
    public IEnumerator AnimListener(Animation anim, string animName, System.Action act = null)
    {
        // Polls once per frame; if the clip is not playing at the first check, the callback runs
        // at once inside StartCoroutine with no frame of delay.
        while (true)
        {
            if (anim.IsPlaying(animName))
                yield return null;
            else
            {
                //作用：执行自定义函数
                act?.Invoke();
                break;
            }
        }
    }
    /// <summary>
    /// 记录玩家登录时间的信息
    /// </summary>
    /// <returns>i=0代表否（一天内有登录），i=1代表是（一天内没有登录），i=-1代表登录异常</returns>
    public int CheckLastLogIn()
    {
        //通过lastLogIn的值来判断是不是第一次启动APP
        string lastLogInData = GameData._instance.GetString(lastLogIn, string.Empty);

        // An empty stored value, which includes a key never saved, counts as a new day and returns
        // 1.
        if (lastLogInData.CompareTo(string.Empty) == 0)
        {//状态为启动状态
            return 1;
        }
        else
        {
            //将获取的年月日都转化为整型
            int lastLogInY = int.Parse(lastLogInData.Remove(4));
            // The stored text is read as four year digits, then two month digits, then the rest as
            // the day; a shorter or non-numeric value makes Remove or int.Parse throw.
            int lastLogInM = int.Parse(lastLogInData.Remove(0, 4).Remove(2));
            int lastLogInD = int.Parse(lastLogInData.Remove(0, 6));
            //将获取的信息转化为DataTime类型
            DateTime dtLastLogIn = new DateTime(lastLogInY, lastLogInM, lastLogInD);
            //获取本次登录信息
            DateTime dtCurentLogIn = DateTime.Now;
            // The last login is taken at midnight of its day, so Days counts whole days since
            // then: later that same day gives 0 and any later calendar day gives 1 or more. A
            // clock set back by less than a day still truncates to 0, and only a full day or more
            // earlier returns -1.
            if ((dtCurentLogIn - dtLastLogIn).Days == 0)
                return 0;
            else if ((dtCurentLogIn - dtLastLogIn).Days >= 1)
                return 1;
            else
                return -1;
        }
    }
    //等到双倍钻石的动画结束后，再弹出下一窗口
    public IEnumerator WaitCoinOver(System.Action ac)
    {
        if (isThreeGet)
        {
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }
        // The callback runs after 1.5 seconds of scaled time, so it waits longer while
        // Time.timeScale is slowed, or forever at 0; a null ac throws here.
        ac();
    }
    /// <summary>
    /// 专门用于设置UI的显示方法，
    /// 注意：此方法仅用于开发者公司，不用于实际发行游戏
    /// </summary>
    /// <param name="num">数值</param>
    /// <returns>返回数kilo，M，B单位</returns>
    public string SetNumGUI(double num)
    {
        // Each range divides by its unit, then copies the digits up to and including the first one
        // after the decimal point, so at most one decimal is kept and nothing is rounded: 1234
        // gives 1.234 and then 1.2K, 1999 gives 1.9K, and 1000 gives 1 with no point, so 1K.
        string str = string.Empty;
        if (num < 0)
        {
            // The sign is dropped: -1500 is formatted like 1500 and returns 1.5K.
            num = -num;
            return SetNumGUI(num);
        }
        else if (num >= 1000 && num < 1000000)
        {
            // Dividing by 1000 maps 1000 to 999999 onto 1 to 999.999, so the K text has one to
            // three whole digits, for example 999.9K at the top.
            double myNum = num / (float)1000;
            bool isSkip = false;
            // The scan looks for '.', so ToString uses the invariant culture, whose decimal
            // separator is '.' whatever the device's culture.
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                // isSkip is set on the '.' itself, so the next pass appends one digit and stops
                // the scan.
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'K';
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            double myNum = num / (float)1000000;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            double myNum = num / (float)1000000000;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'B';
        }
        else if (num >= 9.99999995904e11 && num < 9.99999986991104e14)
        {
            double myNum = num / (float)999999999594.24;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'T';
        }
        else if (num >= 9.99999986991104e14 && num < 9.999999843067494e17)
        {
            double myNum = num / (float)999999998699110.5;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'P';
        }
        else if (num >= 9.999999843067494e17 && num < 1.0000000200408773e21)
        {
            double myNum = num / (float)999999984306749000;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'E';
        }
        else if (num >= 1.0000000200408773e21 && num < 1.0000000138484279e24)
        {
            // Here and in the two ranges below, the divisor equals the range's lower bound, so num
            // exactly at the bound gives 1 and the letter, such as 1Z.
            double myNum = num / 1.0000000200408773e21;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'Z';
        }
        else if (num >= 1.0000000138484279e24 && num < 9.999999884841548e26)
        {
            double myNum = num / 1.0000000138484279e24;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'Y';
        }
        else if (num >= 9.999999884841548e26 && num < 1.0000000150474662e30)
        {
            double myNum = num / 9.999999884841548e26;
            bool isSkip = false;
            foreach (char c in myNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSkip)
                {
                    str += c;
                    break;
                }
                if (c == '.')
                {
                    isSkip = true;
                }
                str += c;
            }
            str += 'S';
        }
        else
        {
            // Values below 1000 land here and lose their fraction through the long cast: 999.9
            // shows as 999.
            str = ((long)num).ToString();
        }
        return str;
    }
    /// <summary>
    /// 只在想要设置跨界面的状态栏的适应的话，放在一个一个统一的管理界面Canvas_Main中，使得在界面跳转的时候状态栏适配也跳转
    /// </summary>
    public void LiuHaiIOS()
    {
    }

}
