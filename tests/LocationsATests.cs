/*
 * Plays locations Loc_01 to Loc_10 through with xUnit, driving the game's singletons as a player's
 * clicks would and checking gamepoints, loaded scenes, the inventory and the hint system at each
 * step. Each fact starts the world, makes a new profile (seeded with the gamepoints and items
 * earlier locations would have left, where it needs them) and loads a scene. It then repeats Hint,
 * Click, Use and Close while the host runs for the given seconds. The constructor sends console
 * output into a per-instance log and Dispose restores it; Hint reads the hint marker's target back
 * out of that log. Returning to a location after other places is done by checking gamepoints with
 * GamepointManager and adding the items with Carry, without playing those places.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

/// <summary>Locations Loc_01 to Loc_10 played to their last step, zone by zone, with the hints along the way.</summary>
public class LocationsATests : IDisposable
{
    /// <summary>
    /// The console writer in place before the fact, kept so Dispose can put it back.
    /// </summary>
    readonly TextWriter _console = Console.Out;
    /// <summary>
    /// Collects everything written to the console while the fact runs; Hint clears it and reads it,
    /// and the café fact searches all of it with Assert.Contains.
    /// </summary>
    readonly StringWriter _log = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each fact, so each fact redirects the console into its own
    /// empty log, and the hint lines the game prints land there.
    /// </summary>
    public LocationsATests() { Console.SetOut(_log); }

    /// <summary>
    /// Restores the console writer once the fact ends, so later output no longer goes into this
    /// instance's log.
    /// </summary>
    public void Dispose() { Console.SetOut(_console); }

    // ---- helpers ----

    static T Enter<T>(string scene, params string[] gamepoints) where T : Component
    {
        // The gamepoints array goes in as one argument after an empty item array, so the call
        // binds to the overload below in its normal form and not back to this one. A call with
        // only a scene name enters with no items and no gamepoints.
        return Enter<T>(scene, new string[0], gamepoints);
    }

    /// <summary>A fresh profile holding the given items (carried from earlier locations) and gamepoints, in the scene.</summary>
    static T Enter<T>(string scene, string[] items, params string[] gamepoints) where T : Component
    {
        // The profile is filled in before World.Load, so the scene loads with these gamepoints and
        // items already present. Later in the facts, anything added while a scene runs goes
        // through GamepointManager.Instance.Check and Carry instead.
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Written straight into the profile's checked list, not through
        // GamepointManager.Instance.Check as the later steps of the facts do.
        ProfileManager.Instance.CurrentProfile.checkedGamepoints.AddRange(gamepoints);
        // Each item becomes its own entry with count 1; an item named twice gives two entries.
        foreach (string item in items)
            ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = item, count = 1 });
        // Returns the scene's component of type T, though no fact here uses the returned value.
        return World.Load<T>(scene, 1.2f);
    }

    /// <summary>
    /// Shorthand for the UI's inventory controller, used by Use and Carry and for the picked-object
    /// check.
    /// </summary>
    static UIInventoryController Inventory { get { return UIController.Instance.UIInventoryController; } }

    /// <summary>Picks the item up from the inventory and clicks it on the zone.</summary>
    static void Use(string item, string zone, float seconds = 0.1f)
    {
        // Clicking the item's name picks it up from the inventory. The assertion then fails at
        // once with a message naming the item if nothing, or another object, is being carried. A
        // missing item therefore shows up here, not as an unexplained failure further down.
        Click(item);
        Assert.True(Inventory.CurrentPickedObject != null && Inventory.CurrentPickedObject.name == item, "not carrying " + item);
        // Only the zone click gets the given seconds. The 0.1 s default suits zones that answer at
        // once; callers pass more where a clip follows, e.g. 5 s for the empty bucket at the
        // fountain.
        Click(zone, seconds);
    }

    /// <summary>Puts items brought from another location into the inventory, as the UI restores saved ones.</summary>
    static void Carry(params string[] items)
    {
        // The target slot is the first one whose Item is null, looked up again for each item.
        foreach (string item in items)
            Inventory.AddToInventory(new ProfileInventoryItem { itemName = item, count = 1 }, Inventory._slots.FindIndex(s => s.Item == null));
        // One short run lets the inventory take in the added items before the next click.
        Host.Run(0.1f);
    }

    /// <summary>Skips the mini-game with the HUD's skip button once it has charged.</summary>
    static void SkipMinigame(float seconds)
    {
        // Back-dating the last skip by ten minutes makes the skip count as charged without
        // waiting. The 0.1 s run comes before Skip is called, so the charge takes effect first.
        UIHintController.Instance._lastSkipTime = DateTime.UtcNow.AddMinutes(-10);
        Host.Run(0.1f);
        UIController.Instance.UIMGController.Skip();
        // Callers pass 4 s, after which the facts assert that the location scene is loaded again.
        Host.Run(seconds);
    }

    /// <summary>Skips the story album to its last spread with the HUD's skip.</summary>
    static void SkipMinigameStory()
    {
        // Charges the skip as SkipMinigame does, but calls StorySkip. In Loc_01 the mini-game
        // scene is still loaded afterwards, and its remaining items are clicked before the
        // location comes back.
        UIHintController.Instance._lastSkipTime = DateTime.UtcNow.AddMinutes(-10);
        Host.Run(0.1f);
        UIController.Instance.UIMGController.StorySkip();
        Host.Run(3.5f);
    }

    /// <summary>
    /// Closes the open zoom through its close-button handler and waits 0.6 s by default. Where a
    /// zoom is expected to close by itself, the facts assert CurrentOpenedZoom is null instead of
    /// calling this.
    /// </summary>
    static void Close(float seconds = 0.6f)
    {
        UIController.Instance.UiZoomController.ButtonCloseZoom();
        Host.Run(seconds);
    }

    /// <summary>Asks for a hint (its charge refilled) and returns the zone or item the marker was sent to.</summary>
    string Hint()
    {
        // Both the hint time and the skip time are back-dated ten minutes, so the hint is charged
        // however recently the previous one was asked for.
        UIHintController.Instance._lastHintTime = DateTime.UtcNow.AddMinutes(-10);
        UIHintController.Instance._lastSkipTime = DateTime.UtcNow.AddMinutes(-10);
        Host.Run(0.1f);
        // The log is cleared only here, just before the request, so afterwards it holds the lines
        // of this one request until the next Hint. The café fact searches that whole log, not just
        // the returned line.
        _log.GetStringBuilder().Clear();
        UIHintController.Instance.ButtonHint();
        Host.Run(0.1f);
        // Trim drops a trailing carriage return, so the prefix check works with either line
        // ending. When several hint_ lines are printed, the last one is returned. LastOrDefault
        // gives null when none was printed, which the Loc_06 map check allows.
        string line = _log.ToString().Split('\n').Select(l => l.Trim()).LastOrDefault(l => l.StartsWith("hint_"));
        // Five seconds pass after the request before the fact goes on, so the hint has finished
        // before the next click.
        Host.Run(5f);
        return line;
    }

    // ---- Loc_01 ----

    [Fact]
    public void Loc01FromTheTiaraToTheKeyInTheMirrorLeadsToLoc02()
    {
        Enter<Loc_01>("Loc_01", "loc01_start_intro_1", "tutorial_step0");
        // Each hint assertion pins the next step the game expects. Here that is zn_01 and zn_02
        // for the tiara and veil, then zn_03, where both are used.
        Assert.Equal("hint_to_zone zn_01", Hint());
        Click("zn_01", 0.5f);
        Click("ITEM_tiara", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_02", Hint());
        Click("zn_02", 0.5f);
        Click("ITEM_veil", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_03", Hint());
        Click("zn_03", 0.5f);
        Use("Item_tiara", "USE_tiaraAnDveil");
        Use("Item_veil", "USE_tiaraAnDveil");
        // Control is off straight after the second item is used, and comes back only when the clip
        // ends.
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(2f);                                                     // the book's clip gives control back
        Assert.True(UIController.Instance.controlEnabled);
        Click("ITEM_powder_box", 1.5f);
        Close();

        // The powder box is a zoom tool: open it, take the unicorn head; the opened box comes along.
        Assert.Equal("hint_to_zone Item_puffbox_closed", Hint());
        // The closed powder box is a hint target in its own right, so it is clicked like a zone,
        // not picked up through Use.
        Click("Item_puffbox_closed", 0.6f);
        Click("USE_open_puffbox", 0.6f);
        Click("ITEM_unicorn_head", 2.5f);
        // The gamepoint shows the opened box went to the inventory; the null check shows the zoom
        // closed by itself after the head was taken.
        Assert.True(Checked("loc01_zt01_add_item_PowderBox"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_01", Hint());
        Click("zn_01", 0.5f);
        Use("Item_unicorn_head", "USE_unicorn_head", 1f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone GO_MG", Hint());
        Click("GO_MG", 2f);
        // GO_MG swaps the location for a separate mini-game scene, which SkipMinigameStory then
        // skips through.
        Assert.Equal("Loc_01_Minigame", Application.loadedLevelName);
        SkipMinigameStory();
        Assert.Equal("hint_to_zone ITEM_flowers", Hint());               // not a step of the pages skipped
        // The key has to be taken first: clicking the flowers brings Loc_01 back within the 3 s,
        // as the next assertion checks.
        Click("ITEM_key", 0.5f);
        Click("ITEM_flowers", 3f);
        Assert.Equal("Loc_01", Application.loadedLevelName);
        Assert.True(Checked("loc01_MG_01_Win"));
        // The three items held, in the order Held reports them; the tiara, veil and unicorn head
        // are already used up.
        Assert.Equal(new[] { "Item_puffbox_opened", "Item_key", "Item_flowers" }, Held());

        Assert.Equal("hint_to_zone zn_03", Hint());
        Click("zn_03", 0.5f);
        Use("Item_flowers", "USE_flower", 1f);
        // Clicks Click_add_flower_0 to Click_add_flower_4, 0.6 s apart; the extra 1.5 s lets
        // control return before the ready veil is taken.
        for (int i = 0; i < 5; i++) Click("Click_add_flower_" + i, 0.6f);
        Host.Run(1.5f);
        Assert.True(UIController.Instance.controlEnabled);
        Click("ITEM_ready_veil", 2.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_02", Hint());
        Click("zn_02", 0.5f);
        Use("Item_ready_veil", "USE_veil", 1f);
        Host.Run(3f);                                                     // the veil's clip gives control back
        Assert.True(UIController.Instance.controlEnabled);
        // The key goes to a zone of the scene itself, with no zoom opened, so the hint names both
        // the item and the zone.
        Assert.Equal("hint_item Item_key to_zone USE_key", Hint());
        Use("Item_key", "USE_key", 1f);
        // The film started by the key is skipped with its skip button, and the 3 s cover the
        // switch to Loc_02.
        Host.Click(Host.Find("_skipButton"));
        Host.Run(3f);
        Assert.Equal("Loc_02", Application.loadedLevelName);
        Assert.True(Checked("loc01_start_moveMirrorWow"));
        // Only the opened box is left; the key, flowers and ready veil were used on the way.
        Assert.Equal(new[] { "Item_puffbox_opened" }, Held());
        // Every fact ends by requiring Host.Errors to be empty.
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_02 ----

    [Fact]
    public void Loc02FromTheMirrorThroughTheLockAndTheHiddenObjectsToTheDoorHandle()
    {
        // Set up by hand: the same as Enter with the opened box as the only item and no
        // gamepoints.
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_puffbox_opened", count = 1 });
        World.Load<Loc_02>("Loc_02", 1.2f);
        // The start gamepoint is already checked after the load alone, with no click.
        Assert.True(Checked("loc02_start_bbt"));
        Assert.Equal("hint_to_zone zn_02", Hint());
        Click("zn_02", 1f);
        Assert.True(Checked("loc02_zm02_Click_WowMirror"));
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(5f);                                                     // the film ends
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_02", Hint());
        Click("zn_02", 0.5f);
        // The box carried over from Loc_01 is used here, followed by a 2 s clip and a manual
        // close.
        Use("Item_puffbox_opened", "USE_powder_box");
        Host.Run(2f);                                                     // the powder's clip ends
        Close();

        Assert.Equal("hint_to_zone zn_01", Hint());
        Click("zn_01", 0.5f);
        Click("ITEM_casket_part", 1.5f);
        Assert.Equal("hint_to_zone ITEM_cristal", Hint());
        Click("ITEM_cristal", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_03_2", Hint());
        Click("zn_03_2", 0.5f);
        Use("Item_cascet_part", "USE_cascet_part");
        Assert.Equal("hint_to_zone ITEM_piano_keys", Hint());           // one hint a request, no close-zoom bubble besides
        // Reads the bubble text directly, to check the close-zoom bubble is not showing beside the
        // hint.
        Assert.NotEqual("id_close_zoom", Host.Find("_bbtText").GetComponent<UnityEngine.UI.Text>().text);
        Click("ITEM_piano_keys", 1.5f);
        Assert.Equal("hint_to_zone Click_code_2", Hint());
        // Dial i is clicked i+1 times: dial 0 once, 1 twice, 2 three times and 3 four times, ten
        // clicks with Click's default wait. The win gamepoint is checked right after.
        foreach (int dial in new[] { 0, 1, 1, 2, 2, 2, 3, 3, 3, 3 }) Click("CombinationLock_" + dial);
        Assert.True(Checked("loc02_zm03_win_Case"));
        Click("ITEM_sun_lock", 1.5f);
        Click("ITEM_metal_sponge", 1.5f);              // for Loc_07's coin
        Assert.True(Checked("loc02_zm03_add_Item_metal_sponge"));
        Close();
        Assert.Equal("hint_to_zone zn_01", Hint());
        Click("zn_01", 0.5f);
        Use("Item_sun_lock", "USE_sun_lock", 2f);
        // The hidden-object particles are active right after the sun lock is used, before GO_HO is
        // hinted.
        Assert.True(Host.Find("HoParticles").activeSelf);

        Assert.Equal("hint_to_zone GO_HO", Hint());
        Click("GO_HO", 2f);
        Assert.Equal("Loc_02_HO", Application.loadedLevelName);
        // The six HO_ items are clicked 0.6 s apart. The 3 s run after them ends with Loc_02
        // loaded again.
        foreach (string item in new[] { "fan", "cup", "mask", "star", "shoe", "bell" }) Click("HO_" + item, 0.6f);
        Host.Run(3f);
        Assert.Equal("Loc_02", Application.loadedLevelName);
        // _itemClick takes the reward the hidden-object round left in the location; here it gives
        // the harlequin cap.
        Click("_itemClick", 1.5f);
        Assert.Contains("Item_harlequin_cap", Held());
        Assert.Equal("hint_to_zone zn_01", Hint());
        Click("zn_01", 0.5f);
        Use("Item_harlequin_cap", "USE_harlequin_cap", 1.5f);
        // Using the cap starts the harlequin dialogue, whose instance is a cloned prefab with
        // (Clone) in its name.
        Assert.Equal("Dialogue_loc02_harlequin_01(Clone)", UIController.Instance.UICutsceneController._currentCutscene.name);
        // Inside the dialogue the hint points at HINT_ITEM_1 and then HINT_ITEM_2. After the
        // second, both dialogue gamepoints are checked and control is back.
        Assert.Equal("hint_to_zone HINT_ITEM_1", Hint());
        Click("HINT_ITEM_1", 1.5f);
        Assert.Equal("hint_to_zone HINT_ITEM_2", Hint());
        Click("HINT_ITEM_2", 2f);
        Assert.True(Checked("loc02_Dialog_Harlequin_01"));
        Assert.True(Checked("loc02_Dialog_End"));
        Assert.True(UIController.Instance.controlEnabled);

        Assert.Equal("hint_to_zone zn_04_0", Hint());
        Click("zn_04_0", 0.5f);
        // Use asserts the door handle is being carried, so this step also checks the handle
        // reached the inventory before zn_04_0.
        Use("Item_door_handle", "USE_door_handle");
        Click("Click_handle", 2f);
        Assert.True(Checked("loc02_zm04_Click_Handle"));
        // Loc_03 is unlocked in the profile by the handle click, before GO_Loc_03 is clicked.
        Assert.Contains("Loc_03", ProfileManager.Instance.CurrentProfile.Locations);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Click("GO_Loc_03", 2.5f);
        Assert.Equal("Loc_03", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Loc02EntryResumesTutorialStep10OnceStep9IsDone()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // With the tutorial flag at 1 and steps 08 and 09 checked, loading Loc_02 has to land on
        // tutorial step 10.
        ProfileManager.Instance.CurrentProfile.tutorial = 1;
        ProfileManager.Instance.CurrentProfile.checkedGamepoints.AddRange(new[] { "loc02_start_bbt", "tutorial_step0", "tutorial_step08", "tutorial_step09" });
        World.Load<Loc_02>("Loc_02", 1.2f);
        Assert.Equal(10, UIController.Instance.UITutorial.CurrentTutorialStep);
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_03 ----

    [Fact]
    public void Loc03FromTheHarlequinThroughTheVineAndTheFountainGameToThePortal()
    {
        // The herbicide and rake arrive with the Loc_04 gamepoints that record where they were
        // found.
        Enter<Loc_03>("Loc_03", new[] { "Item_herbicide", "Item_rake" }, "loc04_MG_MusicRoom_add_Item_Herbicide", "loc04_MG_Piano_add_Item_rake");
        Host.Run(1f);
        Assert.False(UIController.Instance.controlEnabled);
        // The harlequin dialogue holds control. Two NextStep calls step through it, after which
        // the dialogue gamepoint, Loc_04's unlock and control are checked.
        UIController.Instance.UICutsceneController.NextStep();
        UIController.Instance.UICutsceneController.NextStep();
        Host.Run(1f);
        Assert.True(Checked("loc03_dialog_harlequin"));
        Assert.Contains("Loc_04", ProfileManager.Instance.CurrentProfile.Locations);
        Assert.True(UIController.Instance.controlEnabled);

        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Click("ITEM_z1_pianokey", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("zn_2", 0.5f);
        Click("ITEM_badFlute", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_3", Hint());
        Click("zn_3", 0.5f);
        Use("Item_herbicide", "USE_item_herbicide", 3.5f);
        // Clicking ITEM_fauset has to give Item_faucet, since the Use at USE_valve below asserts
        // that name is being carried.
        Click("ITEM_fauset", 1.5f);
        Host.Run(1f);
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("zn_2", 0.5f);
        Use("Item_faucet", "USE_valve", 2f);
        Use("Item_rake", "USE_rake", 3f);
        Click("ITEM_Piano_key", 1.5f);
        Assert.Equal("hint_to_zone GO_MG", Hint());
        Click("GO_MG", 2f);
        Assert.Equal("Loc_03_MG_Fountain", Application.loadedLevelName);
        Hint();   // the fountain's hint solves it
        Host.Run(1f);
        Assert.Equal("Loc_03", Application.loadedLevelName);
        Assert.True(Checked("loc03_Portal_Opened"));
        Assert.Equal("hint_to_zone GO_Loc_11", Hint());
        Click("GO_Loc_11", 2f);
        Assert.Equal("Loc_11", Application.loadedLevelName);

        // Back from the queen (Loc_11) with Loc_06's empty bucket: the fountain fills it, the flowers bloom.
        foreach (string gamepoint in new[] { "loc11_dialog_Queen_end", "loc03_Mirror_Hall_First_time", "loc06_add_ItemWaterBucketEmpty" })
            GamepointManager.Instance.Check(gamepoint);
        // Loading Loc_03 again replaces Loc_11, with the gamepoints just checked in the profile.
        // The bucket is carried in after the load.
        World.Load<Loc_03>("Loc_03", 1.2f);
        Carry("Item_water_bucket_empty");
        // The end-portal gamepoint is already checked right after the reload, before any click.
        Assert.True(Checked("loc03_id_loc03_end_portal"));
        Assert.Equal("hint_to_zone zn_2_1", Hint());
        Click("zn_2_1", 0.5f);
        // Five seconds for the fountain's clip; the full bucket then replaces the empty one in the
        // inventory.
        Use("Item_water_bucket_empty", "USE_water_bucket", 5f);
        Assert.Contains("Item_water_bucket_full", Held());
        Close();
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Use("Item_water_bucket_full", "USE_ItemWaterBucketFull_1", 3.5f);
        Click("ITEM_music_violin", 1.5f);
        Click("ITEM_music_hand", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // The herbicide, rake, faucet and both buckets are used up; these four remain, in this
        // order.
        Assert.Equal(new[] { "Item_piano_keys", "Item_zt_cleaning_flute", "Item_music_violin", "Item_music_hand" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_04 ----

    [Fact]
    public void Loc04TheDeskTheMusicRoomAndThePianoRaiseTheStairsAndTheBookKeyOpensTheWayToLoc05()
    {
        // The piano keys come with the four gamepoints from Loc_02 and Loc_03 that record them.
        Enter<Loc_04>("Loc_04", new[] { "Item_piano_keys" }, "loc03_dialog_harlequin", "loc02_zm03_add_Item_PianoKeys", "loc03_zm1_item_piano_key", "loc03_zm2_add_Item_piano_keys");
        Assert.True(Checked("loc04_first_bbt"));
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Click("ITEM_piano_key", 1.5f);
        Close();
        Assert.Equal("hint_to_zone GO_MG_music_room", Hint());
        Click("GO_MG_music_room", 2.5f);
        Assert.Equal("Loc_04_MG_MusicRoom", Application.loadedLevelName);
        Click("ITEM_Herbicide", 1.5f);
        Assert.Equal("hint_to_zone EXIT_Loc_04", Hint());
        Click("EXIT_Loc_04", 2.5f);
        Assert.Equal("hint_to_zone GO_MG_piano", Hint());
        Click("GO_MG_piano", 2.5f);
        Assert.Equal("Loc_04_MG_Piano", Application.loadedLevelName);
        Click("ITEM_rake", 1.5f);
        // The piano keys are used on a spot in the mini-game scene, so the hint names both the
        // item and the zone.
        Assert.Equal("hint_item Item_piano_keys to_zone USE_piano_key_0", Hint());
        Use("Item_piano_keys", "USE_piano_key_0", 1f);
        Click("EXIT_loc_04", 2.5f);

        // With the piano's key from the queen (Loc_11): the tune (the hint plays it) raises the stairs.
        GamepointManager.Instance.Check("loc11_Dialog_End_Add_key_piano");
        Carry("Item_key_piano");
        Assert.Equal("hint_to_zone GO_MG_piano", Hint());
        Click("GO_MG_piano", 2.5f);
        Use("Item_key_piano", "USE_key_piano", 2f);
        // The returned line is ignored. After 3 s the piano's win, the return to Loc_04, Loc_06's
        // unlock and the steps' gamepoint are checked.
        Hint();
        Host.Run(3f);
        Assert.True(Checked("loc04_MG_Piano_WIN"));
        Assert.Equal("Loc_04", Application.loadedLevelName);
        Assert.Contains("Loc_06", ProfileManager.Instance.CurrentProfile.Locations);
        Assert.True(Checked("loc04_AnimationsStepsRiseOff"));
        Assert.True(Host.Find("StepsParticles") != null);

        // With Loc_06's scissors and book key.
        GamepointManager.Instance.Check("loc06_add_ItemScissors");
        GamepointManager.Instance.Check("loc06_zm02_add_Item_BookKey");
        Carry("Item_scissors", "Item_book_key");
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        // The scissors are used at Use_Notes; they stay in the inventory, and the clip holds
        // control for 2.5 s.
        Use("Item_scissors", "Use_Notes", 1f);
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(2.5f);                                                   // the scissors' clip ends
        Assert.Contains("Item_scissors", Held());                       // still needed in Loc_05 and Loc_06
        Click("ITEM_note", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);   // everything taken: the desk closes
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("zn_2", 0.5f);
        // The book key closes the zoom by itself and unlocks Loc_05 before GO_Loc_05 is clicked.
        Use("Item_book_key", "USE_book", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Contains("Loc_05", ProfileManager.Instance.CurrentProfile.Locations);
        Click("GO_Loc_05", 2f);
        Assert.Equal("Loc_05", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_05 ----

    [Fact]
    public void Loc05FromTheChestThroughGlobeKnightAndMirrorToThePortalToTheSquare()
    {
        // Six items and seven gamepoints from Loc_04 and Loc_06 stand for everything gathered
        // before the first visit.
        Enter<Loc_05>("Loc_05", new[] { "Item_globe", "Item_scissors", "Item_sword", "Item_helmet", "Item_silverPowder", "Item_mirror_puzzle_part" },
            "loc04_MG_MusicRoom_add_Item_globe", "loc06_add_ItemScissors", "loc06_ZT_Sword_add_item_sword", "loc06_HO_WIN_Add_item_littleHelmet_zt",
            "loc06_ZT_Helmet_used_item_growth_potion", "loc06_zm01_add_Item_mirror_puzzle_part", "loc06_ZT_Bride_add_Item_silverPowder");
        Host.Click(Host.Find("_skipButton"));   // the mirror smashes; the film reloads the location
        Host.Run(4f);
        Assert.True(Checked("loc05_moveLoc05MirrorSmashWowBBT"));
        Assert.Equal("hint_to_zone CLICK_OPEN_HO", Hint());
        // Opens the hidden-object spot with Click's default wait; the particles are then checked
        // before GO_HO is hinted.
        Click("CLICK_OPEN_HO");
        Assert.True(Host.Find("HoParticles") != null);
        Assert.Equal("hint_to_zone GO_HO", Hint());
        // All the mirror's pieces but the sandglass were found on an earlier visit.
        ProfileManager.Instance.CurrentProfile.Hogs.Add(new Hog("loc05_HO_01", new System.Collections.Generic.List<string> { "ITEM_item_spider",
            "ITEM_item_glasses", "ITEM_item_bell", "ITEM_item_leaf", "ITEM_item_watch_open", "ITEM_item_pawn", "ITEM_item_note", "ITEM_item_tree",
            "ITEM_item_candle", "ITEM_item_rope", "ITEM_item_butterfly", "ITEM_mirror" }));
        // The Hog record for loc05_HO_01 was added to the profile before the scene loads. One
        // click on the sandglass then ends the round within 4 s.
        Click("GO_HO", 2f);
        Assert.Equal("Loc_05_HO", Application.loadedLevelName);
        Click("ITEM_sandglass", 4f);
        Assert.Equal("Loc_05", Application.loadedLevelName);
        Click("_itemClick", 1.5f);
        Assert.True(Checked("loc05_HO_01_WIN_Add_Item_mirror"));

        Assert.Equal("hint_to_zone ITEM_screwdriver", Hint());
        Click("ITEM_screwdriver", 1.5f);
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        // The globe, mirror globe, little boot, scissors and bride bottom are all handled in one
        // zoom, which closes by itself after the last item.
        Use("Item_globe", "Use_Globe", 1f);
        Click("ITEM_mirror_globe", 1.5f);
        Click("ITEM_little_boot", 1.5f);
        Use("Item_scissors", "Use_scissors", 4f);
        Click("ITEM_brideBottom", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("Item_helmet", 0.6f);                     // the helmet tool, grown in Loc_06 and not yet taken
        Click("ITEM_ItemHelmet", 1.5f);
        Click("zn_2", 0.5f);
        Use("Item_sword", "Use_item_sword");
        Use("Item_helmet", "Use_item_helmet", 1f);
        Click("ITEM_mirror", 2f);
        // The mirror puzzle part goes to a spot in the opened mirror zoom, so the hint names both
        // the item and the zone.
        Assert.Equal("hint_item Item_mirror_puzzle_part to_zone Use_Mirror_0", Hint());
        Use("Item_mirror_puzzle_part", "Use_Mirror_0", 2f);
        Assert.Equal("hint_to_zone zn_3", Hint());
        Click("zn_3", 0.5f);
        // The silver powder clip takes 5.5 s; it lights the portal and unlocks Loc_07.
        Use("Item_silverPowder", "USE_SilverPowder", 5.5f);
        Assert.True(Checked("loc05_Go_portal_light"));
        Assert.Contains("Loc_07", ProfileManager.Instance.CurrentProfile.Locations);
        Assert.Equal("hint_to_zone GO_Loc_07_Teleport", Hint());
        // The teleport takes 4 s to bring Loc_07 in and check its gamepoint.
        Click("GO_Loc_07_Teleport", 4f);
        Assert.Equal("Loc_07", Application.loadedLevelName);
        Assert.True(Checked("loc05_teleport_to_Square"));
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_06 ----

    [Fact]
    public void Loc06BothHiddenObjectRoundsAndTheSillChairAndBedZoomsEndOnTheMap()
    {
        // Enters with no items and no gamepoints, through the one-argument overload.
        Enter<Loc_06>("Loc_06");
        Assert.True(Checked("loc06_start_bbt"));
        // An extra half second after the load before the first hint is asked for.
        Host.Run(0.5f);
        Assert.Equal("hint_to_zone HINT_ITEM_1", Hint());
        Click("HINT_ITEM_1", 2f);
        Assert.True(Checked("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt"));
        Assert.True(Checked("loc06_dialog_harlequin_end"));
        Assert.True(UIController.Instance.controlEnabled);
        Assert.Equal("hint_to_zone GO_HO_01", Hint());
        Click("GO_HO_01", 2f);
        // Seven stages, each with two items clicked in turn: fourteen clicks with Click's default
        // wait.
        for (int s = 1; s <= 7; s++) { Click("Stage" + s + "_Item1"); Click("Stage" + s + "_Item2"); }
        Host.Run(3f);
        Assert.Equal("Loc_06", Application.loadedLevelName);
        Click("_itemClick", 1.5f);
        Assert.Contains("Item_helmet", Held());
        Assert.Equal("hint_to_zone ITEM_water_bucket_empty", Hint());
        Click("ITEM_water_bucket_empty", 1.5f);
        Assert.Equal("hint_to_zone ITEM_Scissors", Hint());
        Click("ITEM_Scissors", 1.5f);
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Click("ITEM_net", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("zn_2", 0.5f);
        Click("ITEM_cleaner", 1.5f);
        Use("Item_scissors", "USE_clippers", 4.5f);
        Click("ITEM_item_note", 1.5f);
        Click("ITEM_book_key", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_3", Hint());
        Click("zn_3", 0.5f);
        Click("ITEM_item_book_1", 1.5f);
        Click("Click_blanket");
        Click("z3_item_card", 0.6f);
        // Clicking the small card has to enable the big card's sprite; the big card is then
        // clicked before the zoom is closed.
        Assert.True(Host.Find("z3_card_big").GetComponent<SpriteRenderer>().enabled);
        Click("z3_card_big", 0.6f);
        Close();

        // Back from Loc_05 with its screwdriver and little boot.
        GamepointManager.Instance.Check("loc05_add_Item_screwdriver");
        GamepointManager.Instance.Check("loc05_zm01_add_Item_little_boot");
        // The gamepoints record where the screwdriver and boot were found in Loc_05; Carry adds
        // the items themselves.
        Carry("Item_screwdriver", "Item_little_boot");
        Assert.Equal("hint_to_zone GO_HO_02", Hint());
        Click("GO_HO_02", 2f);
        // Twelve pairs, each clicked _a then _b: twenty-four clicks.
        for (int p = 0; p < 12; p++) { Click("Pair" + p + "_a"); Click("Pair" + p + "_b"); }
        Host.Run(3f);
        Assert.Equal("Loc_06", Application.loadedLevelName);
        Click("_itemClick", 1.5f);
        Assert.True(Checked("loc06_HO_WIN_Add_Item_book_2"));
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Use("Item_screwdriver", "Use_screwdriver", 3.5f);
        // CLICK_telescope is clicked with the default wait, before the mirror puzzle part can be
        // taken.
        Click("CLICK_telescope");
        Click("ITEM_mirror_puzzle_part", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_3", Hint());
        Click("zn_3", 0.5f);
        Use("Item_little_boot", "USE_item_little_boot");
        Click("ITEM_littleSword_zt", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        string map = Hint();   // nothing left here: the map hint (an exit on the way to the next task, if any)
        Assert.True(map == null || map.StartsWith("hint_to_zone GO_"), map);
        // The eleven items left after both visits, in this order; the screwdriver and little boot
        // are used up.
        Assert.Equal(new[] { "Item_brideCasket_zt", "Item_helmet", "Item_water_bucket_empty", "Item_scissors", "Item_net", "Item_cleaner", "Item_note", "Item_book_key", "Item_book_mg",
            "Item_mirror_puzzle_part", "Item_littleSword_zt" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_07 (its scene is LocationData's) ----

    [Fact]
    public void Loc07TheBushesBringTheHarlequinWhoseBasketLeadsToLoc10AndTheZoomsGiveTheirItemsLater()
    {
        // Only the teleport gamepoint from Loc_05 is needed to start the square.
        Enter<Loc_07>("Loc_07", "loc05_teleport_to_Square");
        Assert.Equal("hint_to_zone ITEM_Cristal", Hint());
        Click("ITEM_Cristal", 1.5f);
        Assert.Equal("hint_to_zone Click_ClickBush1", Hint());
        // The two bushes wait 1.1 s and 1.7 s; the dialogue that follows is finished by the time
        // its end gamepoint is checked.
        Click("Click_ClickBush1", 1.1f);
        Assert.Equal("hint_to_zone Click_ClickBush2", Hint());
        Click("Click_ClickBush2", 1.7f);
        Assert.True(Checked("loc07_dialog_end"));
        Assert.Equal("hint_to_zone GO_WOW_harlequin", Hint());
        // The harlequin's WOW loads Loc_10 straight away and unlocks it in the profile.
        Click("GO_WOW_harlequin", 2f);
        Assert.Equal("Loc_10", Application.loadedLevelName);
        Assert.Contains("Loc_10", ProfileManager.Instance.CurrentProfile.Locations);

        // Back with the basket handed over and the things found in Loc_08 and Loc_09.
        GamepointManager.Instance.Check("loc07_harlequin_Basket");
        foreach (string gamepoint in new[] { "loc08_HO_WIN_Add_Item_chisel", "loc09_zm01_add_Item_banknote", "loc08_ZT_Magnet_add_LongMagnet", "loc09_zm03_add_Item_wateringPotEmpty" })
            GamepointManager.Instance.Check(gamepoint);
        // Reloading Loc_07 applies the gamepoints just checked; the four items are carried in
        // after the load.
        World.Load<Loc_07>("Loc_07", 1.2f);
        Carry("Item_bike_emblem", "Item_banknote", "Item_longMagnet", "Item_WateringPotEmpty");
        Assert.Equal("hint_to_zone zn_01", Hint());
        Click("zn_01", 0.5f);
        Click("ITEM_CoolRibon", 1.5f);
        Use("Item_bike_emblem", "USE_BikeEmblem", 2f);
        Click("ITEM_Fabric", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_02", Hint());
        Click("zn_02", 0.5f);
        Use("Item_banknote", "USE_Banknote", 3f);
        Click("ITEM_DressDesign", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_03", Hint());
        Click("zn_03", 0.5f);
        Click("ITEM_BrideEmblem", 1.5f);
        Use("Item_longMagnet", "USE_LongMagnet", 2.5f);
        Click("ITEM_SouvenirKey", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_04", Hint());
        Click("zn_04", 0.5f);
        Click("ITEM_Coin_zt", 1.5f);
        // The watering pot is filled here. The zoom closes by itself, and the filled pot is then
        // used at USE_Net in zn_02.
        Use("Item_WateringPotEmpty", "USE_WateringPotEmpty", 5f);
        Assert.True(Checked("loc07_zm04_add_item_WateringPot"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone zn_02", Hint());
        Click("zn_02", 0.5f);
        Use("Item_WateringPot", "USE_Net", 4f);
        Click("ITEM_Net", 2f);
        Assert.True(Checked("loc07_zm02_add_item_hoopNet"));
        // Eight items remain, in this order; the emblem, banknote, magnet and both watering pots
        // are used up.
        Assert.Equal(new[] { "Item_cristal_2", "Item_coolRibbon", "Item_fabric", "Item_dressDesign", "Item_brideEmblem", "Item_souvenirKey", "Item_coin_zt", "Item_hoopNet" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_08 ----

    [Fact]
    public void Loc08TheInfoStandTheDoorGameTheSouvenirKeyAndBothHiddenObjectRounds()
    {
        // The basket gamepoint from Loc_10 is all Loc_08 needs to start.
        Enter<Loc_08>("Loc_08", "loc07_harlequin_Basket");
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Click("ITEM_zt_magnet", 1.5f);
        // The bag has to be opened with CLICK_bag before the nail file inside it can be taken.
        Click("CLICK_bag");
        Click("ITEM_item_Nailfile", 1.5f);
        Close();
        Assert.Equal("hint_to_zone GO_MG_ShopDoor", Hint());
        Click("GO_MG_ShopDoor", 2f);
        Assert.Equal("Loc_08_MG_DressShopDoor", Application.loadedLevelName);
        // Skipping the door game returns to Loc_08 within 4 s and unlocks Loc_09.
        SkipMinigame(4f);
        Assert.Equal("Loc_08", Application.loadedLevelName);
        Assert.Contains("Loc_09", ProfileManager.Instance.CurrentProfile.Locations);

        // With the souvenir key from Loc_07's drain.
        GamepointManager.Instance.Check("loc07_zm03_add_item_SouvenirKey");
        Carry("Item_souvenirKey");
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("zn_2", 0.5f);
        Use("Item_souvenirKey", "USE_item_SouvenirKey", 1f);
        // Using the souvenir key brings up the hidden-object particles, before GO_HO_1 is hinted.
        Assert.True(Host.Find("HoParticles") != null);
        Assert.Equal("hint_to_zone GO_HO_1", Hint());
        Click("GO_HO_1", 2f);
        // The nine ITEM_ objects of the first round are clicked 0.6 s apart; the round's reward is
        // the bike emblem.
        foreach (string item in new[] { "diving_helmet", "plate", "camera", "cat", "car", "owl", "red_fabric", "elephant1", "spring" }) Click("ITEM_" + item, 0.6f);
        Host.Run(3f);
        Assert.Equal("Loc_08", Application.loadedLevelName);
        Click("_itemClick", 1.5f);
        Assert.Contains("Item_bike_emblem", Held());

        // With the cord and the dress from Loc_09.
        GamepointManager.Instance.Check("loc09_zm03_add_Item_cord");
        // The dress is recorded as made, but only the cord is carried.
        GamepointManager.Instance.Check("loc09_ADD_item_Dress");
        Carry("Item_cord");
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Use("Item_cord", "USE_item_Cord");
        Click("ITEM_item_mitten", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("hint_to_zone GO_HO_2", Hint());
        Click("GO_HO_2", 2f);
        // The second round has three items; its reward adds Item_canLight.
        foreach (string item in new[] { "ring", "comb", "whistle" }) Click("ITEM_" + item, 0.6f);
        Host.Run(3f);
        Assert.Equal("Loc_08", Application.loadedLevelName);
        Click("_itemClick", 1.5f);
        Assert.Equal(new[] { "Item_zt_magnet", "Item_nailfile", "Item_bike_emblem", "Item_mitten", "Item_canLight" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_09 ----

    [Fact]
    public void Loc09TheShopZoomsAndTheDressCraftingTableGiveTheDress()
    {
        // The nail file comes with the door-game win and the gamepoint recording where the file
        // was found.
        Enter<Loc_09>("Loc_09", new[] { "Item_nailfile" }, "loc08_MG_DressShopDoor_WIN", "loc08_zm01_add_Item_nailfile");
        Assert.Equal("hint_to_zone ITEM_wine", Hint());
        Click("ITEM_wine", 1.5f);
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Click("ITEM_banknote", 1.5f);
        Close();
        Assert.Equal("hint_to_zone zn_3", Hint());
        Click("zn_3", 0.5f);
        Click("ITEM_wateringPotEmpty", 1.5f);
        // The nail file goes to a spot in the opened zoom, so the hint names both the item and the
        // zone.
        Assert.Equal("hint_item Item_nailfile to_zone USE_nailfile", Hint());
        Use("Item_nailfile", "USE_nailfile");
        Click("ITEM_cord", 2f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        // Back with the mitten from Loc_08 and the bride emblem from Loc_07.
        foreach (string gamepoint in new[] { "loc08_zm01_add_Item_mitten", "loc07_zm03_add_item_BrideEmblem", "loc07_zm02_add_item_dressDesign" })
            GamepointManager.Instance.Check(gamepoint);
        // Three gamepoints are checked but only two items are carried here; the dress design goes
        // into the crafting scene later.
        Carry("Item_mitten", "Item_brideEmblem");
        Assert.Equal("hint_to_zone zn_1", Hint());
        Click("zn_1", 0.5f);
        Use("Item_mitten", "USE_mitten");
        Assert.Equal("hint_to_zone ITEM_towel", Hint());
        Click("ITEM_towel", 2f);
        Assert.Equal("hint_to_zone zn_2", Hint());
        Click("zn_2", 0.5f);
        Use("Item_brideEmblem", "USE_brideEmblem");
        Click("ITEM_ringBox", 2f);
        Assert.Equal("hint_to_zone GO_MG_ShopDoor", Hint());
        Click("GO_MG_ShopDoor", 2f);
        Assert.Equal("Loc_09_MG_DressCrafting", Application.loadedLevelName);
        // Carried after the crafting scene has loaded, so all three pieces are held there.
        Carry("Item_dressDesign", "Item_fabric", "Item_rose_fabric");
        // Each Item_X is used on USE_X, e.g. Item_rose_fabric on USE_rose_fabric, 0.5 s apart,
        // before the game is skipped.
        foreach (string item in new[] { "dressDesign", "fabric", "rose_fabric" }) Use("Item_" + item, "USE_" + item, 0.5f);
        SkipMinigame(4f);
        Assert.Equal("Loc_09", Application.loadedLevelName);
        Click("_itemClick", 1.5f);
        Assert.True(Checked("loc09_ADD_item_Dress"));
        // Seven items remain, in this order; the nail file, mitten and bride emblem are used up.
        Assert.Equal(new[] { "Item_wine", "Item_banknote", "Item_WateringPotEmpty", "Item_cord", "Item_towel", "Item_ringBox", "Item_dress" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_10 ----

    [Fact]
    public void Loc10TheCafeChainFromTheFullBasketToTheRingOpensTheCageAndTheCrystalLeadsToLoc11()
    {
        // With the dialogue gamepoint from Loc_07 checked, the harlequin dialogue is running a
        // second after the load.
        Enter<Loc_10>("Loc_10", "loc07_dialog_end");
        Host.Run(1f);
        Assert.Equal("Dialogue_loc10_harlequin_01(Clone)", UIController.Instance.UICutsceneController._currentCutscene.name);
        Assert.Equal("hint_to_zone HINT_ITEM_1", Hint());
        Click("HINT_ITEM_1", 3f);
        Assert.True(Checked("loc07_harlequin_Basket"));
        Assert.Contains("Loc_08", ProfileManager.Instance.CurrentProfile.Locations);
        // The dialogue's end leaves only the basket in the inventory, checks the basket gamepoint
        // and unlocks Loc_08.
        Assert.Equal(new[] { "Item_zt_basket" }, Held());

        // The big basket (a zoom tool) filled with the things found in Loc_06..Loc_09 gives the full basket.
        GamepointManager.Instance.Check("loc10_ZT_bigBasket_add_item_FullBasket");
        Carry("Item_fullBasket");
        Assert.Equal("hint_item Item_fullBasket to_zone USE_GO_MG", Hint());
        Use("Item_fullBasket", "USE_GO_MG", 0.5f);
        // The full basket at USE_GO_MG opens the café's text panel, whose first riddle is then
        // checked.
        Assert.True(UIController.Instance.UIHOTextController.gameObject.activeSelf);
        Assert.Equal("Light the candles.", Riddle());
        // For each row of Scenes_CafeSteps: ask for a hint, find its from-to line in the log,
        // click the item and then its spot, and check the used gamepoint. E.g. the first row
        // clicks item_lighter_dark, then USE_item_lighter_dark_1, then checks
        // loc10_used_Item_canLight and the riddle that follows.
        foreach (string[] step in Scenes_CafeSteps)
        {
            Hint();                                     // the café's own hint (the text's follows it)
            // Searched in the whole log of the request, since the café's line is followed by the
            // text's and need not be the returned one.
            Assert.Contains("hint_from_zone " + step[0] + " to_zone " + step[1], _log.ToString());
            Click(step[0]);
            Click(step[1], 4.5f);
            // The row's third entry doubles as the failure message, so a failing step names its
            // item.
            Assert.True(Checked("loc10_used_Item_" + step[2]), step[2]);
            // Only rows with a fourth entry check the riddle, and it has to read the new text as
            // soon as the 4.5 s wait ends.
            if (step.Length > 3) Assert.Equal(step[3], Riddle());   // the next stage's text shows at once
        }
        Assert.True(Checked("loc10_MG_Cafe_Win"));
        Assert.True(Host.Find("PSMagic") != null);
        Hint();
        // Searched in the log rather than taken from Hint's return value, as in the loop.
        Assert.Contains("hint_to_zone ITEM_cristall", _log.ToString());
        Click("ITEM_cristall", 4.5f);
        Assert.Equal("Loc_11", Application.loadedLevelName);
        Assert.Contains("Loc_11", ProfileManager.Instance.CurrentProfile.Locations);
        // The crystal is in the inventory on arrival in Loc_11, which the 4.5 s after its click
        // have loaded and unlocked.
        Assert.Contains("Item_cristal_2", Held());
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Eight café steps, in play order. Each row holds the item to click, the spot to use it on,
    /// the suffix of its loc10_used_Item_ gamepoint and, in every other row, the riddle text
    /// expected next. The last row, the ring, is followed by the café's win.
    /// </summary>
    static readonly string[][] Scenes_CafeSteps =
    {
        new[] { "item_lighter_dark", "USE_item_lighter_dark_1", "canLight", "Catch the bugs and light the dried sky." }, new[] { "item_net", "USE_item_net", "net" },
        new[] { "Item_Moon_Light", "USE_item_moon", "moon", "Bring music and water the flowers." }, new[] { "item_watering_can", "USE_item_watering_can", "dried" },
        new[] { "item_coin_light", "USE_item_coin", "coin", "A dress for her, wine for him." }, new[] { "item_dress_dark", "USE_item_dress_dark", "dress" },
        new[] { "item_wine_dark", "USE_item_wine_dark", "wine", "Now they may marry." }, new[] { "item_ring_dark", "USE_item_ring_dark", "ring" },
    };

    /// <summary>The café's riddle panel as it reads, without its colours.</summary>
    static string Riddle() { return System.Text.RegularExpressions.Regex.Replace(Host.Find("HOTextRiddle").GetComponent<UnityEngine.UI.Text>().text, "<[^>]+>", ""); }
}
