/*
 * A pooled side-wall piece with no behaviour of its own: restore only defers to the base class,
 * and Info ignores its argument.
 */
using JalveTia.Pool;
using UnityEngine;

public class ThemeWallItem : Pooled_BehaviorUnit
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
