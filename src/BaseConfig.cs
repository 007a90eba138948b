/*
 * Defines the common entry point for table-driven config assets. ReSetData passes the header row
 * and the data rows on to each subclass's ReSet override.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IConfig
{
    void ReSetData(List<string> headContents, List<List<string>> data);
}

public abstract class BaseConfig : ScriptableObject, IConfig
{
    internal  abstract void ReSet(List<string> headContents, List<List<string>> data);
     
    public void ReSetData(List<string> headContents, List<List<string>> data)
    {
        ReSet(headContents,data);
    }
}
