using System.Collections.Generic;
using UnityEngine;

public class ObsChoose : MonoBehaviour
{
    public ObsType ObsType;
    public ColorType color;
    public bool isRotate;
    public List<Vector3> moveList;
    public int peopleIndex;
    // Start is called before the first frame update
    void Start()
    {
        // Logs every moveList entry at error level once when the object starts.
        for (int i = 0; i < moveList.Count; i++)
        {
            Debug.LogError(moveList[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
