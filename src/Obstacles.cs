/*
 * Drives the movements of one obstacle every frame: a sine sway along world x, a bounce between
 * two heights, two pieces sliding apart, a scale stretch and a single move to an end point, each
 * switched on by its own flag or field. Start records the initial local positions, scale and
 * trigger distances. OnEnable writes them back and clears the trigger latches, so an obstacle that
 * is enabled again starts from its first pose. The bounce, the opening, the one-shot stretch and
 * the single move wait until the player's ball is within a z distance, then stay on. Nothing moves
 * while Time.timeScale is not 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacles : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several obstacles it holds whichever one woke last.
    /// </summary>
    public static Obstacles _Instance;

    [Header("要移动的物体")]
    public GameObject obj;

    [Header("移动的速度(都是用同一个速度)")]
    public int speed = 3;

    [Header("是否左右移动")]
    public bool moveLeftOrRight;
    [Header("左右移动的距离")]
    public float disLeftOrRight = 1.1f;

    [Header("是否上下移动")]
    public bool moveUpOrDown;
    [Header("上下移动的距离")]
    public float disUpOrDown = 1.1f;
    /// <summary>
    /// Latched true once the ball comes within distance. Only OnEnable clears it.
    /// </summary>
    private bool UpOrDownUse;
    private float UpOrDown_Y;

    [Header("是否往两边缩")]
    public bool moveOpen;
    private bool _moveOpen;

    [Header("保存移动物体的坐标数据")]
    private Vector3 objV3 = Vector3.zero;

	/// <summary>
	/// Bounce direction, +1 or -1. It flips at the limits and is multiplied by speed.
	/// </summary>
	private int UpOrDownUseFlag = 1;

    [Header("往两边移动的物体")]
    public  List<Transform> openObjList;



    [Header("要单边缩进的参数")]
    public Unilateral unilateral;

    [Header("保存单边缩进物体的tran")]
    private Vector3 unilateralV3;

    [Header("触发单边缩进")]
    private bool unilateralBool = false;
    /// <summary>
    /// Once true, the one-shot stretch stays stopped until OnEnable clears it.
    /// </summary>
    private bool unilateralEnded = false;
    private float move_d;
    private float unilateral_d2;

    [Header("触发的距离")]
    public float distance = 20f;
    private int TriggerDistance;
    /// <summary>
    /// Inspector values of the trigger distances, kept so OnEnable can put them back.
    /// </summary>
    private float startDistance;
    private float startTriggerDistance;
    private float startOneMoveDistance;

    [Header("单个移动到指定位置的参数")]
    public OneMove OneMove;
    [Header("保存开始的位置")]
    private Vector3 oneMoveV3;

    [Header("触发Move")]
    private bool oneMoveOpen = false;

    public int _increaseNum4 = 30;





    /// <summary>
    /// World x of obj at Start, used as the centre of the sway.
    /// </summary>
    private float X;
    private float Y;

    private void Awake()
    {
        _Instance = this;

    }

    private void OnEnable()
    {
        // Before Start has run these are still 0, so the first OnEnable keeps the inspector
        // values. A saved value of exactly 0 is never restored.
        if (startDistance != 0)
        {
            distance = startDistance;
        }
        if (startTriggerDistance != 0)
        {
            unilateral.triggerDistance = startTriggerDistance;
        }
        if (startOneMoveDistance != 0)
        {
            OneMove.distance = startOneMoveDistance;
        }

        this.gameObject.SetActive(true);


        // Clearing the latches lets every triggered motion fire again after re-enabling.
        unilateral_d2 = 0;
        unilateralEnded = false;
        unilateralBool = false;
        move_d = 0;
        _moveOpen = false;
        oneMoveOpen = false;

        UpOrDownUse = false;
        UpOrDown_Y = 0;

        // A zero vector means Start has not captured the pose yet, so nothing is restored.
        if (obj != null && objV3 != Vector3.zero)
        {
            obj.transform.localPosition = objV3;

        }

        // open0 and open1 here are the fields saved in Start, not the locals of the same name in
        // Update.
        if(openObjList.Count != 0 && open0 != Vector3.zero)
        {
            openObjList[0].localPosition = open0;
            openObjList[1].localPosition = open1;
        }

        if (unilateral.obj != null && unilateralV3 != Vector3.zero)
        {
            unilateral.obj.localScale = unilateralV3;
        }

        if (OneMove.obj != null && oneMoveV3 != Vector3.zero)
        {
            OneMove.obj.localPosition = oneMoveV3;
        }
    }

    private void Start()
    {
        startDistance = distance;
        startTriggerDistance = unilateral.triggerDistance;
        startOneMoveDistance = OneMove.distance;

        // Overrides the inspector value at every start.
        _increaseNum4 = 0;

        if (obj != null)
        {
            objV3 = obj.transform.localPosition;
            // The sway is written in world space around this x, while the bounce works on local y.
            X = obj.transform.position.x;
            Y = obj.transform.position.y;
        }
        if(openObjList.Count != 0)
        {
            open0 = openObjList[0].localPosition;
            open1 = openObjList[1].localPosition;
        }
        if (unilateral.obj != null)
        {
            unilateralV3 = unilateral.obj.localScale;
        }
        if (OneMove.obj != null)
        {
            oneMoveV3 = OneMove.obj.localPosition;
        }
    }

    private void Update()
    {
        if (Time.timeScale != 1)
        {
            return;
        }
        if (obj != null)
        {
            //在X轴上的坐标
            float x = obj.transform.position.x;
            //在Y轴上的坐标
            float y = obj.transform.position.y;
            //在Z轴上的坐标
            float z = obj.transform.position.z;

            //让物体在坐标系中左右移动
            if (moveLeftOrRight)
            {
                // Time.time drives the phase, so obstacles with the same speed sway in step. With
                // disLeftOrRight 1.1 and speed 3, x swings ±1.1 around X with a period of about
                // 2.09 s.
                x = disLeftOrRight * Mathf.Sin(Time.time * speed);
                obj.transform.position = new Vector3(x + X, y, z);

            }

            //让物体在坐标系中上下移动
            if (moveUpOrDown)
            {
                // Only z is compared. Without a player instance the ball counts as being at z 0.
                float z_thisObj = this.transform.position.z;
                float z_palyer = 0;

                if (G_EndlessPlayer.Instance != null)
                {
                    z_palyer = G_EndlessPlayer.Instance.Ball.transform.position.z;
                }

                // Once latched, the bounce keeps running even if the ball moves away.
                if (Mathf.Abs(z_thisObj - z_palyer) <= distance || distance == 0)
                {
                    UpOrDownUse = true;
                }
                if (UpOrDownUse)
                {
                    // With the default 1.1, the bounce turns back outside objV3.y ± 1.1 in local
                    // space.
                    float line_F = objV3.y + disUpOrDown;
                    float line_B = objV3.y - disUpOrDown;
                    // Translate multiplies the flag by speed, so a negative speed swaps the flags
                    // to keep turning back at the limits. For example, speed -3 above line_F gives
                    // flag 1 and a step of -3 units per second, which is downward.
                    if (speed >= 0)
                    {
                        if (obj.transform.localPosition.y > line_F)
                        {
                            UpOrDownUseFlag = -1;
                        }

                        if (obj.transform.localPosition.y < line_B)
                        {
                            UpOrDownUseFlag = 1;
                        }
                    }
                    else
                    {

                        if (obj.transform.localPosition.y > line_F)
                        {
                            UpOrDownUseFlag = 1;
                        }

                        if (obj.transform.localPosition.y < line_B)
                        {
                            UpOrDownUseFlag = -1;
                        }
                    }


                    // Moves speed units per second. The limits are checked before the step, so obj
                    // can pass a limit by up to one frame's step before it turns.
                    obj.transform.Translate(new Vector3(0, UpOrDownUseFlag, 0) * Time.deltaTime * speed);
                }
            }
        }
     

        if (moveOpen)
        {
            // Like the bobbing, the opening starts once the ball is within distance (at once for
            // a distance of 0) and is latched.
            float z_palyer = G_EndlessPlayer.Instance != null ? G_EndlessPlayer.Instance.Ball.transform.position.z : 0;
            if (Mathf.Abs(this.transform.position.z - z_palyer) <= distance || distance == 0)
            {
                _moveOpen = true;
            }
            if (openObjList.Count != 0 && _moveOpen)
            {
                // These locals shadow the fields open0 and open1, which keep the start positions.
                Vector3 open0 = openObjList[0].localPosition;
                Vector3 open1 = openObjList[1].localPosition;

                // Fixed targets in each piece's parent space. MoveTowards stops exactly on them,
                // so the pieces come to rest there.
                Vector3 open0_V = new Vector3(3f, 0.3f, 0);
                Vector3 open1_V = new Vector3(-3f, 0.3f, 0);

                float _speed = speed * Time.deltaTime;
                openObjList[0].localPosition = Vector3.MoveTowards(open0, open0_V, _speed);
                openObjList[1].localPosition = Vector3.MoveTowards(open1, open1_V, _speed);
            }
        }

        // The stretch and the single move run every frame, after the other motions.
        UnilateralIng();

        OneMoveIng();
    }

    private Vector3 open0 = Vector3.zero;
    private Vector3 open1 = Vector3.zero;

    /// <summary>
    /// Applies two kinds of stretch to unilateral.obj. The periodic one follows the absolute sine
    /// of time. If notLoopBool is set, a one-shot x stretch starts near the ball and stops at its
    /// limit. Both write localScale, and the one-shot write comes last in the frame.
    /// </summary>
    private void UnilateralIng()
    {
        if (unilateral.obj != null)
        {
            //在X轴上的坐标
            float x = unilateral.obj.localScale.x;
            //在Y轴上的坐标
            float y = unilateral.obj.localScale.y;
            //在Z轴上的坐标
            float z = unilateral.obj.localScale.z;

            float ZPosition = unilateral.obj.position.z;

            // Ranges from 0 to unilateral.distance and peaks twice per sine period. With distance
            // 2 the scale grows by up to 2.
            float move_D = Mathf.Abs(unilateral.distance * Mathf.Sin(Time.time * unilateral.speed));

            //让物体在X轴上左右缩放
            if (unilateral.HorizontalBool)
            {
                unilateral.obj.localScale = new Vector3(unilateralV3.x + move_D, y, z);
            }

            //让物体在Y轴上左右缩放
            if (unilateral.VerticalBool)
            {
                // x was read at the top of the method, so when both flags are set this write
                // replaces the x stretched above.
                unilateral.obj.localScale = new Vector3(x, unilateralV3.y + move_D, z);
            }

            //缩放自动
            if (unilateral.notLoopBool)
            {
                if (!unilateralEnded)
                {
                    // Needs G_EndlessPlayer.Instance to exist here. The distance uses
                    // unilateral.obj's z, not this object's z.
                    float z_palyer = G_EndlessPlayer.Instance.Ball.transform.position.z;
                    //障碍物以及玩家的距离
                    float between = Mathf.Abs(ZPosition - z_palyer);
                    if (between <= unilateral.triggerDistance)
                    {
                        unilateralBool = true;
                    }

                    if (unilateralBool)
                    {
                        // Abs drops the sign of speed, and the branch below picks the direction.
                        // Each frame adds about distance × speed × deltaTime: distance 2, speed 3
                        // and deltaTime 0.02 add 2 × sin(0.06) ≈ 0.12.
                        unilateral_d2 += Mathf.Abs(unilateral.distance * Mathf.Sin(Time.deltaTime * unilateral.speed));

                        if (unilateral.speed >= 0)
                        {
                            // Only x is stretched here, whatever HorizontalBool and VerticalBool
                            // say. This write replaces the periodic one above.
                            unilateral.obj.localScale = new Vector3(unilateralV3.x + unilateral_d2, y, z);
                            // It stops 0.2 short of the full stretch, and unilateralEnded then
                            // blocks any further stretching until the next OnEnable.
                            if (unilateral.obj.localScale.x >= unilateralV3.x + unilateral.distance - 0.2f)
                            {
                                unilateralEnded = true;
                                unilateralBool = false;

                                if (gameObject.GetComponent<BoxCollider>() != null)
                                {
                                    // Only the second assignment lasts, so the centre ends at
                                    // (-0.5, 0.5, 0).
                                    gameObject.GetComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0);
                                    gameObject.GetComponent<BoxCollider>().center = new Vector3(-0.5f, 0.5f, 0);
                                }

                            }

                        }
                        else
                        {
                            // A negative speed shrinks x instead, stopping once it is within 0.2
                            // of the saved x minus distance.
                            unilateral.obj.localScale = new Vector3(unilateralV3.x - unilateral_d2, y, z);
                            if (unilateral.obj.localScale.x <= unilateralV3.x - unilateral.distance + 0.2f)
                            {
                                unilateralEnded = true;
                                unilateralBool = false;

                                if (gameObject.GetComponent<BoxCollider>() != null)
                                {
                                    gameObject.GetComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0);
                                    gameObject.GetComponent<BoxCollider>().center = new Vector3(-0.5f, 0.5f, 0);
                                }

                            }
                        }

                    }
                }
            }
        }
    }


    /// <summary>
    /// Moves OneMove.obj toward OneMove.endV3 at OneMove.speed units per second once the ball's z
    /// is within OneMove.distance of this obstacle. G_EndlessPlayer.Instance must exist while
    /// oneMoveBool is set.
    /// </summary>
    private void OneMoveIng()
    {
        if (OneMove.obj != null)
        {

            if (OneMove.oneMoveBool)
            {
                //在X轴上的坐标
                float x = OneMove.obj.localScale.x;
                //在Y轴上的坐标
                float y = OneMove.obj.localScale.y;
                //在Z轴上的坐标
                float z = OneMove.obj.localScale.z;

                float ZPosition = this.transform.position.z;
                float z_palyer = G_EndlessPlayer.Instance.Ball.transform.position.z;

                //障碍物以及玩家的距离
                float between = Mathf.Abs(ZPosition - z_palyer);
                if (between <= OneMove.distance)
                {
                    oneMoveOpen = true;
                }


                if (oneMoveOpen)
                {
                    float _speed = OneMove.speed * Time.deltaTime;
                    OneMove.obj.localPosition = Vector3.MoveTowards(OneMove.obj.localPosition, OneMove.endV3, _speed);

                    // MoveTowards returns the target exactly when it is within one step, so exact
                    // equality ends the move. If the ball is still close, the move latches again
                    // but the object stays put.
                    if (OneMove.obj.localPosition == OneMove.endV3)
                    {
                        oneMoveOpen = false;
                    }
                }
            }
        }
    }


}
