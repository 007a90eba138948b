using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one treasure chest. OnEnable plays "box_show" and unlocks the chest button afterwards.
/// OnBtn spends a key, plays "box_open", then draws a weighted prize from BoxUI's haveDic2, applies
/// it and shows its icon and text.
/// </summary>
public class BoxInfo : MonoBehaviour
{
    [Header("box")] public GameObject box;
    [Header("图标")] public Image icon;
    [Header("数量")] public Text numText;
    /// <summary>
    /// Prize text built during the draw and written to numText at the end. It is not reset between
    /// opens.
    /// </summary>
    [Header("描述")] string str = string.Empty;
    public Animation Anima;
    [Header("打开特效")] public GameObject openEffect;
    public Button button;
    int randomNum;
    int allNum;
    /// <summary>
    /// The index of the drawn prize. It is a field, so it keeps its value from one open to the
    /// next.
    /// </summary>
    int _index;
    Vector3 iconPos = new Vector3(0, 20, 0);
    /// <summary>
    /// fixedIconPos holds the same value as iconPos. It is used only for the index 8 layout,
    /// together with fixedIconSize.
    /// </summary>
    Vector3 fixedIconPos = new Vector3(0, 20, 0);
    Vector2 fixedIconSize = new Vector2(166, 103);
    /// <summary>
    /// Resets the chest every time the object is enabled: effect and prize hidden, box shown,
    /// button off. The button is enabled only inside the callback handed to AnimListener for
    /// "box_show", at the same point "box_stand" starts.
    /// </summary>
    private void OnEnable()
    {
        openEffect.SetActive(false);
        box.SetActive(true);
        icon.gameObject.SetActive(false);
        numText.gameObject.SetActive(false);
        button.enabled = false;
        Anima.Play("box_show");
        StartCoroutine(GameInfo.Instance.AnimListener(Anima, "box_show", delegate
        {
            Anima.Play("box_stand");
            button.enabled = true;
        }));
    }
    private void Update()
    {
    }

