using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Unity's part of the start, as the scene files and the Resources folder would give it: the scenes with the
/// components they are made of, and the prefabs, sounds and films the scripts load. Art is blank.
/// </summary>
public static partial class Scenes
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
        Host.RegisterScene("Menu", roots => { AudioData(roots[1]); MenuData(roots[0]); }, typeof(UIMenuController), typeof(AudioManager));
        // Each location, hidden-object scene and mini-game is a scene named like its own component, holding the
        // UI root (whose UIController carries the HUD controllers) and the audio manager.
        foreach (Type type in typeof(LocationBase).Assembly.GetTypes().Where(t => typeof(LocationBase).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(LocationBase)))
            RegisterLocation(type.Name, type);
        // Scenes whose own component is named otherwise.
        RegisterLocation("Loc_04_MG_Piano", typeof(Loc_04_Piano));
        // Hidden-object scenes of two rounds, whose own component switches between the rounds.
        foreach (Type type in new[] { typeof(Loc_08_HO), typeof(Loc_12_HO), typeof(Loc_15_HO), typeof(Loc_20_HO) }) RegisterLocation(type.Name, type);
        // The board game's scene: its Frog draws the board, the description of the HO scene named here and Skip.
        Host.RegisterScene("Frog", roots => Frog.sceneName = "Frog", typeof(Frog));
        Host.RegisterResource("Common/HO_game/HoSkin", path => new GUISkin());
        Host.RegisterResource("Common/HO_game/Graphics/HO_board", path => new Texture2D());
        Host.RegisterResource("Prefabs/UI/UI", path => UI(Host.MakePrefab("UI", typeof(UIController))));
        Host.RegisterResource("Prefabs/Items", path => ItemData(UiItemPrefab(Path.GetFileName(path))));
        Host.RegisterResource("Prefabs/Cutscenes", path => Host.MakePrefab(Path.GetFileName(path), typeof(Cutscene)));
        Host.RegisterResource("audio", path => AudioClip.CreateBlank(Path.GetFileName(path), 1f));
        Host.RegisterResource("Video", path => new MovieTexture());
    }

    static void RegisterLocation(string name, Type type)
    {
        Host.RegisterScene(name, roots => { UI(roots[0]); AudioData(roots[1]); SceneData(roots[2]); }, typeof(UIController), typeof(AudioManager), type);
    }

    static GameObject ItemData(GameObject item)
    {
        ZoomToolData(item);
        return item;
    }

    static GameObject UI(GameObject root)
    {
        UiData(root);
        HudData(root);
        CutsceneData(root);
        return root;
    }

    static void SceneData(GameObject scene)
    {
        LocationData(scene);
        LocationsAData(scene);
        LocationsBData(scene);
        // A scene that is or holds a hidden-object part (Loc_10's text) gets the UI root's hidden-object panels.
        if (scene.GetComponentInChildren<HOBase>(true) != null || scene.name.Contains("_HO")) HoData(scene);
        MinigameData(scene);
    }

    // What each scene file would set, filled in by the parts below (each in its own file).
    static partial void AudioData(GameObject audio);
    static partial void MenuData(GameObject menu);
    static partial void UiData(GameObject ui);
    static partial void HudData(GameObject ui);
    static partial void CutsceneData(GameObject ui);
    static partial void LocationData(GameObject location);
    static partial void LocationsAData(GameObject location);
    static partial void LocationsBData(GameObject location);
    static partial void HoData(GameObject scene);
    static partial void MinigameData(GameObject scene);
    static partial void ZoomToolData(GameObject item);
}
