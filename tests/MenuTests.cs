/*
 * Drives the Menu scene by calling the menu controller's button handlers directly, then checks the
 * dialogs, labels, profile files and mixer values that result. Each test starts from a fresh
 * temporary profile folder made by World.Start. StartMenu starts the program on a folder and loads
 * the Menu, so a second StartMenu on the same folder acts as a restart that reads the saved
 * profiles back. Host.Run follows each handler call so the timed steps the asserts depend on have
 * passed. Toggles and sliders are set directly, and the handler their change would reach is then
 * called by hand.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>The Menu scene: profiles, difficulty, options, play and quit, through the menu's own handlers.</summary>
public class MenuTests
{
    // ---- start and profiles ----

    [Fact]
    public void FirstStartMakesTheSaveFolderAndOpensTheNewProfileDialogWithoutCancel()
    {
        // With no profile on disk the new-profile dialog opens at once, and its Cancel button is
        // expected to be non-interactable.
        UIMenuController menu = StartMenu(World.Start());

        Assert.True(Directory.Exists(Constants.SavePath));
        Assert.Equal("ProfileDialog", menu.CurrentOpenedDialog.name);
        Assert.False(Host.Find("ButtonNewProfileCancel").GetComponent<Button>().interactable);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ProfileOkCreatesTheProfileFileAndMakesItCurrent()
    {
        UIMenuController menu = StartMenu(World.Start());
        // The dialog opened at start is already showing, so the name can be typed without pressing
        // New Profile first.
        Type("Anna");
        menu.ButtonProfileOk();
        Host.Run(1f);

        Assert.True(File.Exists(Path.Combine(Constants.SavePath, "Anna.xml")));
        // The file is named after the profile, and the new profile becomes current and appears in
        // the PlayerName label.
        Assert.Equal("Anna", ProfileManager.Instance.CurrentProfile.name);
        Assert.Equal("Anna", Label("PlayerName"));
        Assert.Null(menu.CurrentOpenedDialog);
        // After OK the input field is expected to be back at its default text "Player", ready for
        // the next new profile.
        Assert.Equal("Player", Host.FindComponent(typeof(InputField)).GetComponent<InputField>().text);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Both an empty name and a name already used by a saved profile must be refused.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("Anna")]
    public void EmptyOrTakenNameOpensTheBadProfileDialogAndMakesNoProfile(string name)
    {
        UIMenuController menu = StartMenu(World.Start());
        // Anna is made first, so the "Anna" case is a duplicate; in either case the profile count
        // must stay at one.
        CreateProfiles(menu, "Anna");
        menu.ButtonProfile();
        menu.ButtonNewProfile();
        Host.Run(1f);
        Type(name);
        menu.ButtonProfileOk();
        Host.Run(1f);

        Assert.Equal("BadProfileDialog", menu.CurrentOpenedDialog.name);
        Assert.Single(ProfileManager.Instance.GetAllProfilesNames());
    }

    /// <summary>
    /// Six profiles are made through the dialog; the seventh New Profile press must open the max
    /// dialog, and no seventh file may be written.
    /// </summary>
    [Fact]
    public void SeventhProfileOpensTheMaxDialog()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "A", "B", "C", "D", "E", "F");
        menu.ButtonNewProfile();
        Host.Run(1f);

        Assert.Equal("ProfilesMaxDialog", menu.CurrentOpenedDialog.name);
        Assert.Equal(6, Directory.GetFiles(Constants.SavePath, "*.xml").Length);
    }

    [Fact]
    public void SavedProfilesAreListedAfterARestartAndCanBeSelectedAndDeleted()
    {
        string data = World.Start();
        // The first start on the folder makes both profiles; Bob is made last and so is current.
        CreateProfiles(StartMenu(data), "Anna", "Bob");

        // Starting again on the same folder reads the profiles back from their files, and Bob is
        // still current.
        UIMenuController menu = StartMenu(data);
        Assert.Equal("Bob", Label("PlayerName"));
        menu.ButtonProfile();
        Host.Run(1f);
        // List entries are numbered from 1 in saved order, one per profile and none beyond.
        Assert.Equal("Anna", Label("Profile1"));
        Assert.Equal("Bob", Label("Profile2"));
        Assert.Null(Host.Find("Profile3"));
        Assert.True(Host.Find("Profile2").GetComponent<Toggle>().isOn);

        // Tick only sets the toggles; ToggleProfile is then called as the toggle's change would
        // call it, before Select reads which entry is on.
        Tick("Profile1", "Profile2");
        menu.ToggleProfile();
        menu.ButtonSelectProfile();
        Host.Run(1f);
        Assert.Equal("Anna", ProfileManager.Instance.CurrentProfile.name);
        Assert.Equal("Anna", Label("PlayerName"));

        menu.ButtonProfile();
        Host.Run(1f);
        Tick("Profile2", "Profile1");
        menu.ToggleProfile();
        // Deleting takes two steps, Delete and then the confirming OK; only after both is Bob gone
        // from the names and the list.
        menu.ButtonDeleteProfile();
        Host.Run(1f);
        menu.ButtonDeleteOk();
        Host.Run(1f);
        Assert.Equal(new[] { "Anna" }, ProfileManager.Instance.GetAllProfilesNames());
        Assert.Null(Host.Find("Profile2"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AProfilesProgressComesBackFromItsFileAfterARestart()
    {
        string data = World.Start();
        CreateProfiles(StartMenu(data), "Anna");
        Profile anna = ProfileManager.Instance.CurrentProfile;
        // Each kind of progress field is set, saved and compared after a restart, so any field
        // left out of the XML round trip fails here.
        anna.checkedGamepoints.Add("loc01_zm01_add_item_tiara");
        anna.Locations.Add("Loc_02");
        anna.Hogs.Add(new Hog("Loc_02_HO", new System.Collections.Generic.List<string> { "fan" }));
        anna.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_key", count = 2 });
        anna.tutorial = 2;
        anna.SaveXml();

        StartMenu(data);
        Profile loaded = ProfileManager.Instance.CurrentProfile;
        Assert.Equal("Anna", loaded.name);
        Assert.Equal(new[] { "loc01_zm01_add_item_tiara" }, loaded.checkedGamepoints);
        Assert.Equal(new[] { "Loc_02" }, loaded.Locations);
        // The hog with id Loc_02_HO must come back holding exactly one item id, fan.
        Assert.Equal("fan", Assert.Single(Assert.Single(loaded.Hogs, h => h.hogId == "Loc_02_HO").itemsId));
        Assert.Equal(2, Assert.Single(loaded.InventoryList).count);
        Assert.Equal(2, loaded.tutorial);
    }

    // ---- difficulty and play ----

    [Fact]
    public void PlayWithoutDifficultyAsksFirstThenThePresetIsAppliedAndLoc01Starts()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "Anna");
        // A fresh profile has no difficulty, so Play opens the difficulty dialog instead of
        // loading a scene.
        menu.ButtonPlay();
        Host.Run(1f);
        Assert.Equal("DifficultyDialog", menu.CurrentOpenedDialog.name);

        // Hard is ticked and the other presets unticked; SelectMenu applies it, which must save
        // difficulty 3 with glints off and a 120 second hint slider, then start Loc_01.
        Tick("Hard", "Easy", "Advanced", "Custom");
        Host.FindComponent(typeof(UIDifficulty)).GetComponent<UIDifficulty>().SelectMenu();
        Host.Run(1.5f);

        Assert.Equal("Loc_01", Application.loadedLevelName);
        Profile saved = Profile.LoadXML("Anna");
        Assert.Equal(3, saved.Difficulty);
        Assert.False(saved._glints);
        Assert.Equal(120f, saved._hint_slider);
    }

    [Fact]
    public void ASelectedProfileWithoutDifficultyStartsPlayOnceItChoosesOne()
    {
        string data = World.Start();
        CreateProfiles(StartMenu(data), "Anna", "Bob");
        // Bob, the current profile, gets difficulty 2 and is saved, so after the restart only Anna
        // still lacks one.
        ProfileManager.Instance.CurrentProfile.Difficulty = 2;
        ProfileManager.Instance.CurrentProfile.SaveXml();
        UIMenuController menu = StartMenu(data);
        menu.ButtonProfile();
        Host.Run(1f);
        Tick("Profile1");
        menu.ToggleProfile();
        // Anna is selected and Play pressed straight away, so the difficulty asked for is hers,
        // not Bob's.
        menu.ButtonSelectProfile();
        menu.ButtonPlay();
        Host.Run(1.5f);
        Tick("Hard");
        Host.FindComponent(typeof(UIDifficulty)).GetComponent<UIDifficulty>().SelectMenu();
        Host.Run(1.5f);

        Assert.Equal("Loc_01", Application.loadedLevelName);
        Assert.Equal(3, Profile.LoadXML("Anna").Difficulty);
    }

    [Fact]
    public void ADifficultyDialogLeftWithoutChoosingIsAskedAgainOnPlay()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "Anna");
        menu.ButtonPlay();
        Host.Run(1f);
        // The difficulty dialog is left by its Cancel, and the Options component's Cancel is
        // called as well before Play is pressed again.
        menu.ButtonDifficultyCancel();
        Host.Run(1f);
        ((Options)Host.FindComponent(typeof(Options))).ButtonOptionsCancel();
        Host.Run(1f);
        menu.ButtonPlay();
        Host.Run(1.5f);

        // The scene must still be Menu with the difficulty dialog open again, because the
        // profile's difficulty stayed 0.
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("DifficultyDialog", menu.CurrentOpenedDialog.name);
        Assert.Equal(0, ProfileManager.Instance.CurrentProfile.Difficulty);
    }

    [Fact]
    public void PlayLoadsTheProfilesSavedScene()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "Anna");
        // Any nonzero difficulty skips the dialog, and Play loads the scene name stored in
        // currentScene.
        ProfileManager.Instance.CurrentProfile.Difficulty = 2;
        ProfileManager.Instance.CurrentProfile.currentScene = "Loc_07";
        menu.ButtonPlay();
        Host.Run(1.5f);

        Assert.Equal("Loc_07", Application.loadedLevelName);
    }

    [Fact]
    public void CustomDifficultyOnAFreshProfileIsSavedAsCustomAndStartsPlay()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "Anna");
        menu.ButtonPlay();
        Host.Run(1f);
        // Custom opens its own dialog; Tick with null ticks nothing and only unticks Glints and
        // Skip.
        menu.ButtonOpenDifficultyCustom();
        Host.Run(1f);
        Tick(null, "Glints", "Skip");
        // The slider is set directly, so UpdateSliderText is called by hand; for 45 the hint label
        // reads " 45 sec. )".
        Host.Find("HintSlider").GetComponent<Slider>().value = 45f;
        var custom = (UIDifficultyCustom)Host.FindComponent(typeof(UIDifficultyCustom));
        custom.UpdateSliderText();
        Assert.Equal(" 45 sec. )", Label("HintText"));
        custom.SelectMenu();
        Host.Run(1.5f);

        Profile saved = Profile.LoadXML("Anna");
        // Custom is saved as difficulty 4, with glints and skip off, the untouched hint still on
        // and the 45 second slider.
        Assert.Equal(4, saved.Difficulty);
        Assert.False(saved._glints);
        Assert.False(saved._skip);
        Assert.True(saved._hint);
        Assert.Equal(45f, saved._hint_slider);
        Assert.Equal("Loc_01", Application.loadedLevelName);
    }

    // ---- options, cursor, quit ----

    [Fact]
    public void OptionsOkSavesVolumesAndScreenAndCancelDropsThem()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "Anna");
        // The mixer is read back to see what each slider handler passes on, apart from what gets
        // saved.
        AudioMixer mixer = AudioManager.Instance.audioMixer;

        menu.ButtonOptions();
        Host.Run(1f);
        var options = (Options)Host.FindComponent(typeof(Options));
        Slide("MusicVolume", -20f, options.SetMusicVolume);
        Slide("EffectsVolume", -39.5f, options.SetEffectsVolume);
        Assert.True(mixer.GetFloat("MusicVolume", out float music) && music == -20f);
        // Effects at -39.5 reach the mixer as -80 while music at -20 passes unchanged, yet the
        // profile keeps the slider's -39.5 and not the mixer value.
        Assert.True(mixer.GetFloat("EffectsVolume", out float effects) && effects == -80f);
        options.ButtonOptionsOk();
        Host.Run(1f);

        Profile saved = Profile.LoadXML("Anna");
        Assert.Equal(-20f, saved.music_volume);
        Assert.Equal(-39.5f, saved.effects_volume);
        // Options OK saves fullscreen as true, and the screen is expected to be fullscreen
        // afterwards.
        Assert.True(saved.fullscreen);
        Assert.True(Screen.fullScreen);

        menu.ButtonOptions();
        Host.Run(1f);
        // A voice change followed by Cancel is not saved: the file keeps 0 and the dialog closes.
        Slide("VoiceVolume", -10f, options.SetVoiceVolume);
        options.ButtonOptionsCancel();
        Host.Run(1f);
        Assert.Equal(0f, Profile.LoadXML("Anna").voice_volume);
        Assert.Null(menu.CurrentOpenedDialog);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SavedVolumesReachTheMixerAtStartAndQuietOnesAreSilenced()
    {
        string data = World.Start();
        CreateProfiles(StartMenu(data), "Anna");
        // Music at -45 and voice at -12 are saved; on restart the mixer gets -80 for music and -12
        // for voice, while AmbientVolume, never set, reads 0.
        ProfileManager.Instance.CurrentProfile.music_volume = -45f;
        ProfileManager.Instance.CurrentProfile.voice_volume = -12f;
        ProfileManager.Instance.CurrentProfile.SaveXml();

        StartMenu(data);
        AudioMixer mixer = AudioManager.Instance.audioMixer;
        Assert.True(mixer.GetFloat("MusicVolume", out float music) && music == -80f);
        Assert.True(mixer.GetFloat("VoiceVolume", out float voice) && voice == -12f);
        Assert.True(mixer.GetFloat("AmbientVolume", out float ambient) && ambient == 0f);
    }

    [Fact]
    public void HardwareCursorOptionSwitchesTheMenuCursorPreset()
    {
        UIMenuController menu = StartMenu(World.Start());
        CreateProfiles(menu, "Anna");
        // Texture names are compared by prefix; the default menu cursor comes from the
        // CursorsPreset set.
        Assert.StartsWith("CursorsPreset.", Cursor.CurrentTexture.name);

        menu.ButtonOptions();
        Host.Run(1f);
        Tick("HardwareCursor");
        var options = (Options)Host.FindComponent(typeof(Options));
        // HardwareCursor is called after the tick, as the toggle's change would; OK then saves
        // use_default_cursor and switches to the hardware preset's default texture.
        options.HardwareCursor();
        options.ButtonOptionsOk();
        Host.Run(1f);

        Assert.True(Profile.LoadXML("Anna").use_default_cursor);
        Assert.StartsWith("CursorsHardwarePreset._cursorDefault.", Cursor.CurrentTexture.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuitOpensTheLinkFromLinkTxt()
    {
        string data = World.Start();
        // link.txt is written under Assets/StreamingAssets inside the data folder, before
        // Host.Reset is given that Assets path and the data folder.
        string assets = Path.Combine(data, "Assets");
        Directory.CreateDirectory(Path.Combine(assets, "StreamingAssets"));
        File.WriteAllText(Path.Combine(assets, "StreamingAssets", "link.txt"), "survey-page");
        Host.Reset(assets, data);
        // StartMenu gets null so that Scenes.Start does not run again after Host.Reset.
        UIMenuController menu = StartMenu(null);

        menu.ButtonExit();
        Host.Run(1f);
        Assert.Equal("QuitDialog", menu.CurrentOpenedDialog.name);
        menu.ButtonQuitOk();

        // Quit OK requests the quit and opens the text of link.txt as a URL, here "survey-page".
        Assert.True(Host.QuitRequested);
        Assert.Equal(new[] { "survey-page" }, Host.OpenedUrls);
    }

    [Fact]
    public void QuitWithoutLinkTxtOpensNothing()
    {
        UIMenuController menu = StartMenu(World.Start());
        // Quit OK is called without opening the quit dialog; with no link.txt no URL is opened and
        // nothing is logged.
        menu.ButtonQuitOk();

        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.OpenedUrls);
        Assert.Empty(Host.Errors);
    }

    // ---- helpers ----

    /// <summary>A new start of the program on the given profile folder (null: the world as it is) and the Menu.</summary>
    static UIMenuController StartMenu(string data)
    {
        // With a folder, Scenes.Start starts the program on it; with null, the current world is
        // kept as it is.
        if (data != null) Scenes.Start(data);
        // Clearing ProfileManager's private static _instance stops the Menu load from reusing the
        // manager of an earlier start, so the profiles the test sees come from the files.
        typeof(ProfileManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Loads Menu and runs it for 1.5 seconds before returning its UIMenuController.
        return World.Load<UIMenuController>("Menu", 1.5f);
    }

    static void CreateProfiles(UIMenuController menu, params string[] names)
    {
        foreach (string name in names)
        {
            // New Profile is pressed for every name, even when the start dialog is already open;
            // the last name made ends up current.
            menu.ButtonNewProfile();
            Host.Run(1f);
            Type(name);
            menu.ButtonProfileOk();
            Host.Run(1f);
        }
    }

    static void Type(string name)
    {
        ((InputField)Host.FindComponent(typeof(InputField))).text = name;
    }

    static string Label(string name)
    {
        // Reads the first Text under the object, inactive ones included, so labels on hidden
        // children are found as well.
        return Host.Find(name).GetComponentsInChildren<Text>(true).First().text;
    }

    /// <summary>Ticks the first toggle (if any) and unticks the others, as a toggle group would.</summary>
    static void Tick(string on, params string[] off)
    {
        // Callers then call the handler that reads these toggles, such as ToggleProfile or
        // SelectMenu.
        if (on != null) Host.Find(on).GetComponent<Toggle>().isOn = true;
        foreach (string name in off) Host.Find(name).GetComponent<Toggle>().isOn = false;
    }

    /// <summary>Moves a slider and sends its value to the handler, as the slider's change event does.</summary>
    static void Slide(string name, float value, Action<float> handler)
    {
        Host.Find(name).GetComponent<Slider>().value = value;
        handler(value);
    }
}
