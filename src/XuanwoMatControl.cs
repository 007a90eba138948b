/*
 * On each enable, every listed skinned mesh gets the road texture stored for AppData's current
 * scene index.
 */
using System.Collections.Generic;
using UnityEngine;
public class XuanwoMatControl : MonoBehaviour
{
    public List<SkinnedMeshRenderer> skinnedMeshes;

    private void OnEnable()
    {
        for (int i = 0; i < skinnedMeshes.Count; i++)
        {
            skinnedMeshes[i].material.mainTexture = RoadPool._instance.NewRoadTexture[AppData.Instance.SceneIndex];
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
