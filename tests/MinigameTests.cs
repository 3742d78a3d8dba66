/*
 * Plays each mini-game in its own scene by clicking named objects, using items on zones and moving
 * the mouse, then checks gamepoints, overlay state and the scene loaded after a win. EnterWith
 * starts a fresh world with a new profile, checks the given gamepoints and fills the saved
 * inventory before loading, so a test can begin partway through a game. A skip is charged by
 * moving UIHintController's last skip time ten minutes back and running a moment. Clean writes any
 * logged errors to the test output before asserting that there are none.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;
using Xunit.Abstractions;

/// <summary>The mini-games, each played in its own scene by the clicks and handlers its pieces' events call.</summary>
public class MinigameTests
{
    /// <summary>
    /// Test output, written to by Clean when errors were logged.
    /// </summary>
    readonly ITestOutputHelper _out;
    public MinigameTests(ITestOutputHelper output) { _out = output; }

    /// <summary>
    /// Same as EnterWith, but with an empty inventory.
    /// </summary>
    static T Enter<T>(string scene, params string[] gamepoints) where T : Component
    {
        return EnterWith<T>(scene, new string[0], gamepoints);
    }

    /// <summary>Enters the scene with these gamepoints checked and these items in the saved inventory.</summary>
    static T EnterWith<T>(string scene, string[] items, params string[] gamepoints) where T : Component
    {
        World.Start();
        // The gamepoints and inventory below are set on this freshly made profile before the scene
        // loads.
        ProfileManager.Instance.CreateNewProfile("Anna");
        foreach (string g in gamepoints) GamepointManager.Instance.Check(g);
        // Each named item goes in once with count 1, and the new list replaces whatever the
        // profile held.
        ProfileManager.Instance.CurrentProfile.InventoryList = items.Select(n => new ProfileInventoryItem { itemName = n, count = 1 }).ToList();
        return World.Load<T>(scene, 0.6f);
    }

    /// <summary>
    /// Clicks the item, then the zone, and runs 1.2 seconds for the use to finish.
    /// </summary>
    static void Use(string item, string zone) { Click(item); Click(zone); Host.Run(1.2f); }

    /// <summary>
    /// Inside this class this Click is used rather than World.Click from the static import, because
    /// the class's own member is found first; it runs one frame instead of a tenth of a second.
    /// </summary>
    static void Click(string name)
    {
        GameObject go = Host.Find(name);
        Assert.True(go != null, "no active " + name);
        Host.Click(go);
        Host.Frame();
    }

    /// <summary>
    /// Errors are printed before the assert so that a failure shows what was logged.
    /// </summary>
    void Clean()
    {
        foreach (string e in Host.Errors) _out.WriteLine(e);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FountainPathThroughTheBulbToTheEndWinsAndLeadsBackToLoc03()
    {
        Enter<Loc_03_MG_Fountain>("Loc_03_MG_Fountain");
        Click("Arrow_Right");
        Host.Run(0.6f);
        Click("Restart");                               // back at the start, and the next move stays
        Click("Arrow_Up");                              // every arrow turned a quarter: Up now shows Right
        Host.Run(2f);
        // a quarter more: the one that showed Up now shows Down
        Click("Arrow_Up");
        Host.Run(2f);
        // After the second Up the path reaches the end and the win is checked; three more seconds
        // bring back Loc_03.
        Assert.True(Checked("loc03_MG_Fountain_Win"));
        Host.Run(3f);
        Assert.Equal("Loc_03", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void PianoTunePlayedInOrderWinsAndOpensLoc06()
    {
        EnterWith<Loc_04_Piano>("Loc_04_MG_Piano", new[] { "Item_piano_keys", "Item_key_piano" });
        // The rake is taken first, and then the two piano items are used in turn.
        Click("ITEM_rake");
        Host.Run(1.2f);
        Use("Item_piano_keys", "USE_piano_key_0");
        // The first item alone does not start the tune, so key 1 is not shown pressed yet.
        Assert.False(Host.Find("Piano_Key_1").transform.Find("PressedState").gameObject.activeSelf);
        Use("Item_key_piano", "USE_key_piano");        // the second key item starts the tune: the keys flash
        Assert.True(Host.Find("Piano_Key_1").transform.Find("PressedState").gameObject.activeSelf);
        Host.Run(2f);
        Click("Piano_Key_3"); Click("Piano_Key_2");     // a wrong note: the keys lock, blink, and the tune starts over
        // Right after the wrong note key 3's zone is inactive; 3.2 seconds let the blink and the
        // replay finish.
        Assert.False(Host.Find("Piano_Key_3").GetComponent<ActionZoneBase>().Active);
        Host.Run(3.2f);
        // The tune is keys 3, 1, 5 and 7 in that order.
        foreach (int key in new[] { 3, 1, 5, 7 }) Click("Piano_Key_" + key);
        Assert.True(Checked("loc04_MG_Piano_WIN"));
        Host.Run(3f);
        Assert.Equal("Loc_04", Application.loadedLevelName);
        Assert.Contains("Loc_06", ProfileManager.Instance.CurrentProfile.Locations);
        // Reloading after the win leaves the overlay hidden and no key flashing, so the game is
        // not replayed.
        World.Load<Loc_04_Piano>("Loc_04_MG_Piano", 0.6f);    // back after the win: the game does not start again
        Assert.False(UIController.Instance.UIMGController.gameObject.activeSelf);
        Assert.False(Host.Find("Piano_Key_1").transform.Find("PressedState").gameObject.activeSelf);
        Clean();
    }

    [Fact]
    public void MusicRoomStandsTurnedToTheirSymbolsWin()
    {
        EnterWith<Loc_04_MG_MusicRoom>("Loc_04_MG_MusicRoom", new[] { "Item_music_hand", "Item_music_violin", "Item_music_flute", "Item_note" });
        Use("Item_music_hand", "USE_hand"); Use("Item_music_violin", "USE_violin"); Use("Item_music_flute", "USE_pod");
        // The stand arrows stay inactive until the note is placed, after the hand, violin and
        // flute.
        Assert.Null(Host.Find("Stand_1_Next"));
        Use("Item_note", "USE_note_1");
        Assert.True(Checked("loc04_MG_MusicRoom_START"));
        // Stand 1 is turned forward twice and stand 2 once, which is not yet a win; one turn back
        // on stand 3 completes it.
        Click("Stand_1_Next"); Click("Stand_1_Next");
        Click("Stand_2_Next");
        Assert.False(Checked("loc04_MG_MusicRoom_WIN"));
        Click("Stand_3_Prev");
        Assert.True(Checked("loc04_MG_MusicRoom_WIN"));
        // The globe is taken as the reward, checked as its own gamepoint, and the scene returns to
        // Loc_04.
        Click("ITEM_globe");
        Host.Run(3f);
        Assert.True(Checked("loc04_MG_MusicRoom_add_Item_globe"));
        Assert.Equal("Loc_04", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void BooksSortedWinAndBothRewardsLeadBackToLoc05()
    {
        EnterWith<Loc_05_MG_Books>("Loc_05_MG_Books", new[] { "Item_book_mg" });
        Use("Item_book_mg", "USE_Book");               // not before the growth potion is taken
        Assert.False(Checked("loc05_MG_Books_used_Item_book_1"));
        Click("ITEM_growth_potion");
        Host.Run(1.2f);
        Use("Item_book_mg", "USE_Book");
        Assert.True(Checked("loc05_MG_Books_used_Item_book_1"));
        // places 2 0 4 1 3: swap books 1,2 -> 0 2 4 1 3; 3,4 -> 0 2 1 4 3; 2,3 -> 0 1 2 4 3; 4,5 -> sorted
        foreach (var pair in new[] { (1, 2), (3, 4), (2, 3), (4, 5) }) { Click("Book_" + pair.Item1); Click("Book_" + pair.Item2); }
        Assert.True(Checked("loc05_MG_Book_Win"));
        // Both rewards are taken; the rose fabric is then found in an inventory slot and the scene
        // returns to Loc_05.
        Click("ITEM_brideTop");
        Click("ITEM_rose_fabric");
        Host.Run(3f);
        Assert.Contains(UIController.Instance.UIInventoryController._slots, s => s.Item != null && s.Item.name == "Item_rose_fabric");
        Assert.Equal("Loc_05", Application.loadedLevelName);
        Clean();
    }

    /// <summary>The player moves the mouse there (a carried piece follows), then presses the left button.</summary>
    static void MouseClick(float x, float y)
    {
        // The first frame moves the pointer so a carried piece follows before the press lands; 0.3
        // seconds then let the drop settle.
        Input.mousePosition = new Vector3(x, y, 0);
        Host.Frame();
        Input.PressMouseButton(0);
        Host.Frame();
        Host.Run(0.3f);
    }

    [Fact]
    public void DoorShardsAndHandlesDroppedOnTheirSlotsMendTheDoorAndOpenLoc09()
    {
        Enter<Loc_08_MG_DressShopDoor>("Loc_08_MG_DressShopDoor");
        // shards at x 0, 2, 4 go to slots 3 units up; the handles (x 6, 8) fill the left and right slot
        MouseClick(0, 0); MouseClick(0.1f, 3.1f);
        MouseClick(2, 0); MouseClick(1f, 3f);          // too far: back to its place
        // The shard at x 0 snapped when dropped 0.1 off its slot, but this one, dropped a full
        // unit left of (2, 3), goes back exactly to (2, 0, 0).
        Assert.Equal(new Vector3(2, 0, 0), Host.Find("Shard_2").transform.position);
        MouseClick(2, 0); MouseClick(2, 3);
        MouseClick(4, 0); MouseClick(4, 3);
        // The handle from x 8 is dropped on the left slot at (6, 3) and fills it.
        MouseClick(8, 0); MouseClick(6, 3);
        Assert.False(Checked("loc08_MG_DressShopDoor_WIN"));
        MouseClick(6, 0); MouseClick(6, 3);            // left slot taken: no snap
        Assert.False(Checked("loc08_MG_DressShopDoor_WIN"));
        // The other handle, from x 6, goes to the right slot at (8, 3); with every piece placed
        // the win is set, and Loc_09 is open after the return to Loc_08.
        MouseClick(6, 0); MouseClick(8, 3);
        Assert.True(Checked("loc08_MG_DressShopDoor_WIN"));
        Host.Run(3f);
        Assert.Equal("Loc_08", Application.loadedLevelName);
        Assert.Contains("Loc_09", ProfileManager.Instance.CurrentProfile.Locations);
        Clean();
    }

    /// <summary>
    /// The three used-item gamepoints of the dress scene; entering with them checked starts its
    /// games at once, since the pins appear only after the third item.
    /// </summary>
    static readonly string[] DressIn = { "loc09_MG_DressCrafting_used_Item_dressDesign", "loc09_MG_DressCrafting_used_Item_fabric", "loc09_MG_DressCrafting_used_Item_rose_fabric" };

    [Fact]
    public void DressCraftingTakesTheThreeItemsThenItsGameWhichAChargedSkipWins()
    {
        EnterWith<Loc_09_MG_DressCrafting>("Loc_09_MG_DressCrafting", new[] { "Item_dressDesign", "Item_fabric", "Item_rose_fabric" });
        // Fabric on the design zone is refused with a bubble text.
        Use("Item_fabric", "USE_dressDesign");          // the wrong one: its bubble
        Assert.Equal("First the design of the dress.", Host.Find("_bbtText").GetComponent<Text>().text);
        Use("Item_dressDesign", "USE_dressDesign");
        Use("Item_fabric", "USE_fabric");
        // No pin is active before the third item is used.
        Assert.Null(Host.Find("Pin_1"));
        Use("Item_rose_fabric", "USE_rose_fabric");
        Assert.NotNull(Host.Find("Pin_1"));
        // Backdating the last skip by ten minutes charges it; here the hint button then skips the
        // game to a win and back to Loc_09.
        UIHintController.Instance._lastSkipTime = System.DateTime.UtcNow.AddMinutes(-10);
        Host.Run(0.1f);
        UIHintController.Instance.ButtonHint();
        Host.Run(3f);
        Assert.True(Checked("loc09_MG_DressCrafting_WIN"));
        Assert.Equal("Loc_09", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void DressCraftingLinesBetweenPartnerPinsWin()
    {
        Enter<MinigameBase>("Loc_09_MG_DressCrafting", DressIn);
        // Pins 1 and 2, and pins 3 and 4, are joined; the extra 1 to 3 line holds off the win.
        Click("Pin_1"); Click("Pin_3");                 // a wrong line
        Click("Pin_1"); Click("Pin_2");
        Click("Pin_3"); Click("Pin_4");
        Assert.False(Checked("loc09_MG_DressCrafting_WIN"));
        // The wrong line is the one whose ToPin is Pin_3, found among the children of Lines.
        var wrong = Host.Find("Lines").GetComponentsInChildren<DressCraftingMG1Line>().First(l => l.ToPin.name == "Pin_3");
        Host.Click(wrong.gameObject);                   // a click on the line takes it away
        Host.Frame();
        // Pins 4 and 3 are already joined, but the click still reruns the check, which now passes
        // without the wrong line.
        Click("Pin_4"); Click("Pin_3");                 // already joined: the check runs again
        Assert.True(Checked("loc09_MG_DressCrafting_WIN"));
        Clean();
        Host.Run(3f);
        Assert.Equal("Loc_09", Application.loadedLevelName);
    }

    [Fact]
    public void DressCraftingPathThroughEveryKnotWinsAndAWrongKnotStartsOver()
    {
        Enter<MinigameBase>("Loc_09_MG_DressCrafting", DressIn);
        Click("Knot_2"); Click("Knot_4");               // not next to knot 2: over
        Assert.False(Host.Find("Knot_2").GetComponent<DressCraftingMG2Pin>().IsPressed);
        // Knots 1 to 4 clicked in order, each next to the one before, win only on the fourth.
        Click("Knot_1"); Click("Knot_2"); Click("Knot_3");
        Assert.False(Checked("loc09_MG_DressCrafting_WIN"));
        Click("Knot_4");
        Assert.True(Checked("loc09_MG_DressCrafting_WIN"));
        Clean();
    }

    /// <summary>
    /// Drops a piece on its place and waits 2.1 seconds for it to settle.
    /// </summary>
    static void Drop(string piece, string place) { Click(piece); Click(place); Host.Run(2.1f); }

    [Fact]
    public void AlbumPiecesOnTheirPlacesThenKeyAndFlowersWinAndLeadBackToLoc01()
    {
        Enter<Loc_01_Minigame>("Loc_01_Minigame");
        Assert.False(UIController.Instance.UIMGController.IsStandartMG);   // the story layout with its page ticks
        // The first piece placed checks the page's first gamepoint and ticks the first story
        // check.
        Drop("mirror_fragment_01", "mirror");
        Assert.True(Checked("loc01_mg01_page01_01"));
        Assert.True(UIController.Instance.UIMGController._storyPagecheck1.isOn);
        Drop("lily_02", "lily"); Drop("suitcase_01", "dad"); Drop("laptop_01", "laptop");
        Host.Run(4f);                                   // the turn arrow shows 3 s after the last piece
        Click("TurnPage");
        Assert.True(Checked("loc01_mg01_page01"));
        // After the turn the fourth story check is unticked again for the next spread.
        Assert.False(UIController.Instance.UIMGController._storyPagecheck4.isOn);
        Host.Run(1.6f);
        Drop("pancil2", "pencils"); Drop("letters_01", "words"); Drop("photo_alex_01", "model"); Drop("coin_01_1", "coin");
        Host.Run(4f);
        Click("TurnPage");
        Host.Run(1.6f);
        Drop("rose_01", "flower"); Drop("ring_01", "ring"); Drop("masks_01", "masks"); Drop("glass_piece_02", "glass");
        Host.Run(4f);
        Click("TurnPage");
        Assert.True(Checked("loc01_mg01_page03"));
        Host.Run(1.6f);
        // Key and flowers are taken last; with both taken the win is set and the scene returns to
        // Loc_01.
        Click("ITEM_key"); Click("ITEM_flowers");
        Host.Run(1.1f);
        Assert.True(Checked("loc01_MG_01_Win"));
        Host.Run(3f);
        Assert.Equal("Loc_01", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void Loc13AndLoc14MinigameScenesCountAsWonOnEntry()
    {
        // Both scenes set their win gamepoint on load, without any play.
        Enter<Loc_13_MG>("Loc_13_MG");
        Assert.True(Checked("loc13_MG_WIN"));
        World.Load<Loc_14_MG>("Loc_14_MG");
        Assert.True(Checked("loc14_MG_WIN"));
        Clean();
    }

    [Fact]
    public void MinigameEntryShowsTheOverlayAndHelpAndSkipEndsTheGame()
    {
        Enter<Loc_08_MG_DressShopDoor>("Loc_08_MG_DressShopDoor");
        UIController ui = UIController.Instance;
        // On entry the mini-game overlay shows and the inventory hides, and this game uses the
        // standard layout.
        Assert.True(ui.UIMGController.gameObject.activeSelf);
        Assert.False(ui.UIInventoryController.gameObject.activeSelf);
        Assert.True(ui.UIMGController.IsStandartMG);
        ui.UIDialogsController.ButtonOpenMgHelp();
        Host.Run(1.1f);
        Assert.Equal("Put every shard and both handle pieces back in the door.", ui.UIDialogsController.CurrentOpenedDialog.GetComponent<MinigameHelpDialog>().text.text);
        ui.UIDialogsController.ButtonCloseMgHelp();
        Host.Run(1.1f);
        // the skip has charged once its time has passed
        UIHintController.Instance._lastSkipTime = System.DateTime.UtcNow.AddMinutes(-10);
        Host.Run(0.1f);
        // Skip sets the win and swaps the overlay back for the inventory.
        ui.UIMGController.Skip();
        Assert.True(Checked("loc08_MG_DressShopDoor_WIN"));
        Assert.False(ui.UIMGController.gameObject.activeSelf);
        Assert.True(ui.UIInventoryController.gameObject.activeSelf);
        Clean();
    }

    [Fact]
    public void FountainRefusedMoveBlinksAndRestartsAndRestartKeepsTheGrid()
    {
        Enter<Loc_03_MG_Fountain>("Loc_03_MG_Fountain");
        var fountain = FountainMGController.Instance;
        // The refused move shows the start cell's Wrong mark, which is gone two seconds later.
        Click("Arrow_Down");                            // the start cell has no exit downwards
        Assert.True(Host.Find("cell_0_1").transform.Find("Wrong").gameObject.activeSelf);
        Host.Run(2f);
        Assert.False(Host.Find("cell_0_1").transform.Find("Wrong").gameObject.activeSelf);
        Click("Arrow_Up");                              // turned a quarter: now it shows Right
        var bulb = Host.Find("Bulb").GetComponent<FountainMGLightBulb>();
        Assert.True(bulb.IsActive);
        // Restart turns the bulb off but keeps the grid of 7 rows of 5 cells.
        Click("Restart");
        Assert.False(bulb.IsActive);
        Assert.Equal(7, fountain.list.Count);
        Assert.All(fountain.list, row => Assert.Equal(5, row.Count));
        Host.Run(2f);
        Assert.False(Checked("loc03_MG_Fountain_Win"));
        Clean();
    }

    [Fact]
    public void CombinationLockDialsAtTheCodeOpenTheBox()
    {
        Enter<Loc_02>("Loc_02");
        Click("zn_03_2");
        Host.Run(0.5f);
        Assert.IsType<Loc_02_z3_Table>(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Dial n is clicked n + 1 times: dials 0, 1 and 2 get one, two and three clicks, and the
        // case stays shut until dial 3 gets its four.
        foreach (int dial in new[] { 0, 1, 1, 2, 2, 2 }) Click("CombinationLock_" + dial);
        Assert.False(Checked("loc02_zm03_win_Case"));
        foreach (int dial in new[] { 3, 3, 3, 3 }) Click("CombinationLock_" + dial);   // 0 -> 1 2 3 -> 0
        Assert.True(Checked("loc02_zm03_win_Case"));
        Clean();
    }

    [Fact]
    public void SafeButtonsAtTheCombinationOpenTheSafe()
    {
        Enter<Loc_18>("Loc_18");
        Click("zn_02");
        Host.Run(0.5f);
        Assert.IsType<Loc_18_z2_Cabinet>(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Red twice and pink once do not open the safe yet; two greens complete the combination.
        Click("SafeButtonRed"); Click("SafeButtonRed"); Click("SafeButtonPink");
        Assert.False(Checked("loc18_zm02_safe_win"));
        Assert.True(Host.Find("MGSafeColorsForCirc_1") != null);   // figure 2 in colour 1
        Click("SafeButtonGreen"); Click("SafeButtonGreen");
        Assert.True(Checked("loc18_zm02_safe_win"));
        Clean();
    }

    [Fact]
    public void AlbumSkippedFromThePageTwoTurnsToTheLastSpread()
    {
        // Page one's gamepoints are all checked, so the album opens on page two.
        Enter<Loc_01_Minigame>("Loc_01_Minigame", "loc01_mg01_page01_01", "loc01_mg01_page01_02", "loc01_mg01_page01_03", "loc01_mg01_page01_04", "loc01_mg01_page01");
        // The skip slider value set on the profile must come through the reload unchanged.
        ProfileManager.Instance.CurrentProfile._skip_slider = 40f;        // the player's skip time stays theirs
        World.Load<Loc_01_Minigame>("Loc_01_Minigame", 0.6f);
        Assert.Equal(40f, ProfileManager.Instance.CurrentProfile._skip_slider);
        Assert.NotNull(Host.Find("pancil2"));
        Slider slider = UIController.Instance.UIMGController._storySkipBtnSlider;
        // Before the charge the story skip slider is under half, and after the backdating it shows
        // 100.
        Assert.True(slider.value < 50);
        UIHintController.Instance._lastSkipTime = System.DateTime.UtcNow.AddMinutes(-10);
        Host.Run(0.1f);
        Assert.Equal(100f, slider.value);               // the skip slider shows the skip charged
        UIController.Instance.UIMGController.StorySkip();
        Host.Run(3.5f);
        // StorySkip from page two ends on the last spread: page04 is checked, the key is shown and
        // page two's pencil is gone.
        Assert.True(Checked("loc01_mg01_page04"));
        Assert.NotNull(Host.Find("ITEM_key"));
        Assert.Null(Host.Find("pancil2"));
        Clean();
    }
}
