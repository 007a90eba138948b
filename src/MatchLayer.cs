/*
 * Runs the matchmaking screen. On each OnShow it sets the player's own avatar and level, blanks
 * every AI slot, and starts one LoadInfo coroutine per slot plus a Countdown coroutine for the
 * estimated wait. Each LoadInfo waits a random time, fills its slot from GameInfo.AIPlayers at the
 * same index and increments Num. Update watches Num and, once it reaches 2, starts wait, which
 * plays the closing animation and then shows RunLayer. ReturnBtn stops all coroutines, then clears
 * the pools, hides the AI and returns to MergeLayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 匹配界面
/// </summary>

public class MatchLayer : BaseLayer
{
    [Header("预计等待倒计时")]
    public Text TimeShow;
    [Header("最长时间")]
    public int _longTime;
    [Header("参赛AI信息")]
    public List<GameObject> _touxiang;
    public List<GameObject> _load;
    public List<Text> _name;
    public List<Text> _lv;
    [Header("参赛者头像")]
    public List<Image> Touxiang;
    [Header("自身头像")]
    public Image MyTouxiang;
    [Header("自身等级")]
    public Text MyLv;

    public int Num;

    bool isGo;
    Animation Anima;
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        Anima = GetComponent<Animation>();
        Anima.Play("StartMatchAnima");
        _longTime = 0;
        PlayerControl._instance.Init();
        MyTouxiang.sprite = MonoSingleton<GameInfo>.Instance._touxiangList[PlayerControl._instance._touxiangIndex];
        MyLv.text = "等级：" + AppData.Instance.curTank;
        isGo = false;
        Num = 0;
        // _touxiang, _load, _name, _lv, Touxiang and GameInfo.AIPlayers are read by the same
        // index, so each must hold at least _touxiang.Count entries.
        for (int i = 0; i < _touxiang.Count; i++)
        {
            _touxiang[i].SetActive(false);
            _load[i].SetActive(true);
            _name[i].text = "???";
            _lv[i].text = "等级：???";
            StartCoroutine(LoadInfo(i));
        }

        // StartCoroutine runs each LoadInfo up to its first yield, so by this point _longTime
        // already holds the largest delay drawn; for delays 3, 6 and 2 it reads 6.
        TimeShow.text = "预计倒计时：" + _longTime + "秒";
        StartCoroutine(Countdown());
    }

    IEnumerator Countdown()
    {
        while( _longTime > 0)
        {
            yield return new WaitForSeconds(1);
            _longTime--;
            TimeShow.text = "预计倒计时：" + _longTime + "秒";
        }
    }

    IEnumerator LoadInfo(int _index)
    {
        // Random.Range with int arguments excludes the upper bound, so delay is 2 to 7 seconds.
        int delay = Random.Range(2, 8);
        if (delay > _longTime)
        {
            _longTime = delay;
        }
        yield return new WaitForSeconds(delay);
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Match);

        _touxiang[_index].SetActive(true);


        _load[_index].SetActive(false);
        _name[_index].text = MonoSingleton<GameInfo>.Instance.AIPlayers[_index]._name;
        _lv[_index].text = "等级：" + MonoSingleton<GameInfo>.Instance.AIPlayers[_index].AITriggerObj._AI_LV;
        Touxiang[_index].sprite = MonoSingleton<GameInfo>.Instance._touxiangList[MonoSingleton<GameInfo>.Instance.AIPlayers[_index]._touxiang];
        Num++;
    }

    private void Update()
    {
        if(!isGo)
        {
            // Fires once per OnShow: isGo latches, so later slots finishing do not start wait
            // again.
            if( Num >= 2 )
            {
                isGo = true;
                StartCoroutine(wait());
            }
        }
    }


    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        Anima.Play("EndMatchAnima");
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(Anima, "EndMatchAnima", () => {
            MonoSingleton<UIMgr>.Instance.ShowLayer<RunLayer>();
        }));
    }

    public void onBtnLisenter(Button button)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        button.enabled = false;
        switch (button.name)
        {
            case "ReturnBtn":
                _longTime = 0;
                isGo = false;
                Num = 0;
                StopAllCoroutines();
                Anima.Play("EndMatchAnima");
                StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(Anima, "EndMatchAnima", () => {
                    BoxPool._instance.DesObjAll();
                    RoadPool._instance.DesObjAll();

                    MonoSingleton<GameInfo>.Instance.HideAI();
                    MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                }));
   
                break;
        }
        button.enabled = true;
    }

}
