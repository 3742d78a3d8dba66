using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: does Unity's part (scenes, frames, clicks) and no more. It loads the Menu scene, then reads typed
/// lines, each what a player's click would do:
///   Type.Method [argument]   calls that public method on the scene's component of that type
///   click Name [right]       sends a left (or right) click to the active object named so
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
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : null;
        if (words[0] == "wait") { Host.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); return; }
        if (words[0] == "quit") { Application.Quit(); return; }
        if (words[0] == "click")
        {
            bool right = rest.EndsWith(" right");
            string name = right ? rest.Substring(0, rest.Length - 6) : rest;
            GameObject go = Host.Find(name);
            if (go == null) { Console.WriteLine("no active object named " + name); return; }
            Host.Click(go, right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
        }
        else
        {
            int dot = words[0].LastIndexOf('.');
            if (dot < 0) { Console.WriteLine("unknown line: " + line); return; }
            Type type = typeof(LocationBase).Assembly.GetType(words[0].Substring(0, dot)) ?? typeof(Host).Assembly.GetType("UnityEngine." + words[0].Substring(0, dot));
            Component target = type == null ? null : Host.FindComponent(type);
            if (target == null) { Console.WriteLine("no " + words[0].Substring(0, dot) + " in the scene"); return; }
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == words[0].Substring(dot + 1) && m.GetParameters().Length == (rest == null ? 0 : 1));
            if (method == null) { Console.WriteLine("no public method " + words[0]); return; }
            object[] arguments = rest == null ? new object[0] : new[] { Convert(rest, method.GetParameters()[0].ParameterType) };
            method.Invoke(target, arguments);
        }
        Host.Frame();
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
