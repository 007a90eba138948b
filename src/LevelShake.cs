/*
 * Makes a UI Image pulse in place. Its alpha and scale rise together by 0.01 per frame to 1, then
 * fall to 0. After each full fade-out it jumps to a new random position within the x and y ranges.
 * OnEnable starts the pulse at a random point in the cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelShake : MonoBehaviour
{
    private Image shake;
    public float x1, x2, y1, y2;//x,y的取值范围
    private bool isRandom;
    private bool isChange;
    private float X, Y,T;
    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnEnable()
    {
        shake = GetComponent<Image>();
        isRandom = false;
        isChange = true;
        // T starts at a random value in [0, 1], so copies of this script pulse out of step. A rise
        // from 0 to 1 takes 100 frames, so the speed depends on the frame rate.
        T = Random.Range(0f, 1f);
        X = Random.Range(x1, x2);
        Y = Random.Range(y1, y2);
        transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
        shake.color = new Color(1,1,1,T);
        shake.transform.localScale = new Vector3(0,0,1);
    }
    // Update is called once per frame
    void Update()
    {
        #region 随机抖动
        if (isRandom)
        {
            isRandom = false;
            X = Random.Range(x1, x2);
            Y = Random.Range(y1, y2);
            transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
            shake.transform.localScale = new Vector3(T,T,1);
        }
        if (isChange)
        {
            T += 0.01f;
            if (T >= 1)
            {
                shake.color = new Color(1, 1, 1, 1);
                shake.transform.localScale = new Vector3(1,1,1);
                isChange = false;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }
        else
        {
            T -= 0.01f;
            if (T <= 0)
            {
                shake.color = new Color(1, 1, 1, 0);
                shake.transform.localScale = new Vector3(0, 0, 1);
                isChange = true;
                // The reposition happens on the next frame, while the image is still invisible.
                isRandom = true;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }
        #endregion
    }
}
