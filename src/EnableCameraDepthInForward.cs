/*
 * Turns on the attached camera's depth texture at Start, leaving any mode already set unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward: MonoBehaviour {
   

    void Start() {
        Set();
    }

    void Set() {
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None) {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
