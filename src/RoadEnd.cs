/*
 * Calls G_EndlessRoad.Instance.desObj once when the ball comes within 50 units of this object
 * along z, and re-arms on every enable and disable.
 */
using UnityEngine;

public class RoadEnd : MonoBehaviour
{
    public bool createBool;

    private void OnEnable()
    {
        createBool = true;
    }

    private void OnDisable()
    {
        createBool = true;
    }

    private void Start()
    {
        
    }

    private void LateUpdate()
    {
        Check();
    }

    private void Check()
    {
        if (G_EndlessPlayer.Instance != null && createBool)
        {
            //在Z轴的距离
            float _thisObjZ = this.transform.position.z;
            //获取玩家的z轴坐标
            float playerZ = G_EndlessPlayer.Instance.Ball.transform.position.z;

            if (Mathf.Abs(_thisObjZ - playerZ) <= 50)
            {
                Debug.Log("创建...");
                G_EndlessRoad.Instance.desObj();
                // Cleared so the call happens only once per enable.
                createBool = false;
            }
        }
    }
}
