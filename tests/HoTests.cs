/*
 * Plays each kind of hidden-object scene through the test host: a fresh world and profile,
 * World.Load into a scene, then clicks on named objects, with the host's clock advanced between
 * steps. Each Click is Host.Click followed by exactly one Host.Frame, so assertions right after a
 * click see what one frame made of it. Host.Run lets animations, refills and win transitions
 * finish. The assertions look at the texts of the UI controllers (read by reflection), World's
 * Checked gamepoints, the profile XML on disk and Application.loadedLevelName. Many tests re-enter
 * a scene to show that progress stored in the profile is restored, and every test finishes with
 * NoErrors over Host.Errors.
 */
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using Xunit;
using static World;

/// <summary>Hidden-object scenes of each kind, played by clicks on their items.</summary>
public class HoTests
{
    static string ProfileFile()
    {
        // Reads the file written to disk, not the in-memory profile, so a Contains on it proves
        // the find was saved. The file name matches the profile each test creates.
        return File.ReadAllText(Path.Combine(Constants.SavePath, "Anna.xml"));
    }

    static T Enter<T>(string scene, float seconds = 1f) where T : Component
    {
        // The seconds are handed on to World.Load. Callers pass 3 where the scene must finish its
        // win and leave for its location within the same call.
        return World.Load<T>(scene, seconds);
    }

    static void Click(string name)
    {
        GameObject go = Host.Find(name);
        // The message carries the name that Host.Find could not give back, which makes a wrong or
        // hidden target plain in the failure.
        Assert.True(go != null, "no active object " + name);
        Host.Click(go);
        Host.Frame();
    }

    static void NoErrors()
    {
        // Joins every recorded error into the failure message, so one failing run shows them all.
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    static object Field(object target, string name)
    {
        // Every level of the hierarchy is searched with DeclaredOnly. A private field declared in
        // a base class is therefore still found, while a name declared nowhere gives null.
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(target);
        }
        return null;
    }

    static string Shown(object controller)
    {
        // The text includes its rich-text colour tags, which the tests compare verbatim. FFEB04FF
        // marks a target that is still to find, and FFFFFFFF marks one that has been found.
        return ((UnityEngine.UI.Text)Field(controller, "_textField")).text;
    }

    static void MouseUpOn(string name)
    {
        // Unlike Click, this goes through the mouse: the object's world position becomes the
        // pointer, button 0 is pressed, and after one frame 1.2 s more are run so the pick's
        // follow-up can finish.
        Input.mousePosition = Host.Find(name).transform.position;
        Input.PressMouseButton(0);
        Host.Frame();
        Host.Run(1.2f);
    }

    static void AssertHintAt(string target)
    {
        // Requests a hint, then waits 2 s for its marker. Assert.Single fails if there is no
        // active "Hint(Clone)" child or more than one. Only x and y are compared, to three
        // decimals; z may differ.
        UIHintController.Instance.ButtonHint();
        Host.Run(2f);
        Transform marker = Assert.Single(UIHintController.Instance.transform.Cast<Transform>(), t => t.name == "Hint(Clone)" && t.gameObject.activeSelf);
        Vector3 at = Host.Find(target).transform.position;
        Assert.Equal(at.x, marker.position.x, 3);
        Assert.Equal(at.y, marker.position.y, 3);
    }

    [Fact]
    public void ListSceneCrossesOffFoundItemsSavesThemAndWinsBackToTheLocation()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_02_HO>("Loc_02_HO");
        var slots = UIController.Instance.UIHOController.TextLabels();
        // Four labels are shown at the start; the later refills show that further items wait in
        // reserve.
        Assert.Equal(new[] { "Fan", "Cup", "Mask", "Star" }, slots.Select(s => s.Text().text));

        Click("HO_fan");
        Host.Run(1f);
        Assert.Contains("<string>HO_fan</string>", ProfileFile());
        // Finding the fan frees slot 0, which takes the next reserve item, Shoe. The second assert
        // checks that the slot's item, not just its label, has changed.
        Assert.Equal("Shoe", slots[0].Text().text);
        Assert.Equal(new[] { "Shoe", "Cup", "Mask", "Star" }, slots.Select(s => s.CurrentHoItem.TextId()));

