/*
 * Reuses deactivated UnitPool instances and clones template prefabs when none is stored. GetUnit
 * applies one optional predicate first to stored units and then to templates. SetUnit reparents a
 * unit under this object, hides it through OnRestore and stores it again, so units pass back and
 * forth between these two methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BasePool : MonoBehaviour
{
    public List<GameObject> templateObjs;
    
    List<UnitPool> unitPools = new List<UnitPool>();

    public void Init()
    {
    }

    /// <summary>
    /// With no predicate, it takes the first stored unit or else clones the first template. With a
    /// predicate that matches nothing in either list, it returns null. Every unit it returns has
    /// OnStore called, which activates it.
    /// </summary>
    public UnitPool GetUnit(Predicate<UnitPool> compare = null)
    {
        UnitPool unit = null;
        if (unitPools.Count != 0)
        {
            if (compare != null)
            {
                unit = unitPools.Find(compare);
            }
            else
            {
                unit = unitPools[0];
            }
        }
        if (unit == null)
        {
            if (templateObjs.Count > 0)
            {
                if (compare != null)
                {
                    // Templates are matched through their UnitPool component, so a predicate such
                    // as u => u.poolType == t chooses which prefab to clone.
                    GameObject template = templateObjs.Find(item => compare(item.GetComponent<UnitPool>()));
                    if (template != null)
                    {
                        unit = GameObject.Instantiate(template).GetComponent<UnitPool>();
                    }
                }
                else
                {
                    unit = GameObject.Instantiate(templateObjs[0]).GetComponent<UnitPool>();
                }
            }
        }
        else
        {
            // The unit is taken out of the store so a second call cannot return it while it is in
            // use.
            unitPools.Remove(unit);
        }

        if (unit != null)
        {
            unit.OnStore();
        }

        return unit;
    }

    public void SetUnit(UnitPool unit)
    {
        unit.transform.SetParent(transform);

        unit.OnRestore();
        unitPools.Add(unit);
    }

    public void SetTemplate(GameObject obj)
    {
        // Each template is kept once, so registering the same prefab again, alone or in a list,
        // changes nothing.
        if (!templateObjs.Contains(obj))
            templateObjs.Add(obj);
    }
    public void SetTemplate(List<GameObject> objs)
    {
        foreach (GameObject obj in objs)
        {
            SetTemplate(obj);
        }
    }
}
