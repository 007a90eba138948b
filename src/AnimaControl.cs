using UnityEngine;

public class AnimaControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Intended as an animation event target; needs MergeLayer._instance set before the animation
    /// fires.
    /// </summary>
    public void OpenCallback1()
    {
        MergeLayer._instance.OpenCallback();
    }
}
