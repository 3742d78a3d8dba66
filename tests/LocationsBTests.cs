using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Loc_11 to Loc_20 played to their last step, each through its zones, items and hints.</summary>
public class LocationsBTests
{
    // ---- helpers ----

    /// <summary>A fresh world with the profile "Anna" holding the given items (brought from earlier locations) and
    /// gamepoints, in the given location.</summary>
    static T Enter<T>(string[] items, params string[] gamepoints) where T : Component
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        foreach (string item in items)
            ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = item, count = 1 });
        ProfileManager.Instance.CurrentProfile.checkedGamepoints.AddRange(gamepoints);
        return World.Load<T>(typeof(T).Name, 1.2f);
    }

    static void Click(string name, float seconds = 0.1f)
    {
        GameObject go = Host.Find(name);
        Assert.True(go != null, "no active object " + name);
        Host.Click(go);
        Host.Run(seconds);
    }

    /// <summary>Carries the held item to the zone and clicks it there.</summary>
    static void Use(string item, string zone, float seconds = 0.1f)
    {
        Click(item);
        Assert.Equal(item, UIController.Instance.UIInventoryController.CurrentPickedObject?.name);
        Click(zone, seconds);
    }

    static string[] Held() { return UIController.Instance.UIInventoryController._slots.Where(s => s.Item != null).Select(s => s.Item.name).ToArray(); }

    static bool Checked(string gamepoint) { return GamepointManager.Instance.Checked(gamepoint); }

    /// <summary>What the hint button points at (the editor's hint key, which needs no charge): the zone the hint
    /// flies to, as the hint controller logs it.</summary>
    static string Hint()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            UIHintController.Instance.DebugHint();
            Host.Run(0.1f);
        }
        finally { Console.SetOut(console); }
        string line = log.ToString().Split('\n').Last(l => l.StartsWith("hint_"));
        string zone = line.Split(' ').Last().Trim();
        Assert.True(Host.Find(zone) != null, "the hint points at no active zone: " + line);
        return zone;
    }

    /// <summary>Takes the item the "item received" dialog shows.</summary>
    static void TakeDialogItem() { Click("_itemClick", 1.5f); }

    // ---- Loc_11 ----

    [Fact]
    public void Loc11_TheQueenTakesBothCrystalsAndThePortalEndsTheDemo()
    {
        Enter<Loc_11>(new[] { "Item_cristal_1" }, "loc02_zm01_add_Item_Cristal_1");
        UICutsceneController cutscenes = UIController.Instance.UICutsceneController;
        Host.Run(0.5f);
        cutscenes.NextStep();
        cutscenes.NextStep();
        Host.Run(1f);
        Assert.True(Checked("loc11_dialog_end_Queen_00"));

        Assert.Equal("CLICK_VideoQueen_1", Hint());
        Click("CLICK_VideoQueen_1", 3.5f);
        Click("_cutsceneCanvas", 4f);
        Assert.True(Checked("loc11_zoom_enabled"));
        // The film reloads the hall; the hint now leads to the mirror.
        Assert.Equal("zn_2", Hint());
        Click("zn_2", 0.5f);
        Assert.IsType<Loc_11_z2_central_mirror>(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("USE_cristal_1", Hint());
        Use("Item_cristal_1", "USE_cristal_1", 2f);
        Assert.True(Checked("loc11_dialog_Queen_start"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Assert.Equal("CLICK_DialogueQueen_1", Hint());
        Click("CLICK_DialogueQueen_1", 0.5f);
        cutscenes._currentCutscene.GetComponent<Loc_11_dialog>().DialogEnd1();
        Host.Run(2f);
        Assert.True(Checked("loc11_dialog_1_Queen_Add_item_key_pianino"));
        Assert.Equal("Loc_03", Application.loadedLevelName);

        // Back with the café's crystal: the second crystal, the portal, the last film and the end of the demo.
        string[] done = ProfileManager.Instance.CurrentProfile.checkedGamepoints.ToArray();
        Enter<Loc_11>(new[] { "Item_cristal_2" }, done.Concat(new[] { "loc10_MG_Cafe_Win", "loc10_MG_Cafe_add_Item_cristal_2" }).ToArray());
        Host.Run(1f);
        Assert.Equal("Loc_11", Application.loadedLevelName);
        Assert.Equal("zn_2", Hint());
        Click("zn_2", 0.5f);
        Use("Item_cristal_2", "USE_cristal_3_2", 6f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Equal("CLICK_VideoQueen_2", Hint());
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
        Enter<Loc_12>(new[] { "Item_naildrawer", "Item_spring", "Item_confetti" });
        Click("CLICK_Harlequin", 0.5f);
        UIController.Instance.UICutsceneController.NextStep();
        UIController.Instance.UICutsceneController.NextStep();
        Host.Run(1.5f);
        Assert.True(Checked("loc12_dialog_harlequin"));
        Assert.True(UIController.Instance.controlEnabled);

        Click("zn_01", 0.5f);
        Click("CLICK_z1_open");
        Click("CLICK_z1_up", 2f);
        Assert.True(Checked("loc12_zm01_click_z1_up"));
        Assert.True(Host.Find("lamps").GetComponent<SpriteRenderer>().enabled);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Click("zn_02", 0.5f);
        Use("Item_naildrawer", "USE_item_naildrawer", 3.5f);
        Assert.True(Checked("loc12_add_item_planks"));
        Assert.Contains("Item_planks", Held());

        Click("zn_03", 0.5f);
        Use("Item_spring", "USE_item_spring");
        Use("Item_confetti", "USE_item_confetti");
        Click("CLICK_door");
        Click("CLICK_handle", 2f);
        Assert.False(Host.Find("crows").GetComponent<SpriteRenderer>().enabled);

        Click("GO_HO", 2.5f);
        foreach (string item in new[] { "jack", "glove", "clock", "vase" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Host.Run(3f);
        Assert.Equal("Loc_12", Application.loadedLevelName);
        TakeDialogItem();
        Click("GO_HO", 2.5f);
        foreach (string item in new[] { "ring", "comb", "whistle" }) { Click("ITEM_" + item); Host.Run(0.6f); }
        Host.Run(3f);
        TakeDialogItem();
        Assert.True(Checked("loc12_HO_02_WIN_Add_Item_hose"));
        Assert.Equal(new[] { "Item_planks", "Item_jack", "Item_hose" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_13 ----

    [Fact]
    public void Loc13_TheMiniGameGivesTheTapeThePlanksMendTheBridgeAndTheJackLiftsTheStone()
    {
        Enter<Loc_13>(new[] { "Item_planks", "Item_jack", "Item_coin50" });
        Click("GO_MG", 2.5f);
        Assert.True(Checked("loc13_MG_WIN"));
        Click("GO_Loc_13", 2.5f);
        TakeDialogItem();
        Assert.Contains("Item_tape", Held());

        Use("Item_planks", "CLICK_bridge", 1f);
        Assert.True(Checked("loc13_click_bridge"));
        Assert.True(Host.Find("boards").GetComponent<SpriteRenderer>().enabled);

        Click("zn_03", 0.5f);
        Click("ITEM_garden_trimmer", 1.5f);
        Click("ITEM_spoon", 1.5f);
        Click("zn_04", 0.5f);
        Use("Item_coin50", "USE_coin50");
        Click("ITEM_crossbowbolt", 1.5f);
        Assert.True(Checked("loc13_z4_used_coin50"));

        Click("zn_02", 0.5f);
        Use("Item_jack", "USE_jack", 3f);
        Assert.True(Checked("loc12_used_item_jack"));
        Assert.False(Host.Find("stone").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(new[] { "Item_tape", "Item_garden_trimmer", "Item_spoon", "Item_crossbowbolt" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- Loc_14 ----

    [Fact]
    public void Loc14_TheHiddenObjectsTheWorktableTheGasTheTapeAndTheFiveCablesStartTheGenerator()
    {
        Enter<Loc_14>(new[] { "Item_gas", "Item_tape", "Item_resin" });
        Click("GO_HO", 2.5f);
        Click("GO_Loc_14", 2.5f);
        TakeDialogItem();
        Click("GO_MG", 2.5f);
        Click("GO_Loc_14", 2.5f);
        Assert.True(Checked("loc14_HO_WIN_Add_Item_Hole_puncher") && Checked("loc14_MG_WIN"));

        Click("zn_01", 0.5f);
        Click("ITEM_coin50", 1.5f);
        Click("ITEM_fire_bucket_handle", 1.5f);
        Use("Item_resin", "USE_resin", 4.5f);
        Assert.True(Checked("loc14_zm01_add_item_old_torch"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);

        Use("Item_gas", "USE_gas_on_generator", 1f);
        Use("Item_tape", "USE_tape_on_cable4", 1f);
        Assert.True(Host.Find("fg_cable4_on").GetComponent<SpriteRenderer>().enabled);
        for (int i = 1; i <= 5; i++) Click("CLICK_cable" + i);
        Click("ITEM_jerrycan", 1.5f);
        Click("ITEM_crossbow", 1.5f);
        Assert.True(Checked("loc14_use_gas_on_generator") && Checked("loc14_use_tape_on_cable4") && Checked("loc14_click_cable5"));
        Assert.Equal(new[] { "Item_hole_puncher", "Item_coin50", "Item_fire_bucket_handle", "Item_old_torch", "Item_jerrycan", "Item_crossbow" }, Held());
        Assert.Empty(Host.Errors);
    }
}
