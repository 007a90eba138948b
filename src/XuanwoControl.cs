using UnityEngine;
/// <summary>
/// Scrolls the material texture horizontally to animate the vortex.
/// </summary>
public class XuanwoControl : MonoBehaviour
{
    public Material material;

    private void OnEnable()
    {
        // The material asset is shared, so the offset is reset on enable to restart from the same
        // point.
        material.mainTextureOffset = new Vector2(0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Per-frame step, so scroll speed depends on frame rate: 0.12 per second at 60 fps.
        material.mainTextureOffset += new Vector2(0.002f, 0);
    }
}
