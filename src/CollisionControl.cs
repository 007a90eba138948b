/*
 * Turns the AI player to a random heading when its trigger meets an obstacle, or half the time
 * another player, only while moveZ is set.
 */
using UnityEngine;

public class CollisionControl : MonoBehaviour
{
    public AIPlayerControl control;
    public int index;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (!control.moveZ){
            return;
        }
        if (other.tag.Equals("Obs") || other.tag.Equals("Nopass"))
        {
            control.transform.localRotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0));
        }
        // Random.Range(0, 2) returns 0 or 1, so this fires half the time.
        if (other.tag.Equals("Player") && Random.Range(0, 2) == 0)
        {
            control.transform.localRotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0));
        }
    }
}
