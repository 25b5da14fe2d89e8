// The host's mouse and the editor's views, as commands:
//   mouse <x> <y> (move, screen pixels from the bottom left) | press <left|right|middle> [frames]
//   scroll <delta> | keydown <k> / keyup <k> (hold a key until let go) | inspect <object> (its transform and its components' public fields, as the
//   Inspector shows them) | sounds (each playing audio source)
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a command, already split into words, into changes to EngineHost's simulated input or into
/// printouts of the scene. Every input change is followed by at least one EngineHost.Frame call so
/// the game gets to read it.
/// </summary>
public static class HostTools
{
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// w[0] names the command and the remaining words are its arguments. Returns true once the
    /// command is handled. Returns false for an unknown command or an unknown button name. A
    /// missing or malformed argument throws from the indexing or the parsing.
    /// </summary>
    public static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "mouse": EngineHost.MousePosition = new Vector3(F(w[1]), F(w[2]), 0); EngineHost.Frame(); return true;
            case "press":
                // Maps left, right and middle to 0, 1 and 2, the numbering Unity's Input uses for
                // mouse buttons. Any other word gives -1.
                int button = Array.IndexOf(new[] { "left", "right", "middle" }, w[1]);
                if (button < 0) return false;
                EngineHost.HeldMouseButtons.Add(button);
                // The button stays held for the given frame count (1 if none is given). After that
                // it is released, and one more frame runs so the release is seen. For example,
                // "press right 3" passes 3 to Frames, then releases in the following frame.
                EngineHost.Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
                EngineHost.HeldMouseButtons.Clear();
                EngineHost.Frame();
                return true;
            case "scroll":
                // The scroll delta lasts one frame only. The axis is then removed and another
                // frame runs, so the wheel reads as still again.
                EngineHost.Axes["Mouse ScrollWheel"] = F(w[1]);
                EngineHost.Frame();
                EngineHost.Axes.Remove("Mouse ScrollWheel");
                EngineHost.Frame();
                return true;
            // Unlike press, keydown leaves the key held across later commands until a matching
            // keyup.
            case "keydown": EngineHost.HeldKeys.Add(Key(w[1])); EngineHost.Frame(); return true;
            case "keyup": EngineHost.HeldKeys.Remove(Key(w[1])); EngineHost.Frame(); return true;
            // Object names may contain spaces, so all words after the command are joined back
            // together.
            case "inspect": Inspect(string.Join(" ", w.Skip(1))); return true;
            case "sounds":
                foreach (var s in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
                    Console.WriteLine("  " + s.name + " clip=" + s.clip.name + " volume=" + Show(s.volume) + " time=" + Show(s.time));
                return true;
        }
        return false;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, inv); }
    /// <summary>
    /// Tries the KeyCode enum name first, ignoring case (e.g. "space" or "A"). Otherwise it falls
    /// back to Input.KeyFromName on the lowercased text (e.g. "left shift").
    /// </summary>
    static KeyCode Key(string name) { KeyCode k; return Enum.TryParse(name, true, out k) ? k : Input.KeyFromName(name.ToLowerInvariant()); }

    // What OnGUI drew in the last frame (the `screen` command).
    public static void ShowGui()
    {
        // A texture with an empty name is printed as "(unnamed)". The key is printed as stored.
        foreach (var d in EngineHost.GuiTextures)
            Console.WriteLine("  GUI texture=" + (d.Value.name.Length > 0 ? d.Value.name : "(unnamed)") + " at " + d.Key);
    }

    static void Inspect(string name)
    {
        // GameObject.Find only finds active objects, which is why the message says "active".
        var go = GameObject.Find(name);
        if (go == null) { Console.WriteLine("no active object named " + name); return; }
        var t = go.transform;
        var line = "  " + go.name + " position=" + t.position + " scale=" + t.localScale;
        // UI elements also get their RectTransform size.
        if (t is RectTransform rt) line += " size=" + rt.sizeDelta;
        Console.WriteLine(line);
        // The Transform is skipped here because its position and scale are already on the line
        // above.
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Reflected fields come first. The following checks then add data these component
            // types hold outside plain fields.
            var parts = Fields(c).Cast<string>().ToList();
            if (c is Graphic g) parts.Add("vertices=" + Show(EngineHost.CanvasVertices(g)));
            if (c is LineRenderer lr) parts.Add("positions=" + Show(Enumerable.Range(0, lr.positionCount).Select(lr.GetPosition).ToArray()));
            // Only the collider's first path is printed.
            if (c is PolygonCollider2D pc) parts.Add("path=" + Show(pc.GetPath(0)));
            if (c is Dropdown dd) parts.Add("options=" + Show(dd.options.Select(o => o.text).ToArray()) + " value=" + dd.value);
            // A disabled marker goes first so it stands out.
            if (c is Behaviour b && !b.enabled) parts.Insert(0, "(disabled)");
            Console.WriteLine("    " + c.GetType().Name + ": " + string.Join(", ", parts));
        }
    }

    /// <summary>
    /// Field names that are left out at every level of the class hierarchy.
    /// </summary>
    static readonly string[] noise = { "font", "fontSize", "fontStyle", "material", "interactable", "colors", "targetGraphic", "hideFlags", "onValueChanged", "captionImage" };

    /// <summary>
    /// Walks from the runtime type up through its base classes, stopping before MonoBehaviour and
    /// object. DeclaredOnly makes each class list only its own fields, so nothing repeats. A field
    /// is shown if it is public or marked [SerializeField]. Nested values are expanded only when o
    /// is a Component, so expansion goes one level deep.
    /// </summary>
    static IEnumerable Fields(object o)
    {
        for (var type = o.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !noise.Contains(f.Name))
                    yield return f.Name + "=" + Show(f.GetValue(o), o is Component);
    }

    static string Show(object v, bool expand = false)
    {
        // Unity objects are checked before the null test. A destroyed object still fails the bool
        // test, so it prints "null" instead of a name.
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        if (v == null) return "null";
        if (v is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
        // At most three decimals: 0.12345 prints "0.123" and 2 prints "2".
        if (v is float x) return x.ToString("0.###", inv);
        if (v is IList list)
        {
            // Only the first 12 items are shown. A list of 20 prints 12 items, then "...(20)".
            var items = list.Cast<object>().Take(12).Select(i => Show(i)).ToList();
            return "[" + string.Join(" ", items) + (list.Count > 12 ? " ...(" + list.Count + ")" : "") + "]";
        }
        var t = v.GetType();
        // Expands only classes marked [Serializable] that lie outside the assembly holding
        // Vector3. Structs and engine types fall through to Convert.ToString.
        if (expand && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Vector3).Assembly)
            return "{" + string.Join(", ", Fields(v).Cast<string>()) + "}";
        return Convert.ToString(v, inv);
    }
}
