// The start's typed commands, one a line (frames, click, tap, drag, pinch, key, scene, prefs, tree, save, quit); the
// console start and the tests run the same interpreter. Everything printed goes through Host.Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads one command line at a time and acts on the running scene through Host. Input commands set
/// the mouse and touch state and then advance frames, so the scene has already reacted when Run
/// returns.
/// </summary>
public static class Commands
{
    /// <summary>
    /// What the current scene's event triggers do around a press: down before the press's frame, up before the
    /// release's (tap and drag call them). Cleared when a scene loads; its builder adds its own.
    /// </summary>
    public static readonly List<(Action down, Action up)> PressHooks = new List<(Action down, Action up)>();

    /// <summary>Set by `quit`.</summary>
    public static bool Stopped { get; set; }

    const int Settle = 2;   // frames after a command so its effects land
    const int Steps = 10;   // moves of a drag or pinch

    /// <summary>
    /// Splits the trimmed line on spaces and dispatches on the first word. Arguments come from w by
    /// position, or from rest where a path may contain spaces. Blank lines and lines starting with
    /// # do nothing.
    /// </summary>
    public static void Run(string line)
    {
        line = line.Trim();
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || line.StartsWith("#")) return;
        // rest is the line after the first word, so "click Canvas/Header/Back" gives
        // "Canvas/Header/Back".
        string rest = line.Substring(w[0].Length).Trim();
        try
        {
            switch (w[0])
            {
                case "frames": Host.RunFrames(int.Parse(w[1])); break;
                case "click": Click(rest); break;
                // Coordinates are screen pixels, parsed with the invariant culture so "12.5" reads
                // the same everywhere.
                case "tap": Tap(new Vector2(F(w[1]), F(w[2]))); break;
                case "drag": Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4]))); break;
                case "pinch": Pinch(F(w[1])); break;
                case "key":
                    // Key names ignore case, so "key escape" gives KeyCode.Escape. One frame lets
                    // the press be seen, and Settle more let its effects land.
                    Host.PressKey(Enum.Parse<KeyCode>(w[1], true));
                    Host.RunFrames(1 + Settle);
                    break;
                case "scene":
                    // The frames after the load let the new scene come up and settle before the
                    // next command.
                    SceneManager.LoadScene(w[1]);
                    Host.RunFrames(1 + Settle);
                    break;
                case "prefs": Prefs(); break;
                case "tree": foreach (Transform root in Roots()) Tree(root, 0); break;
                // The last word is the output file and everything before it is the object path:
                // "save Canvas/My Pic out/a.png" gives path "Canvas/My Pic" and file "out/a.png".
                // With no space in rest, LastIndexOf gives -1 and Substring throws
                // ArgumentOutOfRangeException, which is reported as a bad command.
                case "save": Save(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), w[w.Length - 1]); break;
                case "quit": Stopped = true; break;
                default: Host.Print("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Only argument mistakes are caught and printed: a missing argument ("tap 10" reads
            // past w), a bad number, or an unknown key name. Any other exception goes on to the
            // caller.
            Host.Print("bad command: " + line + " (" + e.Message + ")");
        }
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // ---- finding objects: a path of names or child indexes from a root, the active one first ----

    static List<Transform> Roots()
    {
        var roots = new List<Transform>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null) roots.Add(t);
        return roots;
    }

    /// <summary>
    /// Walks the path one part at a time, choosing each part among the previous part's children
    /// through Pick. "Canvas/Header/0" means root Canvas, then its child Header, then Header's
    /// first child. Slashes at either end are ignored, and null comes back as soon as a part
    /// matches nothing.
    /// </summary>
    public static GameObject Find(string path)
    {
        List<Transform> level = Roots();
        Transform found = null;
        foreach (string part in path.Trim('/').Split('/'))
        {
            found = Pick(level, part);
            if (found == null) return null;
            level = new List<Transform>();
            foreach (Transform child in found) level.Add(child);
        }
        return found == null ? null : found.gameObject;
    }

    /// <summary>
    /// A name match beats an index. An active match (activeSelf) is taken at once, otherwise the
    /// first inactive match is used, and the part is read as a child index only when no name
    /// matches. So a child named "2" is picked by name before the third child.
    /// </summary>
    static Transform Pick(List<Transform> list, string name)
    {
        Transform inactive = null;
        foreach (Transform t in list)
            if (t.name == name)
            {
                if (t.gameObject.activeSelf) return t;
                if (inactive == null) inactive = t;
            }
        if (inactive != null) return inactive;
        return int.TryParse(name, out int i) && i >= 0 && i < list.Count ? list[i] : null;
    }

    // ---- click: the Button of the active object, with the EventSystem's selection on it ----

    static void Click(string path)
    {
        // The checks run in order: missing object, then missing Button, then a Button that is
        // disabled or not interactable. Each has its own message, and nothing is invoked unless
        // all of them pass.
        GameObject go = Find(path);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (go == null || !go.activeInHierarchy) { Host.Print("click " + path + ": no active object there"); return; }
        if (button == null) { Host.Print("click " + path + ": no Button"); return; }
        if (!button.enabled || !button.interactable) { Host.Print("click " + path + ": not interactable"); return; }
        Host.Print("click " + path);
        // Selecting the object first lets handlers that read the EventSystem's selection see the
        // clicked button.
        if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(go);
        // Only PersistentCall components on the clicked object itself count, since the children
        // found here are filtered out. Their runs counters are copied before onClick runs.
        PersistentCall[] calls = Array.FindAll(go.GetComponentsInChildren<PersistentCall>(true), c => c.gameObject == go);
        int[] runs = Array.ConvertAll(calls, c => c.runs);
        try
        {
            // A call whose runs changed during onClick was already run by it, and a null entry was
            // destroyed meanwhile. Only the remaining calls are run after onClick.
            button.onClick.Invoke();
            // Persistent calls outlive RemoveAllListeners, as in Unity.
            for (int i = 0; i < calls.Length; i++)
                if (calls[i] != null && calls[i].runs == runs[i]) calls[i].Invoke();
        }
        catch (Exception e) { Host.Print("ERROR: " + e); }
        Host.RunFrames(Settle);
    }

    // ---- touches: the first one drives the mouse too ----

    static Touch T(int finger, Vector2 position, Vector2 delta, TouchPhase phase)
    {
        return new Touch { fingerId = finger, position = position, deltaPosition = delta, phase = phase, tapCount = 1 };
    }

    static void Hooks(bool down)
    {
        // The loop goes over a copy, so a hook that changes PressHooks does not break it. A hook
        // that throws is printed and the rest still run, and a null half of a pair is skipped.
        foreach (var hook in PressHooks.ToArray())
        {
            try { (down ? hook.down : hook.up)?.Invoke(); }
            catch (Exception e) { Host.Print("ERROR: " + e); }
        }
    }

    static void Press(Vector2 p)
    {
        // The down hooks run before the frame in which the mouse and touch 0 first read as down,
        // so whatever they enable is ready when that frame handles the press.
        Hooks(true);
        if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(null); // a press on no UI clears the selection
        Host.SetMouse(p, true);
        Host.SetTouches(T(0, p, Vector2.zero, TouchPhase.Began));
        Host.RunFrames(1);
    }

    static void Release(Vector2 p)
    {
        Hooks(false);
        Host.SetMouse(p, false);
        Host.SetTouches(T(0, p, Vector2.zero, TouchPhase.Ended));
        Host.RunFrames(1 + Settle);
    }

    static void Tap(Vector2 p)
    {
        Press(p);
        Release(p);
    }

    static void Drag(Vector2 from, Vector2 to)
    {
        Press(from);
        Vector2 last = from;
        // The drag takes ten frames of Moved touch and held mouse along a straight line. From (0,
        // 0) to (100, 0) the touch passes 10, 20, and so on up to 100, each step with a delta of
        // (10, 0). The last step ends exactly at to.
        for (int i = 1; i <= Steps; i++)
        {
            Vector2 p = Vector2.Lerp(from, to, (float)i / Steps);
            Host.SetMouse(p, true);
            Host.SetTouches(T(0, p, p - last, TouchPhase.Moved));
            Host.RunFrames(1);
            last = p;
        }
        Release(to);
    }

    // Two fingers on the screen's middle row moving apart by d pixels in all (together when d is negative).
    static void Pinch(float d)
    {
        var c = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // half is each finger's starting distance from the centre, chosen so that a pinch inward
        // still leaves each finger 50 px out. For d = -400: half = max(150, 250) = 250, step =
        // -20, and the fingers end 50 px from the centre. For d = 100: half = 150, and the gap
        // grows from 300 to 400 px.
        float half = Mathf.Max(150f, Mathf.Abs(d) / 2f + 50f), step = d / 2f / Steps;
        // Only touches are set here; the mouse and PressHooks are left alone.
        Host.SetTouches(T(0, c - new Vector2(half, 0), Vector2.zero, TouchPhase.Began), T(1, c + new Vector2(half, 0), Vector2.zero, TouchPhase.Began));
        Host.RunFrames(1);
        for (int i = 1; i <= Steps; i++)
        {
            float off = half + step * i;
            Host.SetTouches(T(0, c - new Vector2(off, 0), new Vector2(-step, 0), TouchPhase.Moved), T(1, c + new Vector2(off, 0), new Vector2(step, 0), TouchPhase.Moved));
            Host.RunFrames(1);
        }
        float end = half + d / 2f;
        Host.SetTouches(T(0, c - new Vector2(end, 0), Vector2.zero, TouchPhase.Ended), T(1, c + new Vector2(end, 0), Vector2.zero, TouchPhase.Ended));
        Host.RunFrames(1 + Settle);
    }

    // ---- prefs, tree, save ----

    // Every key and value, as the stand-in's PlayerPrefs keeps them (type, key and value a line).
    static void Prefs()
    {
        // Each line of the file in Host.DataPath is printed with its tabs turned into spaces.
        // Nothing is printed when the file is absent.
        string file = Path.Combine(Host.DataPath, "PlayerPrefs.txt");
        if (File.Exists(file))
            foreach (string pair in File.ReadAllLines(file)) Host.Print(pair.Replace('\t', ' '));
    }

    static void Tree(Transform t, int depth)
    {
        // Indent is two spaces per level. An object that is not active itself is marked (inactive)
        // and its children are skipped.
        string indent = new string(' ', depth * 2);
        if (!t.gameObject.activeSelf) { Host.Print(indent + t.name + " (inactive)"); return; }
        Host.Print(indent + t.name + Describe(t.gameObject));
        foreach (Transform child in t) Tree(child, depth + 1);
    }

    static string Describe(GameObject go)
    {
        // Parts are added in a fixed order (tag, Text, Image, RawImage, SpriteRenderer, Button,
        // Animator, AudioSource), so output stays comparable between runs.
        var sb = new StringBuilder();
        if (go.tag != "Untagged") sb.Append(" #").Append(go.tag);
        Text text = go.GetComponent<Text>();
        if (text != null) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"').Append(Off(text));
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            sb.Append(" image").Append(Colour(image.color)).Append(Off(image));
            if (image.sprite != null) sb.Append(" sprite=").Append(image.sprite.name);
            if (image.fillAmount < 1f) sb.Append(" fill=").Append(image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
        }
        RawImage raw = go.GetComponent<RawImage>();
        if (raw != null) sb.Append(" raw").Append(Colour(raw.color)).Append(Off(raw)).Append(" texture=").Append(raw.texture == null ? "none" : raw.texture.name == "" ? "(unnamed)" : raw.texture.name);
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) sb.Append(" spriteRenderer").Append(Colour(sprite.color)).Append(sprite.sprite != null ? " sprite=" + sprite.sprite.name : "");
        Button button = go.GetComponent<Button>();
        if (button != null) sb.Append(button.interactable ? " button" : " button(not interactable)").Append(Off(button));
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
            sb.Append(" animator").Append(Off(animator)).Append(animator.GetBool("GoBack") ? " GoBack" : "").Append(animator.GetBool("GoBack2") ? " GoBack2" : "");
        foreach (AudioSource audio in go.GetComponentsInChildren<AudioSource>(true))
            if (audio.gameObject == go) sb.Append(" audio(volume ").Append(audio.volume.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
        return sb.ToString();
    }

    static string Off(Behaviour b) { return b.enabled ? "" : "(off)"; }

    static string Colour(Color c)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
    }

    // The texture the object shows: a raw image's, an image's or a sprite renderer's sprite's, or its material's.
    static void Save(string path, string file)
    {
        // The first component present decides. A RawImage wins even when its texture is null,
        // which ends as "no texture" without trying the others.
        GameObject go = Find(path);
        if (go == null) { Host.Print("save " + path + ": no object there"); return; }
        Texture texture = null;
        RawImage raw = go.GetComponent<RawImage>();
        Image image = go.GetComponent<Image>();
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        Renderer renderer = go.GetComponent<Renderer>();
        if (raw != null) texture = raw.texture;
        else if (image != null && image.sprite != null) texture = image.sprite.texture;
        else if (sprite != null && sprite.sprite != null) texture = sprite.sprite.texture;
        else if (renderer != null && renderer.material != null) texture = renderer.material.mainTexture;
        // Only a Texture2D can be encoded to PNG; any other texture type is reported as no
        // texture.
        Texture2D t = texture as Texture2D;
        if (t == null) { Host.Print("save " + path + ": no texture"); return; }
        // A relative file name is resolved against the current directory, and its folder is
        // created before writing.
        string dir = Path.GetDirectoryName(Path.GetFullPath(file));
        Directory.CreateDirectory(dir);
        File.WriteAllBytes(file, t.EncodeToPNG());
        Host.Print("saved " + path + " to " + file + " (" + t.width + " x " + t.height + ")");
    }
}
