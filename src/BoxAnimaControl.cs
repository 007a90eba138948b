/*
 * Runs a reward chest button. On enable it plays the show clip and enables the button only once
 * that clip ends. A press spends one key, plays the open clip, and then pays out coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxAnimaControl : MonoBehaviour
{
    public Animation Anima;
    private Button button;

    private void OnEnable()
    {
        this.button = base.GetComponent<Button>();
        this.button.enabled = false;
        this.Anima.Play("box_show");
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(Anima, "box_show", delegate
        {
                this.Anima.Play("box_stand");
                this.button.enabled = true;
        }));
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnBtn()
    {
        // Without a key the press does nothing and nothing is spent.
        if (UserData._instance._keyNum < 1)
        {
            return;
        }
        UserData._instance._keyNum--;
        // The chest button stays off after opening and only OnEnable turns it back on. The exit
        // button returns when the open clip ends.
        this.button.enabled = false;
        MergeLayer._instance.ExitBoxUIBtn.enabled = false;
        this.Anima.Play("box_open");
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Box_Coin);
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(this.Anima, "box_open", delegate
        {
                MonoSingleton<UIMgr>.Instance.CollectCoin(base.transform, MonoSingleton<UIMgr>.Instance.coinEnd, 10, 1000.0, 0, null);
                MergeLayer._instance.ExitBoxUIBtn.enabled = true;
            }));
    }
}
