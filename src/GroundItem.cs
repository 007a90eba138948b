/*
 * Pooled ground piece with no behavior of its own; restore only hands it back through the base
 * pooled unit, and Info does nothing.
 */
using UnityEngine;
using JalveTia.Pool;

public class GroundItem : Pooled_BehaviorUnit
{
    #region 两个公共函数

    protected override void OnInitFirst()
    {
        
    }

    protected override void OnInitSecond() { }

    protected override void OnUpdate()
    {
        
    }

    #endregion

    private void OnEnable()
    {
        
    }

    public override void restore()
    {
        base.restore();
    }

    public void Info(GameObject obj)
    {
       
    }

   

    
}
