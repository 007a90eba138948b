/*
 * Shows a frame-rate counter and an optional on-screen log panel. Update counts frames and turns
 * the count into a rate every updateInterval seconds. OnGUI draws that rate every GUI pass. When
 * isAppDebug is set, it also draws GameDebugLog's shared log list in a scrollable box at the
 * bottom right. The box's position, scroll offset and per-level colours are set up lazily on the
 * first debug draw.
 */
using System.Collections.Generic;
using UnityEngine;

   
public class FPS : MonoBehaviour
{

    public float updateInterval = 0.5F;

    private double lastInterval;
    private int frames = 0;
    private float fps;
    /// <summary>
    /// Built only on the first debug draw. Each log's Level is used as a key here.
    /// </summary>
    private Dictionary<GameDebugLog.LogLevel, GameDebugLog.LevelSetting> levelSettings;
    public bool isAppDebug;
    void Start()
    {
        // Uses realtimeSinceStartup, which keeps running when Time.timeScale is 0. The rate stays
        // correct while the game is paused.
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {  
        GUIStyle fontStyle = new GUIStyle();
        fontStyle.fontSize = 40;
        fontStyle.normal.textColor = new Color(1, 0,0, 1);
        GUILayout.Label("FPS: " + fps.ToString("f2"), fontStyle);
        // The FPS label is drawn first, so it still shows when the debug panel is off.
        if (!isAppDebug)
        {
            return;   
        }
        
        
        if (!Application.isPlaying)
            return;

        // Only the four levels set below have entries. The log loop looks up every entry's level
        // in this map.
        if (levelSettings == null)
        {
            levelSettings = new Dictionary<GameDebugLog.LogLevel, GameDebugLog.LevelSetting>();
            levelSettings[GameDebugLog.LogLevel.Normal] = new GameDebugLog.LevelSetting();
            levelSettings[GameDebugLog.LogLevel.Normal].Title = "Normal: ";
            levelSettings[GameDebugLog.LogLevel.Normal].TitleColor = Color.blue;

            levelSettings[GameDebugLog.LogLevel.Warning] = new GameDebugLog.LevelSetting();
            levelSettings[GameDebugLog.LogLevel.Warning].Title = "Warning: ";
            levelSettings[GameDebugLog.LogLevel.Warning].TitleColor = new Color(1.0f, 0.5f, 0.0f, 1.0f);

            levelSettings[GameDebugLog.LogLevel.Error] = new GameDebugLog.LevelSetting();
            levelSettings[GameDebugLog.LogLevel.Error].Title = "Error: ";
            levelSettings[GameDebugLog.LogLevel.Error].TitleColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);

            levelSettings[GameDebugLog.LogLevel.Exception] = new GameDebugLog.LevelSetting();
            levelSettings[GameDebugLog.LogLevel.Exception].Title = "Exception: ";
            levelSettings[GameDebugLog.LogLevel.Exception].TitleColor = new Color(1.0f, 0.0f, 0.5f, 1.0f);

            GameDebugLog.logPos = Vector2.zero;
            // Anchors a 400x266 box 2 pixels in from the bottom-right corner, using the screen
            // size at first draw. On 1920x1080 this gives Rect(1518, 812, 400, 266).
            GameDebugLog.logRect = new Rect(Screen.width - 402, Screen.height - 268, 400, 266);
        }

        // The current colours are saved and restored after the panel, so GUI drawn later this
        // frame is not tinted red or green.
        Color origin = GUI.backgroundColor;
        Color content = GUI.contentColor;

        GUI.backgroundColor = new Color(0.5f, 0f, 0, 0.5f);
        GUI.Box(GameDebugLog.logRect, string.Empty);

        GUILayout.BeginArea(GameDebugLog.logRect);
        // The returned scroll position is written back to the shared logPos, so the scroll offset
        // carries over between frames.
        GameDebugLog.logPos = GUILayout.BeginScrollView(GameDebugLog.logPos, GUILayout.Width(400), GUILayout.Height(266));
        if (GameDebugLog.logs != null)
        {
            for (int i = 0, n = GameDebugLog.logs.Count; i < n; ++i)
            {
                GUI.contentColor = levelSettings[GameDebugLog.logs[i].Level].TitleColor;
                GUILayout.Label(levelSettings[GameDebugLog.logs[i].Level].Title, GUILayout.Width(80));
                GUI.contentColor = Color.green;
                GUILayout.Label(GameDebugLog.logs[i].Msg);
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
        GUI.contentColor = content;
        GUI.backgroundColor = origin;


    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        // The rate is recomputed only once the interval has passed. For example, 30 frames over
        // 0.51 seconds gives about 58.82.
        if (timeNow > lastInterval + updateInterval)
        {
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
