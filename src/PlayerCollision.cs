/*
 * Handles trigger contacts of this collider by the other object's tag: jump pads, obstacles,
 * jindan pickups, speed zones and DaTiaoBan ramps. Each case calls into G_EndlessPlayer,
 * SoundManager and the pools. A DaTiaoBan contact also starts DelayTime, which half a second later
 * recolours the player and moves it to the next speed gear.
 */
using System.Collections;
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public static PlayerCollision Instance;

    private int id;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Item_Jump")
        {
            SDKTool._instan.Vibrations(50, true);

            SoundManager.Instance.Play(Enums.SoundId.jump, false);
            // daTiao is cleared before BallJump2 runs.
            G_EndlessPlayer.Instance.daTiaoInfo.daTiao = false;
            if (other.gameObject.GetComponent<Animation>() != null)
            {
                other.gameObject.GetComponent<Animation>().Play("Item_JumpAnim");
            }
            G_EndlessPlayer.Instance.BallJump2();
        }

        if (other.gameObject.tag == "Item_Obs")
        {
            // An invincible player passes through obstacles with no effect.
            if (!G_EndlessPlayer.Instance.invincible)
            {
                // With _isR set, the obstacle is smashed instead: effect 13 plays at its position,
                // then it is hidden, along with its grandparent if that is tagged Item_Obs. A
                // grandparent must exist.
                if (G_EndlessPlayer.Instance._isR)
                {
                    EffectPool._instance.CreateOne(other.transform.position, 13);
                    if (other.transform.parent.parent.tag == "Item_Obs")
                    {
                        other.transform.parent.parent.gameObject.SetActive(false);
                    }
                    other.gameObject.SetActive(false);
                }
                else
                {
                    SoundManager.Instance.PauseBG();
                    SoundManager.Instance.Play(Enums.SoundId.Dead);
                    Debug.LogError("死亡...");
                    G_EndlessPlayer.Instance.Death();
                }
            }
        }

        if (other.gameObject.tag == "jindan")
        {
            SDKTool._instan.Vibrations(50, true);
            // The coin gain uses integer maths: getSpeed 3.7 truncates to 3, and 15 / 2 gives 7.
            UserData._instance.getCoinNumOnce += ((5 * (int)AppData.Instance.getSpeed) / 2);
            SoundManager.Instance.Play(Enums.SoundId.jindan, false);

            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(2, other.gameObject.transform);
        }
      
        if (other.gameObject.tag == "IncreaseSpeed")
        {
            G_EndlessPlayer.Instance.IncreaseSpeed2();
        }

        if (other.gameObject.tag == "DaTiaoBan")
        {
            // The ramp's RoadPerfad sits on the grandparent. Its decline is added to downNum, and
            // a positive value sets DaTiaoUpOrDown.
            float decline = other.transform.parent.parent.gameObject.GetComponent<RoadPerfad>().decline;

            G_EndlessPlayer.Instance.daTiaoInfo.downNum += decline;


            if (decline < 0 || decline == 0)
            {
                G_EndlessPlayer.Instance.daTiaoInfo.DaTiaoUpOrDown = false;
            }
            if (decline > 0)
            {
                G_EndlessPlayer.Instance.daTiaoInfo.DaTiaoUpOrDown = true;
            }

            G_EndlessPlayer.Instance.daTiaoInfo.daTiao = true;

            // Fixed jump values are set before btnJum starts the jump.
            G_EndlessPlayer.Instance.jumpSpeed1 = 0.2f;
            G_EndlessPlayer.Instance.acceleration = 0.331f;

            G_EndlessPlayer.Instance.btnJum();
            StartCoroutine(DelayTime());
        }

        if(other.gameObject.tag == "TiaoBan")
        {

        }
    }

    IEnumerator PlayFlySound()
    {

        yield return new WaitForSeconds(0.1f);

    }

    IEnumerator DelayAddDiamonds()
    {
        yield return new WaitForSeconds(0.1f);
    }


    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(0.5f);

        G_EndlessPlayer.Instance.ChangeColourIng2();
        G_EndlessPlayer.Instance.changeIng = true;


        var data = ConfigManager.Instance.increaseSpeedConfig;
        int gearIndex = G_EndlessPlayer.Instance.gearIndex;
        // gearIndex advances on every call, while its old value picks the config row. For example,
        // gearIndex 4 with speedId 1 sets gearPosition to row 4's Distance1 and gearIndex to 5.
        G_EndlessPlayer.Instance.gearIndex = gearIndex + 1;
        if(gearIndex < 13)
        {
            int distance = 0;
            if (UserData._instance.speedId == 0)
            {
                distance = data.GetInfo(gearIndex).Distance;
            }
            else if (UserData._instance.speedId == 1)
            {
                distance = data.GetInfo(gearIndex).Distance1;
            }
            else
            {
                // Any speedId other than 0 or 1 uses Distance2.
                distance = data.GetInfo(gearIndex).Distance2;
            }
            G_EndlessPlayer.Instance.gearPosition = distance;
        }
        else
        {
            // From gear 13 onwards, the last row is reused, in the column chosen by speedId.
            var last = data.GetInfo(12);
            G_EndlessPlayer.Instance.gearPosition = UserData._instance.speedId == 0 ? last.Distance : UserData._instance.speedId == 1 ? last.Distance1 : last.Distance2;
        }
    }


    public void Hide()
    {
        G_EndlessPlayer.Instance.hideItem_Obs.SetActive(true);
    }
}
