/*
 * Plays Loc_11 to Loc_20 step by step in a simulated world. Each test calls Enter to build a new
 * profile and load the location, then clicks zones and uses items in the order that location's
 * chains need. Host.Run and the float passed to Click or Use let simulated time pass, so
 * animations, films and scene loads can finish before the next step. Each test ends by checking
 * gamepoints and the inventory order from Held and by asserting that Host.Errors is empty. The
 * last three tests each cover a single rule that the longer chains depend on.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

/// <summary>Loc_11 to Loc_20 played to their last step, each through its zones, items and hints.</summary>
public class LocationsBTests
{
    // ---- helpers ----

    /// <summary>A fresh world with the profile "Anna" holding the given items (brought from earlier locations) and
    /// gamepoints, in the given location.</summary>
    static T Enter<T>(string[] items, params string[] gamepoints) where T : Component
    {
        // The world starts first, so the singletons used below exist when they are reached. The
        // profile, its items and its gamepoints are all set before Load, so the location sees that
        // progress as soon as it loads.
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Each name becomes its own entry with count 1, so a name listed twice gives two entries,
        // not one with count 2.
        foreach (string item in items)
            ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = item, count = 1 });
        // Passing gamepoints here marks earlier progress as done. The second half of the Loc_11
        // test uses this to carry over everything its first half checked.
        ProfileManager.Instance.CurrentProfile.checkedGamepoints.AddRange(gamepoints);
        // The scene name is the type's own name, so T must be a location class whose scene has the
        // same name.
        return World.Load<T>(typeof(T).Name, 1.2f);
    }

    /// <summary>Carries the held item to the zone and clicks it there.</summary>
    static void Use(string item, string zone, float seconds = 0.1f)
    {
        Click(item);
        // A failed pick fails this assertion, not a later gamepoint check. The null-conditional
        // turns "nothing picked" into a failed Equal instead of an exception.
        Assert.Equal(item, UIController.Instance.UIInventoryController.CurrentPickedObject?.name);
        Click(zone, seconds);
    }

    /// <summary>What the hint button points at (the editor's hint key, which needs no charge): the zone the hint
    /// flies to, as the hint controller logs it.</summary>
    static string Hint()
    {
        // Only the last line starting with "hint_" counts, so earlier hint output from the same
        // run is ignored. Last throws if no such line was printed.
        string line = Printed(() => { UIHintController.Instance.DebugHint(); Host.Run(0.1f); }).Split('\n').Last(l => l.StartsWith("hint_"));
        // The zone is the last space-separated word of that line. For example, a line ending in
        // "zn_2" yields "zn_2".
        string zone = line.Split(' ').Last().Trim();
        // If Host.Find gives null, the hint names no active object, and the whole logged line goes
        // into the message.
        Assert.True(Host.Find(zone) != null, "the hint points at no active zone: " + line);
        return zone;
    }

    /// <summary>Whether the location's picture of that name shows (also one in a closed zoom).</summary>
    static bool Shown(string image) { return LocationBase.Instance.imagesList.Single(i => i.name == image).GetComponent<SpriteRenderer>().enabled; }

    /// <summary>Takes the item the "item received" dialog shows.</summary>
    static void TakeDialogItem() { Click("_itemClick", 1.5f); }

    // ---- Loc_11 ----

    [Fact]
    public void Loc11_TheQueenTakesBothCrystalsAndThePortalEndsTheDemo()
    {
        // Holds the first crystal, and its pickup gamepoint is already set, as it would be after
        // the earlier location.
        Enter<Loc_11>(new[] { "Item_cristal_1" }, "loc02_zm01_add_Item_Cristal_1");
        UICutsceneController cutscenes = UIController.Instance.UICutsceneController;
        Host.Run(0.5f);
        // The two NextStep calls step through the opening dialog, and Run lets it close before the
        // end gamepoint is checked.
        cutscenes.NextStep();
        cutscenes.NextStep();
        Host.Run(1f);
        Assert.True(Checked("loc11_dialog_end_Queen_00"));

        Assert.Equal("CLICK_VideoQueen_1", Hint());
        Click("CLICK_VideoQueen_1", 3.5f);
        // Clicking the cutscene canvas ends the film. The zoom gamepoint is set only after that.
        Click("_cutsceneCanvas", 4f);
        Assert.True(Checked("loc11_zoom_enabled"));
        // The film reloads the hall; the hint now leads to the mirror.
        Assert.Equal("zn_2", Hint());
        Click("zn_2", 0.5f);
        Assert.IsType<Loc_11_z2_central_mirror>(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("USE_cristal_1", Hint());
        Use("Item_cristal_1", "USE_cristal_1", 2f);
        Assert.True(Checked("loc11_dialog_Queen_start"));
        // Placing the crystal closes the mirror zoom, so the Queen's dialogue zone can be reached
        // from the hall.
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Assert.Equal("CLICK_DialogueQueen_1", Hint());
        Click("CLICK_DialogueQueen_1", 0.5f);
        Assert.Equal("HINT_ITEM_1", Hint());
        Click("HINT_ITEM_1", 2f);
        Assert.True(Checked("loc11_dialog_1_Queen_Add_item_key_pianino"));
        // Finishing the Queen's dialogue loads Loc_03 and hands over the piano key.
        Assert.Equal("Loc_03", Application.loadedLevelName);
        Assert.Contains("Item_key_piano", Held());

        // Back with the café's crystal: the second crystal, the portal, the last film and the end of the demo.
        string[] done = ProfileManager.Instance.CurrentProfile.checkedGamepoints.ToArray();
        // Re-entering keeps every gamepoint from the first pass and adds the café win and its
        // crystal reward. Only Item_cristal_2 is held, because the first crystal was used on the
        // mirror.
        Enter<Loc_11>(new[] { "Item_cristal_2" }, done.Concat(new[] { "loc10_MG_Cafe_Win", "loc10_MG_Cafe_add_Item_cristal_2" }).ToArray());
        Host.Run(1f);
        Assert.Equal("Loc_11", Application.loadedLevelName);
        Assert.Equal("zn_2", Hint());
        Click("zn_2", 0.5f);
        Use("Item_cristal_2", "USE_cristal_3_2", 6f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("CLICK_VideoQueen_2", Hint());
        // The end dialog must not exist before the last film, so the later assertion shows that
        // the film created it.
        Assert.Null(Host.Find("_endDialog"));
        Click("CLICK_VideoQueen_2", 3.5f);
        Click("_cutsceneCanvas", 3f);
        Assert.True(Checked("loc00_DEMO_END"));
        Assert.True(Host.Find("_endDialog") != null);
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_12 ----

    [Fact]
    public void Loc12_TheHarlequinThePowerBoxTheFenceThePopperAndBothHiddenObjectRoundsGiveJackPlanksAndHose()
    {
        Enter<Loc_12>(new[] { "Item_naildrawer", "Item_spring" });
        Click("CLICK_Harlequin", 0.5f);
        UIController.Instance.UICutsceneController.NextStep();
        UIController.Instance.UICutsceneController.NextStep();
        Host.Run(1.5f);
        Assert.True(Checked("loc12_dialog_harlequin"));
        // Control has to come back after the Harlequin's dialog, or none of the clicks that follow
        // would take effect.
        Assert.True(UIController.Instance.controlEnabled);

        Click("zn_01", 0.5f);
        Click("CLICK_z1_open");
        Click("CLICK_z1_up", 2f);
        Assert.True(Checked("loc12_zm01_click_z1_up"));
        Assert.True(Shown("lamps"));
        // Opening the power box lights the lamps and closes the zoom.
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Click("zn_02", 0.5f);
        Use("Item_naildrawer", "USE_item_naildrawer", 3.5f);
        Assert.True(Checked("loc12_add_item_planks"));
        Assert.Contains("Item_planks", Held());

        // The confetti is picked up in the main scene before zn_03, because that zoom's
        // USE_item_confetti needs it in hand.
        Click("ITEM_confetti", 1.5f);
        Click("zn_03", 0.5f);
        Use("Item_spring", "USE_item_spring");
        Use("Item_confetti", "USE_item_confetti");
        Click("CLICK_door");
        Click("CLICK_handle", 2f);
        Assert.False(Shown("crows"));

        Click("GO_HO", 2.5f);
        // Each hidden item gets 0.6 s to fly away before the next click. Run(3f) then waits for
        // the win and the return to Loc_12.
        foreach (string item in new[] { "jack", "glove", "clock", "vase" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Host.Run(3f);
        // After the first round the game is back in Loc_12 with the reward dialog open, so
        // TakeDialogItem can take it.
        Assert.Equal("Loc_12", Application.loadedLevelName);
        TakeDialogItem();
        Click("GO_HO", 2.5f);
        foreach (string item in new[] { "ring", "comb", "whistle" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Host.Run(3f);
        TakeDialogItem();
        Assert.True(Checked("loc12_HO_02_WIN_Add_Item_hose"));
        // The naildrawer, spring and confetti were used up. Only the three rewards remain, in the
        // order they were gained.
        Assert.Equal(new[] { "Item_planks", "Item_jack", "Item_hose" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_13 ----

    [Fact]
    public void Loc13_TheMiniGameGivesTheTapeThePlanksMendTheBridgeAndTheJackLiftsTheStone()
    {
        // The two coins from this location are used later in zn_04, together with the Item_coin50
        // carried in.
        Enter<Loc_13>(new[] { "Item_planks", "Item_jack", "Item_coin50" });
        Click("GO_MG", 2.5f);
        Assert.True(Checked("loc13_MG_WIN"));
        Click("GO_Loc_13", 2.5f);
        TakeDialogItem();
        // The tape from the mini-game appears only after returning to Loc_13 and taking the dialog
        // item.
        Assert.Contains("Item_tape", Held());

        Use("Item_planks", "CLICK_bridge", 1f);
        Assert.True(Checked("loc13_click_bridge"));
        Assert.True(Shown("boards"));

        // Item_coin100 is taken in the main scene, because zn_04 needs both coins.
        Click("ITEM_coin100", 1.5f);
        Click("zn_03", 0.5f);
        Click("ITEM_garden_trimmer", 1.5f);
        Click("ITEM_spoon", 1.5f);
        Click("zn_04", 0.5f);
        Use("Item_coin50", "USE_coin50");
        Use("Item_coin100", "USE_coin100");
        Click("ITEM_crossbowbolt", 1.5f);
        Assert.True(Checked("loc13_z4_used_coin50") && Checked("loc13_z4_used_coin100"));

        Click("zn_02", 0.5f);
        Use("Item_jack", "USE_jack", 3f);
        Assert.True(Checked("loc12_used_item_jack"));
        Assert.False(Shown("stone"));
        // The planks, the jack and both coins were consumed, so only the four pickups are left.
        Assert.Equal(new[] { "Item_tape", "Item_garden_trimmer", "Item_spoon", "Item_crossbowbolt" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_14 ----

    [Fact]
    public void Loc14_TheHiddenObjectsTheWorktableTheGasTheTapeAndTheFiveCablesStartTheGenerator()
    {
        Enter<Loc_14>(new[] { "Item_gas", "Item_tape", "Item_resin" });
        // The hidden-object round comes before the mini-game. Both return through GO_Loc_14, but
        // only the round ends in a reward dialog.
        Click("GO_HO", 2.5f);
        Click("GO_Loc_14", 2.5f);
        TakeDialogItem();
        Click("GO_MG", 2.5f);
        Click("GO_Loc_14", 2.5f);
        Assert.True(Checked("loc14_HO_WIN_Add_Item_Hole_puncher") && Checked("loc14_MG_WIN"));

        Click("zn_01", 0.5f);
        Click("ITEM_coin50", 1.5f);
        Click("ITEM_fire_bucket_handle", 1.5f);
        // Using the resin gives the old torch and closes the zoom, so the next Use acts on the
        // main scene.
        Use("Item_resin", "USE_resin", 4.5f);
        Assert.True(Checked("loc14_zm01_add_item_old_torch"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Use("Item_gas", "USE_gas_on_generator", 1f);
        Use("Item_tape", "USE_tape_on_cable4", 1f);
        Assert.True(Shown("fg_cable4_on"));
        // All five cables are clicked once the gas and tape are in. The fifth cable's gamepoint is
        // what gets checked.
        for (int i = 1; i <= 5; i++) Click("CLICK_cable" + i);
        Click("ITEM_jerrycan", 1.5f);
        Click("ITEM_crossbow", 1.5f);
        Assert.True(Checked("loc14_use_gas_on_generator") && Checked("loc14_use_tape_on_cable4") && Checked("loc14_click_cable5"));
        // The gas, tape and resin are gone. The reward and the pickups follow in the order they
        // were gained.
        Assert.Equal(new[] { "Item_hole_puncher", "Item_coin50", "Item_fire_bucket_handle", "Item_old_torch", "Item_jerrycan", "Item_crossbow" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_15 ----

    [Fact]
    public void Loc15_TheRopeTheVineTheGolfCourseTheHiddenObjectsAndTheLeverDriveTheCarAway()
    {
        Enter<Loc_15>(new[] { "Item_lamp", "Item_fire_bucket_handle", "Item_lit_torch", "Item_bugspray" });
        // The hint points at zn_02 first, but the chain starts in zn_04, so the hint's order is
        // not required.
        Assert.Equal("zn_02", Hint());
        Click("zn_04", 0.5f);
        Click("ITEM_razor", 1.5f);
        Click("ITEM_coin", 1.5f);
        Use("Item_lamp", "USE_lamps", 1f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Cutting with the razor gives the rope, as the gamepoint below shows.
        Use("Item_razor", "USE_razor", 1.5f);
        Assert.True(Checked("loc15_add_item_rope"));

        // The vine's steps are the vine's own: they leave the skeleton in Loc_18 untouched.
        Click("zn_01", 0.5f);
        Use("Item_fire_bucket_handle", "USE_fire_bucket_handle");
        Click("ITEM_fire_bucket", 1.5f);
        Click("ITEM_lamp", 1.5f);
        Use("Item_lit_torch", "USE_lit_torch", 4.5f);
        Assert.True(Checked("loc15_zm01_used_item_torch"));
        Assert.True(Shown("fence2"));
        // Doing the same steps in this vine zoom must not set Loc_18's skeleton gamepoints, though
        // both use a fire bucket handle.
        Assert.False(Checked("loc18_zm01_used_fire_bucket_handle") || Checked("loc18_zm01_add_item_fire_bucket"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Click("zn_02", 0.5f);
        Use("Item_bugspray", "USE_bugspray");
        Click("ITEM_button", 1.5f);
        Click("ITEM_flag", 1.5f);
        Click("ITEM_lamp", 1.5f);
        Assert.True(Checked("loc15_zm02_used_item_bugspray"));
        Assert.True(Checked("loc15_zm01_add_item_lamp") && Checked("loc15_zm02_add_item_lamp"));
        // Lamps picked up in two zooms stack in one slot. Here the second pickup raises that
        // slot's count to 2.
        Assert.Equal(2, UIController.Instance.UIInventoryController._slots.Single(s => s.Item != null && s.Item.name == "Item_lamp").Item._currentCount);

        Click("GO_HO", 2.5f);
        // The first round mixes CLICK_ zones, bare names and ITEM_ names, and all of them count
        // toward the win.
        foreach (string zone in new[] { "CLICK_1_newspaper1", "CLICK_1_newspaper2", "knife", "orange", "ITEM_cap", "ITEM_bird", "ITEM_orange_half" }) { Click(zone); Host.Run(0.6f); }
        Host.Run(3f);
        TakeDialogItem();
        Click("GO_HO", 2.5f);
        foreach (string item in new[] { "ring", "comb", "whistle" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Host.Run(3f);
        TakeDialogItem();
        Assert.True(Checked("loc15_HO_2_WIN_Add_Item_Cart_Handle"));

        Click("ITEM_thread_loop", 1.5f);
        Click("zn_03", 0.5f);
        Use("Item_thread_loop", "USE_thread_loop");
        Click("CLICK_door");
        Click("ITEM_handle", 1.5f);
        Click("CLICK_lever", 1f);
        // Pulling the lever plays the car animation on the location's own object.
        Assert.Equal("Loc_15_anim_car", Host.FindComponent(typeof(Loc_15)).GetComponent<Animation>().LastPlayed);
        Assert.Equal(new[] { "Item_coin25", "Item_rope", "Item_fire_bucket", "Item_lamp", "Item_button", "Item_flag", "Item_photo_parts", "Item_cart_handle", "Item_cabinet_handle" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_16 ----

    [Fact]
    public void Loc16_TheSprayOpensTheHiddenObjectsAndTheTreeCornerFireplaceAndChairGiveTheGasAndTheThreeGateShards()
    {
        // Every item the tree, corner, fireplace and chair zooms need is held from the start.
        Enter<Loc_16>(new[] { "Item_cleaner_spray", "Item_spoon", "Item_hose", "Item_jerrycan", "Item_photo_parts", "Item_battery", "Item_water_bucket", "Item_old_torch", "Item_photo3" });
        Click("ITEM_naildrawer", 1.5f);
        Click("ITEM_statuette", 1.5f);
        Use("Item_cleaner_spray", "USE_cleaner_spray", 2f);
        // The spray reveals the hidden-object entrance, which the next click uses.
        Assert.True(Shown("GO_HO"));
        Click("GO_HO", 2.5f);
        Click("GO_Loc_16", 2.5f);
        TakeDialogItem();
        Assert.True(Checked("loc16_HO_WIN_Add_Item_Bugspray"));

        Click("zn_01", 0.5f);
        Click("ITEM_spring", 1.5f);
        Use("Item_spoon", "USE_spoon", 2f);
        Click("ITEM_resin", 1.5f);
        Use("Item_hose", "USE_hose_and_jerrycan");
        // The hose and the jerrycan go to the same zone in turn. The full jerrycan shows only
        // after the second.
        Use("Item_jerrycan", "USE_hose_and_jerrycan", 2.5f);
        Assert.True(Shown("z1_jerrycan_full"));
        Click("ITEM_gas", 1.5f);
        ((Loc_16_z1_tree)Host.FindComponent(typeof(Loc_16_z1_tree))).Use_item_hose_and_jerrycan();   // the tree's zone once more
        Host.Run(2.5f);
        Assert.False(Shown("z1_jerrycan_full"));

        Click("zn_02", 0.5f);
        Use("Item_photo_parts", "USE_photo_parts", 1.5f);
        Click("ITEM_gate_shard_1", 1.5f);
        Use("Item_battery", "USE_battery", 1.5f);
        // The corner zoom's remaining pickups are taken in turn, each with time to fly to the
        // inventory.
        foreach (string item in new[] { "ITEM_flashlight", "ITEM_eye", "ITEM_lamp" }) Click(item, 1.5f);

        Click("zn_03", 0.5f);
        Use("Item_water_bucket", "USE_water_bucket_and_old_torch", 2.5f);
        Click("ITEM_statuette_pieces", 1.5f);
        // The water bucket and the old torch share one zone as well. The lit torch can be picked
        // up only after the second.
        Use("Item_old_torch", "USE_water_bucket_and_old_torch", 2.5f);
        Click("ITEM_lit_torch", 1.5f);
        Use("Item_statuette", "USE_statuette", 1.5f);
        Click("ITEM_button", 1.5f);
        Click("ITEM_gate_shard_2", 1.5f);

        Click("zn_04", 0.5f);
        Use("Item_photo3", "USE_photo3", 1.5f);
        Click("ITEM_gate_shard_3", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Three gate shards come from three different zooms. Every item carried in was used here
        // except none kept, and the order follows the pickups.
        Assert.Equal(new[] { "Item_naildrawer", "Item_bugspray", "Item_spring", "Item_resin", "Item_gas", "Item_gate_shard_1", "Item_flashlight", "Item_eye", "Item_lamp",
            "Item_statuette_pieces", "Item_lit_torch", "Item_button", "Item_gate_shard_2", "Item_gate_shard_3" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_17 ----

    [Fact]
    public void Loc17_TheCartTheLadderAndTheThreeShardsOpenTheParkingGate()
    {
        Enter<Loc_17>(new[] { "Item_wrench", "Item_gate_shard_1", "Item_gate_shard_2", "Item_gate_shard_3" });
        Assert.Equal("zn_02", Hint());
        Click("zn_02", 0.5f);
        // The cover must be opened before the green lamp behind it can be taken.
        Click("CLICK_cover", 0.6f);
        Click("ITEM_green_lamp", 1.5f);
        Use("Item_wrench", "USE_wrench");
        Click("ITEM_cleaner", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Click("ITEM_golf_club", 1.5f);
        Click("zn_01", 0.5f);
        Use("Item_golf_club", "USE_golf_club", 5.5f);
        Assert.True(Shown("stairs2"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Click("zn_03", 0.5f);
        // The shards go into their matching slots in order, and the gate opens after the third.
        for (int i = 1; i <= 3; i++) Use("Item_gate_shard_" + i, "USE_gate_shard_" + i, 0.6f);
        Host.Run(2f);
        Assert.True(Checked("loc17_ParkingGate_opened"));
        Assert.True(Shown("z3_door_opened_1"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Once the gate is open, its zoom switcher goes inactive, so zn_03 cannot be opened again.
        Assert.False(Host.Find("zn_03").GetComponent<ZoomSwitcher>().Active);
        Assert.Equal(new[] { "Item_green_lamp", "Item_cleaner_spray" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_18 ----

    [Fact]
    public void Loc18_TheSkeletonAndTheCabinetsSafeGiveTheFireBucketAndTheOar()
    {
        Enter<Loc_18>(new[] { "Item_eye", "Item_fire_bucket_handle", "Item_cabinet_handle", "Item_button" });
        Assert.Equal("zn_02", Hint());
        Click("zn_01", 0.5f);
        Click("ITEM_crowbar", 1.5f);
        Use("Item_eye", "USE_eye");
        Use("Item_fire_bucket_handle", "USE_fire_bucket_handle");
        Click("ITEM_fire_bucket", 1.5f);
        Click("ITEM_lamp", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Click("zn_02", 0.5f);
        Use("Item_cabinet_handle", "USE_cabinet_handle");
        Click("CLICK_cabinet_door", 0.6f);
        Click("ITEM_photo_parts", 1.5f);
        Use("Item_button", "USE_safe_buttons");
        // The safe opens after this exact sequence of five button presses. The oar can be taken
        // only after the win gamepoint.
        foreach (string button in new[] { "Red", "Red", "Pink", "Green", "Green" }) Click("SafeButton" + button, 0.3f);
        Assert.True(Checked("loc18_zm02_safe_win"));
        Click("ITEM_oar", 1.5f);
        Assert.True(Checked("loc18_zm02_add_item_oar"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Taking ITEM_oar leaves Item_oar_zt in the inventory.
        Assert.Equal(new[] { "Item_crowbar", "Item_fire_bucket", "Item_lamp", "Item_photo3", "Item_oar_zt" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_19 ----

    [Fact]
    public void Loc19_TheFireBucketTheIslandAndTheOarInTheOldBoat()
    {
        // Item_oar_full is the one used in the old boat's zoom.
        Enter<Loc_19>(new[] { "Item_fire_bucket", "Item_flashlight", "Item_oar_full" });
        Use("Item_fire_bucket", "USE_fire_bucket", 1f);
        Click("ITEM_water_bucket", 1.5f);
        Click("ITEM_fishing_line", 1.5f);
        Click("zn_02", 0.5f);
        Click("ITEM_battery", 1.5f);
        Use("Item_flashlight", "USE_flashlight", 1f);
        Click("ITEM_photo", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Click("zn_01", 0.5f);
        Click("ITEM_wrench", 1.5f);
        Use("Item_oar_full", "USE_oar", 1f);
        Assert.True(Checked("loc19_zm1_used_item_oar"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal(new[] { "Item_water_bucket", "Item_fishing_line", "Item_battery", "Item_photo_parts", "Item_wrench" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_20 ----

    [Fact]
    public void Loc20_BothHiddenObjectRoundsGiveTheFusePartAndTheCraneGrabber()
    {
        Enter<Loc_20>(new string[0]);
        Click("zn_01", 0.5f);
        Assert.IsType<Loc_20_z1_boat>(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // The boat zoom is closed through the controller's close button before going to the
        // hidden-object scene.
        UIController.Instance.UiZoomController.ButtonCloseZoom();
        Host.Run(0.5f);
        Click("GO_HO", 2.5f);
        string[] items = { "garter", "pump", "beads", "dice", "cream", "pen", "wiper", "scarf", "stickers", "rabbit_ear", "steering_wheel", "broom" };
        // The two arrays are parallel: item i is dropped on "ZONE_" + zones[i]. For example,
        // garter goes to ZONE_shtora.
        string[] zones = { "shtora", "ball", "busi", "kosti", "koffee", "bumaga", "gryaz_stekl", "veshalka", "chemod", "zayac", "rul", "pautina" };
        var slots = UIController.Instance.UIHODragController.UIitemsSprites();
        for (int i = 0; i < 12; i++)
        {
            // Only an active slot with the item's name is picked. Frame lets the pick register
            // before the zone is clicked.
            Host.Click(slots.First(s => s.gameObject.activeSelf && s.name == items[i]).gameObject);
            Host.Frame();
            Click("ZONE_" + zones[i]);
        }
        Host.Run(3f);
        TakeDialogItem();
        Click("GO_HO", 2.5f);
        foreach (string item in new[] { "ring", "comb", "whistle" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Host.Run(3f);
        TakeDialogItem();
        Assert.True(Checked("loc20_HO_02_WIN_Add_Item_crane_grabber"));
        // After both rounds are won, the hidden-object switcher is inactive.
        Assert.False(Host.Find("GO_HO").GetComponent<LocationSwitcher>().Active);
        Assert.Equal(new[] { "Item_fuse_part", "Item_crane_grabber" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- rules the chains rest on ----

    static string Bubble() { return Host.Find("_bbtText").GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>
    /// The game is set to just before the second crystal, to check the refusals and the input lock
    /// around the portal.
    /// </summary>
    [Fact]
    public void Loc11_TheLastFilmWaitsForBothCrystalsTheMirrorTakesOnlyACrystalAndThePortalHoldsInputMeanwhile()
    {
        // The first crystal is already placed and the café reward is set, while the jack and the
        // second crystal are held.
        Loc_11 loc = Enter<Loc_11>(new[] { "Item_jack", "Item_cristal_2" }, "loc11_dialog_end_Queen_00", "loc11_zoom_enabled", "loc11_zm02_used_Item_cristal_1",
            "loc11_dialog_Queen_start", "loc11_dialog_Queen_CLICK_start", "loc11_dialog_1_Queen_Add_item_key_pianino", "loc10_MG_Cafe_Win", "loc10_MG_Cafe_add_Item_cristal_2");
        Assert.Equal("Loc_11", Application.loadedLevelName);
        // Clicking the last film too early only shows a bubble. No cutscene starts, and the film's
        // gamepoint stays unset.
        Click("CLICK_VideoQueen_2", 0.5f);
        Assert.Equal("The mirror still lacks its crystals.", Bubble());
        Assert.Null(UIController.Instance.UICutsceneController._currentCutscene);
        Assert.False(Checked("loc11_start_moveLoc11_XelaQueen_2_Wow"));

        Click("zn_2", 0.5f);
        Use("Item_jack", "USE_cristal_3_2");
        Assert.Equal("Only a crystal fits here.", Bubble());
        // A refused item stays in hand, and its gamepoint stays unset.
        Assert.Equal("Item_jack", UIController.Instance.UIInventoryController.CurrentPickedObject.name);
        Assert.False(Checked("loc11_zm02_used_Item_cristal_2"));
        // Mouse button 1 is pressed and time runs, so the jack is no longer in hand before Use
        // tries to pick up the crystal.
        Input.PressMouseButton(1);
        Host.Run(1.5f);

        Use("Item_cristal_2", "USE_cristal_3_2", 1f);
        Assert.True(loc._PortallEffect.activeSelf);
        // While the portal effect plays, control is off. It comes back within the next 4 s.
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(4f);
        Assert.True(UIController.Instance.controlEnabled);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // The refused jack stays in the inventory. Only the crystal was consumed.
        Assert.Equal(new[] { "Item_jack" }, Held());
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Shard 3 goes in first, then shard 1 is tried in slot 2, to check that order is free and
    /// slots are not.
    /// </summary>
    [Fact]
    public void Loc17_TheGateTakesTheShardsInAnyOrderAndRefusesOneInTheWrongSlot()
    {
        Enter<Loc_17>(new[] { "Item_gate_shard_1", "Item_gate_shard_2", "Item_gate_shard_3" });
        Click("zn_03", 0.5f);
        Use("Item_gate_shard_3", "USE_gate_shard_3", 0.6f);
        Use("Item_gate_shard_1", "USE_gate_shard_2", 0.6f);
        // The wrong slot shows a bubble and leaves slot 2's gamepoint unset.
        Assert.Equal("One more piece of the key belongs here.", Bubble());
        Assert.False(Checked("loc17_zm03_used_Item_gateShard2"));
        // Shard 1 is still in hand after the refusal, so a plain click on its own slot places it.
        Click("USE_gate_shard_1", 0.6f);
        // With two of the three shards in, the gate stays shut.
        Assert.False(Checked("loc17_ParkingGate_opened"));
        Use("Item_gate_shard_2", "USE_gate_shard_2", 2f);
        Assert.True(Checked("loc17_ParkingGate_opened"));
        Assert.Empty(Held());
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Only the win gamepoint is set, so the reward dialog opens on entry.
    /// </summary>
    [Fact]
    public void AHiddenObjectWinGivesItsItemOnceThoughTheLocationIsEnteredAgain()
    {
        Enter<Loc_16>(new string[0], "loc16_HO_WIN");
        TakeDialogItem();
        // Entering again after the reward is taken must open no dialog, and the bugspray is held
        // only once.
        UIController.Instance.GoTo("Loc_16");
        Host.Run(3f);
        Assert.Equal("Loc_16", Application.loadedLevelName);
        Assert.Null(UIController.Instance.UIDialogsController.CurrentOpenedDialog);
        Assert.Equal(new[] { "Item_bugspray" }, Held());
        Assert.Empty(Host.Errors);
    }
}