        // Expected course: the cup's slot takes Bell, which empties the reserve. Each later find
        // then leaves its slot hidden, as slot 0 shows after the shoe.
        foreach (string item in new[] { "cup", "mask", "star", "shoe" }) { Click("HO_" + item); Host.Run(0.6f); }
        Assert.Equal("Bell", slots[1].Text().text);
        Assert.Equal("hoDefaultController_hide", slots[0].GetComponent<Animator>().CurrentState);
        Assert.False(Checked("loc02_HO_01_WIN"));
        Click("HO_bell");
        // The win flag is set within the single frame of the last click, before any further time
        // is run.
        Assert.True(Checked("loc02_HO_01_WIN"));
        // The 3 s cover the way out of the scene, after which the location itself is loaded.
        Host.Run(3f);
        Assert.Equal("Loc_02", Application.loadedLevelName);
        Assert.True(Checked("loc02_HO_WIN_Add_Item_harlequin_cap"));
        NoErrors();
    }

    [Fact]
    public void TextSceneMarksFoundKeywordsMovesThroughStagesAndResumesTheStageOnReentry()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_06_HO>("Loc_06_HO");
        var panel = UIController.Instance.UIHOTextController;
        // Both keywords of the first stage are shown in the "still to find" colour.
        Assert.Equal("Under the <color=#FFEB04FF>hat</color> the <color=#FFEB04FF>clock</color> is ticking.", Shown(panel));

        Click("Stage1_Item1");
        // Only the found keyword turns white; the other stays yellow and the stage's flag is set.
        Assert.Equal("Under the <color=#FFFFFFFF>hat</color> the <color=#FFEB04FF>clock</color> is ticking.", Shown(panel));
        Assert.True(Checked("loc06_HO_01_SetStage_1_Item_1"));
        Click("Stage1_Item2");
        // The second find completes stage 1, and the panel moves on to the text of stage 2.
        Assert.StartsWith("A <color=#FFEB04FF>rose</color>", Shown(panel));
        Assert.Contains("<string>Stage1_Item2</string>", ProfileFile());

        // Leaving through the location and coming back shows stage 2 again, with stage 1's items
        // gone.
        World.Load<Loc_06>("Loc_06");
        Enter<Loc_06_HO>("Loc_06_HO");
        Assert.StartsWith("A <color=#FFEB04FF>rose</color>", Shown(UIController.Instance.UIHOTextController));
        Assert.Null(Host.Find("Stage1_Item1"));
        var text = (HOText)Host.FindComponent(typeof(HOText));
        // GetStage counts from zero, so index 2 is stage 3. It is given a blank one-second clip so
        // that its narration has a source whose fading can be watched.
        text.GetStage(2).AudioText = AudioClip.CreateBlank("stage3_voice", 1f);
        for (int s = 2; s <= 3; s++) { Click("Stage" + s + "_Item1"); Click("Stage" + s + "_Item2"); }
        Host.Run(0.5f);                                 // stage 4 is on: stage 3's narration fades out
        // Exactly one sound source must carry the clip's name under the "audio/" prefix; its
        // volume below 1 shows the fade has begun.
        Assert.True(AudioManager.Instance.soundAudioSources.Single(a => a._audioName == "audio/stage3_voice")._audioSource.volume < 1f);
        // The last item of stage 7 completes the round, so the win flag is checked straight after
        // the loop.
        for (int s = 4; s <= 7; s++) { Click("Stage" + s + "_Item1"); Click("Stage" + s + "_Item2"); }
        Assert.True(Checked("loc06_HO_01_WIN"));
        Host.Run(3f);
        Assert.Equal("Loc_06", Application.loadedLevelName);
        Assert.True(Checked("loc06_HO_WIN_Add_item_littleHelmet_zt"));
        NoErrors();
    }

    [Fact]
    public void ShadowSceneRefillsTheFreedSlotFromTheReserveRestoresFoundItemsAndWins()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<HOShadow>("HOShadow");
        var slots = UIController.Instance.UIHOShadowController.UIitemsSprites();
        // Three slots show their shadows, and the fourth slot stays hidden.
        Assert.Equal(new[] { "lamp", "vase", "clock" }, slots.Take(3).Select(s => s.CurrentHoItemShadow.name));
        Assert.False(slots[3].gameObject.activeSelf);

        Click("book");
        // The book is not yet in a slot, so clicking it takes nothing: the object stays in the
        // scene.
        Assert.Equal("book", Host.Find("book").name);
        Click("lamp");
        Host.Run(1.2f);
        // Once the lamp is found, its freed slot 0 is refilled from the reserve after the 1.2 s.
        Assert.Equal("book", slots[0].CurrentHoItemShadow.name);
        Assert.Contains("<string>lamp</string>", ProfileFile());

        Enter<HOShadow>("HOShadow");
        Assert.Null(Host.Find("lamp"));
        // On re-entry the slots hold the items still unfound in order, with the book now third
        // rather than in slot 0.
        Assert.Equal(new[] { "vase", "clock", "book" }, slots.Take(3).Select(s => s.CurrentHoItemShadow.name));
        foreach (string item in new[] { "vase", "clock", "book" }) { Click(item); Host.Run(1.2f); }
        // The last three finds bring out the glove, the last reserve item, in slot 0.
        Assert.Equal("glove", slots[0].CurrentHoItemShadow.name);
        Assert.False(Checked("HOShadow_01_WIN"));
        Click("glove");
        Assert.True(Checked("HOShadow_01_WIN"));
        NoErrors();
    }

    [Fact]
    public void ShadowPickWithinTheInputBlockOfTheLastOneIsIgnored()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<HOShadow>("HOShadow");
        Click("lamp");
        Host.Run(1.2f);                                 // the book takes the slot: the glove is the last in reserve
        Click("vase");
        Click("clock");                                 // within the vase's 1-s input block
        Host.Run(1.2f);
        // The clock is still present, so its click within the block was dropped rather than
        // queued.
        Assert.NotNull(Host.Find("clock"));
        NoErrors();
    }

    [Fact]
    public void PairSceneFindsPairsCountsThemDownAndWins()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // With this gamepoint checked, Loc_06_HO opens its pair round instead of the text round.
        GamepointManager.Instance.Check("loc05_zm01_add_Item_little_boot");
        Enter<Loc_06_HO>("Loc_06_HO");
        var panel = UIController.Instance.UIHOPairController;
        Assert.Equal("Find <color=#FFEB04FF>12</color> pairs on the scene.", Shown(panel));

        Click("Pair0_a");
        Click("Pair1_a");
        // Two halves of different pairs do not count, and the tally stays at 12.
        Assert.Equal("Find <color=#FFEB04FF>12</color> pairs on the scene.", Shown(panel));
        Click("Pair1_b");
        Assert.True(Checked("Loc_06_HO1"));
        // The matching half completes pair 1, its gamepoint is set, and the count drops by one.
        Assert.Equal("Find <color=#FFEB04FF>11</color> pairs on the scene.", Shown(panel));
        Hog hog = ProfileManager.Instance.CurrentProfile.Hogs.Single(h => h.hogId == "loc06_HO_02");
        // The saved round lists both halves in the order they were clicked.
        Assert.Equal(new[] { "Pair1_a", "Pair1_b" }, hog.itemsId);

        World.Load<Loc_06>("Loc_06");
        Enter<Loc_06_HO>("Loc_06_HO");
        Assert.Null(Host.Find("Pair1_a"));
        Assert.Equal("Find <color=#FFEB04FF>11</color> pairs on the scene.", Shown(UIController.Instance.UIHOPairController));
        // The loop skips pair 1, which was found before re-entry, and clicks both halves of the
        // other eleven.
        for (int p = 0; p < 12; p++) if (p != 1) { Click("Pair" + p + "_a"); Click("Pair" + p + "_b"); }
        Assert.True(Checked("loc06_HO_02_WIN"));
        Host.Run(3f);
        Assert.Equal("Loc_06", Application.loadedLevelName);
        // The win's item reward is checked only after the item dialog shown on return has been
        // closed and 2 s have run.
        UIController.Instance.UIDialogsController.ButtonCloseDialogItem(false);
        Host.Run(2f);
        Assert.True(Checked("loc06_HO_WIN_Add_Item_book_2"));
        NoErrors();
    }

    [Fact]
    public void DragSceneTakesEachItemToItsZoneRefillsThePanelKeepsUsedItemsOutAndWins()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_20_HO1>("Loc_20_HO1");
        var slots = UIController.Instance.UIHODragController.UIitemsSprites();
        string[] items = { "garter", "pump", "beads", "dice", "cream", "pen", "wiper", "scarf", "stickers", "rabbit_ear", "steering_wheel", "broom" };
        string[] zones = { "shtora", "ball", "busi", "kosti", "koffee", "bumaga", "gryaz_stekl", "veshalka", "chemod", "zayac", "rul", "pautina" };
        // The panel shows the first six items in order, and the other six wait.
        Assert.Equal(items.Take(6), slots.Where(s => s.gameObject.activeSelf).Select(s => s.name));

        Click("ZONE_shtora");
        // A zone clicked with nothing carried does nothing.
        Assert.False(Checked("loc20_ho01_use_garter_on_shtora"));
        // Picks the slot directly through its game object rather than by name.
        Host.Click(slots[0].gameObject);
        Host.Frame();
        Click("ZONE_ball");
        // A carried item used on a zone that is not its own is not used there.
        Assert.False(Checked("loc20_ho01_use_pump_on_ball"));
        Click("ZONE_shtora");
        Assert.True(Checked("loc20_ho01_use_garter_on_shtora"));
        // The garter's slot is refilled with wiper, the seventh item, and the garter is saved.
        Assert.Equal("wiper", slots[0].name);
        Assert.Contains("<string>garter</string>", ProfileFile());
        Enter<Loc_20_HO1>("Loc_20_HO1");
        // On re-entry the panel is rebuilt from what is left: items two to seven in order.
        Assert.Equal(items.Skip(1).Take(6), slots.Where(s => s.gameObject.activeSelf).Select(s => s.name));

        for (int i = 1; i < 12; i++)
        {
            // Slots change contents as items are used, so each item is looked up by name among the
            // active slots rather than by index.
            GameObject slot = slots.First(s => s.gameObject.activeSelf && s.name == items[i]).gameObject;
            Host.Click(slot);
            Host.Frame();
            Click("ZONE_" + zones[i]);
        }
        Assert.True(Checked("loc20_HO_01_WIN"));
        Host.Run(3f);
        Assert.Equal("Loc_20", Application.loadedLevelName);
        Assert.True(Checked("loc20_HO_01_WIN_Add_Item_fuse_part"));
        NoErrors();
    }

    [Fact]
    public void DifferenceSceneCountsDownFoundDifferencesAndRestoresThemOnReentry()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<HODifference>("HODifference");
        // Four differences to find, shown with the pair panel's wording.
        Assert.Equal("Find <color=#FFEB04FF>4</color> pairs on the scene.", Shown(UIController.Instance.UIHODiffController));
        Click("Difference_2");
        Assert.Equal("Find <color=#FFEB04FF>3</color> pairs on the scene.", Shown(UIController.Instance.UIHODiffController));
        // A found difference plays the "found" state on the shared PickedItem object.
        Assert.Equal("HOItem_diffItemFound", Host.Find("PickedItem").GetComponent<Animator>().CurrentState);

        Enter<HODifference>("HODifference");
        // The found difference stays gone on re-entry, and the count resumes at 3.
        Assert.Null(Host.Find("Difference_2"));
        Assert.Equal("Find <color=#FFEB04FF>3</color> pairs on the scene.", Shown(UIController.Instance.UIHODiffController));
        foreach (int i in new[] { 1, 3, 4 }) Click("Difference_" + i);
        Assert.True(Checked("HODifference_01_WIN"));
        NoErrors();
    }

    [Fact]
    public void ListSceneReentryHidesFoundItemsAndAFullHogFinishesAtOnce()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Seeds the profile with a round in which two items are already found, before the scene is
        // first entered.
        ProfileManager.Instance.CurrentProfile.Hogs.Add(new Hog("loc02_HO_01", new System.Collections.Generic.List<string> { "HO_fan", "HO_mask" }));
        Enter<Loc_02_HO>("Loc_02_HO");
        Assert.Null(Host.Find("HO_fan"));
        // The labels skip the found items and fill in from the reserve, Shoe and Bell included.
        Assert.Equal(new[] { "Cup", "Star", "Shoe", "Bell" }, UIController.Instance.UIHOController.TextLabels().Select(s => s.Text().text));

        ProfileManager.Instance.CurrentProfile.Hogs[0].itemsId.AddRange(new[] { "HO_cup", "HO_star", "HO_shoe", "HO_bell" });
        // With all six found, entry alone wins the round; the 3 s let it go back to the location
        // within this call.
        Enter<Loc_02_HO>("Loc_02_HO", 3f);
        Assert.True(Checked("loc02_HO_01_WIN"));
        Assert.Equal("Loc_02", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void CarriedToolBlocksPicksUntilItIsUsedOnItsSpotInTheListScene()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_02_HO>("Loc_02_HO");
        Click("ZONE_doll");
        // The spot clicked with nothing carried shows its description in the BBT text.
        Assert.Equal("The doll has lost an eye.", UIController.Instance.UIBBTController.GetComponentInChildren<UnityEngine.UI.Text>(true).text);
        Click("ITEM_pliers");
        Click("HO_fan");
        // While the pliers are carried, the pick of the fan is not recorded: no round has been
        // saved.
        Assert.Empty(ProfileManager.Instance.CurrentProfile.Hogs);
        Click("ZONE_doll");
        // Pliers on the wrong spot do nothing.
        Assert.False(Checked("loc02_ho01_dolleye"));
        Click("ZONE_nails");
        Assert.True(Checked("loc02_ho01_nails"));
        // Used on the nails, the tool sets its flag and the hand is empty again.
        Assert.Null(UIController.Instance.UIInventoryController.CurrentPickedObject);
        // The 4 s let the tool's use play out before picks are accepted again.
        Host.Run(4f);
        Click("HO_fan");
        Assert.Contains("<string>HO_fan</string>", ProfileFile());
        NoErrors();
    }

    [Fact]
    public void StubHoScenesCountEnteringAsTheWin()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        World.Load<Loc_14_HO>("Loc_14_HO");
        // These scenes set their win flag just by being loaded.
        Assert.True(Checked("loc14_HO_WIN"));
        World.Load<Loc_16_HO>("Loc_16_HO");
        Assert.True(Checked("loc16_HO_WIN"));
        NoErrors();
    }

    [Fact]
    public void EachBellAndEachPictureCountsOnlyForItselfInLoc08Ho1()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_08_HO1>("Loc_08_HO1");
        Click("bell2");
        Click("ZONE_bells");
        Assert.True(Checked("loc08_ho01_bell_2_placed"));
        // The second bell sets only its own flag, and the hat is not combined until all three
        // bells are placed.
        Assert.False(Checked("loc08_ho01_bell_1_placed") || Checked("loc08_ho01_bell_3_placed"));
        Assert.False(Checked("loc08_ho01_hat_combined"));
        // One second before each further bell gives the previous placement time to finish.
        foreach (string bell in new[] { "bell1", "bell3" }) { Host.Run(1f); Click(bell); Click("ZONE_bells"); }
        Assert.True(Checked("loc08_ho01_hat_combined"));

        Click("pic2");
        // Clicking the second picture first sets neither the first picture's flag nor the magnet.
        Assert.False(Checked("loc08_ho01_pic_1_clicked") || Checked("loc08_ho01_magnet_showed"));
        Click("pic1");
        Click("pic3");
        // The magnet shows once all three pictures are clicked.
        Assert.True(Checked("loc08_ho01_magnet_showed"));
        NoErrors();
    }

    [Fact]
    public void EachToolOfLoc08Ho1BringsOutItsItemAndTheToolScenesHintsFlyFromTheItemToItsSpot()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Requests a hint in each tool scene, with half a second for it to run. Loc_08_HO, entered
        // last, stays loaded for the uses below.
        foreach (string scene in new[] { "Loc_02_HO", "Loc_05_HO", "Loc_08_HO" })
        {
            Enter<LocationBase>(scene);
            UIHintController.Instance.DebugHint();
            Host.Run(0.5f);
        }
        // Each entry is a space-separated sequence of clicks: an item and then its spot, or a lone
        // spot clicked with nothing carried.
        foreach (string use in new[] { "1_pruner1 ZONE_pruner", "Pruner ZONE_ivy", "ZONE_flag", "phone_tube ZONE_phone", "glass ZONE_helmet", "plate_part2 ZONE_plate",
            "lens ZONE_camera", "cat_head ZONE_cat", "wheel ZONE_car", "hammer ZONE_vase", "ZONE_poster", "key ZONE_safe", "elephant ZONE_elephant" })
        {
            foreach (string name in use.Split(' ')) Click(name);
            Host.Run(0.6f);
        }
        foreach (string step in new[] { "pruner", "ivy_cut", "flag_away", "phone_combined", "helmet_combined", "plate_combined", "camera_combined", "cat_combined",
            "car_combined", "vase_broken", "poster_clicked", "safe_open", "elephant" })
            Assert.True(Checked("loc08_ho01_" + step), step);
        foreach (string item in new[] { "spring", "diving_helmet", "plate", "camera", "cat", "car", "owl", "red_fabric", "elephant1" })
            Assert.True(Host.Find("ITEM_" + item).GetComponent<SpriteRenderer>().enabled, item);
        Assert.Null(Host.Find("cutting_ivy"));
        // A second hint after all the uses must also run without recording errors.
        UIHintController.Instance.DebugHint();
        Host.Run(0.5f);
        NoErrors();
    }

    [Fact]
    public void PickBlocksCountFromOneOnEachEntryAndWhiteOutTheirLabel()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_06_HO>("Loc_06_HO");
        Click("Block_Item_4");
        Click("Block_Item_9");
        // Flags are numbered in order of picking, not by block: blocks 4 and 9 give 1 and 2.
        Assert.True(Checked("loc06_HO_WIN_Block_ItemN_1") && Checked("loc06_HO_WIN_Block_ItemN_2"));
        GameObject picked = Host.Find("PickedItem");
        Assert.Equal(Color.white, picked.GetComponentInChildren<UnityEngine.UI.Text>().color);
        // The picked block is whitened, can no longer be clicked, and plays its pick state.
        Assert.False(picked.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal("ItemPick", picked.GetComponent<Animator>().CurrentState);

        Enter<Loc_06_HO>("Loc_06_HO");
        Click("Block_Item_1");
        // After re-entry the numbering starts again from 1, so a new pick does not reach 3.
        Assert.False(Checked("loc06_HO_WIN_Block_ItemN_3"));
        NoErrors();
    }

    [Fact]
    public void TextSceneReenteredAfterTheLastStageShowsNoStageItems()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Marks stages 1 to 6 complete and only the first item of stage 7 found, without the win.
        for (int s = 1; s <= 6; s++) { GamepointManager.Instance.Check("loc06_HO_01_SetStage_" + s + "_Item_1"); GamepointManager.Instance.Check("loc06_HO_01_SetStage_" + s + "_Item_2"); }
        GamepointManager.Instance.Check("loc06_HO_01_SetStage_7_Item_1");
        Enter<Loc_06_HO>("Loc_06_HO");                 // its first item found, the round not won: the last stage is on again
        var text = (HOText)Host.FindComponent(typeof(HOText));
        // Stage 7 (index 6) is current again, with only its second item left in the scene.
        Assert.Same(text.GetStage(6), text.CurrentStage);
        Assert.True(Host.Find("Stage7_Item2") != null && Host.Find("Stage6_Item2") == null);
        GamepointManager.Instance.Check("loc06_HO_01_WIN");
        Enter<Loc_06_HO>("Loc_06_HO");
        // Once the round is won, re-entry shows no item of any stage.
        for (int s = 1; s <= 7; s++) Assert.Null(Host.Find("Stage" + s + "_Item1"));
        NoErrors();
    }

    [Fact]
    public void Loc15Ho1ChainCutsTheOrangeAndFeedsTheBirdhouse()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        var ho = Enter<Loc_15_HO1>("Loc_15_HO1");
        // The two newspapers, the knife, the birdhouse and the orange are clicked in this order:
        // the knife is chosen and cuts the orange, but nothing is yet put in the birdhouse.
        foreach (string zone in new[] { "CLICK_1_newspaper1", "CLICK_1_newspaper2", "knife", "birdhouse", "orange" }) Click(zone);
        Assert.True(Checked("loc15_ho01_choose_knife") && Checked("loc15_ho01_cut_orange"));
        Assert.True(ho.orangeHalf.activeSelf);
        Assert.False(Checked("loc15_ho01_put_feed_in_birdhouse"));
        Click("feed");
        Click("birdhouse");
        Assert.True(ho.feedInBirdhouse.activeSelf);
        // The feed placed in the birdhouse shows there, and the hand is left empty.
        Assert.Null(UIController.Instance.UIInventoryController.CurrentPickedObject);
        NoErrors();
    }

    [Fact]
    public void Loc05HoHammerBreaksTheSandglassThenShardsMakeTheMirrorToFind()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_05_HO>("Loc_05_HO");
        Click("sandglass");
        // The sandglass clicked with nothing carried leaves the hammer's flag unset.
        Assert.False(Checked("loc05_HO_01_used_item_hammer"));
        Click("ITEM_item_hammer");
        Click("sandglass");
        Assert.True(Checked("loc05_HO_01_used_item_hammer"));
        Assert.Null(UIController.Instance.UIInventoryController.CurrentPickedObject);

        // A shard's found item lights its particle a second later, with its flag; placing the shard puts it out.
        MouseUpOn("ITEM_item_spider");
        // A shard's found item sets its flag straight away.
        Assert.True(Checked("loc05_HO_01_ITEM_item_spider"));
        MouseUpOn("ITEM_item_bell");
        // After the bell's pick and MouseUpOn's 1.2 s, the first shard's particle is present.
        Assert.True(Host.Find("particle_1") != null);
        MouseUpOn("mirror_place_1");
        Assert.True(Checked("loc05_HO_01_mirror_1"));
        // Placing that shard records it and removes the particle.
        Assert.Null(Host.Find("particle_1"));
        // Places 2 to 11 and 13; with these the mirror is complete and its use spot is gone.
        for (int i = 2; i <= 13; i++) if (i != 12) MouseUpOn("mirror_place_" + i);
        Assert.True(Checked("loc05_HO_01_mirror_GO"));
        Assert.Null(Host.Find("USE_mirror"));

        foreach (string item in new[] { "item_spider", "sandglass", "item_glasses", "item_bell", "item_leaf", "item_watch_open", "item_pawn", "item_note", "item_tree", "item_candle", "item_rope", "item_butterfly" })
        { Click("ITEM_" + item); Host.Run(0.6f); }
        // All twelve listed finds, the broken sandglass among them, still fall short of the win.
        Assert.False(Checked("loc05_HO_01_WIN"));
        Click("ITEM_mirror");
        Assert.True(Checked("loc05_HO_01_WIN"));
        NoErrors();
    }

    [Fact]
    public void TwoRoundSceneShowsRoundTwoOnceRoundOneIsWon()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        Enter<Loc_12_HO>("Loc_12_HO");
        // Round two's set is absent while round one is being played.
        Assert.Null(Host.Find("SetHO_02"));
        foreach (string item in new[] { "jack", "glove", "clock", "vase" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Assert.True(Checked("loc12_HO_01_WIN"));
        Host.Run(3f);
        Assert.Equal("Loc_12", Application.loadedLevelName);

        // Re-entry after winning round one shows round two in place of round one.
        Enter<Loc_12_HO>("Loc_12_HO");
        Assert.Null(Host.Find("SetHO_01"));
        foreach (string item in new[] { "ring", "comb", "whistle" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Assert.True(Checked("loc12_HO_02_WIN"));
        // The second round is saved under its own id.
        Assert.Contains("<hogId>loc12_HO_02</hogId>", ProfileFile());
        NoErrors();
    }

    [Fact]
    public void HintInAnHoSceneGoesToTheFirstUnfoundKeywordOrToTheSelectedItemsPartner()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Sets the hint slider in the profile before entering.
        ProfileManager.Instance.CurrentProfile._hint_slider = 0.5f;
        Enter<Loc_06_HO>("Loc_06_HO");
        Click("Stage1_Item1");
        // With one keyword found, the hint goes to the stage's other keyword.
        AssertHintAt("Stage1_Item2");

        GamepointManager.Instance.Check("loc05_zm01_add_Item_little_boot");
        Enter<Loc_06_HO>("Loc_06_HO");
        // Selects one half of pair 7; the hint is expected to point to the other half.
        Click("Pair7_b");
        Host.Run(5f);
        // Besides the 5 s run on the host, 600 ms of wall-clock time passes before the frame that
        // precedes the hint.
        System.Threading.Thread.Sleep(600);
        Host.Frame();
        AssertHintAt("Pair7_a");
        NoErrors();
    }
}
