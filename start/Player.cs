using System;
using System.IO;
using System.Linq;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Plays the Unity player's part: loads the assets, creates the start object, runs the frame loop, applies the
/// input lines to the stand-in devices, and quits as Unity does at the end of input.
/// </summary>
public static class Player
{
    public const int BootFrames = 120;

    public static GameEntryMono Boot(string assetsPath)
    {
        AssetLoader.LoadFolder(assetsPath);
        // The project's layer collision matrix (its physics settings, not among the sources): ground items (layer 18)
        // rest on the ground (layer 3, which Logic_StreightBullet's ground ray names) and nothing else bumps into them; the
        // pass walls (24) meet only the player (9). Shelters (22) meet only the camera's shelter trigger, which lies on their
        // layer; the show-and-hide host's view (21) meets only the units' show-and-hide triggers (23), which meet nothing else.
        for (int layer = 0; layer < 32; layer++)
        {
            if (layer != 3) Physics.IgnoreLayerCollision(18, layer);
            if (layer != 9) Physics.IgnoreLayerCollision(24, layer);
            if (layer != 22) Physics.IgnoreLayerCollision(22, layer);
            if (layer != 23) Physics.IgnoreLayerCollision(21, layer);
            if (layer != 21) Physics.IgnoreLayerCollision(23, layer);
        }
        // In 2D, the ground pieces that GroundLayer25DManager lays per z band (layer 3) hold up what falls: equipment (10, 14)
        // and dead things (19). Units (roles 9, 13, 17, 20) neither stand on them nor bump into what falls, nor do falling things
        // bump into each other.
        int[] roles = { 9, 13, 17, 20 }, pieces = { 10, 14, 19 };
        foreach (int role in roles)
        {
            Physics2D.IgnoreLayerCollision(3, role);
            foreach (int piece in pieces) Physics2D.IgnoreLayerCollision(piece, role);
        }
        foreach (int piece in pieces)
        foreach (int other in pieces)
            Physics2D.IgnoreLayerCollision(piece, other);
        foreach (var method in typeof(GameEntryMono).Assembly.GetTypes()
                     .SelectMany(t => t.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                     .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)))
            method.Invoke(null, null);
        var go = new GameObject("GameEntryMono");
        go.SetActive(false);
        var entry = go.AddComponent<GameEntryMono>();
        entry.GameEntry = (GameEntryBase)AssetLoader.Get("GameEntry");
        entry.DebugOpenGOs = new System.Collections.Generic.List<GameObject>();
        go.SetActive(true);
        FrameLoop.Run(BootFrames);
        var level = LevelManager.Instance != null ? LevelManager.Instance.NowLevel : null;
        Console.WriteLine("boot: " + GameEntryBase.Instance.GameState + " in " + (level != null ? level.name : "no level"));
        return entry;
    }

    public static void Quit()
    {
        MonoBehaviour.Broadcast("OnApplicationQuit");
        Application.RaiseQuitting();
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null).ToArray())
            UnityEngine.Object.DestroyImmediate(root.gameObject);
        Console.WriteLine("quit: OnApplicationQuit sent, objects destroyed");
    }

    /// <summary>
    /// The assets folder beside Game.sln, found from the working directory or from this program's folder.
    /// </summary>
    public static string FindAssets()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "assets")) && File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                    return Path.Combine(dir.FullName, "assets");
        throw new DirectoryNotFoundException("assets/ not found beside Game.sln");
    }

    /// <summary>
    /// One input line: key down|up NAME, mouse X Y, button down|up left|right|middle, click PATH, drag PATH PATH, press PATH,
    /// release, run N, look.
    /// </summary>
    public static void Apply(string line, TextWriter output)
    {
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "key":
                bool down = words[1] == "down";
                if (Enum.TryParse(words[2], true, out Key key))
                {
                    if (down) InputSystem.PressKey(key);
                    else InputSystem.ReleaseKey(key);
                }
                if (Enum.TryParse(words[2], true, out KeyCode code)) Input.SetKey(code, down);
                break;
            case "mouse":
                var position = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                InputSystem.MovePointer(position);
                Input.mousePosition = position;
                break;
            case "button":
                bool press = words[1] == "down";
                var button = words[2] == "right" ? Mouse.current.rightButton : words[2] == "middle" ? Mouse.current.middleButton : Mouse.current.leftButton;
                if (press) InputSystem.Press(button);
                else InputSystem.Release(button);
                Input.SetMouseButton(words[2] == "right" ? 1 : words[2] == "middle" ? 2 : 0, press);
                break;
            case "click":
                var target = Find(string.Join(" ", words.Skip(1)));
                output.WriteLine(target != null && EventSystem.current.Click(target) ? "clicked " + target.name : "nothing to click at " + string.Join(" ", words.Skip(1)));
                FrameLoop.Step();
                break;
            case "press":
                var pressed = Find(string.Join(" ", words.Skip(1)));
                output.WriteLine(pressed != null && EventSystem.current.PointerDown(pressed) ? "pressed " + pressed.name : "nothing to press at " + string.Join(" ", words.Skip(1)));
                break;
            case "release":
                EventSystem.current.PointerUp();
                break;
            case "drag":
                var (from, onto) = FindPair(words.Skip(1).ToArray());
                // The left button goes down on the first object, the pointer carries it onto the second and the button
                // comes up there: the devices see the button held for a frame, then released for a frame.
                if (from == null || !EventSystem.current.Drag(from, onto))
                {
                    output.WriteLine("nothing to drag at " + string.Join(" ", words.Skip(1)));
                    break;
                }

                InputSystem.Press(Mouse.current.leftButton);
                Input.SetMouseButton(0, true);
                FrameLoop.Step();
                InputSystem.Release(Mouse.current.leftButton);
                Input.SetMouseButton(0, false);
                FrameLoop.Step();
                output.WriteLine("dragged " + from.name + " onto " + onto.name);
                break;
            case "run":
                FrameLoop.Run(int.Parse(words[1]));
                break;
            case "look":
                Look(output);
                break;
            default:
                output.WriteLine("unknown input: " + line);
                break;
        }
    }

    /// <summary>
    /// The object at a path as GameObject.Find takes it, where a segment "Name[N]" is the N-th active sibling of that
    /// name (as look writes the second and later ones: clones of one prefab under one parent share their name).
    /// </summary>
    public static GameObject Find(string path)
    {
        if (!path.Contains("[")) return GameObject.Find(path);
        Transform found = null;
        foreach (var segment in path.TrimStart('/').Split('/'))
        {
            var indexed = System.Text.RegularExpressions.Regex.Match(segment, @"^(.+)\[(\d+)\]$");
            var name = indexed.Success ? indexed.Groups[1].Value : segment;
            var n = indexed.Success ? int.Parse(indexed.Groups[2].Value) : 1;
            var candidates = found == null
                ? UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
                : found.Cast<Transform>();
            found = candidates.Where(t => t.name == name && t.gameObject.activeInHierarchy).Skip(n - 1).FirstOrDefault();
            if (found == null) return null;
        }

        return found.gameObject;
    }

    /// <summary>
    /// Two paths written one after the other (paths may hold spaces): the first split where both name an object.
    /// </summary>
    private static (GameObject, GameObject) FindPair(string[] words)
    {
        for (var i = 1; i < words.Length; i++)
        {
            var first = Find(string.Join(" ", words.Take(i)));
            var second = first != null ? Find(string.Join(" ", words.Skip(i))) : null;
            if (second != null) return (first, second);
        }

        return (null, null);
    }

    /// <summary>
    /// The stand-in for the screen: every active object with its position and what its UI parts show, and the sorting
    /// order of each renderer that draws (a hidden renderer shows nothing).
    /// </summary>
    public static void Look(TextWriter output)
    {
        Look(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToArray(), "", output);
    }

    private static void Look(System.Collections.Generic.IEnumerable<Transform> siblings, string parentPath, TextWriter output)
    {
        var seen = new System.Collections.Generic.Dictionary<string, int>();
        foreach (var t in siblings)
        {
            if (!t.gameObject.activeInHierarchy) continue;
            seen[t.name] = seen.TryGetValue(t.name, out var count) ? count + 1 : 1;
            Look(t, parentPath + "/" + t.name + (seen[t.name] > 1 ? "[" + seen[t.name] + "]" : ""), output);
        }
    }

    private static void Look(Transform t, string path, TextWriter output)
    {
        var shows = new System.Collections.Generic.List<string>();
        foreach (var c in t.GetComponents<Component>())
        {
            if (c is Behaviour { enabled: false } || c is Renderer { enabled: false }) continue; // switched off: not shown
            if (c is Text text) shows.Add("text \"" + text.text + "\"");
            else if (c is TMP_Text tmp) shows.Add("text \"" + tmp.text + "\"");
            else if (c is Slider slider) shows.Add("value " + slider.value);
            else if (c is Toggle toggle) shows.Add("on " + toggle.isOn);
            else if (c is Image image && image.sprite != null) shows.Add("sprite " + image.sprite.name);
            else if (c is SpriteRenderer sr && sr.sprite != null) shows.Add("sprite " + sr.sprite.name);
            else if (c is UnityEngine.Rendering.Volume volume && volume.profile.TryGet(out UnityEngine.Rendering.Universal.ColorAdjustments adjust))
                shows.Add("saturation " + adjust.saturation.value);
            else if (c is Camera camera && camera.orthographic) shows.Add("size " + camera.orthographicSize.ToString("F2"));
            if (c is Renderer renderer) shows.Add("order " + renderer.sortingOrder);
        }

        output.WriteLine(path + " " + t.position + (shows.Count > 0 ? " " + string.Join(", ", shows) : ""));
        Look(t.Cast<Transform>().ToArray(), path, output);
    }
}