    /// <summary>
    /// Does nothing without a key. Otherwise the key is spent at once, before the animation, so a
    /// later early return still costs it.
    /// </summary>
    public void OnBtn()
    {
        if (UserData._instance._keyNum < 1)
        {
            return;
        }
        UserData._instance._keyNum--;//消耗钥匙
        // When the last key is spent and BoxUI.isWatch is false, the watch-key and close buttons
        // are shown.
        if (UserData._instance._keyNum <= 0 && !BoxUI._instance.isWatch)
        {
            BoxUI._instance.WatchKeyBtn.gameObject.SetActive(true);
            BoxUI._instance.CloseBoxUIBtn.gameObject.SetActive(true);
        }

        BoxUI._instance.Init();//初始化

        // The chest button and the exit button are disabled so no second open or exit can start
        // during "box_open". The exit button is enabled again once the draw is done.
        button.enabled = false;
        MergeLayer._instance.ExitBoxUIBtn.enabled = false;
        Anima.Play("box_open");
        SoundManager.Instance.Play(Enums.SoundId.Box_Coin);
        StartCoroutine(GameInfo.Instance.AnimListener(Anima, "box_open", delegate
        {
            // Everything in this callback runs only once AnimListener reports "box_open".
            openEffect.SetActive(true);
            //随机数随机
            //打开宝箱
            allNum = 0;
            // Sums the weights of indices 0 up to haveDic1.Count - 1 that are still in haveDic2.
            // Removed prizes add nothing. Example: remaining {0:50, 2:30, 5:20} gives allNum 100.
            for (int i = 0; i < BoxUI._instance.haveDic1.Count; i++)
            {
                //每个的概率总和
                if (BoxUI._instance.haveDic2.ContainsKey(i))
                    allNum += BoxUI._instance.haveDic2[i];
            }
            // The int overload of Random.Range excludes its maximum, so the value lies in 1 to
            // allNum, and each range below holds exactly its weight's count of rolls.
            randomNum = UnityEngine.Random.Range(1, allNum + 1);//已存在的内容随机概率
            // Collects the surviving indices in ascending order, so the cumulative ranges below
            // follow index order.
            List<int> _list = new List<int>();
            for (int k = 0; k < BoxUI._instance.haveDic1.Count; k++)
            {
                if (BoxUI._instance.haveDic2.ContainsKey(k))
                {
                    _list.Add(k);
                }
            }
            // Each check tests whether the roll falls in (sum of the first k weights, sum of the
            // first k+1]. With {0:50, 2:30, 5:20}, rolls 1–50 pick 0, 51–80 pick 2 and 81–100 pick
            // 5. The Count guards keep _list[k] in range, and at most nine entries are checked.
            if (randomNum <= BoxUI._instance.haveDic2[_list[0]])
            {
                _index = _list[0];
            }

            if (BoxUI._instance.haveDic2.Count > 1)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] && randomNum > BoxUI._instance.haveDic2[_list[0]])
                {
                    _index = _list[1];
                }

            if (BoxUI._instance.haveDic2.Count > 2)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]])
                {
                    _index = _list[2];
                }

            if (BoxUI._instance.haveDic2.Count > 3)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]])
                {
                    _index = _list[3];
                }

            if (BoxUI._instance.haveDic2.Count > 4)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]])
                {
                    _index = _list[4];
                }
            if (BoxUI._instance.haveDic2.Count > 5)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]])
                {
                    _index = _list[5];
                }
            if (BoxUI._instance.haveDic2.Count > 6)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]] + BoxUI._instance.haveDic2[_list[6]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]])
                {
                    _index = _list[6];
                }
            if (BoxUI._instance.haveDic2.Count > 7)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]] + BoxUI._instance.haveDic2[_list[6]] + BoxUI._instance.haveDic2[_list[7]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]] + BoxUI._instance.haveDic2[_list[6]])
                {
                    _index = _list[7];
                }
            if (BoxUI._instance.haveDic2.Count > 8)
                if (randomNum <= BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]] + BoxUI._instance.haveDic2[_list[6]] + BoxUI._instance.haveDic2[_list[7]] + BoxUI._instance.haveDic2[_list[8]] && randomNum > BoxUI._instance.haveDic2[_list[0]] + BoxUI._instance.haveDic2[_list[1]] + BoxUI._instance.haveDic2[_list[2]] + BoxUI._instance.haveDic2[_list[3]] + BoxUI._instance.haveDic2[_list[4]] + BoxUI._instance.haveDic2[_list[5]] + BoxUI._instance.haveDic2[_list[6]] + BoxUI._instance.haveDic2[_list[7]])
                {
                    _index = _list[8];
                }
            // The drawn index is taken out of haveDic2, so later opens draw only from what
            // remains.
            BoxUI._instance.haveDic2.Remove(_index);

            // The closed box is hidden before the prize is applied and shown.
            box.SetActive(false);
            // Coin prizes scale with UserData getSpeed: 60, 50 and 300 times it for indices 0, 3
            // and 4. The same amount is formatted by SetNumGUI for the text and passed to
            // CollectCoin.
            if (_index == 0)
            {//获得金币
                str = "金币+" + UserData._instance.SetNumGUI(UserData._instance.getSpeed * 60);
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.coinEnd, 10, UserData._instance.getSpeed * 60, 0);
            }
            if (_index == 1)
            {
                // At 1800 or more, the button and the exit button are re-enabled and the method
                // returns without showing a prize. The key is already spent and the index already
                // removed from haveDic2.
                if (UserData._instance._endTimer >= 1800)
                {
                    button.enabled = true;
                    MergeLayer._instance.ExitBoxUIBtn.enabled = true;
                    return;
                }
                else
                {
                    // The cap is checked before adding, so _endTimer can pass 1800. Example: 1780
                    // becomes 1830.
                    UserData._instance._endTimer += 50;
                    UserData._instance.isDoubleSpeed = true;
                }
                str = "双倍加速50s";
                // AddAnima's object is switched off before the doubleAdd/fiveAdd indicators are
                // swapped and on again afterwards, so it is reactivated on every such prize.
                MergeLayer._instance.AddAnima.gameObject.SetActive(false);
                MergeLayer._instance.fiveAdd.SetActive(false);
                MergeLayer._instance.SpeedEffect.SetActive(true);
                MergeLayer._instance.doubleAdd.SetActive(true);
                MergeLayer._instance.AddAnima.gameObject.SetActive(true);
            }

            if (_index == 2)
            {
                str = "5倍收益30s";
                // Adds 30 to F_cointimer and sets isFiveCoin. Unlike index 1, there is no cap
                // check here.
                UserData._instance.F_cointimer += 30;
                UserData._instance.isFiveCoin = true;
                MergeLayer._instance.AddAnima.gameObject.SetActive(false);
                MergeLayer._instance.fiveAdd.SetActive(true);
                MergeLayer._instance.AddEffect.SetActive(true);
                MergeLayer._instance.doubleAdd.SetActive(false);
                MergeLayer._instance.AddAnima.gameObject.SetActive(true);
            }
            // Indices 3 and 4 are coin prizes like index 0, differing only in the multiplier.
            if (_index == 3)
            {
                str = "金币+" + UserData._instance.SetNumGUI(UserData._instance.getSpeed * 50);
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.coinEnd, 10, UserData._instance.getSpeed * 50, 0);
            }
            if (_index == 4)
            {
                str = "金币+" + UserData._instance.SetNumGUI(UserData._instance.getSpeed * 300);
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.coinEnd, 10, UserData._instance.getSpeed * 300, 0);
            }
            if (_index == 5)
            {//获得爱心
                str = "爱心+1";
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.xinEnd, 1, 1, 2);
            }
            if (_index == 6)
            {
                str = "钻石+5";
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.diamondEnd, 5, 5, 1);
            }
            if (_index == 7)
            {
                str = "钻石+10";
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.diamondEnd, 5, 10, 1);
            }
            if (_index == 8)
            {
                str = "钻石+50";
                UIMgr.Instance.CollectCoin(transform, UIMgr.Instance.diamondEnd, 5, 50, 1);

                // Only the index 8 icon is given fixedIconSize with its aspect kept. Every
                // other icon uses its native sprite size.
                icon.sprite = BoxUI._instance.imgList[_index];
                icon.transform.localPosition = fixedIconPos;
                icon.GetComponent<RectTransform>().sizeDelta = fixedIconSize;
                icon.preserveAspect = true;

            }
            else
            {
                // preserveAspect and position are reset here because the same Image may still
                // carry the fixed layout from an earlier index 8 draw. The sprite is assigned
                // before SetNativeSize, since the native size is taken from the current sprite.
                icon.preserveAspect = false;
                icon.transform.localPosition = iconPos;
                icon.sprite = BoxUI._instance.imgList[_index];
                icon.SetNativeSize();
            }
            // Reached by every prize except the capped index 1 case. The text and icon are
            // revealed only after the prize is applied.
            numText.text = str;
            icon.gameObject.SetActive(true);
            numText.gameObject.SetActive(true);
            // This is the exit button's re-enable on a normal draw. The chest button stays
            // disabled until OnEnable runs again.
            MergeLayer._instance.ExitBoxUIBtn.enabled = true;
        }));
    }

}
