/*
 * Collects engine log messages into a static list of at most 100 entries for an in-game log panel,
 * dropping the oldest first. Calling the empty Listen at startup triggers the static constructor,
 * which subscribes to Application.logMessageReceived.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏内日志面板的数据（FPS 在 isAppDebug 时画出来），从引擎日志 Application.logMessageReceived 收集。
/// </summary>
public class GameDebugLog
{
    public enum LogLevel
    {
        Normal,
        Warning,
        Error,
        Exception,
    }

    public class LevelSetting
    {
        public string Title;
        public Color TitleColor;
    }

    public class LogInfo
    {
        public LogLevel Level;
        public string Msg;
    }

    /// <summary>
    /// Only the latest entries are kept, as the panel redraws them all every frame.
    /// </summary>
    private const int MaxLogs = 100;

    public static Vector2 logPos;
    public static Rect logRect;
    public static List<LogInfo> logs = new List<LogInfo>();

    static GameDebugLog()
    {
        Application.logMessageReceived += OnLogMessage;
    }

    /// <summary>
    /// 启动时调用一次，使静态构造挂上日志回调（之前的日志不收集）。
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void Listen()
    {
    }

    private static void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        // LogType.Log stays Normal and Assert is shown as Error. Only the message is kept, and the
        // stack trace is dropped.
        LogLevel level = LogLevel.Normal;
        switch (type)
        {
            case LogType.Warning:
                level = LogLevel.Warning;
                break;
            case LogType.Error:
            case LogType.Assert:
                level = LogLevel.Error;
                break;
            case LogType.Exception:
                level = LogLevel.Exception;
                break;
        }
        logs.Add(new LogInfo { Level = level, Msg = condition });
        // Each message adds exactly one entry, so removing one from the front holds the count at
        // MaxLogs.
        if (logs.Count > MaxLogs)
        {
            logs.RemoveAt(0);
        }
    }
}
