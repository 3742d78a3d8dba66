using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The HUD, part 2: texts from the language file and the board's XML; music, ambient loops and one-shot sounds.</summary>
public class Hud2SoundTextTests
{
    static AmbientAudioSource Ambient(string name)
    {
        return AudioManager.Instance.ambientAudioSources.FirstOrDefault(a => a._audioName == name);
    }

    [Fact]
    public void LabelsAndLookupsShowTheLanguageFilesTextOrTheKey()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        GamepointManager.Instance.Check("loc01_start_intro_1");
        World.Load<Loc_01>("Loc_01", 1f);
        Assert.Equal("Would you like to play with the tutorial?", Host.Find("TutorialAskText").GetComponent<Text>().text);
        var language = UIController.Instance.LocalizationManager.LanguageManager;
        Assert.Equal("Skip the tutorial", language.GetTextValue("id_popup_tutorial_skip"));
        Assert.Equal("id_no_such_text", language.GetTextValue("id_no_such_text"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FrogShowsTheDescriptionFromItsXmlAndItsSkipPressWins()
    {
        World.Start();
        World.Load<Frog>("Frog");
        Assert.Contains("_curText = Find the objects shown on the board.", World.Printed(() => Frog.Description("Board")));
        Input.mousePosition = new Vector3(100, 1040, 0);             // a press beside Skip
        Input.PressMouseButton(0);
        Host.Run(0.1f);
        Assert.False(Frog.win);
        Input.mousePosition = new Vector3(1800, 1040, 0);            // Skip, 20-60 px below the top right
        Input.PressMouseButton(0);
        Host.Run(0.1f);
        Assert.True(Frog.win);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MusicPlaysThePlaylistInOrderAndKeepsItsTrackIntoTheNextScene()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        World.Load<Loc_07>("Loc_07", 0.2f);
        AudioManager manager = AudioManager.Instance;
        AudioSource music = manager.GetComponents<AudioSource>().First(s => s.outputAudioMixerGroup.name == "Music");
        Assert.Equal("location_theme_1", music.clip.name);
        Host.Run(1.5f);
        Assert.Equal("location_theme_2", music.clip.name);

        UIController.Instance.GoTo("Loc_03");
        Host.Run(1.5f);
        Assert.Equal("Loc_03", Application.loadedLevelName);
        Assert.Same(manager, AudioManager.Instance);
        Assert.Single(Host.Roots(), g => g.GetComponent<AudioManager>() != null);
        Assert.True(music.isPlaying);
        Assert.Empty(Host.Errors);

        // A first scene whose manager has an empty playlist plays nothing but still sets the profile's volumes.
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        ProfileManager.Instance.CurrentProfile.music_volume = -20f;
        Host.LoadScene("Loc_07");
        ((List<string>)typeof(AudioManager).GetField("_playlist", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.FindComponent(typeof(AudioManager)))).Clear();
        Host.Run(0.2f);
        Assert.True(AudioManager.Instance.audioMixer.GetFloat("MusicVolume", out float volume) && volume == -20f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AmbientLoopsPlayForEverOrAtRandomIntervalsAfterTheirDelay()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        GamepointManager.Instance.Check("loc03_dialog_harlequin");
        World.Load<Loc_03>("Loc_03", 1f);
        AmbientAudioSource back = Ambient("audio/Loc_03_back");
        Assert.True(back._audioSource.isPlaying && back._audioSource.loop);
        Assert.Equal("Ambient", back._audioSource.outputAudioMixerGroup.name);
        AmbientAudioSource leaves = Ambient("audio/ambience_add_leaves");
        Assert.False(leaves._audioSource.isPlaying);
        Host.Run(9.5f);
        Assert.True(leaves._audioSource.isPlaying);
        Assert.Equal(1f, leaves._audioSource.volume);
        Host.Run(1.5f);
        Assert.False(leaves._audioSource.isPlaying);
        // The next time comes 20 to 30 seconds after the first.
        Host.Run(17.5f);
        Assert.False(leaves._audioSource.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AOneShotSoundPlaysOnItsGroupOnceAndIsRemovedAfterItsClip()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        World.Load<Loc_07>("Loc_07", 0.2f);
        AudioManager manager = AudioManager.Instance;
        manager.CreateSoundAudioSource("audio/item_take", 0.8f);
        manager.CreateSoundAudioSource("audio/item_take", 0.8f);
        manager.CreateSoundAudioSource("audio/voice_xela_1", 1f, true);
        Assert.Equal(2, manager.soundAudioSources.Count);
        Assert.Equal("Effects", manager.soundAudioSources[0]._audioSource.outputAudioMixerGroup.name);
        Assert.Equal(0.8f, manager.soundAudioSources[0]._audioSource.volume);
        Assert.Equal("Voice", manager.soundAudioSources[1]._audioSource.outputAudioMixerGroup.name);
        Host.Run(1.1f);
        Assert.Empty(manager.soundAudioSources);
        Assert.Empty(manager.GetComponents<SoundAudioSource>());
        Assert.Empty(Host.Errors);
    }
}
