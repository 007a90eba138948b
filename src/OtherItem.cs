/*
 * A pooled scene item that behaves by its id. It can copy the x position of a followed transform,
 * fly its ball model away and return itself to the pool, or return itself to the pool after a
 * fixed count of updates. Initialize clears the per-use state on each reuse. OnUpdate drives the
 * fly-off and the countdown, and LateUpdate applies the following.
 */
using JalveTia.Pool;
using UnityEngine;
public class OtherItem : Pooled_BehaviorUnit
{
    public int id;
    [Header("保龄球模型")]
    public GameObject sameBall;

    [Header("是否飞走")]
    public bool moveOut = false;
    [Header("飞走的速度")]
    float speed = 0.05f;
    [Header("旋转的速度")]
    float rotateSpeed = 10f;

    float z;
    float y;
    float step;
    float rotateStep;
    [Header("自动释放计时器")]
    int _timer;
    Vector3 v3Start = new Vector3(0, 0.157f, 0);
    Vector3 reboundAngle = new Vector3(0, 0.5f, -1);
    Transform followTran;

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        MoveOut();
        // Ids 2 through 6 return to the pool after 120 OnUpdate calls. The count is in calls, not
        // seconds.
        if (id >= 2 && id <= 6)
        {
            _timer++;
            if (_timer >= 120)
            {
                _timer = 0;
                restore();
            }
        }
    }

    public override void restore()
    {
        base.restore();
    }

    private void FixedUpdate()
    {
    }

    //一个地方根据自身情况需要单独更改坐标
    private void LateUpdate()
    {
        if (followTran != null)
        {
            // Only x comes from the followed transform's local position. This item keeps its own y
            // and z.
            transform.localPosition = new Vector3(followTran.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        }
    }

    /// <summary>
    /// Resets all per-use state, because pooled instances keep their fields between uses. A null
    /// traObj keeps the previously tracked transform.
    /// </summary>
    public void Initialize(int _id, Transform traObj = null)
    {
        _timer = 0;
        rotateStep = 0;
        z = 0;
        y = 0;
        moveOut = false;
        id = _id;
        if (id == 0 && sameBall != null)
        {
            sameBall.transform.localRotation = Quaternion.Euler(0, 190, 0);
            sameBall.transform.localPosition = v3Start;
        }
        if (traObj != null)
        {
            followTran = traObj;
        }
    }

    void MoveOut()
    {
        if (moveOut)
        {
            // z and y grow every frame and are added to the ball's current position each time, so
            // the motion speeds up. At 60 fps, z grows by 0.05*200/60 ≈ 0.167 per frame.
            z += speed * 200 * Time.deltaTime;
            y += 2 * Time.deltaTime;
            sameBall.transform.localPosition = new Vector3(sameBall.transform.localPosition.x, sameBall.transform.localPosition.y + y, sameBall.transform.localPosition.z + z);
            // When the ball's local z reaches 200, the flight stops and the item returns to its
            // pool.
            if (sameBall.transform.localPosition.z >= 200)
            {
                moveOut = false;
                restore();
            }
            // The spin goes down by 40 degrees on each call, whatever the frame time.
            rotateStep -= rotateSpeed * 4;
            sameBall.transform.localRotation = Quaternion.Euler(rotateStep, 190, 0);
        }
    }
}
