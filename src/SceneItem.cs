/*
 * Pooled scenery piece whose lifecycle hooks are empty, so ScenePool drives it. SceneInfo holds
 * one scene's prefab list for editing in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneItem : JalveTia.Pool.Pooled_BehaviorUnit
{
    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }
    public override void restore()
    {
        base.restore();
    }

    public void Info()
    {

    }

}
[System.Serializable]
public class SceneInfo
{
    public List<GameObject> seceneInfos;
}
