using UnityEngine;

/// <summary>
/// Holds a renderer reference; the object has no behaviour of its own.
/// </summary>
public class MatControl : MonoBehaviour
{
    public MeshRenderer mesh;
    void OnEnable()
    {
    }
    private void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
