/*
 * Base for pooled objects: they are hidden when returned, shown when taken, and their poolType
 * picks their PoolManager pool.
 */
using UnityEngine;
using static PoolManager;

public class UnitPool : MonoBehaviour
{
    public PoolType poolType;

    public virtual void OnRestore()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnStore()
    {
        gameObject.SetActive(true);
    }
}
