using UnityEngine;

/// <summary>
/// Bobs up and down around the start position. The sign of speed chooses the starting direction.
/// </summary>
public class WallFirst : MonoBehaviour
{
    private float radian = 0f;

    [Header("上下运动的速度,正数开始时候向上，负数开始时候向下")]
    public float speed;

    private Vector3 oldPos;

    [Header("上下运动的距离")]
    public float distance = 10;

    private void Start()
    {
        oldPos = this.transform.localPosition;

    }

    private void Update()
    {
        if(Time.timeScale != 1)
        {
            return;
        }
        Move();
    }

    private void Move()
    {
        // This step is per frame, not scaled by time. For example, speed 5 gives 0.05 rad per
        // frame, about 126 frames per cycle.
        radian += 0.01f * speed;
        // Amplitude is a tenth of distance. The default of 10 gives ±1. The sine starts at the
        // start position, and the branch below turns it downward for a negative speed.
        float dy = Mathf.Sin(Mathf.Abs(radian)) * (distance * 0.1f);
        if (speed <= 0)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, oldPos.y - dy, this.transform.localPosition.z);
        }
        else
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, oldPos.y + dy, this.transform.localPosition.z);
        }
    }
}
