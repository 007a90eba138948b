// The config tables: each src/Config/<Class>.csv (header row first) loaded into its BaseConfig through ReSetData.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Loads src/Config/*.csv (copied to Config/ in the output) into the config assets, as the
/// editor's import did: header row first, each config filled through ReSetData.
/// </summary>
public static class Configs
{
    /// <summary>Reads dir/&lt;TypeName&gt;.csv into a new config asset.</summary>
    public static T Load<T>(string dir) where T : BaseConfig, new()
    {
        var path = Path.Combine(dir, typeof(T).Name + ".csv");
        var rows = new List<List<string>>();
        foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            if (line.Trim().Length > 0) rows.Add(SplitLine(line));
        if (rows.Count == 0) throw new InvalidDataException(path + " has no header row");
        var header = rows[0];
        rows.RemoveAt(0);
        var config = ScriptableObject.CreateInstance<T>();
        config.name = typeof(T).Name;
        // The tables parse numbers with the current culture; the files use '.' decimals.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try { config.ReSetData(header, rows); }
        finally { CultureInfo.CurrentCulture = culture; }
        return config;
    }

    /// <summary>
    /// Fills every config field of the ConfigManager. The LanguageConfig is held by
    /// LocalizationManager.languageConfig: it is assigned there when lm is given, and returned.
    /// </summary>
    public static LanguageConfig LoadAll(ConfigManager cm, string dir, LocalizationManager lm = null)
    {
        cm.roadNameConfig = Load<RoadNameConfig>(dir);
        cm.boxInfoConfig = Load<BoxInfoConfig>(dir);
        cm.starsInfoConfig = Load<StarsInfoConfig>(dir);
        cm.increaseSpeedConfig = Load<IncreaseSpeedConfig>(dir);
        cm.jumpConfig = Load<JumpConfig>(dir);
        cm.goalInfoConfig = Load<GoalInfoConfig>(dir);
        cm.pointLvConfig = Load<PointLvConfig>(dir);
        var language = Load<LanguageConfig>(dir);
        // ReSet leaves the lookup as it was; OnEnable (the asset's load message) rebuilds it.
        language.OnEnable();
        if (lm != null) lm.languageConfig = language;
        return language;
    }

    /// <summary>Splits one CSV line on commas; a cell in double quotes may hold commas and "" for a quote.</summary>
    public static List<string> SplitLine(string line)
    {
        var cells = new List<string>();
        var cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"') cell.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
            else if (c != '\r') cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells;
    }
}
