// The start: it plays the engine's part on the stand-in in stubs/UnityEngine, lays out ExampleScene
// and runs the commands typed on standard input, one a line, until input ends (see the README).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

// With no text file named, it prints usage and stops before building anything.
if (args.Length == 0)
{
    Console.WriteLine("usage: dotnet run --project example -- TEXTFILE");
    return;
}
// Invariant culture makes float.Parse read "0.5" and makes floats print with a dot on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// These handlers print scene loads and quitting as they happen.
SceneManager.sceneLoaded += index => Console.WriteLine("scene " + index);
Application.quitting += () => Console.WriteLine("quit");
ExampleScene.Build(File.ReadAllText(args[0]));

string line;
while ((line = Console.ReadLine()) != null)
{
    // A word is a quoted run or a run of non-spaces, with the quotes trimmed: show "Main Camera"
    // name gives show, Main Camera and name.
    var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
    if (words.Length == 0) continue;
    // A failing command, including an exception re-thrown from a script by Engine.Call, is printed
    // with its line, and reading goes on.
    try { Run(words); }
    catch (Exception e) { Console.WriteLine($"{line}: {e.Message}"); }
}

static void Run(string[] w)
{
    switch (w[0])
    {
        case "frame":
            // The command frame 10 0.5 steps ten frames of half a second; a bare frame steps one
            // frame of 0.02.
            int count = w.Length > 1 ? int.Parse(w[1]) : 1;
            float seconds = w.Length > 2 ? float.Parse(w[2]) : 0.02f;
            for (int i = 0; i < count; i++) Engine.Frame(seconds);
            break;
        case "key":
            // The key name must match a KeyCode member exactly; the press is seen in the next
            // frame only.
            Input.PressKey(Enum.Parse<KeyCode>(w[1]));
            break;
        case "axis":
            Input.SetAxis(w[1], float.Parse(w[2]));
            break;
        case "enter":
        case "stay":
        case "leave":
            var message = w[0] == "enter" ? "OnTriggerEnter2D" : w[0] == "stay" ? "OnTriggerStay2D" : "OnTriggerExit2D";
            // The trigger message carries the player's collider, whatever the target object.
            Find(w[1]).SendMessage(message, Find("Player").GetComponent<Collider2D>());
            break;
        case "click":
            // w[2] names the method; w[3], if given, is a file whose text is passed as a
            // TextAsset, otherwise null is passed.
            Find(w[1]).SendMessage(w[2], w.Length > 3 ? new TextAsset(File.ReadAllText(w[3])) : null);
            break;
        case "set":
            var (script, member) = Member(Find(w[1]), w[2]);
            var field = member as FieldInfo ?? throw new MissingFieldException($"{w[2]} is not a field");
            // Enums parse by member name and other types go through Convert.ChangeType, so a field
            // of a type with no string conversion, such as GameObject, throws and the loop reports
            // it.
            field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, w[3]) : Convert.ChangeType(w[3], field.FieldType));
            break;
        case "show":
            var (owner, shown) = Member(Find(w[1]), w[2]);
            Console.WriteLine($"{w[1]} {w[2]} = {Show(shown is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)shown).GetValue(owner))}");
            break;
        default:
            throw new ArgumentException("unknown command " + w[0]);
    }
}

// An object by its name, active or not, as long as it is loaded; "Player" names the player.
static GameObject Find(string name)
{
    // Unlike GameObject.Find, this also finds inactive objects, so hidden panels can be shown and
    // set.
    string wanted = name == "Player" ? ExampleScene.PlayerName : name;
    return Engine.objects.FirstOrDefault(g => g.name == wanted) ?? throw new ArgumentException("no object " + name);
}

// A public field or property of the object or of one of its components.
static (object, MemberInfo) Member(GameObject obj, string name)
{
    // The object itself is searched before its components, which come in the order they were
    // added, and the first match wins: tag or name resolves on the GameObject.
    foreach (var owner in new object[] { obj }.Concat(obj.GetComponents<Component>()))
        foreach (var member in owner.GetType().GetMember(name))
            if (member is FieldInfo || member is PropertyInfo) return (owner, member);
    throw new MissingMemberException($"{obj.name} has no {name}");
}

// Case order matters: GameObject must come before Object, and string before IEnumerable, which
// would split it into characters; arrays such as a Bar list their names.
static string Show(object value) => value switch
{
    null => "null",
    GameObject g => g.activeSelf ? "active" : "inactive",
    UnityEngine.Object o => o.name,
    string s => s,
    IEnumerable items => string.Join(", ", items.Cast<object>().Select(Show)),
    _ => value.ToString(),
};
