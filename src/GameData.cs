/*
 * Keeps the game's int, string and float values in memory and writes them to PlayerPrefs as one
 * encrypted string. The singleton accessor builds the instance on first use. The constructor
 * decrypts and parses the saved string. Every setter updates its dictionary and saves the whole
 * store at once. Bools are stored as strings. The time value lives in its own plain PlayerPrefs
 * key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 内存数据，由playerpref中保存的数据转化而来。playerpref做了加密。
/// </summary>
public class GameData
{
    private static GameData s_Instance = null;

    /// <summary>
    /// The three dictionaries use separate key spaces, so "x" can hold both an int and a float.
    /// Strings and bools share _dictStrData.
    /// </summary>
    private Dictionary<string, int> _dictIntData;
    private Dictionary<string, float> _dictFloatData;
    private Dictionary<string, string> _dictStrData;

    private string _encryptKey;


    /// <summary>
    /// Set to true by the first setter call. After that, every Save writes the data.
    /// </summary>
    private bool _needSave   = false;

    private const string _key = "GameData";
    /// <summary>
    /// Format: entries joined by "|*|", each entry type|#|key|#|value with type 1 int, 2 string, 3
    /// float, e.g. "1|#|coins|#|50|*|2|#|name|#|a". A key or string value containing either
    /// delimiter splits wrongly on load, and the entries it breaks are skipped.
    /// </summary>
    private const string _bigDelimiter = "|*|";
    private const string _smallDelimiter = "|#|";

    private GameData()
    {
        // The key comes from the device identifier, so the blob is read back with the same key
        // only on the same device. Substring throws if the identifier is shorter than 8
        // characters.
        _encryptKey = SystemInfo.deviceUniqueIdentifier.Substring(0, 8);
        string plainText = StringEncryption.DecryptDES(PlayerPrefs.GetString(_key, null), _encryptKey);

        _dictIntData = new Dictionary<string, int>();
        _dictFloatData = new Dictionary<string, float>();
        _dictStrData = new Dictionary<string, string>();
        // When nothing has been saved or decryption yields an empty string, the store starts with
        // three empty dictionaries.
        if (!string.IsNullOrEmpty(plainText))
        {
            // Empty fields inside an entry are kept, so a string saved as empty still has 3 parts.
            string[] datas = plainText.Split(new string[] { _bigDelimiter }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string data in datas)
            {
                string[] fields = data.Split(new string[] { _smallDelimiter }, StringSplitOptions.None);
                if (fields.Length != 3)
                {
                    continue;
                }
                if (fields[0] == "1" && int.TryParse(fields[2], out int intValue))
                {
                    // A later entry with the same key wins, and a number that does not parse is
                    // skipped, so one malformed entry does not stop the rest of the load.
                    _dictIntData[fields[1]] = intValue;
                }
                else if (fields[0] == "2")
                {
                    _dictStrData[fields[1]] = fields[2];
                }else if (fields[0] == "3" && float.TryParse(fields[2], out float floatValue))
                {
                    _dictFloatData[fields[1]] = floatValue;
                }
            }


        }
    }


    /// <summary>
    /// The first access runs the constructor, which is when the saved data is decrypted and loaded.
    /// </summary>
    public static GameData _instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameData();
            }
            return s_Instance;
        }
    }

    public void Save()
    {
        if (!_needSave)
        {
            return;
        }
        // Entries are written as ints, then strings, then floats. A separator goes in only once
        // text exists, so an empty store encrypts an empty string.
        string plainText = string.Empty;
        if (_dictIntData != null)
        {
            foreach (KeyValuePair<string, int> pair in _dictIntData)
            {
                if (!string.IsNullOrEmpty(plainText))
                {
                    plainText += _bigDelimiter;    
                }
                plainText +=  "1" + _smallDelimiter + pair.Key + _smallDelimiter + pair.Value;
            }
        }
        if (_dictStrData != null)
        {
            foreach (KeyValuePair<string, string> pair in _dictStrData)
            {
                if (!string.IsNullOrEmpty(plainText))
                {
                    plainText += _bigDelimiter;
                }
                plainText += "2" + _smallDelimiter + pair.Key + _smallDelimiter + pair.Value;
            }
        }
        if (_dictFloatData!= null)
        {
            foreach (KeyValuePair<string, float> pair in _dictFloatData)
            {
                if (!string.IsNullOrEmpty(plainText))
                {
                    plainText += _bigDelimiter;
                }
                // The float is written with its default ToString. The load side reads it back with
                // float.TryParse, and an entry that fails to parse is dropped.
                plainText += "3" + _smallDelimiter + pair.Key + _smallDelimiter + pair.Value;
            }
        }
        PlayerPrefs.SetString(_key, StringEncryption.EncryptDES(plainText, _encryptKey));
        // PlayerPrefs.Save flushes to disk now instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }

    public void SetInt(string key, int value)
    {
        if (_dictIntData.ContainsKey(key))
        {
            _dictIntData[key] = value;
        }else
        {
            _dictIntData.Add(key, value);
        }
        _needSave = true;
        // Each setter call encrypts and writes the whole store. Many sets in a row cost one full
        // write each.
        Save(); 

    }

    public int GetInt(string key, int defaultValue)
    {
        // The default is also returned for entries that were dropped during load because they were
        // malformed.
        int result = defaultValue;
        if (_dictIntData.ContainsKey(key))
        {
            result = _dictIntData[key];            
        }
        return result;
    }

    public void SetString(string key, string value)
    {
        if (_dictStrData.ContainsKey(key))
        {
            _dictStrData[key] = value;
        }
        else
        {
            _dictStrData.Add(key, value);
        }
        _needSave = true;
        Save();
    }

    public string GetString(string key, string defaultValue)
    {
        string result = defaultValue;
        if (_dictStrData.ContainsKey(key))
        {
            result = _dictStrData[key];
        }
        return result;
    }

    public void SetFloat(string key, float value)
    {
        if (_dictFloatData.ContainsKey(key))
        {
            _dictFloatData[key] = value;
        }
        else
        {
            _dictFloatData.Add(key, value);
        }
        _needSave = true;
        Save();
    }

    public float GetFloat(string key, float defaultValue)
    {
        float result = defaultValue;
        if (_dictFloatData.ContainsKey(key))
        {
            result = _dictFloatData[key];            
        }
        return result;
    }

    /// <summary>
    /// 清空缓存数据
    /// </summary>
    public void ClearData()
    {
        // Deletes every PlayerPrefs key, including myTime, and empties the in-memory dictionaries,
        // so a later Save does not write the old data back.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        _dictIntData.Clear();
        _dictStrData.Clear();
        _dictFloatData.Clear();
    }


    public void SetBool(string key, bool value)
    {
        // Stored as "True" or "False" under the same key space as SetString. A later SetString on
        // the same key replaces the bool.
        _dictStrData[key] = value.ToString();
        _needSave = true;
        Save();
    }
    
    public bool GetBool(string key, bool defauleValue = false)
    {
        return GetBool2(key, defauleValue);
    }
    
    public bool GetBool2(string key, bool defauleValue = false)
    {
        string value = null;
        if (_dictStrData.TryGetValue(key, out value))
        {
            // Boolean.Parse throws FormatException for text other than true or false in any case.
            // So GetBool on a key set by SetString("k", "abc") throws.
            return Boolean.Parse(value);
        }
        else
        {
            return defauleValue;
        }
    }

    /// <summary>
    /// Time is kept under its own plain PlayerPrefs key, outside the encrypted blob. SaveTime does
    /// not call PlayerPrefs.Save itself.
    /// </summary>
    string myTime = "myTime";
    
    public void SaveTime(string _myTime)
    {
        PlayerPrefs.SetString(myTime,_myTime);
    }


    public string GetTime
    {
        get
        {
            // Returns an empty string when nothing has been saved, because that is the
            // PlayerPrefs.GetString default.
            return PlayerPrefs.GetString(myTime);
        }
    }
}
