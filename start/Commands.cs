// The start's commands, one a line: what the player's fingers, the scene's button wiring and the physics
// engine would do. README.md lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Each command becomes queued input frames, a direct handler call, or a reflective method call on
/// the game's live objects.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Set by Run and shared by Do, Texts and State, so nothing can print before Run has been
    /// called.
    /// </summary>
    static TextWriter _out;

    public static void Run(TextReader input, TextWriter output)
    {
        _out = output;
        string line;
        // Reading stops at end of input or at "quit", and in both cases Engine.Quit runs
        // afterwards.
        while ((line = input.ReadLine()) != null)
        {
            // Words are split on single spaces with empty entries dropped, so "click  A  B" gives
            // three words, and no argument can contain a space.
            var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            // Each command is echoed before it runs, so its output and any error follow it in the
            // transcript.
            _out.WriteLine("> " + line.Trim());
            if (a[0] == "quit") break;
            // A failing command is only reported, and the next line still runs. Reflective Invoke
            // wraps the game's exception, so its InnerException is printed when there is one.
            try { Do(a); }
            catch (Exception ex) { ex = ex.InnerException ?? ex; _out.WriteLine("error: " + ex.Message + "\n" + ex.StackTrace); }
        }
        Engine.Quit();
    }

    /// <summary>
    /// Invariant culture, so "1.5" reads as one and a half on any machine.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Do(string[] a)
    {
        // A command given too few words throws an index error, which Run reports.
        switch (a[0])
        {
            case "frames": Engine.RunFrames(int.Parse(a[1])); break;
            case "click": Click(a[1], a[2], a.Length > 3 ? a[3] : null); break;
            case "drag": Drag(Named(a[1]), Named(a[2])); break;
            case "press": Press(a[1], a[2], a.Length > 3 ? int.Parse(a[3]) : 0); break;
            case "touch": Touch(F(a[1]), F(a[2])); break;
            case "swipe": Swipe(F(a[1]), F(a[2])); break;
            case "key":
                var k = new FrameInput();
                // The name must match a KeyCode member exactly; one frame with that key down is
                // queued.
                k.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                InputFeed.Queue.Enqueue(k);
                break;
            case "contact":
                // Enter returns false when either object lacks a collider, and only a message is
                // printed.
                if (!Contacts.Enter(Named(a[1]), Named(a[2]))) _out.WriteLine("no contact: a collider is missing");
                break;
            case "leave":
                if (!Contacts.Exit(Named(a[1]), Named(a[2]))) _out.WriteLine("no contact: a collider is missing");
                break;
            case "state": State(); break;
            default: _out.WriteLine("unknown command: " + a[0]); break;
        }
    }

    /// <summary>An active object of that name (or path "Parent/Child").</summary>
    static GameObject Named(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object named " + name);
        return go;
    }

    static Type GameType(string name)
    {
        // Only the assembly that holds UIMgr is searched. A short name shared by several classes
        // gives the first one found.
        return typeof(UIMgr).Assembly.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name)
            ?? throw new ArgumentException("no class " + name);
    }

    static Component Active(Type t)
    {
        // FindObjectOfType is generic and the type is known only at run time, so the method is
        // built and invoked through reflection.
        var m = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(t);
        return (Component)m.Invoke(null, null) ?? throw new ArgumentException("no active " + t.Name);
    }

    /// <summary>The active TYPE with an active object called NAME, or a text reading NAME, under it.</summary>
    static Component Holding(Type t, string name)
    {
        foreach (Component c in UnityEngine.Object.FindObjectsOfType(t))
            if (c.GetComponentsInChildren<Transform>().Any(x => x.name == name) || c.GetComponentsInChildren<Text>().Any(x => x.text == name)) return c;
        throw new ArgumentException("no active " + t.Name + " holding " + name);
    }

    static GameObject Under(Transform t, string name)
    {
        // Depth-first in child order: the first match wins, and the root itself is never tested.
        foreach (Transform c in t)
        {
            if (c.name == name) return c.gameObject;
            var d = Under(c, name);
            if (d != null) return d;
        }
        return null;
    }

    /// <summary>What a scene's button or toggle wiring does: METHOD on the active TYPE, with its child NAME or a value.</summary>
    static void Click(string type, string method, string arg)
    {
        var t = GameType(type);
        var c = Active(t);
        // The first method of that name is taken, so for overloads the choice depends on
        // GetMethods' order.
        var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method) ?? throw new ArgumentException("no method " + method);
        // For a generic method, the argument names the type argument and is then used up, so the
        // parameters take their defaults.
        if (m.IsGenericMethodDefinition) { m = m.MakeGenericMethod(GameType(arg)); arg = null; } // e.g. click UIMgr ShowLayer MatchResultLayer
        var ps = m.GetParameters();
        // A method with no parameters cannot take the argument, so it picks the instance instead.
        if (ps.Length == 0 && arg != null) c = Holding(t, arg); // e.g. click PointInfo Go 第1关: the entry that reads it
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            var pt = ps[i].ParameterType;
            if (arg == null) args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            else if (pt == typeof(GameObject) || typeof(Component).IsAssignableFrom(pt))
            {
                // An object parameter gets the child of that name, made under the instance if it
                // is missing. Its component is fetched, or added if absent.
                var go = Under(c.transform, arg);
                if (go == null) { go = new GameObject(arg); go.transform.SetParent(c.transform, false); }
                args[i] = pt == typeof(GameObject) ? (object)go : go.GetComponent(pt) ?? go.AddComponent(pt);
            }
            else if (pt.IsEnum) args[i] = Enum.Parse(pt, arg);
            else args[i] = Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
        }
        // For a static method, c is ignored by Invoke.
        m.Invoke(c, args);
    }

    /// <summary>A finger's tap on a UI object: the Nth (from 0) active object called NAME under the active TYPE gets the click (a Button's onClick, a Toggle's switch).</summary>
    static void Press(string type, string name, int n)
    {
        var hits = new List<GameObject>();
        Visible(Active(GameType(type)).transform, name, hits);
        // Every IPointerClickHandler on the chosen object receives the same event.
        if (n >= hits.Count) throw new ArgumentException("no active " + name + " number " + n);
        foreach (var h in hits[n].GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData { pointerEnter = hits[n] });
    }

    static void Visible(Transform t, string name, List<GameObject> hits)
    {
        foreach (Transform c in t)
        {
            // An inactive child is skipped together with its whole subtree, so hidden copies of a
            // name don't shift the index.
            if (!c.gameObject.activeInHierarchy) continue;
            if (c.name == name) hits.Add(c.gameObject);
            Visible(c, name, hits);
        }
    }

    static void Drag(GameObject from, GameObject to)
    {
        // One event, carrying only the target, serves all three calls; no positions are sent.
        var e = new PointerEventData { pointerEnter = to };
        foreach (var h in from.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        foreach (var h in from.GetComponents<IDragHandler>()) h.OnDrag(e);
        foreach (var h in from.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
    }

    /// <summary>
    /// Two frames at one point, first down and then up, given both as a mouse and as a touch.
    /// </summary>
    static void Touch(float x, float y)
    {
        var p = new Vector2(x, y);
        var down = new FrameInput { mousePosition = p, mouseDown = true, mouseHeld = true };
        down.touches.Add(new UnityEngine.Touch { position = p, phase = TouchPhase.Began });
        var up = new FrameInput { mousePosition = p, mouseUp = true };
        up.touches.Add(new UnityEngine.Touch { position = p, phase = TouchPhase.Ended });
        InputFeed.Queue.Enqueue(down);
        InputFeed.Queue.Enqueue(up);
    }

    /// <summary>A finger from the screen's centre moved by (dx, dy) pixels over four frames, then lifted.</summary>
    static void Swipe(float dx, float dy)
    {
        const int steps = 4;
        // Example: "swipe 100 0" on an 800x600 screen starts at (400,300) and steps (25,0) to 425,
        // 450, 475 and 500. That is six frames in all, ending at (500,300).
        var p = new Vector2(Screen.width / 2f, Screen.height / 2f);
        var d = new Vector2(dx / steps, dy / steps);
        var begin = new FrameInput { mousePosition = p, mouseDown = true, mouseHeld = true };
        begin.touches.Add(new UnityEngine.Touch { position = p, phase = TouchPhase.Began });
        InputFeed.Queue.Enqueue(begin);
        for (int i = 0; i < steps; i++)
        {
            p = new Vector2(p.x + d.x, p.y + d.y);
            var move = new FrameInput { mousePosition = p, mouseHeld = true };
            move.touches.Add(new UnityEngine.Touch { position = p, deltaPosition = d, phase = TouchPhase.Moved });
            // The mouse axes carry a tenth of each step's pixels: 25 px gives 2.5.
            move.axes["Mouse X"] = d.x / 10f;
            move.axes["Mouse Y"] = d.y / 10f;
            InputFeed.Queue.Enqueue(move);
        }
        var end = new FrameInput { mousePosition = p, mouseUp = true };
        end.touches.Add(new UnityEngine.Touch { position = p, phase = TouchPhase.Ended });
        InputFeed.Queue.Enqueue(end);
    }

    static void Texts(Component root)
    {
        foreach (var t in root.GetComponentsInChildren<Text>())
            if (!string.IsNullOrEmpty(t.text)) _out.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " "));
    }

    static void State()
    {
        var ui = UIMgr.Instance;
        // These names must match UIMgr's private fields; otherwise GetField returns null and State
        // throws, which Run reports.
        var layer = ui == null ? null : (BaseLayer)typeof(UIMgr).GetField("_showLayer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        _out.WriteLine("layer: " + (layer != null ? layer.GetType().Name : "none"));
        if (layer != null) Texts(layer);
        if (ui != null)
            foreach (var d in (List<BaseDlg>)typeof(UIMgr).GetField("_showDlgs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui))
                if (d.gameObject.activeSelf) { _out.WriteLine("dialog: " + d.GetType().Name); Texts(d); }
        // The ranking panel is listed only while it is active.
        if (ui != null && ui.rankingPage != null && ui.rankingPage.activeSelf) { _out.WriteLine("panel: ranking"); Texts(ui.rankingPage.transform); }
        // Figures come from UserData when it exists and from AppData otherwise, while ball is
        // always read from AppData.
        var u = UserData._instance;
        var app = AppData.Instance;
        _out.WriteLine(string.Format(CultureInfo.InvariantCulture, "figures: coins={0} diamonds={1} hearts={2} keys={3} level={4} ball={5}",
            u != null ? u.CoinNum : app.CoinNum, u != null ? u.DiamondNum : app.DiamondNum, u != null ? u._xinNum : app._xinNum,
            u != null ? u._keyNum : app.KeyNum, u != null ? u.MyLevel : app.MyLevel, app.curTank));
    }
}
