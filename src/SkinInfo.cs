using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references for one skin entry: its frame, image, selection mark and lock mark.
/// </summary>
public class SkinInfo : MonoBehaviour
{
    [Header("子节点大小")]
    public Transform info;
    [Header("皮肤")]
    public Image skin;

    [Header("是否选择")]
    public GameObject choose;

    [Header("是否解锁")]
    public GameObject suo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
