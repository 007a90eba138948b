/*
 * Pooled skill saucer that flies in beside a target, then travels forward to the z of the first
 * registered stop point, pulling in suction-enabled boxes it touches. Info prepares each use: it
 * shows the current tank's ball, disables the collider and tweens to the target. Only after the
 * intro walk animation ends does the collider turn on and per-frame movement begin. Move parks the
 * saucer at the end point and stops the skill sound; MoveOut sends it off to the side and back
 * into the pool.
 */
using JalveTia.Pool;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SkillItem : Pooled_BehaviorUnit
{
    public Animation feidie_Idle;
    public Animation guang_Idle;
    private bool moveZ;
    [Header("往前移动速度")]
    private float moveSpeed;
    [Header("碰撞盒子")]
    public BoxCollider box;
    [Header("最后停靠的点")]
    public Vector3 end = Vector3.zero;
    [Header("运动的2个目标点")]
    public List<Transform> pointList;
    [Header("吸收的方块")]
    public List<GameObject> xishouList;
    [Header("展示的球")]
    private List<GameObject> showBallList = new List<GameObject>();
    [Header("球的父节点")]
    public Transform BallPrent;
    private int _curTank;

    protected override void OnInitFirst()
    {
    }
    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        // Move steps a fixed distance per update without deltaTime, so it must be skipped
        // explicitly while timeScale is zero.
        if (Time.timeScale == 0)
        {
            return;
        }
        Move();
    }

    public override void restore()
    {
        base.restore();
    }

    public void Info(Vector3 _target)
    {
        // The ball children are cached on first use only, and later uses of the pooled item keep
        // that list. Only child curTank - 1 stays active; for example, curTank 3 shows child 2.
        if (showBallList.Count == 0)
        {
            for (int j = 0; j < BallPrent.childCount; j++)
            {
                showBallList.Add(BallPrent.GetChild(j).gameObject);
            }
        }
        _curTank = AppData.Instance.curTank - 1;
        for (int i = 0; i < showBallList.Count; i++)
        {
            if (i == _curTank)
            {
                showBallList[i].SetActive(true);
            }
            else
            {
                showBallList[i].SetActive(false);
            }
        }

        xishouList = new List<GameObject>();
        box.enabled = false;
        // Speed is 1.3 times the player's forward speed, so a speed of 10 becomes 13 units per
        // update.
        moveSpeed = PlayerControl._instance.forwardSpeed + (PlayerControl._instance.forwardSpeed * 0.3f);
        // The end point keeps the target's x and y but takes z from RoadPool's first stop point,
        // which SkillStop objects add when enabled.
        end = new Vector3(_target.x, _target.y, RoadPool._instance.allStopList[0].position.z);
        moveZ = false;
        feidie_Idle.gameObject.SetActive(false);

        Sequence s2 = DOTween.Sequence();
        s2.Append(transform.DOMove(_target, 0.2f));
        s2.AppendCallback(() => {
            feidie_Idle.gameObject.SetActive(true);
            feidie_Idle.Play("Feidie_Idle_Walk");
            guang_Idle.Play("Guang_Idle_Walk");
            StartCoroutine(UserData._instance.AnimListener(feidie_Idle, "Feidie_Idle_Walk", () =>
            {
                box.enabled = true;
                moveZ = true;
                guang_Idle.Play("Guang_Walk");
                feidie_Idle.Play("Feidie_Walk");
            }));
        });
    }


    private void Move()
    {
        if (moveZ)
        {
            transform.position = Vector3.MoveTowards(transform.position, end, moveSpeed);
            // The saucer snaps to the end once within 0.5, so MoveTowards need not land exactly.
            if ((transform.position - end).magnitude <= 0.5f)
            {
                box.enabled = false;
                transform.position = end;
                moveZ = false;
                feidie_Idle.Play("Feidie_Idle");
                guang_Idle.Play("Guang_Idle");                
                SkillPool._instance.PlaySkillAudio(false);
            }
        }
    }
    /// <summary>
    /// 吸收事件
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<BoxItem>() != null)
        {
            if (other.GetComponent<BoxItem>().suction)
            {
                other.GetComponent<BoxItem>().MoveInit(transform, pointList[0], pointList[1]);
            }
        }
    }

    public void MoveOut()
    {
        // Each saucer flies 7 out to its side and is restored once there.
        if (transform.position.x > 0)
        {
            // Only the saucer on the positive-x side also calls DesObjAll, which restores every
            // listed saucer and empties the list.
            transform.DOMoveX(transform.position.x + 7f, 1f).OnComplete(() =>
            {
                restore();
                SkillPool._instance.DesObjAll();
            });
        }
        else
        {
            transform.DOMoveX(transform.position.x - 7f, 1f).OnComplete(restore);
        }
    }
}
