using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Unity's part of the start, as the scene files and the Resources folder would give it: the scenes with the
/// components they are made of, and the prefabs, sounds and films the scripts load. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>The src folder, which plays the part of Unity's Assets folder (Application.dataPath).</summary>
    public static string FindDataPath([CallerFilePath] string here = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "src"));
    }

    /// <summary>Starts the world anew with the profiles kept in the given folder, and registers the scenes.</summary>
    public static void Start(string persistentDataPath)
    {
        Host.Reset(FindDataPath(), persistentDataPath);
        Host.RegisterScene("Menu", typeof(UIMenuController), typeof(AudioManager));
        // Each location, hidden-object scene and mini-game is a scene named like its own component, holding the
        // UI root (whose UIController carries the HUD controllers) and the audio manager.
        foreach (Type type in typeof(LocationBase).Assembly.GetTypes().Where(t => typeof(LocationBase).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(LocationBase)))
            Host.RegisterScene(type.Name, typeof(UIController), typeof(AudioManager), type);
        Host.RegisterResource("Prefabs/UI/UI", path => Host.MakePrefab("UI", typeof(UIController)));
        Host.RegisterResource("Prefabs/Items", path => Host.MakePrefab(Path.GetFileName(path), typeof(UIInventoryItem)));
        Host.RegisterResource("Prefabs/Cutscenes", path => Host.MakePrefab(Path.GetFileName(path), typeof(Cutscene)));
        Host.RegisterResource("audio", path => AudioClip.CreateBlank(Path.GetFileName(path), 1f));
        Host.RegisterResource("Video", path => new MovieTexture());
    }
}
