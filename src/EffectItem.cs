/*
 * Pooled effect that hands itself back through restore once its OnUpdate time reaches two seconds,
 * then resets its timer for the next use.
 */
using JalveTia.Pool;
using UnityEngine;

public class EffectItem : Pooled_BehaviorUnit
{
    float t;
    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate() {
        t += Time.deltaTime;
        if(t >= 2) {
            restore();
            t = 0;
        }
    }
    public override void restore()
    {
        base.restore();
    }

    public void Info()
    {

    }
}
