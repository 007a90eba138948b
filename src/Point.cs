/*
 * Scrolls every listed transform right by a fixed step each frame and wraps it back to the left
 * edge once it passes the right limit.
 */
using System.Collections.Generic;
using UnityEngine;


public class Point : MonoBehaviour
{
    public List<Transform> points;
    private void Start()
    {

    }
    private void Update()
    {
        for (int i = 0; i < points.Count; i++)
        {
            points[i].localPosition += new Vector3(0.02f, 0, 0);
            // Crossing x = 2.1 jumps the point to x = -2.2, keeping y but resetting z to 0, so the
            // strip loops endlessly.
            if (points[i].localPosition.x >= 2.1f)
            {
                points[i].localPosition = new Vector3(-2.2f, points[i].localPosition.y, 0);
            }
        }
       
    }
}
