// The console host: starts the game the way the Unity player does and turns typed commands into a
// player's button presses and contacts. See the README for the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static void Main(string[] args)
    {
        // Numbers the host and the game print or parse through the current culture always use a
        // decimal point, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Start(args.Length > 0 ? args[0] : "Splash");
        string line;
        // The host stops when the game quits, when input ends or when it reads "quit".
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
    }

    public static void Start(string scene)
    {
        // Scenes are registered only once, so a second Start does not add the five scenes again.
        if (Engine.scenes.Count == 0) Scenes.Register();
        Engine.Load(Engine.scenes.FindIndex(s => s.name == scene));
    }

    /// <summary>Runs one command; a mistyped one prints an error.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only an unknown command, a missing argument, a bad number or an object that cannot be
        // found is caught. Any other exception from the game ends the host.
        try
        {
            switch (words.FirstOrDefault())
            {
                // A blank line splits into no words and is ignored.
                case null: break;
                case "click": Click(words[1]); break;
                case "wait":
                    // Seconds become frames of 0.02 s. For example, "wait 1.9" runs 95 frames. The
                    // wait stops early if the game quits.
                    for (var frames = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); frames > 0 && !Engine.quit; frames--)
                        Engine.Frame();
                    break;
                case "enter": Engine.Enter(Active(words[1]), Active(words[2])); break;
                case "exit": Engine.Exit(Active(words[1]), Active(words[2])); break;
                case "hit": Engine.Hit(Active(words[1]), Active(words[2])); break;
                case "show" when words.Length > 1: Show(words[1]); break;
                case "show":
                    Console.WriteLine($"scene {Engine.scene.name} timeScale {Time.timeScale}");
                    Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.ints.Select(p => $"{p.Key}={p.Value}").Concat(PlayerPrefs.floats.Select(p => $"{p.Key}={p.Value}"))));
                    Console.WriteLine("active " + string.Join(" ", Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
                    break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e) when (e is ArgumentException or IndexOutOfRangeException or FormatException)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>A UI button: the public method on the first active component of that type.</summary>
    static void Click(string target)
    {
        // "GameManager.Next" gives type GameManager and method Next. Without a dot, both parts are
        // the whole target.
        var (type, method) = (target.Split('.')[0], target.Split('.').Last());
        // A disabled Behaviour is skipped. A component that is not a Behaviour always counts.
        var component = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == type && (c is not Behaviour b || b.enabled))
            ?? throw new ArgumentException("no active " + type);
        // Only a public method taking no arguments counts as a button.
        if (component.GetType().GetMethod(method, Type.EmptyTypes) == null) throw new ArgumentException($"no button {target}");
        Engine.Call(component, method);
    }

    /// <summary>
    /// The name is tried before the tag. Both lookups see only active objects.
    /// </summary>
    static GameObject Active(string name) =>
        GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name) ?? throw new ArgumentException("no active object " + name);

    static void Show(string name)
    {
        // Unlike Active, this also finds inactive objects.
        var o = Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
        Console.WriteLine($"{o.name} active={o.activeInHierarchy} tag={o.tag} position={o.transform.position} rotation={o.transform.rotation}");
        foreach (var c in o.GetComponents<Component>().Where(c => c is not Transform))
            Console.WriteLine("  " + State(c));
    }

    /// <summary>A component's type, enabled flag and, for an engine or plug-in part, its public state.</summary>
    static string State(Component c)
    {
        var state = c.GetType().Name + (c is Behaviour b ? " enabled=" + b.enabled : "");
        // A component from any other assembly prints only its type and enabled flag.
        if (c.GetType().Assembly != typeof(Component).Assembly) return state;
        // Members declared on MonoBehaviour or its bases, such as enabled, are left out so they
        // are not printed twice.
        foreach (var m in c.GetType().GetMembers().Where(m => m is FieldInfo or PropertyInfo && !typeof(MonoBehaviour).IsAssignableTo(m.DeclaringType)))
            state += $" {m.Name}={Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c))}";
        return state;
    }

    /// <summary>
    /// The string case comes before IEnumerable because a string is also enumerable and would
    /// otherwise print as a list of characters.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        string s => $"'{s}'",
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
