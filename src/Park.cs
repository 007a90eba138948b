using UnityEngine;

public class Park : MonoBehaviour
{
    [Header("该车位下标")]
    public int index;
    [Header("球球父节点")]
    public Transform ballParent;

    [Header("是否可以合成")]
    public GameObject isMerge;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A slot with no ball under its parent is reset to level 0 every frame, so ballLv[index]
        // must be a valid slot index.
        if (ballParent.childCount == 0)
        {
            AppData.Instance.ballLv[index] = 0;
        }
    }
}
