using System;
using System.IO;
using UnityEngine;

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
}
