using UnityEngine;

public class SkillStop : MonoBehaviour
{
    public SkillStop()
    {

    }
    private void OnEnable()
    {
        // Each stop point registers itself when enabled; saucers stop at the first entry in the
        // list.
        RoadPool._instance.allStopList.Add(transform);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
