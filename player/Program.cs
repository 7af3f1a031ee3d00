// The start: plays the Unity player's part. Builds the scenes from the tables, runs the frames and takes the
// user's taps as typed commands (click/key/mouse/wait/show/quit), one a line, from stdin or a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerApp
{
    /// <summary>
    /// The assembly that declares MenuHandler; FindType searches only its types, so `click` can
    /// name any type declared there.
    /// </summary>
    static readonly Assembly project = typeof(MenuHandler).Assembly;

    /// <summary>
    /// BuildScene and the resource loader are handed to EngineHost before Prefabs.Register and the
    /// first LoadScene, so loading "menu" already goes through BuildScene.
    /// </summary>
    public static void Start()
    {
        EngineHost.sceneBuilder = BuildScene;
        EngineHost.prefabSource = SceneKit.LoadResource;
        Prefabs.Register();
        EngineHost.LoadScene("menu");
    }

    /// <summary>
    /// Returns false when no table exists for the name. Only "stage0" to "stage3" pass the stage
    /// test: "stage4" fails the digit range and "stage10" fails the length of 6.
    /// </summary>
    static bool BuildScene(string name)
    {
        SceneKit.Begin();
        if (name == "menu") MenuScene.Build();
        else if (name == "store") StoreScene.Build();
        else if (name.StartsWith("stage") && name.Length == 6 && name[5] >= '0' && name[5] <= '3') StageScenes.Build(name[5] - '0');
        else return false;
        SceneKit.Wire();
        return true;
    }

    // Runs one command; returns what was printed meanwhile (the player's lines and the game's logs).
    public static string Execute(string line)
    {
        // For one command, output goes to both the real console and a StringWriter; finally
        // restores the old writer even when the command throws.
        TextWriter console = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(new Tee(console, captured));
        try
        {
            Console.WriteLine("> " + line);
            Run(line.Trim());
        }
        catch (Exception e)
        {
            // Calls made by `click` go through MethodInfo.Invoke, which wraps exceptions;
            // unwrapping shows the game's own type, message and trace.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            Console.WriteLine(e.StackTrace);
        }
        finally
        {
            Console.SetOut(console);
        }
        return captured.ToString();
    }

    static void Run(string line)
    {
        // At most three words, so for `click` the third keeps its spaces: `click T.M big red`
        // passes "big red". Blank lines and # lines do nothing.
        string[] words = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "click":
                if (words.Length < 2) { Console.WriteLine("error: click Type.Method [arg]"); return; }
                Click(words[1], words.Length > 2 ? words[2] : null);
                return;
            case "key":
                KeyCode key;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) { Console.WriteLine("error: unknown key"); return; }
                EngineHost.PressKey(key);
                // One frame after each key, mouse move or click, so the game reacts before the
                // next command.
                EngineHost.Frame();
                return;
            case "mouse":
                // Split again without the limit so x and y are separate words.
                string[] xy = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length < 3) { Console.WriteLine("error: mouse x y"); return; }
                EngineHost.SetMousePosition(new Vector3(Num(xy[1]), Num(xy[2]), 0));
                EngineHost.Frame();
                return;
            case "wait":
                if (words.Length < 2) { Console.WriteLine("error: wait seconds"); return; }
                EngineHost.Run(Num(words[1]));
                return;
            case "show":
                Show();
                return;
            case "quit":
                EngineHost.quitRequested = true;
                return;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                return;
        }
    }

    /// <summary>
    /// Invariant culture: "0.5" parses alike under any locale; bad text throws and Execute reports
    /// it.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // `click Type.Method [arg]` taps the control wired to Type.Method; `Type[n].Method` picks the n-th active one
    // where a screen holds several (the start items, the store cards).
    static void Click(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        string typeName = dot > 0 ? target.Substring(0, dot) : target, which = null;
        int bracket = typeName.IndexOf('[');
        if (bracket > 0 && typeName.EndsWith("]"))
        {
            // For "Item[2]": bracket 4, length 7, so Substring(5, 1) is "2" and the type name
            // becomes "Item".
            which = typeName.Substring(bracket + 1, typeName.Length - bracket - 2);
            typeName = typeName.Substring(0, bracket);
        }
        Type type = dot > 0 ? FindType(typeName) : null;
        if (type == null) { Console.WriteLine("error: unknown type " + target); return; }
        string methodName = target.Substring(dot + 1);
        Component c = FindActive(type, which);
        if (c == null) { Console.WriteLine("error: no active " + type.Name + (which != null ? "[" + which + "]" : "")); return; }
        MethodInfo method = null;
        // The first method of that name that fits wins: with an argument, at least one parameter
        // and defaults for the rest; without one, defaults for all.
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            ParameterInfo[] ps = m.GetParameters();
            bool fits = arg != null ? ps.Length >= 1 && Rest(ps, 1) : Rest(ps, 0);
            if (m.Name == methodName && fits) { method = m; break; }
        }
        if (method == null) { Console.WriteLine("error: " + type.Name + " has no public " + methodName + (arg != null ? " with one parameter" : " without parameters")); return; }
        ParameterInfo[] pars = method.GetParameters();
        object[] args = new object[pars.Length];
        for (int i = 0; i < pars.Length; i++) args[i] = pars[i].DefaultValue;
        if (arg != null)
        {
            args[0] = Arg(arg, pars[0].ParameterType);
            // Null here means an unhandled parameter type or no matching component; bad int,
            // float, bool or enum text throws instead.
            if (args[0] == null) { Console.WriteLine("error: cannot pass '" + arg + "' as " + pars[0].ParameterType.Name); return; }
        }
        method.Invoke(c, args);
        EngineHost.Frame();
    }

    // The parameters from `from` on all have defaults (the inspector passes nothing for them).
    static bool Rest(ParameterInfo[] ps, int from)
    {
        for (int i = from; i < ps.Length; i++) if (!ps[i].HasDefaultValue) return false;
        return true;
    }

    static object Arg(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
        if (t == typeof(float)) return Num(s);
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (typeof(Component).IsAssignableFrom(t)) return FindActive(t, s);   // the n-th active one, or the one on the object of that name
        return null;
    }

    static Type FindType(string name)
    {
        // The first match in GetTypes order wins when two types share a short name.
        foreach (Type t in project.GetTypes())
            if (t.Name == name || t.FullName == name) return t;
        return null;
    }

    // The active component of that type, in hierarchy order; `which` picks by index or object name.
    static Component FindActive(Type type, string which)
    {
        int index = -1, n = 0;
        // Numeric `which` counts only components passing both checks: "1" returns the second such
        // one. Other text leaves index at -1 and matches by name or path.
        if (which != null && !int.TryParse(which, out index)) index = -1;
        foreach (GameObject go in Hierarchy())
        {
            if (!go.activeInHierarchy) continue;
            Component c = go.GetComponent(type);
            // Only Behaviours can be disabled; other components count whenever their object is
            // active.
            if (c == null || (c is Behaviour b && !b.enabled)) continue;
            if (which == null || (index >= 0 ? n++ == index : go.name == which || EngineHost.PathOf(go) == which)) return c;
        }
        return null;
    }

    static List<GameObject> Hierarchy()
    {
        List<GameObject> all = new List<GameObject>();
        foreach (GameObject go in EngineHost.AllObjects)
            if (go.transform.parent == null) SceneKit.Walk(go, all);
        return all;
    }

    // The screen: the scene's name and the texts one sees (active, not faded out, on the screen), in hierarchy order.
    static void Show()
    {
        Console.WriteLine("scene: " + EngineHost.currentScene);
        foreach (GameObject go in Hierarchy())
        {
            if (!go.activeInHierarchy) continue;
            Text t = go.GetComponent<Text>();
            // Alpha of 0.01 or less counts as faded out; blank texts and objects OnScreen rejects
            // are skipped too.
            if (t != null && t.enabled && t.color.a > 0.01f && !string.IsNullOrWhiteSpace(t.text) && SceneKit.OnScreen(go)) Console.WriteLine(EngineHost.PathOf(go) + ": " + t.text);
        }
    }

    /// <summary>
    /// Each char and string goes to both writers; Encoding and Flush use only the first.
    /// </summary>
    sealed class Tee : TextWriter
    {
        readonly TextWriter a, b;
        public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
        public override Encoding Encoding { get { return a.Encoding; } }
        public override void Write(char value) { a.Write(value); b.Write(value); }
        public override void Write(string value) { a.Write(value); b.Write(value); }
        public override void WriteLine(string value) { a.WriteLine(value); b.WriteLine(value); }
        public override void Flush() { a.Flush(); }
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        PlayerApp.Start();
        string line;
        // Ends at end of input or once `quit` set the flag; the Tee already printed what Execute
        // returns.
        while (!EngineHost.quitRequested && (line = input.ReadLine()) != null)
            PlayerApp.Execute(line);
        return 0;
    }
}
