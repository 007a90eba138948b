using UnityEngine;

public class CreateEffect : MonoBehaviour
{
    public Transform pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Create() {
        // Always spawns effect slot 0 from EffectPool at pos.
        EffectPool._instance.CreateOne(pos.position,0);
    }
}
