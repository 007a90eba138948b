using UnityEngine;

public class Letters : MonoBehaviour {

    /// <summary>
    /// Shows all children again on enable, so letters hidden earlier come back when the object is
    /// reused.
    /// </summary>
    void OnEnable()
    {

        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
