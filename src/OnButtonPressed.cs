/*
 * A start button that begins a run in the current game mode. In checkpoint mode at the tutorial
 * point (CurrentPoint == -1) it blocks taps until an intro clip finishes. It then plays a second
 * clip before the player and every AI start moving. The goal, endless and jump modes start through
 * GoalRunLayer and hide the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnButtonPressed : MonoBehaviour, IPointerDownHandler
{
    public Animation ObsTeachAnima1;
    
    private void OnEnable()
    {
        // At the tutorial point, taps are blocked until ObsTeachAnima1 stops. In checkpoint mode
        // at other points, raycastTarget is left unchanged.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            if (AppData.Instance.CurrentPoint == -1)
            {
                GetComponent<Image>().raycastTarget = false;
                ObsTeachAnima1.Play("ObsTeachAnima1");
                StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(ObsTeachAnima1, "ObsTeachAnima1", () =>   { GetComponent<Image>().raycastTarget = true; } ));
            }
        }
        else
        {
            GetComponent<Image>().raycastTarget = true;
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // The mode checks are separate ifs, but _gameMode holds one value, so at most one branch
        // runs per tap.
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)//闯关模式
        {
            MonoSingleton<SoundManager>.Instance.RecoveryBG();
            if (AppData.Instance.CurrentPoint == -1)
            {
                ObsTeachAnima1.Play("ObsTeachAnima2");
                // After the second clip, this does the same start as the else branch: it shows
                // RunLayer, sets moveZ on the player and every AI, and sets isPlaying.
                StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(ObsTeachAnima1, "ObsTeachAnima2", () => { MonoSingleton<UIMgr>.Instance.ShowLayer<RunLayer>(); PlayerControl._instance.moveZ = true; MonoSingleton<GameInfo>.Instance.isPlaying = true; for (int i = 0; i < MonoSingleton<GameInfo>.Instance.AIPlayers.Count; i++) { MonoSingleton<GameInfo>.Instance.AIPlayers[i].moveZ = true; } }));
            }
            else
            {
                MonoSingleton<UIMgr>.Instance.ShowLayer<RunLayer>();
                PlayerControl._instance.moveZ = true;
                MonoSingleton<GameInfo>.Instance.isPlaying = true;
                for (int i = 0; i < MonoSingleton<GameInfo>.Instance.AIPlayers.Count; i++)
                {
                    MonoSingleton<GameInfo>.Instance.AIPlayers[i].moveZ = true;
                }
            }
                
         }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)//灌篮模式
        {
            GoalControl._instance.isUnlock = false;
            GoalRunLayer._instance.StartGoal();
            gameObject.SetActive(false);
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.EndlessGame)
        {
            GoalRunLayer._instance.StartEndless();
            gameObject.SetActive(false);
        }
        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            GoalRunLayer._instance.StartJump();
            gameObject.SetActive(false);
        }
    }    
}
