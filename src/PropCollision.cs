/*
 * Lets this collider smash obstacles and collect jindan pickups the same way the player does, but
 * with no invincibility or _isR check.
 */
using UnityEngine;

public class PropCollision : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Effect 13 plays, then the obstacle is hidden, along with its grandparent if that is
        // tagged Item_Obs. A grandparent must exist.
        if (other.gameObject.tag == "Item_Obs")
        {
            EffectPool._instance.CreateOne(other.transform.position, 13);
            if (other.transform.parent.parent.tag == "Item_Obs")
            {
                other.transform.parent.parent.gameObject.SetActive(false);
            }
            other.gameObject.SetActive(false);
        }
        if (other.gameObject.tag == "jindan")
        {
            SDKTool._instan.Vibrations(50, true);
            UserData._instance.getCoinNumOnce += ((5 * (int)AppData.Instance.getSpeed) / 2);
            SoundManager.Instance.Play(Enums.SoundId.jindan, false);

            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(2, other.gameObject.transform);
        }
    }

    /// <summary>
    /// Repeats the Enter handling on every physics step the overlap lasts, so an obstacle or pickup
    /// still touching is handled again.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Item_Obs")
        {
            EffectPool._instance.CreateOne(other.transform.position, 13);
            if (other.transform.parent.parent.tag == "Item_Obs")
            {
                other.transform.parent.parent.gameObject.SetActive(false);
            }
            other.gameObject.SetActive(false);
        }
        if (other.gameObject.tag == "jindan")
        {
            SDKTool._instan.Vibrations(50, true);
            UserData._instance.getCoinNumOnce += ((5 * (int)AppData.Instance.getSpeed) / 2);
            SoundManager.Instance.Play(Enums.SoundId.jindan, false);

            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(2, other.gameObject.transform);
        }
    }
}
