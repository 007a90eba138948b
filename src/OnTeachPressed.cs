/*
 * A tutorial overlay that ignores taps until its intro clip ends. A tap then plays the second
 * clip, after which the player starts moving and the tutorial UI closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnTeachPressed : MonoBehaviour,IPointerDownHandler
{
    public Animation ObsTeachAnima1;
    private void OnEnable()
    {
        // Taps are blocked here and unblocked by AnimListener once ObsTeachAnima1 stops.
        GetComponent<Image>().raycastTarget = false;
        ObsTeachAnima1.Play("ObsTeachAnima1");
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(ObsTeachAnima1, "ObsTeachAnima1", () => GetComponent<Image>().raycastTarget = true));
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
        ObsTeachAnima1.Play("ObsTeachAnima2");
        // ObsTeachUI is hidden only if it is still active in the hierarchy.
        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(ObsTeachAnima1, "ObsTeachAnima2", ()=> { PlayerControl._instance.moveZ = true; if (RunLayer._instance.ObsTeachUI.activeInHierarchy) { RunLayer._instance.ObsTeachUI.SetActive(false); } }));
    }
}
