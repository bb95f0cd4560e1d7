/*
 * Sets Screen from a WIDTHxHEIGHT first argument, builds the scene, then runs each input line as a
 * command. Run finds the object named by the longest run of leading words. It then prints that
 * object's tree, switches it on or off, or calls a public method on it by reflection. A failing
 * command prints its exception and the loop goes on.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Does Unity's part: loads the scene, then delivers the clicks and clip ends typed on standard input.
string[] size = (args.Length > 0 ? args[0] : "1536x2048").Split('x');
// This must be set before Scene.Load, because UIManager.Awake reads the ratio when the scene
// switches on: 2048 / 1536 ≈ 1.33 gives ipad.
Screen.width = int.Parse(size[0]);
Screen.height = int.Parse(size[1]);
Scene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line == "" || line.StartsWith("#"))
    {
        continue;
    }
    Console.WriteLine("> " + line);
    try
    {
        Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine($"{e.GetType().Name}: {e.Message}");
    }
}

// "<path> <Method> [argument]", "show <path>" or "show GameData". A path may hold spaces: the longest
// run of words that names an object is taken.
static void Run(string line)
{
    if (line == "show GameData")
    {
        foreach (var field in typeof(GameData).GetFields().Where(f => f.Name != "data"))
        {
            // Static fields are read with no target, and instance fields are read from the current
            // puzzle.
            object value = field.GetValue(field.IsStatic ? null : GameData.data);
            Console.WriteLine($"{field.Name} = {(value is int[] grid ? string.Join(",", grid) : value)}");
        }
        return;
    }
    bool show = line.StartsWith("show ");
    string[] words = (show ? line.Substring(5) : line).Split(' ');
    int n = words.Length;
    GameObject go = null;
    // This tries all the words, then drops one from the end each round. For "Canvas/ContinuePanel
    // NewGameButton" the whole line names nothing, so n falls to 1.
    while (n > 0 && (go = Scene.Find(string.Join(" ", words, 0, n))) == null)
    {
        n--;
    }
    if (go == null)
    {
        Console.WriteLine("no object " + words[0]);
    }
    else if (show)
    {
        Show(go, "");
    }
    else if (n < words.Length && words[n] == "SetActive")
    {
        go.SetActive(bool.Parse(words[n + 1]));
    }
    else
    {
        string name = n < words.Length ? words[n] : "";
        string argument = string.Join(" ", words.Skip(n + 1));
        foreach (var component in go.GetComponents<Component>())
        {
            // An overloaded name throws AmbiguousMatchException, which the loop prints.
            MethodInfo method = component.GetType().GetMethod(name);
            if (method != null)
            {
                var parameters = method.GetParameters();
                // Every parameter gets the same argument text converted to its type, and a method
                // with no parameters gets an empty array.
                object[] values = parameters.Select(p => Convert.ChangeType(argument, p.ParameterType)).ToArray();
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
                return;
            }
        }
        Console.WriteLine($"no method {name} on {go.name}");
    }
}

static void Show(GameObject go, string indent)
{
    // on/off is activeSelf, not activity in the hierarchy, and components whose text is empty are
    // left out.
    Console.WriteLine($"{indent}{go.name} {(go.activeSelf ? "on" : "off")}: {string.Join("; ", go.GetComponents<Component>().Select(c => c.ToString()).Where(s => s != ""))}");
    for (int i = 0; i < go.transform.childCount; i++)
    {
        Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
