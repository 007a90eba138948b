/*
 * While a collider tagged "shu" is inside this trigger, that collider's first child object is
 * shown; leaving the trigger hides it again.
 */
using UnityEngine;

public class PlayerView : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("shu"))
        {
            other.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("shu"))
        {
            other.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
