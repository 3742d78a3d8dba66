using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part (scenes, frames, clicks) and no more. It loads the Menu scene, then reads typed
/// lines, each what a player's click would do:
///   Type.Method [arguments]  calls that public (or static) method on the scene's component of that type (a result is printed)
///   click Name [right]       sends a left (or right) click to the active object named so
///   set Name value           sets a toggle, slider or input field, as the player does before its handler runs
///   mouse X Y                moves the mouse there and presses the left button
///   key K                    presses the key K (a KeyCode name)
///   focus                    the window loses the focus and gets it again (OnApplicationFocus)
///   show Name                prints the object's text, colour and alpha
///   wait S                   runs S seconds of frames
///   quit                     Application.Quit
/// Argument: the folder that keeps the profiles (default: ./player-data).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.GetFullPath(args.Length > 0 ? args[0] : "player-data");
        Scenes.Start(data);
        Host.LoadScene("Menu");
        Host.Run(0.5f);
        Console.WriteLine("[scene] " + Application.loadedLevelName);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Console.WriteLine("[scene] " + Application.loadedLevelName);
        }
    }

    static void Do(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait": Host.Run(float.Parse(words[1], Invariant)); return;
            case "quit": Application.Quit(); return;
            case "show": Show(words[1]); return;
            case "focus": Host.Focus(false); Host.Focus(true); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], Invariant), float.Parse(words[2], Invariant), 0);
                Input.PressMouseButton(0);
                break;
            case "click":
                GameObject go = Active(words[1]);
                if (go != null) Host.Click(go, words.Length > 2 && words[2] == "right" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
                break;
            case "set": Set(words[1], string.Join(" ", words.Skip(2))); break;
            default: Call(words); break;
        }
        Host.Frame();
    }

    static readonly IFormatProvider Invariant = System.Globalization.CultureInfo.InvariantCulture;

    static GameObject Active(string name)
    {
        GameObject go = Host.Find(name);
        if (go == null) Console.WriteLine("no active object named " + name);
        return go;
    }

    /// <summary>What the player sets on a control: a toggle's isOn, a slider's value or an input field's text.</summary>
    static void Set(string name, string value)
    {
        GameObject go = Active(name);
        if (go == null) return;
        if (go.GetComponent<Toggle>() != null) go.GetComponent<Toggle>().isOn = bool.Parse(value);
        else if (go.GetComponent<Slider>() != null) go.GetComponent<Slider>().value = float.Parse(value, Invariant);
        else if (go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = value;
        else Console.WriteLine(name + " is no toggle, slider or input field");
    }

    /// <summary>Prints what the player sees of an object: its text and colour, its canvas group's alpha.</summary>
    static void Show(string name)
    {
        GameObject go = Active(name);
        if (go == null) return;
        Text text = go.GetComponent<Text>();
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        Console.WriteLine(name + ": active" + (text != null ? ", text \"" + text.text + "\", colour " + text.color : "")
            + (group != null ? ", alpha " + group.alpha : ""));
    }

    static void Call(string[] words)
    {
        int dot = words[0].LastIndexOf('.');
        if (dot < 0) { Console.WriteLine("unknown line: " + string.Join(" ", words)); return; }
        string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
        Type type = typeof(LocationBase).Assembly.GetType(typeName) ?? typeof(Host).Assembly.GetType("UnityEngine." + typeName);
        Component target = type == null ? null : Host.FindComponent(type);
        if (target == null) { Console.WriteLine("no " + typeName + " in the scene"); return; }
        int given = words.Length - 1;
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
            .Where(m => m.Name == methodName && m.GetParameters().Length >= given && m.GetParameters().Skip(given).All(p => p.IsOptional))
            .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
        if (method == null) { Console.WriteLine("no public method " + words[0] + " taking " + given + " argument(s)"); return; }
        ParameterInfo[] parameters = method.GetParameters();
        object[] arguments = parameters.Select((p, i) => i < given ? Convert(words[i + 1], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(target, arguments);
        if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
    }

    /// <summary>An argument as typed: a number, word or enum value, or an object's name for a GameObject or component.</summary>
    static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(GameObject)) return Active(text);
        if (typeof(Component).IsAssignableFrom(type))
            return Active(text)?.GetComponentsInChildren<Component>(true).FirstOrDefault(type.IsInstanceOfType);
        return System.Convert.ChangeType(text, type, Invariant);
    }
}
