/*
 * Turns a gift box in a merge slot into a ball, either after five seconds of Update time or
 * earlier through CreateBall. Opening hides the box image, plays a sound and a particle effect,
 * and spawns a ball under the same parent at the slot's origin. It also stores the ball's level in
 * AppData.ballLv at _index, then pops the ball and destroys the box. OnEnable resets the flags and
 * timer so the box starts closed.
 */
using DG.Tweening;
using UnityEngine;

public class GiftBox : MonoBehaviour
{
    /// <summary>
    /// Slot index in AppData.ballLv that receives the spawned ball's level.
    /// </summary>
    public int _index;
    bool isCreate;
    public GameObject ballImage;
    float getTimer;
    bool isScale;

    private void OnEnable()
    {
        ballImage.SetActive(true);
        isCreate = false;
        isScale = false;
        getTimer = 0;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        getTimer += Time.deltaTime;
        // The timer keeps running after opening, so the isCreate check below stops a second ball
        // each frame.
        if (getTimer >= 5)
        {
            if (isCreate)
                return;
            ballImage.SetActive(false);
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Openbox, false);
            EffectItem e = EffectPool._instance.CreateOne(transform.position, 4);
            e.transform.parent = transform;
            e.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
            e.GetComponent<ParticleSystem>().Play();
            isCreate = true;
            DragOnPic b = Instantiate(MergeLayer._instance.ball, transform.parent).GetComponent<DragOnPic>();
            b.transform.localPosition = Vector3.zero;
            // Half the highest ball level, at least 1: MaxBallLv 7 gives 3, MaxBallLv 1 gives 0
            // and so 1.
            b.id = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2;
            b.Refresh();
            AppData.Instance.ballLv[_index] = b.id;
            if (!isScale)
            {
                isScale = true;
                Sequence s = DOTween.Sequence();
                s.Append(b.transform.DOScale(1.5f, .2f));
                // Pop to 1.5x and back over 0.4 seconds; only then is the box hidden and
                // removed from the slot.
                s.Append(b.transform.DOScale(1, .2f)).AppendCallback(() =>
                {
                    isScale = false;
                    getTimer = 0;
                    gameObject.SetActive(false);
                    // The callback destroys this box, so the tween ends its life and nothing after
                    // it runs.
                    Destroy(gameObject);
                });

            }
        }
    }
    /// <summary>
    /// Opens the box at once with the same steps as the timed path; isCreate makes whichever runs
    /// first win.
    /// </summary>
    public void CreateBall()
    {
        if (isCreate)
            return;
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Openbox, false);
        ballImage.SetActive(false);
        EffectItem e = EffectPool._instance.CreateOne(transform.position, 4);
        e.transform.parent = transform;
        e.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
        e.GetComponent<ParticleSystem>().Play();
        isCreate = true;
        DragOnPic b = Instantiate(MergeLayer._instance.ball, transform.parent).GetComponent<DragOnPic>();
        b.transform.localPosition = Vector3.zero;
        b.id = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2;
        b.Refresh();
        AppData.Instance.ballLv[_index] = b.id;
        if (!isScale)
        {
            isScale = true;
            Sequence s = DOTween.Sequence();
            s.Append(b.transform.DOScale(1.5f, .2f));
            s.Append(b.transform.DOScale(1, .2f)).AppendCallback(() =>
            {
                isScale = false;
                getTimer = 0;
                gameObject.SetActive(false);
                Destroy(gameObject);
            });

        }

    }
}
