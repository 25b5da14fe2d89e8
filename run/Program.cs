// The start of the game on the engine stand-in: registers the scenes, loads scene 0 (or the one asked
// for) and drives frames from the commands read on standard input, one a line:
//   key <k> | hold <k> <frames> | press <k> | release <k> | click <button object> | touch <object> <frames>
//   | slide <slider object> <value> | type <input field object> <text> | wait <seconds> | screen | quit
// (press keeps a key held through the commands that follow, until release; press left, right or middle
// is the mouse's), and the mouse and inspection commands of HostTools. The pointer commands reach only
// what Unity's event system would: see Pointed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        bool mobile = args.Contains("mobile");
        int at = Array.IndexOf(args, "scene");
        Scenes.RegisterAll(mobile);
        EngineHost.LoadScene(at >= 0 && at + 1 < args.Length ? args[at + 1] : Scenes.Boot(mobile));
        EngineHost.Frame();

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try { Run(words); }
            catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
        }
        if (!EngineHost.QuitRequested) Application.Quit();
        return 0;
    }

    public static void Run(string[] words)
    {
        switch (words[0])
        {
            case "key": Hold(Key(words[1]), 1); break;
            case "hold": Hold(Key(words[1]), int.Parse(words[2])); break;
            case "press": if (!HostTools.Run(words)) EngineHost.HeldKeys.Add(Key(words[1])); break;
            case "release": EngineHost.HeldKeys.Remove(Key(words[1])); break;
            case "wait": Frames(Mathf.CeilToInt(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / EngineHost.FrameStep - 1e-4f)); break;
            case "click": Click(string.Join(" ", words.Skip(1))); break;
            case "touch": Touch(words[1], int.Parse(words[2])); break;
            case "slide": Slide(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "type": Type(words[1], string.Join(" ", words.Skip(2))); break;
            case "screen": Screen(); break;
            case "quit": Application.Quit(); break;
            default: if (!HostTools.Run(words)) Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static KeyCode Key(string name)
    {
        KeyCode k;
        return Enum.TryParse(name, true, out k) ? k : Input.KeyFromName(name.ToLowerInvariant());
    }

    static void Hold(KeyCode key, int frames)
    {
        EngineHost.HeldKeys.Add(key);
        Frames(frames);
        EngineHost.HeldKeys.Remove(key);
        EngineHost.Frame();
    }

    // Frames run a few times faster than real time, so that answers from outside (a local web server)
    // arrive while the game waits for them.
    static void Frames(int count)
    {
        for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Frame();
            System.Threading.Thread.Sleep(2);
        }
    }

    // The object as Unity's event system would reach it: active, showing an enabled graphic (its own or a
    // child's), and let through by each raycast filter on it at the mouse position, seen by its canvas's camera.
    static GameObject Pointed(string name)
    {
        var go = GameObject.Find(name);
        if (!go || !go.GetComponentsInChildren<Graphic>().Any(g => g.enabled)) return null;
        var canvas = go.GetComponentInParent<Canvas>();
        var camera = canvas != null ? canvas.worldCamera : null;
        return go.GetComponents<ICanvasRaycastFilter>().All(f => f.IsRaycastLocationValid(EngineHost.MousePosition, camera)) ? go : null;
    }

    static void Click(string name)
    {
        var go = Pointed(name);
        var button = go ? go.GetComponent<Button>() : null;
        if (button == null || !button.IsActive() || !button.interactable) { Console.WriteLine("no clickable button named " + name); return; }
        button.onClick.Invoke();
        EngineHost.Frame();
    }

    // A finger on the object for some frames, held as the left mouse button (as Unity's touch-as-mouse does):
    // its enabled pointer-down handlers, then its pointer-up handlers.
    static void Touch(string name, int frames)
    {
        var go = Pointed(name);
        if (!go) { Console.WriteLine("no touchable object named " + name); return; }
        var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        var handlers = go.GetComponents<MonoBehaviour>().Where(h => h.isActiveAndEnabled).ToList();
        EngineHost.HeldMouseButtons.Add(0);
        EngineHost.Frame();
        foreach (var h in handlers.OfType<UnityEngine.EventSystems.IPointerDownHandler>()) h.OnPointerDown(data);
        EngineHost.Frames(frames);
        EngineHost.HeldMouseButtons.Remove(0);
        foreach (var h in handlers.OfType<UnityEngine.EventSystems.IPointerUpHandler>()) h.OnPointerUp(data);
        EngineHost.Frame();
    }

    // Types the text into the field, in place of what it held.
    static void Type(string name, string text)
    {
        var go = GameObject.Find(name);
        var field = go ? go.GetComponent<InputField>() : null;
        if (field == null || !field.IsActive() || !field.interactable) { Console.WriteLine("no active input field named " + name); return; }
        field.text = text;
        EngineHost.Frame();
    }

    // Drags a slider to the value.
    static void Slide(string name, float value)
    {
        var go = GameObject.Find(name);
        var slider = go ? go.GetComponent<Slider>() : null;
        if (slider == null) { Console.WriteLine("no active slider named " + name); return; }
        slider.value = value;
        EngineHost.Frame();
    }

    static void Screen()
    {
        Console.WriteLine("  [display " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " full screen" : " windowed") + ", volume " + AudioListener.volume + "]");
        foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()
                     .Concat(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject)).Distinct())
            Show(root.transform, root.name);
        HostTools.ShowGui();
    }

    static string N(float v) { return v.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); }
    static string At(Vector3 p) { return "(" + N(p.x) + ", " + N(p.y) + ")"; }

    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        var parts = "";
        if (text != null && text.enabled) parts += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
        if (text != null && text.enabled && t.localPosition != Vector3.zero) parts += " at " + At(t.localPosition);
        if (image != null && image.enabled && image.sprite != null && image.color.a > 0) parts += " image=" + (image.sprite.name.Length > 0 ? image.sprite.name : "(" + image.sprite.rect.width + "x" + image.sprite.rect.height + ")") + (image.fillAmount < 1 ? " fill=" + N(image.fillAmount) : "");
        var sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null)
            parts += " sprite=" + sprite.sprite.name + " at " + At(t.position) + (t.lossyScale.x < 0 ? " facing left" : "");
        var light = t.GetComponent<Light>();
        if (light != null && light.enabled) parts += " light=" + N(light.intensity);
        var camera = t.GetComponent<Camera>();
        if (camera != null && camera.enabled) parts += " camera at " + At(t.position) + " rect=(" + N(camera.rect.x) + ", " + N(camera.rect.y) + ", " + N(camera.rect.width) + ", " + N(camera.rect.height) + ")";
        var animator = t.GetComponent<Animator>();
        var state = animator != null ? animator.states.Find(x => animator.GetCurrentAnimatorStateInfo(0).IsName(x.name)) : null;
        if (state != null) parts += " state=" + state.name + (animator.enabled ? "" : " (stopped)");
        foreach (var source in t.GetComponents<AudioSource>())
            if (source.isPlaying && source.clip != null) parts += " playing=" + source.clip.name;
        if (parts.Length > 0) Console.WriteLine("  " + path + parts);
        var kids = t.Cast<Transform>().ToList();
        for (int i = 0; i < kids.Count; i++)
        {
            // A run of text objects of one name (a story box types one object a character) is one line,
            // with {colour size style} wherever the style changes.
            int j = i;
            string joined = "", style = "#FFFFFF 14 Normal";
            for (Text c; j < kids.Count && kids[j].name == kids[i].name && kids[j].gameObject.activeInHierarchy && kids[j].GetComponent<Image>() == null
                     && (c = kids[j].GetComponent<Text>()) != null && c.enabled; j++)
            {
                string s = "#" + ColorUtility.ToHtmlStringRGB(c.color) + " " + c.fontSize + " " + c.fontStyle;
                joined += (s != style ? "{" + s + "}" : "") + c.text.Replace("\n", "\\n");
                style = s;
            }
            if (j - i > 1) { Console.WriteLine("  " + path + "/" + kids[i].name + " x" + (j - i) + " text=\"" + joined + "\""); i = j - 1; }
            else Show(kids[i], path + "/" + kids[i].name);
        }
    }
}
