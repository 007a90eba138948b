/*
 * Shows the selected ball on a display object. Awake publishes the instance in a static field, and
 * Start hides the merge effect and calls CheckInfo, which can be called again after curTank
 * changes. Each frame the display either spins or, when rotateBool is false, follows a one-finger
 * drag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowBallInfo : MonoBehaviour
{
    public static ShowBallInfo _instance;
    public List<GameObject> allBalls;
    public Animator animator;
    [Header("磁力特效")]
    public GameObject CiliEffect;
    [Header("合成特效")]
    public GameObject mergeEffect;
    public Transform showPlayer;
    [Header("是否旋转")]
    public bool rotateBool=true;
    private float speed=0.5f;
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        mergeEffect.SetActive(false);
        CheckInfo();
    }

    public void CheckInfo()
    {
        for (int i = 0; i < allBalls.Count; i++)
        {
            // curTank counts from 1, so allBalls[0] shows for tank 1. A curTank outside the list
            // hides every ball.
            if (i + 1 == AppData.Instance.curTank)
            {
                allBalls[i].SetActive(true);
            }
            else
            {
                allBalls[i].SetActive(false);
            }
        }

        // Only tank 1 hides the magnet effect. Its size uses the same formula as
        // AIPlayerControl.Init.
        if (AppData.Instance.curTank == 1)
        {
            CiliEffect.SetActive(false);
        }
        else
        {
            CiliEffect.SetActive(true);
        }
        float scaleL = Mathf.Pow(Mathf.Pow((0.68f + 0.05f * AppData.Instance.curTank), 2) + Mathf.Pow(0.75f, 2), 0.5f);
        CiliEffect.transform.localScale = new Vector3(scaleL, scaleL, scaleL);

    }

    // Update is called once per frame
    void Update()
    {
        // Spins one degree per frame, so the speed depends on frame rate. While RotateBtn is held
        // (ButtonPressed), the finger turns the ball instead.
        if (rotateBool)
        {
            showPlayer.gameObject.transform.Rotate(Vector3.up * 1);
        }
        else
        {
            OnRotate();
        }
    }

    private void OnRotate()
    {
        if (Input.touchCount==1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 deltaPosition = Input.GetTouch(0).deltaPosition;
                var deltaX = deltaPosition.x;
                // Both branches rotate by -deltaX * speed degrees about up, so a 10-pixel drag
                // right turns -5 degrees. A zero delta, or any touch count but one, does nothing.
                if (deltaX>0)
                {
                    Debug.Log("向左...");
                    showPlayer.transform.Rotate(-Vector3.up * deltaX * speed);
                }
                if (deltaX<0)
                {
                    Debug.Log("向右...");
                    showPlayer.transform.Rotate(-Vector3.up * deltaX * speed);
                }
            }
        }
    }
}
