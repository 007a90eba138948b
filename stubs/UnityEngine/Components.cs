// Stands in for the engine components and assets the game uses outside UI and core: colliders, Rigidbody, Collision,
// Physics, Camera, legacy Animation, Animator, AudioSource/AudioClip, ParticleSystem, renderers, Material, Texture,
// Sprite, TextMesh, RenderSettings, immediate-mode GUI, AssetBundle (plain-text listings in StreamingAssets) and
// AndroidJavaClass (calls routed to registered stand-ins). They keep state and draw, sound or simulate nothing.
//
// StreamingAssets format: every bundle is a UTF-8 text file named like the bundle, one name a line (blank lines and
// lines starting with '#' are skipped). The manifest bundle (the platform name, "Android") lists the bundle names;
// every other bundle lists its assets, each loaded as a blank placeholder GameObject of that name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        public Vector3 center { get => m_Center; set => m_Center = value; }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] float m_Radius = 0.5f;
        public float radius { get => m_Radius; set => m_Radius = value; }
    }

    public enum ForceMode { Impulse = 1 }

    // No simulation: the body keeps its settings and velocity (mass 1); contacts come from the start's `contact` command.
    public class Rigidbody : Component
    {
        [SerializeField] bool m_IsKinematic;
        [SerializeField] bool m_UseGravity = true;
        Vector3 m_Velocity;
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        public void AddForce(Vector3 force, ForceMode mode) { if (!m_IsKinematic) m_Velocity = m_Velocity + force; }
        public void Sleep() { m_Velocity = Vector3.zero; }
    }

    // Made by the contact delivery (StandIn.Contacts) for the other body of a contact.
    public class Collision
    {
        readonly Collider m_Collider;
        public Collision() { }
        internal Collision(Collider other) { m_Collider = other; }
        public GameObject gameObject => m_Collider != null ? m_Collider.gameObject : null;
    }

    public struct RaycastHit
    {
        public Transform transform => null;
    }

    public static class Physics
    {
        // There is no physics scene: a ray hits nothing.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    [Flags] public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        [SerializeField] Color m_BackgroundColor = new Color(49f / 255f, 77f / 255f, 121f / 255f, 0f);
        [SerializeField] DepthTextureMode m_DepthTextureMode;
        public Color backgroundColor { get => m_BackgroundColor; set => m_BackgroundColor = value; }
        public DepthTextureMode depthTextureMode { get => m_DepthTextureMode; set => m_DepthTextureMode = value; }
    }

    // Legacy animation: Play(name) plays that clip for its length (scaled time) and stops the others. The events of
    // the default clip (`clip`) reach the object's scripts when their time is passed; with playAutomatically it plays
    // when its object is shown.
    public class Animation : Behaviour
    {
        // STAND-IN CONTROL SURFACE (not Unity API): clip name -> length in seconds. A clip not listed is blank (0 s):
        // it is playing until the next frame's engine tick.
        public static readonly Dictionary<string, float> ClipLengths = new Dictionary<string, float>();
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] bool m_PlayAutomatically = true;
        string m_Playing;
        float m_Time;

        public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
        public bool playAutomatically { get => m_PlayAutomatically; set => m_PlayAutomatically = value; }

        public bool Play(string animation)
        {
            if (string.IsNullOrEmpty(animation)) return false;
            m_Playing = animation;
            m_Time = 0f;
            return true;
        }

        public void Stop() { m_Playing = null; m_Time = 0f; }
        public bool IsPlaying(string name) => m_Playing != null && m_Playing == name;

        internal void Shown() { if (m_PlayAutomatically && m_Clip != null) Play(m_Clip.name); }

        internal override void EngineTick()
        {
            if (m_Playing == null) return;
            string playing = m_Playing;
            float from = m_Time;
            m_Time += Time.deltaTime;
            var played = m_Clip != null && m_Clip.name == playing ? m_Clip : null;
            float length;
            if (played != null) length = played.length;
            else ClipLengths.TryGetValue(playing, out length);
            bool end = m_Time >= length - 1e-5f;
            if (played != null)
                foreach (var e in played.events)
                    if (m_Playing == playing && e.time >= from && (e.time < m_Time || end)) gameObject.SendMessage(e.functionName);
            if (end && m_Playing == playing) Stop();
        }
    }

    // A clip's event: the function called on the scripts of the animated object at that time of the clip.
    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        // Read-only in Unity; the setter is STAND-IN CONTROL (a blank placeholder clip is 0 s long).
        public float length { get; set; }
        public AnimationEvent[] events => m_Events.ToArray();
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    // Keeps the state asked for and the triggers set; there is no controller graph behind it.
    public class Animator : Behaviour
    {
        string m_State;
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        public void Play(string stateName) { m_State = stateName; }
        public void SetTrigger(string name) { m_Triggers.Add(name); }
    }

    public class AudioClip : Object
    {
        // Read-only in Unity; the setter is STAND-IN CONTROL (a blank placeholder clip is 0 s long).
        public float length { get; set; }
    }

    // Plays its clip in real (unscaled) time: a looping source plays on, another stops at the clip's end. Its plays,
    // pauses, resumes and stops are logged ("AudioSource.play CLIP").
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_Volume = 1f;
        bool m_Playing, m_Paused;
        float m_Time;

        public AudioClip clip { get => m_Clip; set { if (!ReferenceEquals(m_Clip, value)) Stop(); m_Clip = value; } }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float volume { get => m_Volume; set => m_Volume = value < 0f ? 0f : value > 1f ? 1f : value; }
        public bool isPlaying => m_Playing;

        public void Play()
        {
            m_Paused = false;
            m_Time = 0f;
            m_Playing = m_Clip != null;
            if (m_Playing) Heard("play");
        }

        public void Stop() { if (m_Playing || m_Paused) Heard("stop"); m_Playing = m_Paused = false; m_Time = 0f; }
        public void Pause() { if (m_Playing) { m_Playing = false; m_Paused = true; Heard("pause"); } }
        public void UnPause() { if (m_Paused) { m_Paused = false; m_Playing = true; Heard("resume"); } }
        // What a player would hear, logged as the native audio stand-in logs its plays.
        void Heard(string what) { Debug.Log("AudioSource." + what + " " + m_Clip.name); }

        internal override void EngineTick()
        {
            if (!m_Playing) return;
            if (m_Clip == null) { Stop(); return; }
            m_Time += Time.unscaledDeltaTime;
            float length = m_Clip.length;
            if (m_Time < length) return;
            if (m_Loop && length > 0f) m_Time %= length;
            else if (!m_Loop) Stop();
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] Color m_StartColor = Color.white;
        bool m_Playing;
        public Color startColor { get => m_StartColor; set => m_StartColor = value; }
        public void Play() { m_Playing = true; }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, name = texture != null ? texture.name : string.Empty };
        }
    }

    public class Material : Object
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Texture m_MainTexture;
        [SerializeField] Vector2 m_MainTextureOffset;
        public Color color { get => m_Color; set => m_Color = value; }
        public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
        public Vector2 mainTextureOffset { get => m_MainTextureOffset; set => m_MainTextureOffset = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material material
        {
            get { if (m_Material == null) m_Material = new Material { name = name + " (Instance)" }; return m_Material; }
            set => m_Material = value;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TextMesh : Component { }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    // Immediate-mode GUI draws nothing here; colours and scroll positions are kept.
    public static class GUI
    {
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static void Box(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
    }

    public class AssetBundleManifest : Object
    {
        internal string[] bundles = new string[0];
        public string[] GetAllAssetBundles() => (string[])bundles.Clone();
    }

    public class AssetBundle : Object
    {
        string[] m_Lines = new string[0];
        Object[] m_Assets;
        bool m_Unloaded;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            var lines = new List<string>();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length > 0 && !line.StartsWith("#")) lines.Add(line);
            }
            return new AssetBundle { name = Path.GetFileName(path), m_Lines = lines.ToArray() };
        }

        // Loaded at the engine's next frame tick.
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            StandInAsync.NextFrame(request, () => request.assetBundle = LoadFromFile(path));
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (m_Unloaded) return null;
            if (typeof(T) == typeof(AssetBundleManifest) && name == "AssetBundleManifest")
                return (T)(Object)new AssetBundleManifest { name = "AssetBundleManifest", bundles = (string[])m_Lines.Clone() };
            foreach (var asset in LoadAllAssets())
                if (asset is T t && asset.name == name) return t;
            return null;
        }

        public Object[] LoadAllAssets()
        {
            if (m_Unloaded) return new Object[0];
            if (m_Assets == null)
            {
                m_Assets = new Object[m_Lines.Length];
                for (int i = 0; i < m_Lines.Length; i++) m_Assets[i] = StandInAsync.Asset(m_Lines[i]);
            }
            return (Object[])m_Assets.Clone();
        }

        public AssetBundleRequest LoadAllAssetsAsync()
        {
            var request = new AssetBundleRequest();
            StandInAsync.NextFrame(request, () => request.allAssets = LoadAllAssets());
            return request;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && m_Assets != null)
                foreach (var asset in m_Assets) if (asset != null) Destroy(asset);
            m_Unloaded = true;
            m_Assets = null;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; } = new Object[0];
    }

    static class StandInAsync
    {
        // Runs the work at the engine's next frame tick, then marks the operation done.
        internal static void NextFrame(AsyncOperation op, Action work)
        {
            Action step = null;
            step = () =>
            {
                StandIn.Engine.Tick -= step;
                try { work(); } finally { op.SetDone(); }
            };
            StandIn.Engine.Tick += step;
        }

        internal static Object Asset(string name) => StandIn.Engine.NewAsset(name);
    }

    // A Java class of the Android side; each call goes to the stand-in registered for the class name.
    public class AndroidJavaClass
    {
        // STAND-IN CONTROL SURFACE (not Unity API): Java class name -> handler(method, args) returning the call's
        // result. The start registers these; with none registered a call is logged and returns the default.
        public static readonly Dictionary<string, Func<string, object[], object>> Handlers = new Dictionary<string, Func<string, object[], object>>();
        readonly string m_ClassName;

        public AndroidJavaClass(string className) { m_ClassName = className; }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object result = Invoke(methodName, args);
            if (result == null) return default(ReturnType);
            if (result is ReturnType r) return r;
            return (ReturnType)Convert.ChangeType(result, typeof(ReturnType), System.Globalization.CultureInfo.InvariantCulture);
        }

        object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            Func<string, object[], object> handler;
            if (m_ClassName != null && Handlers.TryGetValue(m_ClassName, out handler) && handler != null) return handler(methodName, args);
            Debug.Log("AndroidJavaClass " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + "): no stand-in registered");
            return null;
        }
    }
}

namespace UnityEngine.StandIn
{
    // STAND-IN CONTROL SURFACE (not Unity API): the physics engine's part of a contact, for the start's `contact`
    // command. Each GameObject's first enabled collider is used; with a trigger among the two, OnTriggerEnter/Exit
    // (Collider) goes to both sides, else OnCollisionEnter/Exit (Collision). False when either side has no collider.
    public static class Contacts
    {
        public static bool Enter(GameObject a, GameObject b) { return Report(a, b, "Enter"); }
        public static bool Exit(GameObject a, GameObject b) { return Report(a, b, "Exit"); }

        static bool Report(GameObject a, GameObject b, string phase)
        {
            Collider ca = First(a), cb = First(b);
            if (ca == null || cb == null) return false;
            if (ca.isTrigger || cb.isTrigger)
            {
                a.SendMessage("OnTrigger" + phase, cb);
                b.SendMessage("OnTrigger" + phase, ca);
            }
            else
            {
                a.SendMessage("OnCollision" + phase, new Collision(cb));
                b.SendMessage("OnCollision" + phase, new Collision(ca));
            }
            return true;
        }

        static Collider First(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return null;
            foreach (var c in go.GetComponents<Collider>()) if (c.enabled) return c;
            return null;
        }
    }
}
