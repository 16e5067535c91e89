using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: loads the intro scene, then plays frames at 60 a second of device time, reading
// commands from standard input, one a line, until input ends.
public static class Program
{
    public static int Main()
    {
        _Host.Boot();
        string line;
        // ReadLine gives null at the end of input, which ends the run, and so does a quit the game
        // asks for itself.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // A failing command prints "! " and its message, and the next line still runs.
            try { _Host.Run(line); }
            catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
        }
        if (!Application.quitRequested) Application.Quit();
        return StandIn.Errors.Count == 0 ? 0 : 1;
    }
}

// What the player does, as typed commands.
public static class _Host
{
    /// <summary>
    /// Captured before Boot changes CurrentUICulture, so an unset GAME_LANGUAGE restores the
    /// device's own language.
    /// </summary>
    static readonly CultureInfo DeviceLanguage = CultureInfo.CurrentUICulture;

    public static void Boot()
    {
        string lang = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
        CultureInfo.CurrentUICulture = string.IsNullOrEmpty(lang) ? DeviceLanguage : new CultureInfo(lang);
        // Both builders must be registered before StandIn.Boot loads the first scene.
        UnityEngine.SceneManagement.SceneManager.Builders["_1_Intro"] = _Scene_1_Intro.Build;
        UnityEngine.SceneManagement.SceneManager.Builders["_2_Main"] = _Scene_2_Main.Build;
        StandIn.Boot("_1_Intro");
    }

    public static void Run(string line)
    {
        string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return;
        // Argument i as a float with "." as the decimal point whatever the language. A missing one
        // gives d, and a malformed one throws.
        float F(int i, float d) => p.Length > i ? float.Parse(p[i], CultureInfo.InvariantCulture) : d;
        switch (p[0])
        {
            case "wait": StandIn.Play(F(1, 1f)); break;
            case "tap": Tap(Centre(p[1])); break;
            case "drag": Drag(Centre(p[1]), new Vector2(F(2, 0), F(3, 0)), F(4, 0.5f)); break;
            case "pinch": Pinch(Centre(p[1]), F(2, 100f)); break;
            case "key": StandIn.Key(KeyCode.Escape); StandIn.Frame(); break;
            case "leave": StandIn.Pause(true); StandIn.Frame(); break;
            case "return": StandIn.Pause(false); StandIn.Frame(); break;
            case "show": Console.WriteLine(Show(p[1])); break;
            default: throw new ArgumentException("unknown command: " + p[0]);
        }
    }

    public static void Tap(Vector2 at)
    {
        StandIn.Touch(0, at); StandIn.Frame();
        StandIn.Touch(0, null); StandIn.Frame();
    }

    public static void Drag(Vector2 from, Vector2 by, float seconds)
    {
        // There is always at least one step. At 60 frames a second, 0.5 s gives 30 steps.
        int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / StandIn.FrameTime));
        StandIn.Touch(0, from); StandIn.Frame();
        // Steps run from 1 to frames, so the last frame lands exactly on from + by.
        for (int i = 1; i <= frames; i++) { StandIn.Touch(0, from + by * ((float)i / frames)); StandIn.Frame(); }
        StandIn.Touch(0, null); StandIn.Frame();
    }

    public static void Pinch(Vector2 at, float spread)
    {
        Vector2 a = at - new Vector2(100, 0), b = at + new Vector2(100, 0);
        StandIn.Touch(0, a); StandIn.Touch(1, b); StandIn.Frame();
        for (int i = 1; i <= 10; i++)
        {
            // Each finger moves spread/2 outward over 10 frames. A spread of 100 takes the gap
            // from 200 to 300 px.
            Vector2 d = new Vector2(spread / 2f * i / 10f, 0);
            StandIn.Touch(0, a - d); StandIn.Touch(1, b + d); StandIn.Frame();
        }
        StandIn.Touch(0, null); StandIn.Touch(1, null); StandIn.Frame();
    }

    // The active object of that name (or path): the first found, the topmost root first;
    // "name#2" is the second active object of that name.
    public static GameObject Find(string name)
    {
        // The split is at the last '#', so a name may itself hold '#'. The suffix is 1-based, and
        // a non-number throws.
        int n = name.LastIndexOf('#');
        GameObject g = n < 0 ? GameObject.Find(name) : UnityEngine.Object.FindObjectsOfType<GameObject>()
            .Where(x => x.name == name.Substring(0, n)).ElementAtOrDefault(int.Parse(name.Substring(n + 1)) - 1);
        if (g == null) throw new ArgumentException("no active object named " + name);
        return g;
    }

    // Where an object's centre lies on the screen.
    public static Vector2 Centre(string name) => Centre(Find(name));

    static Vector2 Centre(GameObject g)
    {
        if (g.transform is RectTransform r)
        {
            Rect rc = r.rect;
            Vector3 w = r.TransformPoint(rc.center);
            Canvas c = r.GetComponentInParent<Canvas>();
            while (c != null && !c.isRootCanvas) c = c.transform.parent.GetComponentInParent<Canvas>();
            if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay) return w;
            return (c.worldCamera ?? Camera.main).WorldToScreenPoint(w);
        }
        return Camera.main.WorldToScreenPoint(g.transform.position);
    }

    public static string Show(string name)
    {
        GameObject g = name.Contains('#') ? Find(name) : GameObject.Find(name);
        if (g == null)
        {
            g = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(x => x.name == name);
            if (g == null) return name + ": none";
        }
        List<string> lines = new List<string> { $"{g.name}: active {g.activeInHierarchy} (self {g.activeSelf}), at {g.transform.position}, screen {(g.activeInHierarchy ? Centre(g).ToString() : "-")}" };
        foreach (Component c in g.GetComponents<Component>())
        {
            List<string> fields = new List<string>();
            // && binds tighter than ||. The loop takes the component's own type always, then its
            // base types until one is in UnityEngine.
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine" || t == c.GetType(); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.Name.Contains("<")) fields.Add(f.Name + "=" + Value(f.GetValue(c)));
            if (c is Behaviour b) fields.Insert(0, "enabled=" + b.enabled);
            if (c is ParticleSystem ps) fields.Insert(0, "isPlaying=" + ps.isPlaying);
            lines.Add("  " + c.GetType().Name + " { " + string.Join(", ", fields) + " }");
        }
        return string.Join(Environment.NewLine, lines);
    }

    static string Value(object v)
    {
        switch (v)
        {
            case null: return "null";
            case UnityEngine.Object o: return o ? o.name : "null";
            case string s: return "\"" + s + "\"";
            // At most 24 items are shown. Longer arrays end with "...", while other collections
            // are cut without a mark.
            case Array a: return "[" + string.Join(", ", a.Cast<object>().Take(24).Select(Value)) + (a.Length > 24 ? ", ..." : "") + "]";
            case System.Collections.IEnumerable e when !(v is string): return "[" + string.Join(", ", e.Cast<object>().Take(24).Select(Value)) + "]";
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
        }
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
