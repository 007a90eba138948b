using UnityEngine;

public class DaojishiControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Plays the countdown voice cues without looping.
    /// </summary>
    public void Play_Ready() {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.VO_Ready, false);
    }

    public void Play_GO() {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.VO_GO, false);
    }
}
