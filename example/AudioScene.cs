using UnityEngine;

/// <summary>
/// What each scene file sets on its AudioManager: the scene's playlist (tracks under Resources/audio/music) and
/// the fade between tracks. The mixer is the blank one the stand-in gives, which keeps the values set on it.
/// </summary>
public static partial class Scenes
{
    static partial void AudioData(GameObject audio)
    {
        var manager = audio.GetComponent<AudioManager>();
        var playlist = MenuGet<System.Collections.Generic.List<string>>(manager, "_playlist");
        if (Application.loadedLevelName == "Menu")
        {
            playlist.Add("audio/music/main_theme");
        }
        else
        {
            playlist.Add("audio/music/location_theme_1");
            playlist.Add("audio/music/location_theme_2");
        }
        MenuSet(manager, "_musicChangeFadeTime", 0.5f);
    }
}
