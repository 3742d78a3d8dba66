/*
 * Plays Loc_07 and a few other scenes through the World helpers, which the static using brings in
 * unqualified: Click, Checked and Held act on scene objects, gamepoints and the inventory. Each
 * test starts a fresh world with the profile Anna, fills it in before loading, then checks the
 * scene, the UI singletons and the save file. Saved returns the raw XML and SavedProfile parses it
 * with Profile.LoadXML, so assertions can use either the text or the fields. Timing goes through
 * Host.Run.
 */
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static World;

/// <summary>Location play in Loc_07: entering, zones, items and the inventory, zooms, moving on.</summary>
public class LocationTests
{
    // ---- helpers ----

    /// <summary>A fresh world with the profile "Anna" holding the given gamepoints, in Loc_07.</summary>
    static Loc_07 Enter(params string[] gamepoints)
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // The gamepoints are added before World.Load, so the scene sees them at start-up.
        ProfileManager.Instance.CurrentProfile.checkedGamepoints.AddRange(gamepoints);
        return World.Load<Loc_07>("Loc_07", 1.2f);
    }

    /// <summary>
    /// Looked up on every use rather than stored, so it always refers to the current world's
    /// UIController.
    /// </summary>
    static UIInventoryController Inventory { get { return UIController.Instance.UIInventoryController; } }

    static string Saved() { return File.ReadAllText(Path.Combine(Constants.SavePath, "Anna.xml")); }

    static Profile SavedProfile() { return Profile.LoadXML("Anna"); }

    // ---- entering ----

    [Fact]
    public void EnteringSavesTheSceneAppliesTheLockFadesInAndGlintsEveryTenSeconds()
    {
        Loc_07 loc = Enter();
        // After loading, the scene is saved as current, a new profile's inventory is locked, the
        // fader is fully transparent and the location is registered as LocationBase.Instance.
        Assert.Equal("Loc_07", SavedProfile().currentScene);
        Assert.True(Inventory.Locked);
        Assert.Equal(0f, UIController.Instance.ScreenFader.GetComponent<CanvasGroup>().alpha);
        Assert.Same(loc, LocationBase.Instance);

        // The first glint goes to the first active zone outside any zoom, the next one ten seconds later.
        Host.Run(9f);
        Assert.Equal(new Vector3(-3, -2, 1), UIController.Instance.glint.position);
        Host.Run(10f);
        Assert.Equal(new Vector3(-5, 0, 1), UIController.Instance.glint.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EveryZoneOfTheSceneIsFoundByNameAndTheHintGoesToTheNextStep()
    {
        Loc_07 loc = Enter("loc07_add_Item_cristal_2");
        // _zonesInScene holds items, zoom switchers and exits alike; imagesList holds the scene's
        // images.
        string[] zones = loc._zonesInScene.Select(z => z.name).ToArray();
        Assert.Contains("ITEM_Cristal", zones);
        Assert.Contains("zn_04", zones);
        Assert.Contains("GO_Loc_08", zones);
        Assert.Contains("harlequin_2", loc.imagesList.Select(i => i.name));

        // Hint chain: the crystal is taken, so the marker flies to the first bush.
        UIHintController.Instance.ButtonHint();
        Host.Run(2f);
        // The marker is taken as the last child of the hint controller; its x and y must match the
        // first bush.
        Transform marker = UIHintController.Instance.transform.Cast<Transform>().Last();
        Assert.Equal(Host.Find("Click_ClickBush1").transform.position.x, marker.position.x, 3);
        Assert.Equal(Host.Find("Click_ClickBush1").transform.position.y, marker.position.y, 3);
        Assert.Empty(Host.Errors);
    }

    // ---- zones ----

    [Fact]
    public void AZoneClickRunsItsHandlerAndItsGamepointSwitchesItOff()
    {
        Enter("loc07_add_Item_cristal_2");
        ActionZoneBase bush = Host.Find("Click_ClickBush1").GetComponent<ActionZoneBase>();
        // The click checks the bush gamepoint, switches the zone off and takes control away.
        // Control comes back after 1.1 seconds, and by then the gamepoint is in the saved XML.
        Click("Click_ClickBush1");
        Assert.True(Checked("loc07_harlequin_bush1"));
        Assert.False(bush.Active);
        Assert.False(UIController.Instance.controlEnabled);
        Host.Run(1.1f);
        Assert.True(UIController.Instance.controlEnabled);
        Assert.Contains("<string>loc07_harlequin_bush1</string>", Saved());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WhileControlIsOffAZoneClickDoesNothingAndARightClickNeverRunsIt()
    {
        Enter();
        UIController.Instance.controlEnabled = false;
        // With control off the click does nothing; with control back, a right click still does not
        // run the zone.
        Click("Click_ClickBush1");
        Assert.False(Checked("loc07_harlequin_bush1"));
        UIController.Instance.controlEnabled = true;
        Host.Click(Host.Find("Click_ClickBush1"), PointerEventData.InputButton.Right);
        Assert.False(Checked("loc07_harlequin_bush1"));
    }

    // ---- picking items ----

    [Fact]
    public void PickingAnItemFliesItToTheFirstSlotAndSavesIt()
    {
        Enter();
        Click("ITEM_Cristal", 1.5f);
        // The item lands in slot 0 with state None under CollectedItemsHolder and shows its
        // _sprite64. Its scene copy is spent and transparent, and the save lists it.
        UIInventoryItem item = Inventory._slots[0].Item;
        Assert.Equal("Item_cristal_2", item.name);
        Assert.Equal(InventoryItemState.None, item.State);
        Assert.Same(Inventory.CollectedItemsHolder, item.transform.parent);
        Assert.Same(item._sprite64, item._image.sprite);
        Assert.True(Checked("loc07_add_Item_cristal_2"));
        Assert.False(Host.Find("ITEM_Cristal").GetComponent<ItemBase>().Active);
        Assert.Equal(0f, Host.Find("ITEM_Cristal").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal("Item_cristal_2", SavedProfile().InventoryList.Single().itemName);

        // A zone with a drop delay but no item gives nothing and is not spent, as one without a delay.
        Click("zn_03", 0.5f);
        ItemBase key = Host.Find("ITEM_SouvenirKey").GetComponent<ItemBase>();
        // zn_03 has opened its zoom so the key can be reached. The key's item is cleared and its
        // private timeBeforeDrop set to 0.5 by reflection before the click.
        key._item = null;
        typeof(ItemBase).GetField("timeBeforeDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(key, 0.5f);
        Click("ITEM_SouvenirKey", 1f);
        Assert.True(key.Active);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SavedItemsComeBackIntoTheirSlotsWhenTheUiStarts()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_net", count = 1 });
        ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_cristal_2", count = 2 });
        World.Load<Loc_07>("Loc_07");
        // Items come back in profile order. The second one, with count 2, shows 2/3 and sits
        // exactly on its slot's anchored position.
        Assert.Equal(new[] { "Item_net", "Item_cristal_2" }, Held());
        Assert.Equal("2/3", Inventory._slots[1].Item._countText.text);
        Assert.Equal(Inventory._slots[1].SlotTransform.anchoredPosition, Inventory._slots[1].Item.Rect.anchoredPosition);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBarScrollsOneSlotAtATimePastTenItemsAndTheLockIsSaved()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        // Twelve one-count items are more than the bar shows, so at the start the left arrow is
        // off and the right one is on.
        for (int i = 0; i < 12; i++)
            ProfileManager.Instance.CurrentProfile.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_" + i, count = 1 });
        World.Load<Loc_07>("Loc_07");
        float x = Inventory._slots[0].TargetPos.x;
        Assert.False(Host.Find("ArrowLeft").GetComponent<Button>().interactable);
        Assert.True(Host.Find("ArrowRight").GetComponent<Button>().interactable);

        // Three right clicks move slot 0 by only 166, two steps of 83, and then the right arrow is
        // off, so the third click does nothing. MoveLeft takes back one step, to x - 83.
        for (int i = 0; i < 3; i++) Click("ArrowRight", 0f);
        Host.Run(3f);
        Assert.Equal(x - 166, Inventory._slots[0].TargetPos.x);
        Assert.Equal(x - 166, Inventory._slots[0].SlotTransform.anchoredPosition.x, 0);
        Assert.False(Host.Find("ArrowRight").GetComponent<Button>().interactable);
        Inventory.MoveLeft();
        Assert.Equal(x - 83, Inventory._slots[0].TargetPos.x);

        // Locked, the bar closes when the pointer leaves an item; unlocked it stays open, and the choice is saved.
        Animator bar = Host.Find("_inventoryAnim").GetComponent<Animator>();
        Host.Exit(Host.Find("Item_0"));
        Assert.False(bar.GetBool("opened"));
        Host.Enter(Host.Find("Item_0"));
        // Unlocking writes InventoryLocked false to the save file straight away.
        Inventory.Locked = false;
        Host.Exit(Host.Find("Item_0"));
        Assert.True(bar.GetBool("opened"));
        Assert.False(SavedProfile().InventoryLocked);
        Assert.Empty(Host.Errors);
    }

    // ---- carrying and using ----

    [Fact]
    public void TheCarriedItemUsedOnItsZoneSetsTheGamepointAndLeavesTheInventory()
    {
        Enter();
        // The watering pot is taken in zn_04's zoom, which is closed before zn_02 opens; clicking
        // its inventory item picks it up.
        Click("zn_04", 0.5f);
        Click("ITEM_WateringPot", 1.5f);
        UIController.Instance.UiZoomController.ButtonCloseZoom();
        Click("zn_02", 0.5f);
        Click("Item_WateringPot");
        Assert.Equal("Item_WateringPot", Inventory.CurrentPickedObject.name);
        Assert.Equal(InventoryItemState.Picked, Inventory.CurrentPickedObject.State);

        // Using it on USE_Net checks the gamepoint, clears the carried object and empties both the
        // inventory and the save; 3.5 seconds later z2_net2 is shown.
        Click("USE_Net");
        Assert.True(Checked("loc07_zm02_used_Item_net"));
        Assert.Null(Inventory.CurrentPickedObject);
        Assert.Empty(Held());
        Assert.Empty(SavedProfile().InventoryList);
        Host.Run(3.5f);
        Assert.True(Host.Find("z2_net2").GetComponent<SpriteRenderer>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWrongItemIsRefusedWithABubbleAndARightClickDropsItBack()
    {
        Enter();
        Click("ITEM_Cristal", 1.5f);
        Click("zn_02", 0.5f);
        Click("Item_cristal_2");
        // The crystal is refused at USE_Net: the gamepoint stays unchecked, the bubble shows the
        // refusal text and the item is still carried.
        Click("USE_Net");
        Assert.False(Checked("loc07_zm02_used_Item_net"));
        Assert.Equal("The net would only tear.", Host.Find("_bbtText").GetComponent<Text>().text);
        Assert.Equal("Item_cristal_2", Inventory.CurrentPickedObject.name);

        // The right mouse button drops it; after 1.5 seconds it is back in slot 0 with state None.
        Input.PressMouseButton(1);
        Host.Run(1.5f);
        Assert.Null(Inventory.CurrentPickedObject);
        Assert.Equal(InventoryItemState.None, Inventory._slots[0].Item.State);
        Assert.Equal(new[] { "Item_cristal_2" }, Held());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASpellIsCarriedAsAMagicCursorAndSettlesInItsHolder()
    {
        Enter("loc01_cs01");
        GameObject spell = Host.Find("first");
        Vector2 at = spell.GetComponent<RectTransform>().anchoredPosition;
        // A carried spell changes the cursor texture instead of moving: after the mouse moves, its
        // anchored position is unchanged.
        Click("first");
        Assert.Same(spell.GetComponent<UIInventoryItem>(), Inventory.CurrentPickedObject);
        Assert.Equal("_cursorMagic1", Cursor.CurrentTexture.name);
        Input.mousePosition = new Vector3(300, 300, 0);
        Host.Run(0.2f);
        Assert.Equal(at, spell.GetComponent<RectTransform>().anchoredPosition);

        // A right click puts it back in _magicHolder and restores the default cursor; there is no
        // object named second.
        Input.PressMouseButton(1);
        Host.Run(0.3f);
        Assert.Null(Inventory.CurrentPickedObject);
        Assert.Equal(InventoryItemState.None, spell.GetComponent<UIInventoryItem>().State);
        Assert.Same(Inventory._magicHolder, spell.transform.parent);
        Assert.Equal("_cursorDefault", Cursor.CurrentTexture.name);
        Assert.Null(Host.Find("second"));
        Assert.Empty(Host.Errors);
    }

    // ---- zooms ----

    [Fact]
    public void AZoomSwitcherOpensItsZoomAndTheCloseButtonClosesIt()
    {
        Enter();
        Click("zn_03", 0.5f);
        // zn_03 opens a Loc_07_z3_Drain zoom and records the glint key Loc_07zn_03, the scene name
        // followed by the zone name.
        ZoomBase zoom = UIController.Instance.UiZoomController.CurrentOpenedZoom;
        Assert.IsType<Loc_07_z3_Drain>(zoom);
        Assert.True(zoom.gameObject.activeInHierarchy);
        Assert.Contains("Loc_07zn_03", ProfileManager.Instance.CurrentProfile.checkedGlints);

        // After closing, the close button can no longer be found and the zoom object is inactive.
        Click("_closeButton", 0.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Null(Host.Find("_closeButton"));
        Assert.False(zoom.gameObject.activeInHierarchy);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClickingAZoomSwitcherWhileCarryingAnItemOnlyDropsTheItem()
    {
        Enter();
        Click("ITEM_Cristal", 1.5f);
        // With the crystal carried, a click on zn_01 opens no zoom and only puts the item back
        // into slot 0.
        Click("Item_cristal_2");
        Click("zn_01", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.Null(Inventory.CurrentPickedObject);
        Assert.Equal(InventoryItemState.None, Inventory._slots[0].Item.State);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TakingTheLastThingInAZoomClosesItAndSwitchesItsSwitcherOff()
    {
        Enter();
        // The zoom holds two items: it stays open after the first and closes after the second,
        // which also spends its switcher, and the items are held in the order picked.
        Click("zn_03", 0.5f);
        Click("ITEM_BrideEmblem", 1.5f);
        Assert.NotNull(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Click("ITEM_SouvenirKey", 1.5f);
        Assert.Null(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        Assert.False(Host.Find("zn_03").GetComponent<ZoomSwitcher>().Active);
        Assert.Equal(new[] { "Item_brideEmblem", "Item_souvenirKey" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- moving on ----

    [Fact]
    public void ALocationSwitcherLoadsTheNextSceneWithTheInventoryAndTheUi()
    {
        Enter();
        UIController ui = UIController.Instance;
        Click("ITEM_Cristal", 1.5f);
        Click("Item_cristal_2");
        // The crystal is carried when GO_Loc_08 is used; after the load it is no longer carried
        // but still held. The same UIController survives, only one root carries one, and the save
        // records Loc_08.
        Click("GO_Loc_08", 2.5f);
        Assert.Equal("Loc_08", Application.loadedLevelName);
        Assert.Same(ui, UIController.Instance);
        Assert.Single(Host.Roots(), r => r.GetComponent<UIController>() != null);
        Assert.Null(Inventory.CurrentPickedObject);
        Assert.Equal(new[] { "Item_cristal_2" }, Held());
        Assert.Equal("Loc_08", SavedProfile().currentScene);
        Assert.True(ui.controlEnabled);
    }

    [Fact]
    public void ComingBackTheTakenItemIsHeldOnceAndItsZoneStaysSpent()
    {
        Enter();
        Click("ITEM_Cristal", 1.5f);
        Click("GO_Loc_08", 2.5f);
        // The crystal was taken and the scene left; GoTo brings the player back within 2.5
        // seconds.
        UIController.Instance.GoTo("Loc_07");
        Host.Run(2.5f);
        Assert.Equal("Loc_07", Application.loadedLevelName);
        Assert.Equal(new[] { "Item_cristal_2" }, Held());
        // The zone is still spent, and clicking it again adds no second crystal.
        Assert.False(Host.Find("ITEM_Cristal").GetComponent<ItemBase>().Active);
        Click("ITEM_Cristal", 1.5f);
        Assert.Equal(new[] { "Item_cristal_2" }, Held());
        Assert.Empty(Host.Errors);
    }

    // ---- the item dialog ----

    [Fact]
    public void TheItemDialogAfterAWinGivesTheItemOnce()
    {
        Loc_07 loc = Enter();
        // The win gamepoint is checked and the item dialog opens with the Item_chisel_250 sprite.
        // Control stays off until _itemClick is clicked, which gives the item and checks
        // AddingItemAfterHoMg_Item_chisel.
        loc.AddingItemAfterHoMg("Item_chisel", "loc08_HO_WIN_Add_Item_chisel");
        Host.Run(0.5f);
        Assert.True(Checked("loc08_HO_WIN_Add_Item_chisel"));
        Assert.Equal("_dialogItems", UIController.Instance.UIDialogsController.CurrentOpenedDialog.name);
        Assert.Equal("Item_chisel_250", Host.Find("_itemImage").GetComponent<Image>().sprite.name);
        Assert.False(UIController.Instance.controlEnabled);
        Click("_itemClick", 1.5f);
        Assert.True(UIController.Instance.controlEnabled);
        Assert.True(Checked("AddingItemAfterHoMg_Item_chisel"));
        Assert.Equal(new[] { "Item_chisel" }, Held());

        // Already held: no second dialog.
        ProfileManager.Instance.CurrentProfile.checkedGamepoints.Remove("loc08_HO_WIN_Add_Item_chisel");
        // With the win gamepoint removed, a second call could check it again; it stays unchecked
        // because the chisel is already held.
        loc.AddingItemAfterHoMg("Item_chisel", "loc08_HO_WIN_Add_Item_chisel");
        Assert.False(Checked("loc08_HO_WIN_Add_Item_chisel"));
        Assert.Empty(Host.Errors);
    }

    // ---- timers, actions and fades ----

    [Fact]
    public void TheBushTimerShowsTheHarlequinWithAFadeAndGivesControlBack()
    {
        Loc_07 loc = Enter("loc07_add_Item_cristal_2", "loc07_harlequin_bush1");
        SpriteRenderer harlequin = Host.Find("harlequin_2").GetComponent<SpriteRenderer>();
        // At 0.9 seconds the harlequin is still hidden and the dialog gamepoint unchecked; by 1.7
        // seconds it is shown fully opaque, the gamepoint is checked and control is back.
        loc.ClickBush2();
        Host.Run(0.9f);
        Assert.False(harlequin.enabled);
        Assert.False(Checked("loc07_dialog_end"));
        Host.Run(0.8f);
        Assert.True(harlequin.enabled);
        Assert.Equal(1f, harlequin.color.a);
        Assert.True(Checked("loc07_dialog_end"));
        Assert.True(UIController.Instance.controlEnabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UsingTheEmblemFadesTheClosedBasketOutAndTheOpenOneInAfterASecond()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna").InventoryList.Add(new ProfileInventoryItem { itemName = "Item_bike_emblem", count = 1 });
        World.Load<Loc_07>("Loc_07");
        // The emblem is used in zn_01's zoom. At 0.6 seconds the rose and the closed basket still
        // show and the gamepoint is not yet checked; one second later the gamepoint is checked,
        // rose, lock and closed basket are hidden and the open basket is opaque.
        Click("zn_01", 0.5f);
        Click("Item_bike_emblem");
        Click("USE_BikeEmblem", 0.6f);
        Assert.Empty(Held());
        Assert.True(Host.Find("z1_rose").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Host.Find("z1_close").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Checked("loc07_zm01_used_Item_bike_emblem"));
        Host.Run(1f);
        Assert.True(Checked("loc07_zm01_used_Item_bike_emblem"));
        foreach (string gone in new[] { "z1_rose", "z1_lock_up", "z1_close" })
            Assert.False(Host.Find(gone).GetComponent<SpriteRenderer>().enabled, gone);
        Assert.Equal(1f, Host.Find("z1_open").GetComponent<SpriteRenderer>().color.a);
        Assert.Empty(Host.Errors);
    }

    // ---- dragging a scene object ----

    [Fact]
    public void ADraggedSceneObjectFollowsTheMouseAndGoesBackWithItsSortingOrder()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        World.Load<Loc_02_HO>("Loc_02_HO", 1f);
        GameObject button = Host.Find("ITEM_button");
        Vector3 start = button.transform.position;
        // The sorting order is set to 5 first, so the test can check that it is restored after the
        // drop.
        button.GetComponent<SpriteRenderer>().sortingOrder = 5;

        // Picking the object makes it the carried object and raises its order to 1000; after a
        // mouse move it is no longer at its start position.
        Click("ITEM_button");
        Assert.Same(button.GetComponent<DraggableItem>(), Inventory.CurrentPickedObject);
        Assert.Equal(1000, button.GetComponent<SpriteRenderer>().sortingOrder);
        Input.mousePosition = new Vector3(100, 100, 0);
        Host.Run(0.2f);
        Assert.NotEqual(start, button.transform.position);

        // A second click on the carried object does not reach it (it is inactive while carried); a click on
        // empty space drops it.
        Click("ITEM_button");
        Assert.NotNull(Inventory.CurrentPickedObject);
        // The left press drops it; after a second it is back at its start position with order 5.
        Input.PressMouseButton(0);
        Host.Run(1f);
        Assert.Null(Inventory.CurrentPickedObject);
        Assert.Equal(start, button.transform.position);
        Assert.Equal(5, button.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Empty(Host.Errors);
    }
}
