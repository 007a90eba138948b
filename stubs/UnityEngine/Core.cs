// Stand-in for the core of the Unity engine: objects and their hierarchy, components, MonoBehaviour
// messages found by reflection, coroutines, Invoke, the frame loop, Time, Debug, Application,
// PlayerPrefs (kept in a file), SystemInfo, Screen, Resources, Input and the script attributes.
// It draws nothing; one Engine.RunFrame() call runs one frame of 1/60 s (scaled by Time.timeScale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public partial class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool _destroyed;
        string _name;

        public virtual string name { get { return _name ?? ""; } set { _name = value; } }
        public int GetInstanceID() { return _id; }
        /// <summary>
        /// Gives the short type name, as "Player (GameObject)", where Unity's ToString gives the
        /// name with its namespace, as "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o._destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && _destroyed); }
        public override int GetHashCode() { return _id; }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Engine.Clone(original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var o = (T)Engine.Clone(original, parent, false);
            var t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t <= 0f) Engine.toDestroy.Add(obj);
            else Engine.timers.Add(new Engine.Timer { at = Time.time + t, owner = null, action = () => Engine.toDestroy.Add(obj) });
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of whatever object is passed, so a child keeps its whole hierarchy
            // through UnloadScene. Unity keeps only root objects this way; for a child it logs a
            // warning and keeps nothing.
            if (go != null) go.transform.root.gameObject._keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.LiveObjects())
                    foreach (var c in go._components)
                        if (c is T t && (!(c is Behaviour b) || b.enabled)) return t;
            return null;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.LiveObjects())
                    foreach (var c in go._components)
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            return found.ToArray();
        }
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _keep, _asset, _placedAsPrefab;
        internal Transform _transform;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            _asset = Engine.creatingAsset;
            _transform = new Transform();
            Attach(_transform);
            Engine.roots.Add(this);
            Engine.building?.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
        }
        internal bool inScene { get { return !_transform.root.gameObject._asset; } }
        internal bool live { get { return !_destroyed && inScene && activeInHierarchy; } }
        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project's tag list is set.
        /// </summary>
        public string tag { get { return _tag; } set { _tag = value; } }
        /// <summary>
        /// Any number is kept as the layer here, where Unity accepts only 0 to 31 and logs an error
        /// for others.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string t) { return _tag == t; }

        public void SetActive(bool value)
        {
            if (value == _activeSelf) return;
            bool was = live;
            _activeSelf = value;
            if (live != was) Engine.ActivationChanged(this, !was);
        }

        internal void Attach(Component c)
        {
            c._go = this;
            _components.Add(c);
            c.OnEngineCreated();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            bool ui = type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI" || type.Name == "TextMeshProUGUI";
            if (ui && !(_transform is RectTransform)) _transform = _transform.BecomeRect();
            if (type == typeof(RectTransform)) return _transform;
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            // Unlike Unity, where a reference field left unset on a component added at runtime
            // stays null, each null serialized field of a concrete engine type gets a blank
            // placeholder here. For a GameObject or Component field, that is a new child object
            // named after the field, so scripts added this way find such fields set.
            Engine.FillPlaceholders(c);
            if (live && c is MonoBehaviour mb) Engine.Awaken(mb);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in _components) if (c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (var c in _components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> list)
        {
            if (!inactive && !go.activeInHierarchy) return;
            list.AddRange(go._components.OfType<T>());
            foreach (var ch in go._transform._children.ToList()) Collect(ch.gameObject, inactive, list);
        }
        /// <summary>
        /// Walks up from this object and returns the first match, inactive objects included, where
        /// Unity's GetComponentInParent without includeInactive skips components on inactive
        /// objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// With no method of that name on any script, this does nothing, where Unity's default
        /// SendMessage logs an error that the message has no receiver. It also reaches the scripts
        /// of an inactive object, which Unity does not message.
        /// </summary>
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value == null ? null : new[] { value }); }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.LiveObjects())
            {
                if (name.Contains("/"))
                {
                    var path = name.TrimStart('/');
                    var first = path.Split('/')[0];
                    if (go._transform._parent == null && go.name == first)
                    {
                        var rest = path.Substring(first.Length).TrimStart('/');
                        var t = rest.Length == 0 ? go._transform : go._transform.Find(rest);
                        if (t != null && t.gameObject.live) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag)
        {
            return Engine.LiveObjects().FirstOrDefault(g => g._tag == tag);
        }
    }

    public partial class Component : Object
    {
        internal GameObject _go;
        public GameObject gameObject { get { return _go; } }
        public Transform transform { get { return _go == null ? null : _go._transform; } }
        public override string name { get { return _go == null ? "" : _go.name; } set { if (_go != null) _go.name = value; } }
        public string tag { get { return _go.tag; } set { _go.tag = value; } }
        public bool CompareTag(string t) { return _go.CompareTag(t); }
        public T GetComponent<T>() { return _go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _go.GetComponent(type); }
        public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { _go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _go.SendMessage(methodName, value); }

        /// <summary>Stand-in hook: called right after the component is attached to its GameObject.</summary>
        internal virtual void OnEngineCreated() { }
        /// <summary>Stand-in hook: called once a frame after LateUpdate while the component is active.</summary>
        internal virtual void EngineTick() { }
    }

    public partial class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if (this is MonoBehaviour mb && _go != null && _go.live && mb._awoken)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && _go != null && _go.live; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float waitUntil;
        internal bool done, endOfFrame;
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Takes the first step at once even when the object is inactive, where Unity refuses
            // to start a coroutine on an inactive object and logs an error. Here such a coroutine
            // is then ended at the next RunCoroutines pass, because its owner is not live.
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in Engine.coroutines) if (co.owner == (object)this && co.stack.Contains(routine)) co.done = true;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines) if (co.owner == (object)this) co.done = true;
        }
        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { at = Time.time + time, owner = this, method = methodName, action = () => Engine.Call(this, methodName) });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { at = Time.time + time, repeat = repeatRate, owner = this, method = methodName, action = () => Engine.Call(this, methodName) });
        }
        public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.timers.Any(t => t.owner == (object)this && t.method == methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public partial class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3 _lp = new Vector3(0, 0, 0), _ls = new Vector3(1, 1, 1);
        Quaternion _lr = new Quaternion(0, 0, 0, 1);

        internal Transform BecomeRect()
        {
            var rt = new RectTransform { _lp = _lp, _lr = _lr, _ls = _ls, _parent = _parent, _go = _go };
            rt._children.AddRange(_children);
            foreach (var c in _children) c._parent = rt;
            if (_parent != null) _parent._children[_parent._children.IndexOf(this)] = rt;
            _go._components[_go._components.IndexOf(this)] = rt;
            return rt;
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == (object)_parent) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = _go.live;
            if (_parent != null) _parent._children.Remove(this); else Engine.Unroot(_go);
            _parent = p;
            if (p != null) p._children.Add(this); else Engine.roots.Add(_go);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
                _ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (_go.live != was) Engine.ActivationChanged(_go, !was);
        }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public Transform Find(string n)
        {
            var parts = n.Split('/');
            var t = this;
            foreach (var part in parts)
            {
                t = t._children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, since roots are never reordered, where
            // Unity's SetSiblingIndex also orders root objects within the scene.
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Max(0, Math.Min(index, _parent._children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }

        public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
        public Quaternion localRotation { get { return _lr; } set { _lr = Unit(value); } }
        public Vector3 localScale { get { return _ls; } set { _ls = value; } }
        public Vector3 lossyScale
        {
            get { if (_parent == null) return _ls; var p = _parent.lossyScale; return new Vector3(p.x * _ls.x, p.y * _ls.y, p.z * _ls.z); }
        }
        public Vector3 position
        {
            get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
            set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? _lr : QMul(_parent.rotation, _lr); }
            set { _lr = _parent == null ? Unit(value) : QMul(QInv(_parent.rotation), Unit(value)); }
        }
        // As Unity does, a rotation set is normalised, and a zero quaternion becomes the identity.
        static Quaternion Unit(Quaternion q)
        {
            float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return m < 1e-5f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return _lr.eulerAngles; } set { _lr = Quaternion.Euler(value); } }
        public Vector3 forward { get { return QRot(rotation, new Vector3(0, 0, 1)); } }
        public Vector3 right { get { return QRot(rotation, new Vector3(1, 0, 0)); } }
        public Vector3 up { get { return QRot(rotation, new Vector3(0, 1, 0)); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var r = QRot(rotation, new Vector3(p.x * s.x, p.y * s.y, p.z * s.z));
            var w = position;
            return new Vector3(w.x + r.x, w.y + r.y, w.z + r.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var w = position; var s = lossyScale;
            var r = QRot(QInv(rotation), new Vector3(p.x - w.x, p.y - w.y, p.z - w.z));
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return QRot(rotation, d); }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo)
        {
            var d = relativeTo == Space.Self ? QRot(rotation, t) : t;
            var p = position;
            position = new Vector3(p.x + d.x, p.y + d.y, p.z + d.z);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) _lr = QMul(_lr, q);
            else rotation = QMul(q, rotation);
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            var p = position;
            var d = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
            if (d.x * d.x + d.y * d.y + d.z * d.z < 1e-12f) return;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        internal static Quaternion QInv(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        internal static Quaternion QMul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        internal static Vector3 QRot(Quaternion q, Vector3 v)
        {
            var r = QMul(QMul(q, new Quaternion(v.x, v.y, v.z, 0)), QInv(q));
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public partial class RectTransform : Transform { }

    public enum Space { World, Self }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The new() constraint belongs to this stub; Unity's CreateInstance&lt;T&gt; asks only
        /// that T be a ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void SetProgress(float p) { progress = p; }
        internal void SetDone() { progress = 1f; isDone = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        public const float Step = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        /// <summary>
        /// The default is one frame's step, 1/60 s, where Unity's default fixed timestep is 0.02 s.
        /// At timeScale 1, each RunFrame adds 1/60 to the accumulator, which reaches the step and
        /// is emptied, so FixedUpdate runs exactly once a frame.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = Step;
        public static float time { get; internal set; }
        /// <summary>
        /// Advances only by 1/60 s per RunFrame, not with the wall clock as it does in Unity, so
        /// ten frames read as about 0.1667 s however long they took.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get { return Engine.Frame; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message, LogType.Log); }
        public static void LogWarning(object message) { Engine.Log(message, LogType.Warning); }
        public static void LogError(object message) { Engine.Log(message, LogType.Error); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string msg, LogType type) { logMessageReceived?.Invoke(msg, "", type); }
        public static string streamingAssetsPath { get { return Settings.StreamingAssets; } }
        public static string persistentDataPath { get { return Settings.DataPath; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return Settings.Language; } }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese,
        Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
        Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional,
        Unknown
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _data;
        static Dictionary<string, string> Data
        {
            get
            {
                if (_data != null) return _data;
                _data = new Dictionary<string, string>();
                if (File.Exists(Settings.PrefsFile))
                    foreach (var line in File.ReadAllLines(Settings.PrefsFile))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) _data[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return _data;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void DeleteAll() { Data.Clear(); }
        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(Settings.PrefsFile));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Settings.PrefsFile, Data.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }
        /// <summary>Stand-in: forget what is in memory, so the next read comes from the file again.</summary>
        internal static void Reload() { _data = null; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string seed = Environment.MachineName;
                try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim(); } catch (IOException) { }
                using (var sha = System.Security.Cryptography.SHA1.Create())
                    return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(seed))).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    public static class Screen
    {
        public static int width { get { return Settings.ScreenWidth; } }
        public static int height { get { return Settings.ScreenHeight; } }
    }

    public static class Resources
    {
        /// <summary>Stand-in: what the start registered for each path (prefabs, clips, sprites).</summary>
        public static readonly Dictionary<string, Object> Registry = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Unlike Unity, which returns null when nothing of that type is at the path, a path that
        /// is not registered, or one registered with another type, gives a new blank on each call,
        /// named after the last path part. For example, "UI/Panel" gives an asset GameObject named
        /// "Panel" that is never in the scene.
        /// </summary>
        static Object Load(string path, Type type)
        {
            if (Registry.TryGetValue(path, out var o) && type.IsInstanceOfType(o)) return o;
            Object blank;
            if (type == typeof(GameObject)) blank = Engine.NewAsset(path.Substring(path.LastIndexOf('/') + 1));
            else blank = (Object)Activator.CreateInstance(type);
            blank.name = path.Substring(path.LastIndexOf('/') + 1);
            return blank;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum KeyCode { None, Escape, Space, W, A, S, D }

    public static class Input
    {
        static FrameInput Now { get { return InputFeed.Current; } }
        public static int touchCount { get { return Now.touches.Count; } }
        public static Touch GetTouch(int index) { return Now.touches[index]; }
        public static Vector3 mousePosition { get { return Now.mousePosition; } }
        /// <summary>
        /// Only button 0 is ever reported as held, pressed or released; Unity also reports the
        /// right (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Now.mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Now.mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Now.mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return Now.keysDown.Contains(key); }
        /// <summary>
        /// An axis not fed for this frame reads 0 here, where Unity throws an ArgumentException for
        /// an axis that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return Now.axes.TryGetValue(axisName, out var v) ? v : 0f; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.StandIn
{
    /// <summary>Stand-in settings, each from an environment variable, with a default.</summary>
    public static class Settings
    {
        static string Env(string name, string def) { var v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? def : v; }
        public static string DataPath = Env("STANDIN_DATA", Path.Combine(Path.GetTempPath(), "standin-data"));
        public static string PrefsFile = Env("STANDIN_PREFS", Path.Combine(DataPath, "playerprefs.txt"));
        public static string StreamingAssets = Env("STANDIN_STREAMING", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        public static int ScreenWidth = int.Parse(Env("STANDIN_SCREEN_W", "1080"));
        public static int ScreenHeight = int.Parse(Env("STANDIN_SCREEN_H", "1920"));
        public static SystemLanguage Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Env("STANDIN_LANGUAGE", "English"));
    }

    /// <summary>The input of one frame, set by the start's commands.</summary>
    public class FrameInput
    {
        public readonly List<Touch> touches = new List<Touch>();
        public Vector3 mousePosition;
        public bool mouseDown, mouseHeld, mouseUp;
        public readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    }

    public static class InputFeed
    {
        public static readonly Queue<FrameInput> Queue = new Queue<FrameInput>();
        public static FrameInput Current { get; internal set; } = new FrameInput();
    }

    /// <summary>The engine's player loop, as far as the game's scripts see it.</summary>
    public static class Engine
    {
        public static event Action Tick;
        public static int Frame { get; private set; }
        /// <summary>The objects with no parent, scene and assets; and, while a scene is built, what it makes.</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> building;
        internal static void Unroot(GameObject g) { int i = roots.LastIndexOf(g); if (i >= 0) roots.RemoveAt(i); }
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static bool creatingAsset;
        static float _fixedAccum;

        internal class Timer { public float at, repeat; public MonoBehaviour owner; public string method; public Action action; }

        public static void Log(object message, LogType type = LogType.Log)
        {
            string s = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? s : type + ": " + s);
            Application.RaiseLog(s, type);
        }

        /// <summary>
        /// Builds a scene as Unity loads one: the objects that build() creates are made first (as assets, so no
        /// message reaches them while they are wired), then placed in the scene root by root, each getting Awake and OnEnable.
        /// </summary>
        public static void BuildScene(Action build)
        {
            var made = building = new List<GameObject>();
            bool was = creatingAsset;
            creatingAsset = true;
            try { build(); } finally { creatingAsset = was; building = null; }
            made.RemoveAll(g => !g._asset || g._destroyed || g._placedAsPrefab);
            foreach (var g in made) if (!g._transform.root.gameObject._placedAsPrefab) g._asset = false;
            foreach (var g in made)
                if (g._transform._parent == null && !g._asset && g.live) ActivationChanged(g, true);
        }

        /// <summary>A prefab made while a scene is built: it stays an asset when the scene is placed.</summary>
        public static GameObject NewPrefab(string name)
        {
            var g = NewAsset(name);
            g._placedAsPrefab = true;
            return g;
        }

        /// <summary>A GameObject that is an asset (a prefab): not in the scene, so no message reaches it.</summary>
        public static GameObject NewAsset(string name)
        {
            bool was = creatingAsset;
            creatingAsset = true;
            try { return new GameObject(name); } finally { creatingAsset = was; }
        }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) break;
            }
            return _methods[(type, name)] = m;
        }
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] a = ps.Length == 0 ? null : new[] { args != null && args.Length > 0 ? args[0] : null };
            try
            {
                var r = m.Invoke(mb, a);
                if (r is IEnumerator e && m.ReturnType == typeof(IEnumerator)) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
        }
        static void Report(Exception ex)
        {
            Log(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        }
        internal static void Send(GameObject go, string name, object[] args)
        {
            foreach (var c in go._components.ToList())
                if (c is MonoBehaviour mb) Call(mb, name, args);
        }
        /// <summary>Sends a message (e.g. OnApplicationFocus) to every live script of the scene.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (var mb in LiveBehaviours()) Call(mb, name, args);
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb._destroyed && mb._go.live) Call(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var c in go._components.ToList())
            {
                if (nowActive && c is Animation anim && anim.enabled) anim.Shown();
                if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
                if (nowActive) Awaken(mb);
                else
                {
                    if (mb._awoken && mb.enabled) Call(mb, "OnDisable");
                    foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
                }
            }
            foreach (var ch in go._transform._children.ToList())
                if (ch.gameObject._activeSelf && ch.gameObject.live == nowActive) ActivationChanged(ch.gameObject, nowActive);
        }

        /// <summary>The objects active in the scene, found from the roots down (inactive branches are skipped).</summary>
        internal static List<GameObject> LiveObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray())
                if (!r._asset && !r._destroyed && r._activeSelf) Walk(r, list);
            return list;
        }
        static void Walk(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var ch in g._transform._children)
                if (ch._go._activeSelf && !ch._go._destroyed) Walk(ch._go, list);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects())
                    foreach (var c in go._components)
                        if (c is MonoBehaviour mb && mb.enabled && mb._awoken && !mb._destroyed) list.Add(mb);
            return list;
        }

        // ---------- the frame ----------
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }
        public static void RunFrame()
        {
            Frame++;
            InputFeed.Current = InputFeed.Queue.Count > 0 ? InputFeed.Queue.Dequeue() : new FrameInput();
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.unscaledDeltaTime;

            foreach (var mb in LiveBehaviours())
                if (!mb._started && mb.isActiveAndEnabled) { mb._started = true; Call(mb, "Start"); }
            _fixedAccum += Time.deltaTime;
            while (_fixedAccum >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0)
            {
                _fixedAccum -= Time.fixedDeltaTime;
                foreach (var mb in LiveBehaviours()) if (mb.isActiveAndEnabled && mb._started) Call(mb, "FixedUpdate");
            }
            foreach (var mb in LiveBehaviours()) if (mb.isActiveAndEnabled && mb._started) Call(mb, "Update");
            RunTimers();
            RunCoroutines(false);
            try { Tick?.Invoke(); } catch (Exception ex) { Report(ex); }
            foreach (var mb in LiveBehaviours()) if (mb.isActiveAndEnabled && mb._started) Call(mb, "LateUpdate");
            foreach (var go in LiveObjects())
                    foreach (var c in go._components.ToList())
                        if (!(c is MonoBehaviour) && (!(c is Behaviour b) || b.enabled))
                            try { c.EngineTick(); } catch (Exception ex) { Report(ex); }
            RunCoroutines(true);
            DestroyPending();
        }

        static void RunTimers()
        {
            foreach (var t in timers.Where(t => t.at <= Time.time + 1e-5f).ToList())
            {
                if (t.owner != null && (t.owner._destroyed)) { timers.Remove(t); continue; }
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                try { t.action(); } catch (Exception ex) { Report(ex); }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.endOfFrame != endOfFrame) continue;
                if (co.owner == null || co.owner._destroyed || !co.owner._go.live) { co.done = true; continue; }
                var w = co.waiting;
                if (w is WaitForSeconds && Time.time + 1e-5f < co.waitUntil) continue;
                if (w is AsyncOperation op && !op.isDone) continue;
                if (w is Coroutine sub && !sub.done) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Step(Coroutine co)
        {
            co.waiting = null; co.endOfFrame = false;
            while (!co.done && co.stack.Count > 0)
            {
                var e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                if (y is CustomYieldInstruction cy) { if (cy.keepWaiting) { co.stack.Push(cy); return; } continue; }
                co.waiting = y;
                if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
                if (y is WaitForEndOfFrame) co.endOfFrame = true;
                return;
            }
            co.done = true;
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToList();
                toDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject go)
            {
                if (go.live) ActivationChanged(go, false);
                DestroyTree(go);
                if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb._awoken && mb.enabled && c._go.live) Call(mb, "OnDisable");
                    if (mb._awoken) Call(mb, "OnDestroy");
                }
                c._go._components.Remove(c);
                c._destroyed = true;
            }
            else if (!(o is Component)) o._destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var ch in go._transform._children.ToList()) DestroyTree(ch.gameObject);
            foreach (var c in go._components.ToList())
                if (c is MonoBehaviour mb && mb._awoken) Call(mb, "OnDestroy");
            foreach (var c in go._components) c._destroyed = true;
            go._destroyed = true;
            if (go._transform._parent == null) Unroot(go);
        }

        /// <summary>Destroys every root object that DontDestroyOnLoad does not keep (a scene change).</summary>
        internal static void UnloadScene()
        {
            foreach (var go in roots.ToList())
                if (go._transform._parent == null && !go._keep && !go._asset && !go._destroyed) DestroyNow(go);
        }

        // ---------- serialized fields ----------
        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && !IsEngineType(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector)))
                        yield return f;
        }

        /// <summary>
        /// As a scene would: each null serialized field of an engine type gets a blank placeholder, and, as
        /// Unity's serializer does, a null serialized list, array, string or [Serializable] class an empty one.
        /// </summary>
        internal static void FillPlaceholders(Component c)
        {
            if (IsEngineType(c.GetType())) return;
            foreach (var f in SerializedFields(c.GetType()))
            {
                var ft = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(ft))
                {
                    if (f.GetValue(c) != null || ft.IsValueType || ft.IsAbstract || ft.IsInterface) continue;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) || (ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null))
                        f.SetValue(c, Activator.CreateInstance(ft));
                    continue;
                }
                if (!typeof(Object).IsAssignableFrom(ft) || !IsEngineType(ft) || ft.IsAbstract) continue;
                if (f.GetValue(c) is Object cur && cur != null) continue;
                Object value;
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    var child = new GameObject(f.Name);
                    child._transform.SetParent(c.transform, false);
                    value = ft == typeof(GameObject) ? (Object)child : child.AddComponent(ft);
                }
                else
                {
                    value = (Object)Activator.CreateInstance(ft);
                    value.name = f.Name;
                }
                f.SetValue(c, value);
            }
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original is GameObject || original is Component)
            {
                var srcGo = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<Object, Object>();
                var root = CloneTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
                if (parent != null)
                {
                    root._transform._parent = parent;
                    parent._children.Add(root._transform);
                    Unroot(root);
                    if (worldPositionStays) { root._transform.position = srcGo._transform.position; root._transform.rotation = srcGo._transform.rotation; }
                }
                if (root.live) ActivationChanged(root, true);
                return map[original];
            }
            var copy = (Object)Activator.CreateInstance(original.GetType());
            foreach (var f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go._activeSelf = src._activeSelf;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            var st = src._transform;
            if (st is RectTransform) go._transform = go._transform.BecomeRect();
            map[st] = go._transform;
            go._transform.localPosition = st.localPosition; go._transform.localRotation = st.localRotation; go._transform.localScale = st.localScale;
            if (st is RectTransform)
                foreach (var f in typeof(RectTransform).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    f.SetValue(go._transform, f.GetValue(st));
            foreach (var c in src._components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var ch in st._children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg._transform._parent = go._transform;
                go._transform._children.Add(cg._transform);
                Unroot(cg);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = IsEngineType(src.GetType());
            var fields = engine ? AllFields(src.GetType()).Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(MonoBehaviour))
                                : SerializedFields(src.GetType()).Concat(AllFields(src.GetType()).Where(f => IsEngineType(f.DeclaringType) && f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(MonoBehaviour) && f.DeclaringType != typeof(Object)));
            foreach (var f in fields.Distinct())
            {
                var v = f.GetValue(src);
                // A runtime listener list (UnityEvent) stays the clone's own, as Unity keeps runtime listeners per object.
                if (engine && v != null && !(v is string) && !(v is Object) && !(v is IList) && !v.GetType().IsValueType) continue;
                if (!engine && v != null && v.GetType().IsSerializable && !(v is string) && !(v is IList) && !v.GetType().IsValueType && !(v is Delegate))
                {
                    // The copy's references point inside the clone too, as Unity's serializer remaps them.
                    v = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                    foreach (var g in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) g.SetValue(v, Remap(g.GetValue(v), map));
                }
                f.SetValue(dst, Remap(v, map));
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }

        /// <summary>The end of the game: OnApplicationQuit to every live script, then the prefs are written.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
