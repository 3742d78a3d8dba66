using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the world as the example does, with the profiles kept in a fresh temporary folder.</summary>
public static class World
{
    public static string Start()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Scenes.Start(data);
        return data;
    }

    /// <summary>Loads a scene through the stand-in and runs its first frames.</summary>
    public static T Load<T>(string scene, float seconds = 0.1f) where T : Component
    {
        Host.LoadScene(scene);
        Host.Run(seconds);
        return (T)Host.FindComponent(typeof(T));
    }

    public static bool Checked(string gamepoint) { return GamepointManager.Instance.Checked(gamepoint); }

    /// <summary>The names of the items in the inventory's slots, in slot order.</summary>
    public static string[] Held() { return UIController.Instance.UIInventoryController._slots.Where(s => s.Item != null).Select(s => s.Item.name).ToArray(); }

    /// <summary>Clicks the active object of that name, then runs the given time.</summary>
    public static void Click(string name, float seconds = 0.1f)
    {
        GameObject go = Host.Find(name);
        Assert.True(go != null, "no active object " + name);
        Host.Click(go);
        Host.Run(seconds);
    }

    /// <summary>What the action prints.</summary>
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
