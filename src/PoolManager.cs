/*
 * Maps each PoolType to a BasePool listed in infos and routes requests through that map. GetUnit
 * forwards to the pool for the given type. SetUnit returns a unit to the pool named by its own
 * poolType. Awake builds the map, so calls made before it find no pools.
 */
using System;
using System.Collections.Generic;

public class PoolManager : MonoSingleton<PoolManager>
{
    public enum PoolType
    {
        PoolNone,
    }
    [Serializable]
    public class PoolInfo
    {
        public PoolType type;
        public BasePool pool;
    }

    public List<PoolInfo> infos;
    Dictionary<PoolType, BasePool> poolDic = new Dictionary<PoolType, BasePool>();

    public override void Awake()
    {
        base.Awake();
        InitPool();
    }

    void InitPool()
    {
        foreach (PoolInfo info in infos)
        {
            // If two entries share a type, the later entry replaces the earlier one.
            if (poolDic.ContainsKey(info.type))
            {
                poolDic[info.type] = info.pool;
            }
            else
            {
                poolDic.Add(info.type, info.pool);
            }
        }
    }

    public UnitPool GetUnit(PoolType type, Predicate<UnitPool> compare = null)
    {
        if (poolDic.ContainsKey(type))
        {
            return poolDic[type].GetUnit(compare);
        }
        else
        {
            // An unknown type gives null instead of an exception. SetUnit likewise leaves a unit
            // untouched when its type has no pool.
            return null;
        }
    }

    public void SetUnit(UnitPool unit)
    {
        if (unit == null)
            return;

        if (poolDic.ContainsKey(unit.poolType))
        {
            poolDic[unit.poolType].SetUnit(unit);
        }
    }
}
