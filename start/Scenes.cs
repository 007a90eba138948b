// What the game's scene files hold: the builders of "LoadScene" and "Sample_2". Each creates, from the
// real classes, the objects its scene holds, wires the game-typed references and fills the lists that
// the code indexes, as a scene file would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static partial class Scenes
{
    public static string DataDir = AppContext.BaseDirectory;
    static readonly List<Component> _made = new List<Component>();
    static readonly Dictionary<Type, GameObject> _prefabs = new Dictionary<Type, GameObject>();
    static readonly HashSet<GameObject> _prefabRoots = new HashSet<GameObject>();

    public static void Register()
    {
        SceneManager.SceneBuilders["LoadScene"] = () => Engine.BuildScene(BuildLoadScene);
        SceneManager.SceneBuilders["Sample_2"] = () => Engine.BuildScene(BuildSample2);
    }

    /// <summary>A new object named after T (or name), holding the real class T.</summary>
    public static T Add<T>(Transform parent = null, string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        if (parent != null) go.transform.SetParent(parent, false);
        var c = go.AddComponent<T>();
        _made.Add(c);
        return c;
    }

    /// <summary>A prefab (an asset, not in the scene) carrying the real class T.</summary>
    public static GameObject Prefab<T>(string name = null) where T : Component
    {
        if (name == null && _prefabs.TryGetValue(typeof(T), out var p)) return p;
        var go = Engine.NewPrefab(name ?? typeof(T).Name);
        _prefabRoots.Add(go);
        _made.Add(go.AddComponent<T>());
        if (name == null) _prefabs[typeof(T)] = go;
        return go;
    }

    /// <summary>The object's child of that name, made if the scene has none.</summary>
    public static GameObject Child(Component owner, string name)
    {
        var t = owner.transform.Find(name);
        if (t != null) return t.gameObject;
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        return go;
    }

    /// <summary>
    /// The object's default clip as the scene holds it: blank (0 s, no art), with its events in order, each function
    /// called on the object's scripts; played when the object is shown if auto.
    /// </summary>
    public static void Clip(GameObject go, string name, bool auto, params string[] events)
    {
        var anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        anim.clip = new AnimationClip { name = name };
        anim.playAutomatically = auto;
        foreach (var e in events) anim.clip.AddEvent(new AnimationEvent { functionName = e });
    }

    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
    }

    static void Set(object owner, string name, object value)
    {
        owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
    }

    static bool IsGame(Type t) { return t.Assembly == typeof(UIMgr).Assembly; }

    static IEnumerable<FieldInfo> Serialized(Type type)
    {
        for (var t = type; t != null && IsGame(t); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector)))
                    yield return f;
    }

    /// <summary>
    /// How many blank entries a list of engine objects holds in the scene, where the code indexes it
    /// ("Type.field"); the others start empty, as the code fills them.
    /// </summary>
    public static readonly Dictionary<string, int> ListCounts = new Dictionary<string, int>();

    /// <summary>
    /// Wires what the scene files would: each null game-typed reference to the one object of that class in
    /// the scene (made under its owner when there is none), and each empty list of engine objects filled
    /// with blank placeholders.
    /// </summary>
    static void Wire()
    {
        for (int i = 0; i < _made.Count; i++)
        {
            var c = _made[i];
            if (c == null) continue;
            foreach (var f in Serialized(c.GetType()))
            {
                var ft = f.FieldType;
                var v = f.GetValue(c);
                if (typeof(Component).IsAssignableFrom(ft) && IsGame(ft))
                {
                    if ((v as UnityEngine.Object) != null || ft.IsAbstract) continue;
                    var found = Find(ft, c);
                    if (found == null)
                    {
                        var go = new GameObject(f.Name);
                        go.transform.SetParent(c.transform, false);
                        found = go.AddComponent(ft);
                        _made.Add(found);
                    }
                    f.SetValue(c, found);
                }
                else Fill(c, c.GetType().Name, f, v);
            }
        }
    }

    /// <summary>An empty list of engine objects gets its blank entries; a [Serializable] value its engine fields.</summary>
    static void Fill(Component c, string owner, FieldInfo f, object v)
    {
        if (v is IList list && list.Count == 0 && f.FieldType.IsGenericType)
        {
            var et = f.FieldType.GetGenericArguments()[0];
            if (!typeof(UnityEngine.Object).IsAssignableFrom(et) || IsGame(et) || et.IsAbstract) return;
            ListCounts.TryGetValue(owner + "." + f.Name, out int n);
            for (int k = 0; k < n; k++) list.Add(Placeholder(et, c, f.Name + "_" + k));
        }
        else if (v != null && IsGame(v.GetType()) && v.GetType().IsSerializable && !(v is Component))
        {
            foreach (var g in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var gv = g.GetValue(v);
                if (gv == null && typeof(UnityEngine.Object).IsAssignableFrom(g.FieldType) && !IsGame(g.FieldType) && !g.FieldType.IsAbstract)
                    g.SetValue(v, Placeholder(g.FieldType, c, g.Name));
                else if (gv == null && g.FieldType.IsGenericType && g.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    g.SetValue(v, gv = Activator.CreateInstance(g.FieldType));
                if (gv != null) Fill(c, v.GetType().Name, g, gv);
            }
        }
    }

    static UnityEngine.Object Placeholder(Type t, Component owner, string name)
    {
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return t == typeof(GameObject) ? (UnityEngine.Object)go : go.AddComponent(t);
        }
        var o = (UnityEngine.Object)Activator.CreateInstance(t);
        o.name = name;
        return o;
    }

    /// <summary>The one object of that class that the owner can reach: in its prefab, or in the scene.</summary>
    static Component Find(Type t, Component owner)
    {
        var root = owner.transform.root.gameObject;
        bool inPrefab = _prefabRoots.Contains(root);
        foreach (var m in _made)
        {
            if (m == null || !t.IsInstanceOfType(m)) continue;
            var mroot = m.transform.root.gameObject;
            if (inPrefab ? mroot == root : !_prefabRoots.Contains(mroot)) return m;
        }
        return null;
    }

    /// <summary>n prefabs carrying T, named stem_i, added to list.</summary>
    public static void Prefabs<T>(IList list, int n, string stem, params Type[] parts) where T : Component
    {
        for (int i = 0; i < n; i++)
        {
            var p = Prefab<T>(stem + "_" + i);
            foreach (var t in parts) p.AddComponent(t);
            list.Add(p);
        }
    }

    static Color Grey(int i) { return new Color(0.1f * i, 0.1f * i, 0.1f * i, 1f); }

    static void Finish()
    {
        Wire();
        _made.Clear();
    }
}
