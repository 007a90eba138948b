/*
 * Hides itself 60 frames after each enable. While it is active, any collider tagged Item_Obs that
 * it touches is hidden, along with that collider's grandparent when the grandparent carries the
 * same tag.
 */
using UnityEngine;

public class HideItem_Obs : MonoBehaviour {

    bool go = false;
    int time = 0;
   void OnEnable()
    {
        go = true;
        time = 0;
    }

	// Update is called once per frame
	void Update ()
    {
		if(go)
        {
            time++;
            // Counts Update calls, not seconds, so the delay depends on the frame rate.
            if(time >= 60)
            {
                time = 0;
                go = false;
                this.gameObject.SetActive(false);
            }
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Item_Obs")
        {
            if(other.transform.parent.parent.gameObject != null && other.transform.parent.parent.gameObject.tag == "Item_Obs")
            {
                other.transform.parent.parent.gameObject.SetActive(false);
            }
            other.gameObject.SetActive(false);
        }
    }
}
