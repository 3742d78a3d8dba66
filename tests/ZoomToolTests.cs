/*
 * Drives each zoom tool through its close-up. OpenTool starts the world, creates a profile, checks
 * the given gamepoints, writes the inventory with the tool first, loads the scene and clicks the
 * tool. It returns whatever zoom is then open. Each test then picks items, clicks their USE_ zones
 * and advances time with Host.Run so clips can finish. It asserts on gamepoints, the held items
 * and whether a zoom is still open, and ends with Clean, which fails the test if the host logged
 * any error.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static World;

/// <summary>The zoom tools: opened by a click on their inventory item, played through their close-up.</summary>
public class ZoomToolTests
{
    /// <summary>
    /// Sink for Clean's error dump, so a failing test shows each logged error rather than only a
    /// count.
    /// </summary>
    readonly ITestOutputHelper _out;
    public ZoomToolTests(ITestOutputHelper output) { _out = output; }

    /// <summary>Enters the location with these items in the saved inventory, then clicks the tool item.</summary>
    static ZoomBase OpenTool(string scene, string tool, string[] items, params string[] gamepoints)
    {
        // Runs before the profile is made and gamepoints are checked, since those go through the
        // manager singletons it sets up.
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Gamepoints are checked before the scene loads, so the location opens already in the
        // story state the test needs.
        foreach (string g in gamepoints) GamepointManager.Instance.Check(g);
        // Replaces the whole saved inventory, one entry of count 1 per name, tool first. For
        // example, OpenTool(…, "Item_coin_zt", {"Item_metal_sponge"}) yields [Item_coin_zt ×1,
        // Item_metal_sponge ×1].
        ProfileManager.Instance.CurrentProfile.InventoryList = new[] { tool }.Concat(items)
            .Select(n => new ProfileInventoryItem { itemName = n, count = 1 }).ToList();
        Host.LoadScene(scene);
        // Gives the loaded scene 0.6 s before the tool item is clicked.
        Host.Run(0.6f);
        Click(tool);
        Host.Run(0.5f);
        // Null when no zoom opened; each test's IsType assertion then fails on that null.
        return UIController.Instance.UiZoomController.CurrentOpenedZoom;
    }

    static void Click(string name)
    {
        // Fails with the name when no active object matches, instead of clicking nothing and
        // failing later on a gamepoint.
        GameObject go = Host.Find(name);
        Assert.True(go != null, "no active " + name);
        Host.Click(go);
        // One frame lets the click's handlers run before the caller's next click or assertion.
        Host.Frame();
    }

    void Clean()
    {
        // Errors are written out before the assertion, which would stop the method.
        foreach (string e in Host.Errors) _out.WriteLine(e);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CoinCleanedWithTheSpongeIsTakenAndTheToolAndSpongeAreUsedUp()
    {
        var zoom = OpenTool("Loc_07", "Item_coin_zt", new[] { "Item_metal_sponge" }, "loc02_zm03_add_Item_metal_sponge");
        Assert.IsType<ZT_Coin>(zoom);
        // the sponge taken from Loc_02's table is what the coin needs
        Assert.Contains("hint_item Item_metal_sponge to_zone USE_ItemMetalSponge", Printed(() => UIHintController.Instance.ButtonHint()));
        // An item is used by picking it in the inventory and then clicking its USE_ zone in the
        // close-up.
        Click("Item_metal_sponge");
        Click("USE_ItemMetalSponge");
        Assert.True(Checked("loc07_ZT_Coin_used_Item_metal_sponge"));
        Assert.DoesNotContain("Item_metal_sponge", Held());
        // Using the sponge also clears the picked object, so nothing stays on the cursor.
        Assert.Null(UIController.Instance.UIInventoryController.CurrentPickedObject);
        Host.Run(4.5f);                                 // the cleaning clip takes the coin at its end
        Assert.True(Checked("loc07_ZT_Coin_add_Item_coin"));
        // Exact sequence: both the coin tool and the sponge are gone and only the cleaned coin
        // remains.
        Assert.Equal(new[] { "Item_coin" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void PowderBoxOpenedGivesTheUnicornHeadAndThenTheBoxItself()
    {
        var zoom = OpenTool("Loc_01", "Item_puffbox_closed", new string[0], "loc01_start_intro_1", "tutorial_step0");
        Assert.IsType<ZT_PowderBox>(zoom);
        Click("USE_open_puffbox");
        Assert.True(Checked("loc01_zt01_open"));
        // The unicorn head is an ITEM_ object inside the opened box, clicked directly rather than
        // dragged from the inventory.
        Click("ITEM_unicorn_head");
        Host.Run(2.5f);
        Assert.True(Checked("loc01_zt01_add_item_unicorn_head"));
        Assert.True(Checked("loc01_zt01_add_item_PowderBox"));
        // Order matters to Equal: the head is added before the opened box.
        Assert.Equal(new[] { "Item_unicorn_head", "Item_puffbox_opened" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void OarThreeClicksUseTheToolUpAndClose()
    {
        var zoom = OpenTool("Loc_18", "Item_oar_zt", new string[0]);
        Assert.IsType<ZT_oar>(zoom);
        // Two clicks must leave the zoom open; only the third finishes the tool.
        Click("ClickOar_1"); Click("ClickOar_2");
        Assert.True(Checked("loc18_zt_oar_second_click"));
        Assert.NotNull(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Click("ClickOar_3");
        Host.Run(0.5f);
        Assert.True(Checked("loc18_zt_oar_third_click"));
        // The tool item is replaced by the full oar.
        Assert.Equal(new[] { "Item_oar_full" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void MagnetOpenedWithTheRibbonGivesTheLongMagnet()
    {
        var zoom = OpenTool("Loc_08", "Item_zt_magnet", new[] { "Item_coolRibbon" });
        Assert.IsType<ZT_magnet>(zoom);
        Click("CLICK_Magnet");
        Assert.True(Checked("loc08_ZT_Magnet_Click"));
        Click("Item_coolRibbon");
        Click("USE_ItemCoolRibbon");
        Host.Run(2.5f);
        Assert.True(Checked("loc08_ZT_Magnet_add_LongMagnet"));
        // Taking the long magnet checks two gamepoints, one with a loc07 prefix, and both are
        // asserted.
        Assert.True(Checked("loc07_ZT_Magnet_add_LongMagnet"));
        Assert.Equal(new[] { "Item_longMagnet" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void HelmetGrownWithThePotionIsTakenAndThePotionKeptForTheSword()
    {
        var zoom = OpenTool("Loc_06", "Item_helmet", new[] { "Item_growth_potion" }, "loc06_Dialog_BBT_End_Add_Item_brideCasket_zt");
        Assert.IsType<ZT_Helmet>(zoom);
        // Exact float compare: the helmet starts at half scale before the potion grows it.
        Assert.Equal(0.5f, Host.Find("Helmet").transform.localScale.x);
        Click("Item_growth_potion");
        Click("USE_ItemGrowthPotion");
        Assert.True(Checked("loc06_ZT_Helmet_used_item_growth_potion"));
        // Control stays off while the growth clip plays; clicks made now would not count.
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(4.5f);                                 // the growth clip gives control back and takes the helmet
        Assert.True(UIController.Instance.controlEnabled);
        Assert.True(Checked("loc06_ZT_Helmet_add_item_helmet"));
        // The potion stays and the helmet is appended after it, so it can still be used on the
        // sword.
        Assert.Equal(new[] { "Item_growth_potion", "Item_helmet" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void SwordGrownFirstLeavesThePotionForTheHelmet()
    {
        var zoom = OpenTool("Loc_06", "Item_littleSword_zt", new[] { "Item_growth_potion", "Item_helmet" }, "loc06_Dialog_BBT_End_Add_Item_brideCasket_zt");
        Assert.IsType<ZT_Sword>(zoom);
        Click("Item_growth_potion");
        Click("USE_ItemGrowthPotion");
        Assert.True(Checked("loc06_ZT_Sword_used_item_growth_potion"));
        Host.Run(6f);                                   // the sword grows and is taken after 4.5 s
        Assert.True(Checked("loc06_ZT_Sword_add_item_sword"));
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // The sword tool item is gone and the grown sword is appended after the two seeded items.
        Assert.Equal(new[] { "Item_growth_potion", "Item_helmet", "Item_sword" }, Held());
        // Clicking the helmet in the inventory opens its own close-up, which the wait below lets
        // finish.
        Click("Item_helmet");
        Host.Run(0.5f);
        Click("Item_growth_potion");
        Click("USE_ItemGrowthPotion");
        Assert.True(Checked("loc06_ZT_Helmet_used_item_growth_potion"));
        Host.Run(1.5f);
        // The potion's second use, on the helmet, consumes it.
        Assert.DoesNotContain("Item_growth_potion", Held());
        Clean();
    }

    [Fact]
    public void BrideCasketOpenedWithTheBottomPartGivesTheSilverPowder()
    {
        var zoom = OpenTool("Loc_06", "Item_brideCasket_zt", new[] { "Item_brideBottom" }, "loc06_Dialog_BBT_End_Add_Item_brideCasket_zt");
        Assert.IsType<ZT_Bride>(zoom);
        Click("Item_brideBottom");
        Click("USE_Item_brideBottom");
        Assert.True(Checked("loc06_ZT_Bride_used_item_Item_brideBottom"));
        Click("CLICK_close_narativ");                   // the note is not open yet
        Assert.False(Checked("loc06_ZT_Bride_ClickCloseNarativ"));
        Click("CLICK_open_narativ");
        Click("CLICK_close_narativ");
        // The close gamepoint is set only after an open click, which the failed close above shows.
        Assert.True(Checked("loc06_ZT_Bride_ClickCloseNarativ"));
        ((ZT_Bride)zoom).AddAvtoClickItem();           // the casket animation's end
        Host.Run(2.5f);
        Assert.True(Checked("loc06_ZT_Bride_add_Item_silverPowder"));
        Assert.True(Checked("loc05_ZT_Bride_add_Item_silverPowder"));
        Assert.Equal(new[] { "Item_silverPowder" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void FluteSoapedAndSpongedGivesTheFlute()
    {
        var zoom = OpenTool("Loc_05", "Item_zt_cleaning_flute", new[] { "Item_cleaner" }, "loc05_moveLoc05MirrorSmashWow");
        Assert.IsType<ZT_flute_cleaning>(zoom);
        Click("Item_cleaner");
        Click("USE_Item_cleaner");
        Assert.True(Checked("loc05_ZT_Flute_Item_cleaner"));
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(5f);                                   // the soap clip brings out the sponge, gives control back
        Assert.True(UIController.Instance.controlEnabled);
        Click("zt_Drag_sponge");
        Click("USE_DragSponge");
        Assert.True(Checked("loc05_ZT_Flute_zt_Drag_sponge"));
        Host.Run(5.5f);                                 // the sponge clip gives control back and takes the flute
        Assert.True(UIController.Instance.controlEnabled);
        Assert.True(Checked("loc05_ZT_Flute_Cleaning_add_Item_MusicViolin"));
        Assert.Equal(new[] { "Item_music_flute" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void BasketTakesItsEightThingsTurnsBackTheNetAndIsTakenFullAfterTheLast()
    {
        string[] things = { "Item_canLight", "Item_hoopNet", "Item_WateringPot", "Item_dress", "Item_towel", "Item_coin", "Item_wine", "Item_ringBox" };
        // Inventory is the tool, the net and the eight basket things. The two gamepoints put
        // Loc_10 in the state where the basket accepts them.
        var zoom = OpenTool("Loc_10", "Item_zt_basket", new[] { "Item_net" }.Concat(things).ToArray(), "loc10_ADD_item_zt_FullBasket", "loc10_start_Task_05");
        Assert.IsType<ZT_bigBasket>(zoom);
        Click("Item_net");
        // The net goes onto the hoop-net zone and is still held afterwards, as the next assertion
        // checks.
        Click("USE_Item_hoopNet");
        Host.Run(1.5f);
        Assert.Contains("Item_net", Held());
        foreach (string thing in things)
        {
            // Checked before each of the eight, so the full-basket gamepoint can only come from
            // the last one.
            Assert.False(Checked("loc10_ZT_bigBasket_add_item_FullBasket"));
            Click(thing);
            // The watering pot's zone name differs in case from its item name, so it cannot be
            // built with "USE_" + thing.
            Click(thing == "Item_WateringPot" ? "USE_Item_wateringPot" : "USE_" + thing);
            Host.Run(1f);
        }
        Host.Run(1.5f);
        Assert.True(Checked("loc10_ZT_bigBasket_add_item_FullBasket"));
        // The net stays. The eight things and the basket tool are gone, replaced by the full
        // basket.
        Assert.Equal(new[] { "Item_net", "Item_fullBasket" }, Held());
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Clean();
    }

    [Fact]
    public void BasketHintPointsAtTheHoopNetInTheInventory()
    {
        // Here the hoop net is in the inventory and its pickup gamepoint is checked, so the hint
        // should target the inventory slot.
        OpenTool("Loc_10", "Item_zt_basket", new[] { "Item_hoopNet" }, "loc10_ADD_item_zt_FullBasket", "loc10_start_Task_05", "loc06_zm01_add_Item_net");
        Transform net = Host.Find("Item_hoopNet").transform;
        UIHintController.Instance.ButtonHint();
        Host.Run(4f);
        // GetComponentsInChildren includes the hint controller's own transform, so it is excluded.
        // The match is a direct child at exactly the net's x and y.
        Assert.Contains(UIHintController.Instance.GetComponentsInChildren<Transform>(), t => t != UIHintController.Instance.transform
            && t.parent == UIHintController.Instance.transform && t.position.x == net.position.x && t.position.y == net.position.y);
        Clean();
    }
}
