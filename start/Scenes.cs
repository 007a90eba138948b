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
    /// How many entries a list of the scene holds, where the code indexes it ("Type.field"); others hold
    /// DefaultCount.
    /// </summary>
    public static readonly Dictionary<string, int> ListCounts = new Dictionary<string, int>();
    const int DefaultCount = 10;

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
                else if (v is IList list && list.Count == 0 && ft.IsGenericType)
                {
                    var et = ft.GetGenericArguments()[0];
                    if (!typeof(UnityEngine.Object).IsAssignableFrom(et) || IsGame(et) || et.IsAbstract) continue;
                    if (!ListCounts.TryGetValue(c.GetType().Name + "." + f.Name, out int n)) n = DefaultCount;
                    for (int k = 0; k < n; k++) list.Add(Placeholder(et, c, f.Name + "_" + k));
                }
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

    static void Finish()
    {
        Wire();
        _made.Clear();
    }
}
