/*
 * Stores localized text as a serialized list of keys, each with per-language values. Lookups go
 * through a dictionary built from that list. ReSet fills the list from a table whose header names
 * a SystemLanguage for each column after the first. OnEnable calls InitDic to turn the list into a
 * nested dictionary. GetString reads only that dictionary, so it reflects the list as of the last
 * InitDic call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageConfig : BaseConfig
{
    [Serializable]
    public class KeyUnit
    {
        public string key;
        public List<ValueUnit> values;
    }
    [Serializable]
    public class ValueUnit
    {
        public SystemLanguage language;
        public string value;
    }
    
    public List<KeyUnit> list;

    /// <summary>
    /// Nested map from key to language to text. It is rebuilt from list only by InitDic.
    /// </summary>
    private Dictionary<string, Dictionary<SystemLanguage, string>> keyDic;
    public void OnEnable()
    {
        InitDic();
    }
    internal void InitDic()
    {
        keyDic=new Dictionary<string, Dictionary<SystemLanguage, string>>();
        // For a repeated key, only the first KeyUnit is kept. Within one key, the first value for
        // each language is kept.
        foreach (var keyUnit in list)
        {
            if (!keyDic.ContainsKey(keyUnit.key))
            {
                var dic = new Dictionary<SystemLanguage, string>();
                foreach (var valueUnit in keyUnit.values)
                {
                    if (!dic.ContainsKey(valueUnit.language))
                    {
                        dic.Add(valueUnit.language,valueUnit.value);
                    }
                }
                keyDic.Add(keyUnit.key,dic);
            }
        }
    }
    

    internal override void ReSet(List<string> headContents, List<List<string>> data)
    {
        if (list == null)
        {
            list = new List<KeyUnit>();
        }
        list.Clear();
        foreach (var item in data)
        {
            Debug.Log(item);
            KeyUnit keyUnit = new KeyUnit();
            // Cell 0 is the key. Each later cell i takes its language from header cell i. With
            // header ["key","English","Chinese"], the row ["hi","Hi","你好"] gives two values.
            for(int i=0;i<item.Count; i++)
            {
                if (0==i)
                {
                    keyUnit.key = item[i];
                    continue;
                }
                if (keyUnit.values==null)
                {
                    keyUnit.values = new List<ValueUnit>();
                }
                ValueUnit value = new ValueUnit()
                {
                    language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), headContents[i]),
                    value = item[i],
                };
                keyUnit.values.Add(value);
            }
            list.Add(keyUnit);
            
        }

    }

    public string GetString(string key,SystemLanguage language)
    {
        // Returns null when the key is missing, or when the key has no text for that language.
        return keyDic.ContainsKey(key)&&keyDic[key].ContainsKey(language)?keyDic[key][language]:null;
    }
}
