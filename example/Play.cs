// The start. It does the host's part of Unity and no more: it builds the scenes in code (Scenes.cs),
// runs frames on the stand-in in stubs/, and takes the player's keys, 2D contacts and UI clicks as
// typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;

public partial class Play
{
    public const float Step = 1f / 50;

    /// <summary>What each UI control does when clicked or set, as the scene wires it.</summary>
    readonly Dictionary<GameObject, Action<string>> controls = new Dictionary<GameObject, Action<string>>();

    public Play()
    {
        StandIn.Reset();
        StandIn.SceneLoader = name => (name == "TitleScene" ? (Action)TitleScene : SampleScene)();
        UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
        // The first frame loads the title, the second starts it.
        StandIn.Frame(Step);
        StandIn.Frame(Step);
    }

    public static void Main()
    {
        var play = new Play();
        for (string line; !StandIn.QuitCalled && (line = Console.ReadLine()) != null;)
        {
            string output = play.Do(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A name may hold spaces ("Main Camera"), but not a clicked control's, which a value may follow.
        string command = words.FirstOrDefault(), name = string.Join(" ", words.Skip(1));
        var player = Named("Player");
        switch (command)
        {
            case null:
                return "";
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / Step); i++) StandIn.Frame(Step);
                return "";
            case "press" or "hold" or "release" when Enum.TryParse(name, out KeyCode key):
                StandIn.SetKey(key, command != "release");
                StandIn.Frame(Step);
                if (command == "press") StandIn.SetKey(key, false);
                return "";
            case "enter" or "leave" or "touch" or "untouch" when player != null && Named(name) is GameObject other:
                StandIn.Touch(player, other, command is "enter" or "leave", command is "enter" or "touch");
                StandIn.Frame(Step);
                return "";
            case "click" when words.Length > 1:
                var control = GameObject.Find(words[1]);
                if (control == null || !controls.TryGetValue(control, out var act)) return words[1] + " is not an active control";
                try
                {
                    act(words.ElementAtOrDefault(2));
                }
                catch (Exception e) when (e is FormatException or ArgumentNullException)
                {
                    break;
                }
                StandIn.Frame(Step);
                return "";
            case "show" when name == "":
                return $"scene {StandIn.ActiveScene}, screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}";
            case "show" when Named(name) is GameObject shown:
                return Show(shown);
        }
        return "can't read: " + line;
    }

    static GameObject Named(string name) => StandIn.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>The object's name, active flag, position and scale, then Type.member=value for each component.</summary>
    static string Show(GameObject o)
    {
        var lines = new List<string> { o.name, $"active={o.activeSelf}", $"position={Text(o.transform.position)}", $"scale={Text(o.transform.localScale)}" };
        foreach (var c in o.GetComponents<Component>().Where(c => c is not Transform))
            foreach (var member in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                if (member.DeclaringType != typeof(Component) && member.DeclaringType != typeof(UnityEngine.Object))
                    if (member is FieldInfo field) lines.Add($"{c.GetType().Name}.{field.Name}={Text(field.GetValue(c))}");
                    else if (member is PropertyInfo property) lines.Add($"{c.GetType().Name}.{property.Name}={Text(property.GetValue(c))}");
        return string.Join("\n", lines);
    }

    static string Text(object value) => value switch
    {
        null => "null",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        Vector3 v => $"({Text(v.x)}, {Text(v.y)}, {Text(v.z)})",
        Color c => $"({Text(c.r)}, {Text(c.g)}, {Text(c.b)}, {Text(c.a)})",
        CinemachineBlendDefinition blend => Text(blend.m_Time),
        GameObject o => o.name,
        Component c => c.gameObject.name + "/" + c.GetType().Name,
        string[] lines => string.Join(" | ", lines),
        Dictionary<string, bool> bools => string.Join(" ", bools.Select(b => b.Key + ":" + b.Value)),
        _ => value.ToString(),
    };
}
