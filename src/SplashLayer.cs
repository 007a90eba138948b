using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashLayer : BaseLayer
{
    public static SplashLayer _instance;

    [Header("版权信息的显示")]
    public GameObject CopyrightInfo;

    [Header("背景选择")]
    public List<GameObject> BgList;
    [Header("进度条")]
    public Slider loadSlider;
    [Header("百分比")]
    public Text loadSliderText;
    /// <summary>
    /// Index of the background shown for this splash.
    /// </summary>
    private int index;

    /// <summary>
    /// Percentage shown by the simulated path.
    /// </summary>
    private int displayProgress = 0;
    private void Awake()
    {
        _instance = this;
    }
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        if (AppData.Instance.wxCheck == "0")
        {
            CopyrightInfo.SetActive(true);
        }
        else
        {
            CopyrightInfo.SetActive(false);
        }
        // The upper bound is exclusive, so index runs from 0 to Count - 1. With an empty BgList,
        // the loop shows nothing.
        index = UnityEngine.Random.Range(0, BgList.Count);
        for (int i = 0; i < BgList.Count; i++)
        {
            if (i == index)
            {
                BgList[i].SetActive(true);
            }
            else
            {
                BgList[i].SetActive(false);
            }
        }

        StartCoroutine(LoadMainScene());
    }
    private IEnumerator LoadMainScene()
    {
        float timer = 0f;
        // Exits only when loading is complete and at least one second has passed. For example, a
        // load finishing in 0.3 seconds still keeps the splash up until 1 second.
        while ((MonoSingleton<ResourceManager>.Instance.loadPercent < 1) || (timer < 1))
        {
            timer += Time.deltaTime;
            // Rounded to a whole percent, e.g. 0.456 shows as "46%" and 0.29 as "29%".
            loadSliderText.text = (int)Math.Round(MonoSingleton<ResourceManager>.Instance.loadPercent * 100) + "%";
            loadSlider.value = MonoSingleton<ResourceManager>.Instance.loadPercent;
            yield return null;
        }
        // Waits for the scene to finish loading before MergeLayer is shown.
        yield return SceneManager.LoadSceneAsync("Sample_2");
        MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();

        ///签到
        if (UserData._instance.CheckLastLogIn() == 1)
        {

            // A return value of 1 clears adRewardYes and shows the tip. A getReward of 0 or 1 also
            // shows it, and any other value hides it.
            AppData.Instance.adRewardYes = false;//签到
            MergeLayer._instance.rewardTip.SetActive(true);
            Debug.LogError("第一次登陆...");
        }
        else if (GameData._instance.GetInt("getReward", 0) == 0)
        {
            //到点提示签到
            MergeLayer._instance.rewardTip.SetActive(true);
        }
        else if(GameData._instance.GetInt("getReward",0)==1)
        {
            MergeLayer._instance.rewardTip.SetActive(true);
        }
        else
        {
            MergeLayer._instance.rewardTip.SetActive(false);
        }
    }

    

    void Update()
    {

    }

    private IEnumerator StartLoading1()
    {
        // The simulated display starts at a random 10 to 29 percent.
        displayProgress = UnityEngine.Random.Range(10, 30);
        loadSliderText.text = displayProgress + "%";
        loadSlider.value = displayProgress / 100.0f;
        yield return new WaitForSeconds(0.05f);
        StartCoroutine(StartLoading());
    }
    private IEnumerator StartLoading()
    {
        int toProgress = 0;
        // The scene loads in the background, but activation waits until the display reaches 100.
        AsyncOperation op = SceneManager.LoadSceneAsync("Sample_2");

        //加载完毕时是否主动跳转场景，设置为false那么在加载到一定进度时将暂停
        op.allowSceneActivation = false;
        toProgress = 100;
        // Adds one percent per frame. For example, starting at 20 takes 80 frames, and the display
        // reads 99% on the last step.
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            if (displayProgress >= 100)
            {
                op.allowSceneActivation = true;
                loadSliderText.text = 99.ToString() + "%";
            }
            else
            {
                loadSliderText.text = displayProgress + "%";
            }
            loadSlider.value = displayProgress / 100.0f;
            yield return new WaitForEndOfFrame();
        }
        // MergeLayer is shown right after activation is allowed, without waiting for the
        // operation.
        op.allowSceneActivation = true;
        MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
    }
}
