/*
 * Runs the HUD end to end in a live world. Each test starts a fresh world through Play, which
 * creates a profile, lets the test change it before the scene loads and returns the scene's root
 * component. The tests then act through Host clicks, frames and timed runs, and read state from
 * the UI singletons. The helpers reach private fields, find the active hint markers and read the
 * saved profile file. Hint and skip charging is tested with real Thread.Sleep pauses next to the
 * simulated runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts;
using Dijkstra;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The HUD, part 1: hints, skip, map, path finding, teleport, tasks and the HUD buttons.</summary>
public class HudTests
{
    /// <summary>Starts the world with a new profile (changed by setup before the scene loads) and loads the scene.</summary>
    static T Play<T>(string scene, Action<Profile> setup = null, string name = "Anna") where T : Component
    {
        World.Start();
        Profile profile = ProfileManager.Instance.CreateNewProfile(name);
        // The callback runs after the profile is created and before World.Load, so scene start-up
        // already sees the gamepoints, locations, inventory and slider values it sets.
        if (setup != null) setup(profile);
        return World.Load<T>(scene, 0.5f);
    }

    static void Check(params string[] gamepoints)
    {
        // Checks the gamepoints one by one through the running GamepointManager once the scene is
        // loaded, instead of putting them into the profile beforehand.
        foreach (string gamepoint in gamepoints) GamepointManager.Instance.Check(gamepoint);
    }

    /// <summary>
    /// Reads a field through reflection, starting at the runtime type and walking up its base
    /// types. DeclaredOnly keeps each lookup to one level, so a private field declared on a base
    /// class is found when the walk reaches that class. If no level has the field,
    /// MissingFieldException is thrown; a field of another type fails at the cast. For example,
    /// Field&lt;GameObject&gt;(UiButtons, "_buttonMap") returns the button whichever class in the
    /// chain declares it.
    /// </summary>
    static T Field<T>(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(name);
    }

    static string SavedProfile()
    {
        // Returns the raw XML of the current profile's save file, so tests can look for entries
        // such as <string>Loc_08</string>.
        return File.ReadAllText(Path.Combine(Constants.SavePath, ProfileManager.Instance.CurrentProfile.name + ".xml"));
    }

    static UIMap.LocBtn MapButton(string level)
    {
        // Searches all UIMap buttons, inactive ones included; First throws if no button has that
        // level name.
        return UIController.Instance.GetComponentInChildren<UIMap>(true).buttons.First(b => b.LevelName == level);
    }

    static Transform[] Markers()
    {
        // Takes only direct children of the hint controller named Hint(Clone) that are active
        // themselves, so markers that have been switched off are not counted.
        return UIHintController.Instance.transform.Cast<Transform>().Where(t => t.name == "Hint(Clone)" && t.gameObject.activeSelf).ToArray();
    }

    static void AssertAt(Transform target, Transform marker)
    {
        // Only x and y are compared, to three decimal places; z is not checked.
        Assert.Equal(target.position.x, marker.position.x, 3);
        Assert.Equal(target.position.y, marker.position.y, 3);
    }

    /// <summary>
    /// With all of these checked, the tests below expect Loc_07 to have nothing left to hint; some
    /// names belong to Loc_08 and Loc_09.
    /// </summary>
    static readonly string[] Loc07Done =
    {
        "loc07_ZT_Coin_add_Item_coin", "loc07_add_Item_cristal_2", "loc07_dialog_end", "loc07_harlequin_Basket",
        "loc07_harlequin_bush1", "loc07_harlequin_bush2", "loc07_zm01_add_item_CoolRibon", "loc07_zm01_add_item_fabric",
        "loc07_zm01_used_Item_bike_emblem", "loc07_zm02_add_item_dressDesign", "loc07_zm02_add_item_hoopNet",
        "loc07_zm02_used_Item_banknote", "loc07_zm02_used_Item_net", "loc07_zm03_add_item_BrideEmblem",
        "loc07_zm03_add_item_SouvenirKey", "loc07_zm03_used_Item_LongMagnet", "loc07_zm04_add_item_WateringPot",
        "loc08_HO_WIN_Add_Item_chisel", "loc08_ZT_Magnet_add_LongMagnet", "loc09_zm01_add_Item_banknote",
        "loc09_zm03_add_Item_wateringPotEmpty",
    };

    // ---- hint ----

    [Fact]
    public void HintButtonFliesTheMarkerToTheLocationsTargetThenTheZoomsAndRechargesOverTheHintTime()
    {
        Play<Loc_07>("Loc_07", p => p._hint_slider = 0.5f);
        UIHintController hint = UIHintController.Instance;
        Assert.True(hint.isReady());

        // A real press spends the charge: one frame later the hint is no longer ready.
        Host.Click(Host.Find("HintBtn"));
        Host.Frame();
        Assert.False(hint.isReady());
        // Not charged again yet: a second press sends nothing.
        hint.ButtonHint();
        Host.Frame();
        Transform marker = Assert.Single(Markers());
        // After 1.6 seconds the single marker sits on the crystal in its HintExplode state, and
        // four seconds later it is gone.
        Host.Run(1.6f);
        AssertAt(Host.Find("ITEM_Cristal").transform, marker);
        Assert.Equal("HintExplode", marker.GetComponent<Animator>().CurrentState);
        Host.Run(4f);
        Assert.Empty(Markers());

        // Opening zn_01's zoom moves the next hint target inside that zoom.
        Host.Click(Host.Find("zn_01"));
        Host.Run(1f);
        Assert.NotNull(UIController.Instance.UiZoomController.CurrentOpenedZoom);
        // Real time passes here on top of the simulated runs; with the 0.5 hint slider from setup,
        // the hint is expected to be ready again after this pause.
        Thread.Sleep(600);
        Host.Frame();
        Assert.True(hint.isReady());
        hint.ButtonHint();
        Host.Run(1.6f);
        AssertAt(Host.Find("ITEM_CoolRibon").transform, Assert.Single(Markers()));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InventoryHintFliesToTheZoneSpinsThenASecondMarkerGoesOnToTheItem()
    {
        // Setup leaves the bike emblem in the inventory and its use zone open, so the hint has to
        // point at both.
        Play<Loc_07>("Loc_07", p =>
        {
            p.checkedGamepoints.AddRange(new[] { "loc07_zm01_add_item_CoolRibon", "loc08_HO_WIN_Add_Item_chisel" });
            p.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_bike_emblem", count = 1 });
        });
        Host.Click(Host.Find("zn_01"));
        Host.Run(1f);

        UIHintController.Instance.ButtonHint();
        Host.Frame();
        Transform first = Assert.Single(Markers());
        Host.Run(1.6f);
        AssertAt(Host.Find("USE_BikeEmblem").transform, first);
        // Half a second later the first marker's z rotation lies between 90 and 270 degrees, which
        // shows it is spinning.
        Host.Run(0.5f);
        Assert.InRange(first.eulerAngles.z, 90f, 270f);
        // Once its particles have stopped, a second marker is expected on the emblem's inventory
        // item.
        Host.Run(1.1f);
        Assert.False(first.GetComponentInChildren<ParticleSystem>().isPlaying);
        Transform second = Markers().Single(m => m != first);
        AssertAt(UIController.Instance.UIInventoryController.GetItemSlotByName("Item_bike_emblem").Item.transform, second);
        Host.Run(5f);
        Assert.Empty(Markers());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HiddenObjectHintFliesToTheFirstListedItemStillToFind()
    {
        Play<HODefault>("Loc_12_HO1");
        // Takes the first label whose hidden item exists and is still active; the hint should fly
        // to that item.
        UIHOItemSlot slot = UIController.Instance.UIHOController.TextLabels().First(l => l.CurrentHoItem != null && l.CurrentHoItem.Active);

        UIHintController.Instance.ButtonHint();
        Host.Run(1.6f);

        AssertAt(slot.CurrentHoItem.transform, Assert.Single(Markers()));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DuringTheTutorialOnlyStepThreeLetsTheHintThroughAndEndsIt()
    {
        Play<Loc_07>("Loc_07", p =>
        {
            p.tutorial = 1;
            p.checkedGamepoints.Add("tutorial_step02");
        });
        UITutorial tutorial = UIController.Instance.UITutorial;
        // Step 4 blocks the hint: no marker appears, and isReady staying true shows the charge was
        // kept.
        tutorial.StartTutorialStep(4);
        UIHintController.Instance.ButtonHint();
        Host.Frame();
        Assert.Empty(Markers());
        Assert.True(UIHintController.Instance.isReady());

        // Step 3 lets the same call through, shows one marker and clears the current tutorial
        // step.
        tutorial.StartTutorialStep(3);
        UIHintController.Instance.ButtonHint();
        Host.Frame();

        Assert.Single(Markers());
        Assert.Null(tutorial.CurrentTutorialStep);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HKeyForcesAHintOnlyForTheCheaterAndEditorProfiles()
    {
        foreach (string name in new[] { "Cheater", "editor", "Anna" })
        {
            // Each pass starts a fresh world. ButtonHint first spends the charge, so a second
            // marker can only come from H: Cheater and editor get it, Anna does not.
            Play<Loc_07>("Loc_07", name: name);
            UIHintController.Instance.ButtonHint();
            Host.Frame();
            Assert.False(UIHintController.Instance.isReady());

            Input.PressKey(KeyCode.H);
            Host.Frame();
            Assert.Equal(name == "Anna" ? 1 : 2, Markers().Length);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void LocationWithNothingLeftHintsTheExitTowardsTheNearestLocationWithATask()
    {
        // Loc_05 and Loc_08 are done, Loc_09 is not: the way there leaves Loc_07 through GO_Loc_08.
        Play<Loc_07>("Loc_07", p =>
        {
            p.Locations.AddRange(new[] { "Loc_05", "Loc_07", "Loc_08", "Loc_09" });
            p.checkedGamepoints.AddRange(new[] { "loc05_MG_Book_Win", "loc05_MG_Books_add_Item_rose_fabric", "loc08_MG_DressShopDoor_WIN" });
        });
        // Checking these after loading leaves Loc_09 as the only location the map marks with a
        // task.
        Check(Loc07Done);
        Assert.Equal(new[] { "Loc_09" }, MapHint.MapExclamationMark());

        UIHintController.Instance.ButtonHint();
        Host.Run(1.6f);

        // The graph tests below give GO_Loc_08 as Loc_07's exit towards Loc_08, which is one step
        // from Loc_09.
        AssertAt(Host.Find("GO_Loc_08").transform, Assert.Single(Markers()));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithNoTaskLeftOnTheMapTheHintPulsesTheMapButtonOnceTheMapIsOwned()
    {
        Play<Loc_07>("Loc_07", p =>
        {
            p.Locations.Add("Loc_07");
            p.checkedGamepoints.Add("loc02_Dialog_Add_Item_map");
        });
        Check(Loc07Done);
        // At the start the map button is hidden even though the map-item gamepoint is checked;
        // with no task left, the hint switches it on and makes no marker.
        GameObject map = Field<GameObject>(UIController.Instance.UiButtons, "_buttonMap");
        Assert.False(map.activeSelf);

        UIHintController.Instance.ButtonHint();
        Host.Run(0.2f);

        Assert.True(map.activeSelf);
        Assert.Empty(Markers());
        Assert.Empty(Host.Errors);
    }

    // ---- skip in mini-games ----

    [Fact]
    public void SkipEndsAStandardMiniGameOnlyAfterTheSkipTime()
    {
        var game = Play<Loc_08_MG_DressShopDoor>("Loc_08_MG_DressShopDoor", p => p._skip_slider = 0.3f);
        Assert.True(UIHintController.Instance._hintBtn.isSkip);

        // A Skip before any real time has passed is refused, and the win gamepoint stays
        // unchecked.
        game.Skip();
        Host.Frame();
        Assert.False(GamepointManager.Instance.Checked("loc08_MG_DressShopDoor_WIN"));

        // After a 400 ms real pause the skip is charged: it checks the win, adds Loc_09 to the
        // profile, returns to Loc_08 and takes the button out of skip mode.
        Thread.Sleep(400);
        Host.Frame();
        game.Skip();
        Host.Run(2f);

        Assert.True(GamepointManager.Instance.Checked("loc08_MG_DressShopDoor_WIN"));
        Assert.Contains("Loc_09", ProfileManager.Instance.CurrentProfile.Locations);
        Assert.Equal("Loc_08", Application.loadedLevelName);
        Assert.False(UIHintController.Instance._hintBtn.isSkip);

        // The fountain is entered with no win action: Skip must not run the door's again.
        var fountain = World.Load<Loc_03_MG_Fountain>("Loc_03_MG_Fountain", 0.5f);
        // Setting _lastSkipTime ten minutes back makes the skip count as charged without a sleep,
        // so the scene staying put below comes from the fountain itself.
        UIHintController.Instance._lastSkipTime = DateTime.UtcNow.AddMinutes(-10);
        Host.Frame();
        fountain.Skip();
        Host.Run(2f);
        Assert.Equal("Loc_03_MG_Fountain", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HintButtonInSkipModeEndsTheFountainWhenTheSkipIsCharged()
    {
        Play<Loc_03_MG_Fountain>("Loc_03_MG_Fountain", p => p._skip_slider = 0.3f);
        // Clicked before the charge, the skip-mode button does nothing even after three seconds;
        // after the real pause the same click wins the fountain and loads Loc_03.
        Host.Click(Host.Find("HintBtn"));
        Host.Run(3f);
        Assert.False(GamepointManager.Instance.Checked("loc03_MG_Fountain_Win"));

        Thread.Sleep(400);
        Host.Frame();
        Host.Click(Host.Find("HintBtn"));
        Host.Run(4f);

        Assert.True(GamepointManager.Instance.Checked("loc03_MG_Fountain_Win"));
        Assert.Equal("Loc_03", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StorySkipFinishesTheAlbumAndBringsTheHudButtonsBack()
    {
        // Page 1 done, its turn arrow showing.
        var album = Play<Loc_01_Minigame>("Loc_01_Minigame", p =>
        {
            p._skip_slider = 0.3f;
            p.checkedGamepoints.AddRange(new[] { "loc01_mg01_page01_01", "loc01_mg01_page01_02", "loc01_mg01_page01_03", "loc01_mg01_page01_04" });
        });
        // The HUD's _left button is hidden while the album is open.
        GameObject left = Field<GameObject>(UIController.Instance.UiButtons, "_left");
        Assert.False(left.activeSelf);
        // One simulated second plus a real 400 ms pause charges the story skip before its button
        // is clicked.
        Host.Run(1f);
        Thread.Sleep(400);
        Host.Frame();

        // The skip finishes the remaining pages, checks the page 3 gamepoint and shows _left
        // again.
        Host.Click(Host.Find("_storySkipBtn"));
        Host.Run(5f);

        Assert.True(album.Finished);
        Assert.True(GamepointManager.Instance.Checked("loc01_mg01_page03"));
        Assert.True(left.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // ---- map, teleport, tasks, HUD buttons ----

    [Fact]
    public void MapShowsOpenLocationsHereTasksAndDoneOnesAndAClickGoesThere()
    {
        Play<Loc_07>("Loc_07", p =>
        {
            p.Locations.AddRange(new[] { "Loc_02", "Loc_03", "Loc_05", "Loc_07" });
            p.checkedGamepoints.Add("loc03_zm02_add_item_water_bucket_empty_full");
        });
        UIController.Instance.UIDialogsController.ButtonOpenMapDialog();
        Host.Run(0.6f);

        // Only locations opened in the profile can be clicked, so the buttons for Loc_01 and
        // Loc_04 are off.
        Assert.Equal(new[] { false, true, true, false, true }, new[] { "Loc_01", "Loc_02", "Loc_03", "Loc_04", "Loc_05" }.Select(l => MapButton(l).LevelButton.interactable));
        // The arrow marks the current scene, Loc_07. Loc_02 shows a task, while Loc_03 shows a
        // check mark and no task.
        Assert.True(MapButton("Loc_07").arrow.enabled);
        Assert.False(MapButton("Loc_05").arrow.enabled);
        Assert.True(MapButton("Loc_02").task.enabled);
        Assert.False(MapButton("Loc_02").checkMark.enabled);
        Assert.False(MapButton("Loc_03").task.enabled);
        Assert.True(MapButton("Loc_03").checkMark.enabled);
        Assert.False(MapButton("Loc_04").task.enabled);
        // While the map is open the scene has no control.
        Assert.False(UIController.Instance.controlEnabled);

        // Clicking the current location only shows a bubble. Loc_04 is not interactable and leaves
        // the scene as it is; Loc_05 loads after two seconds and closes the map dialog.
        Host.Click(Host.Find("Map_Loc_07"));
        Assert.Equal("You are here already.", Field<Text>(UIController.Instance.UIBBTController, "_bbtText").text);
        Host.Click(Host.Find("Map_Loc_04"));
        Host.Run(1f);
        Assert.Equal("Loc_07", Application.loadedLevelName);
        Host.Click(Host.Find("Map_Loc_05"));
        Host.Run(2f);

        Assert.Equal("Loc_05", Application.loadedLevelName);
        Assert.Null(UIController.Instance.UIDialogsController.CurrentOpenedDialog);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BetweenTutorialSteps11And12TheMapLetsOnlyTheFirstThreeLocationsBeChosen()
    {
        Play<Loc_07>("Loc_07", p =>
        {
            p.tutorial = 1;
            p.Locations.AddRange(new[] { "Loc_02", "Loc_03", "Loc_04", "Loc_05", "Loc_07" });
            p.checkedGamepoints.Add("tutorial_step11");
        });
        UIMap map = UIController.Instance.GetComponentInChildren<UIMap>(true);
        // Opening the map during step 11 moves the tutorial on to step 12.
        UIController.Instance.UITutorial.StartTutorialStep(11);
        Host.Run(0.5f);

        UIController.Instance.UIDialogsController.ButtonOpenMapDialog();
        Host.Run(0.6f);

        // Only the second to fourth of the first six buttons can be clicked, although Loc_05 and
        // Loc_07 are open too, and the tutorial zone is shown.
        Assert.Equal(new[] { false, true, true, true, false, false }, map.buttons.Take(6).Select(b => b.LevelButton.interactable));
        Assert.True(map.tutorialZone.activeSelf);
        Assert.Equal(12, UIController.Instance.UITutorial.CurrentTutorialStep);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TeleportShowsTheLocationsImageAndGoesThereOnConfirm()
    {
        Play<Loc_07>("Loc_07");
        // _levels has one child per location image. When opened for Loc_10, only that child is
        // active and fully opaque; after confirming, the scene loads and the child is switched
        // off.
        Transform levels = Field<GameObject>(UIController.Instance.GetComponentInChildren<UITeleport>(true), "_levels").transform;
        UIController.Instance.UIDialogsController.ButtonOpenTeleport("Loc_10");
        Host.Run(1.1f);
        Assert.True(levels.parent.gameObject.activeInHierarchy);
        Assert.Equal(new[] { "Loc_10" }, levels.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Equal(1f, levels.Find("Loc_10").GetComponent<Image>().color.a, 3);

        Host.Click(Host.Find("Teleport_Go"));
        Host.Run(2f);

        Assert.Equal("Loc_10", Application.loadedLevelName);
        Assert.False(levels.Find("Loc_10").gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ANewTaskIsShownOnceAndTheTasksButtonListsIt()
    {
        Play<Loc_07>("Loc_07");
        UITaskController tasks = UIController.Instance.UITaskController;
        GameObject tasksButton = UIController.Instance.UiButtons._buttonTasks;
        Assert.False(tasksButton.activeSelf);

        // Declining the tutorial shows the first task after 5.6 seconds with its panel opaque and
        // the tasks button visible; four seconds later the panel has faded to zero.
        UIController.Instance.UIDialogsController.ButtonTutorialAskNo();
        Host.Run(5.6f);
        Assert.Equal("Find out where the mirror leads.", Field<Text>(tasks, "_newTaskText").text);
        Assert.Equal(1f, Field<CanvasGroup>(tasks, "_newTask").alpha, 3);
        Assert.True(tasksButton.activeSelf);
        Host.Run(4f);
        Assert.Equal(0f, Field<CanvasGroup>(tasks, "_newTask").alpha, 3);

        // id_Task_01 is already listed, so adding it again must not add a second line; the list
        // joins the texts with newlines in the order they were added.
        tasks.AddTask("id_Task_01");
        tasks.AddTask("id_Task_05");
        Host.Click(tasksButton);
        Assert.True(Field<GameObject>(tasks, "_taskList").activeSelf);
        Assert.Equal("Find out where the mirror leads.\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("id_Task_05"), Field<Text>(tasks, "_taskListText").text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MapButtonWaitsForItsGamepointAndLeftButtonsFollowControl()
    {
        Play<Loc_07>("Loc_07");
        UIButtons buttons = UIController.Instance.UiButtons;
        GameObject map = Field<GameObject>(buttons, "_buttonMap");
        Assert.False(map.activeSelf);

        // Play starts a new world with the Harlequin dialog gamepoint checked, so the buttons are
        // fetched again and the map button now shows.
        Play<Loc_07>("Loc_07", p => p.checkedGamepoints.Add("loc02_Dialog_Harlequin_01"));
        buttons = UIController.Instance.UiButtons;
        map = Field<GameObject>(buttons, "_buttonMap");
        Assert.True(map.activeSelf);
        // With control off, every left HUD button is non-interactable and a map click opens no
        // dialog.
        UIController.Instance.controlEnabled = false;
        Assert.All(Field<System.Collections.Generic.List<Button>>(buttons, "_leftButtons"), b => Assert.False(b.interactable));
        Host.Click(map);
        Assert.Null(UIController.Instance.UIDialogsController.CurrentOpenedDialog);

        UIController.Instance.controlEnabled = true;
        Host.Click(map);
        Assert.NotNull(UIController.Instance.UIDialogsController.CurrentOpenedDialog);
        // The pulse reaches scale 1.2 at 0.2 seconds and is back at 1 by 0.5 seconds.
        buttons.ButtonShowMap();
        Host.Run(0.2f);
        Assert.Equal(1.2f, map.transform.localScale.x, 2);
        Host.Run(0.3f);
        Assert.Equal(1f, map.transform.localScale.x, 2);
        Assert.Empty(Host.Errors);
    }

    // ---- path finding ----

    [Fact]
    public void MakeLocationAvaliableOpensItAndSavesItInTheProfile()
    {
        Play<Loc_07>("Loc_07");
        Pathfind pathfind = UIController.Instance.pathfind;
        Assert.False(pathfind.CheckLocationAvaliable("Loc_08"));

        // Opening a location updates the graph and writes the profile file straight away, as the
        // saved XML shows.
        pathfind.MakeLocationAvaliable("Loc_08");

        Assert.True(pathfind.CheckLocationAvaliable("Loc_08"));
        Assert.Contains("<string>Loc_08</string>", SavedProfile());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ProfileLocationsOpenTheirNodesWhenTheUiStartsAndUnknownNamesAreIgnored()
    {
        Play<Loc_07>("Loc_07", p => p.Locations.AddRange(new[] { "Loc_10", "Loc_99" }));
        Pathfind pathfind = UIController.Instance.pathfind;

        // Loc_10 from the profile is open once the UI has started, and Loc_05_HO counts as
        // available too although it is not listed. Loc_99 has no node and stays unavailable.
        Assert.True(pathfind.CheckLocationAvaliable("Loc_10"));
        Assert.True(pathfind.CheckLocationAvaliable("Loc_05_HO"));
        Assert.False(pathfind.CheckLocationAvaliable("Loc_99"));
        // Opening an unknown name changes nothing: the profile keeps exactly the two names setup
        // added.
        pathfind.MakeLocationAvaliable("Loc_99");
        Assert.Equal(new[] { "Loc_10", "Loc_99" }, ProfileManager.Instance.CurrentProfile.Locations);
    }

    [Fact]
    public void ALocationOpenedTwiceAndClosedOnceStaysClosed()
    {
        // Loc_11 is opened by the fountain's win and again on leaving Loc_10, and closed once in Loc_11.
        Play<Loc_07>("Loc_07");
        Pathfind pathfind = UIController.Instance.pathfind;
        // Opens are not counted: after two opens and one close, Loc_11 is closed and gone from
        // both the profile and the saved file.
        pathfind.MakeLocationAvaliable("Loc_11");
        pathfind.MakeLocationAvaliable("Loc_11");
        pathfind.MakeLocationUnvaliable("Loc_11");

        Assert.False(pathfind.CheckLocationAvaliable("Loc_11"));
        Assert.DoesNotContain("Loc_11", ProfileManager.Instance.CurrentProfile.Locations);
        Assert.DoesNotContain("<string>Loc_11</string>", SavedProfile());
    }

    [Fact]
    public void DistanceAndExitZoneComeFromTheGraph()
    {
        Play<Loc_07>("Loc_07");
        Pathfind pathfind = UIController.Instance.pathfind;

        // Distances count graph steps, for example 4 from Loc_02 to Loc_10 and 1 between the
        // neighbours Loc_09 and Loc_08; an unreachable node gives positive infinity.
        Assert.Equal(4, pathfind.GetDistance("Loc_02", "Loc_10"));
        Assert.Equal(1, pathfind.GetDistance("Loc_09", "Loc_08"));
        Assert.Equal(double.PositiveInfinity, pathfind.GetDistance("Loc_02", "Loc_05_HO"));
        // The name is the exit zone in the first location that leads to the second one.
        Assert.Equal("GO_Loc_08", pathfind.GetPathfindingZoneName("Loc_07", "Loc_08"));
        Assert.Equal("GO_Loc_07", pathfind.GetPathfindingZoneName("Loc_08", "Loc_07"));
        Assert.Equal("GO_Loc_09", pathfind.GetPathfindingZoneName("Loc_08", "Loc_09"));
        // Not a neighbour, and the Loc_11 exits have no zone back.
        Assert.Null(pathfind.GetPathfindingZoneName("Loc_02", "Loc_04"));
        Assert.Null(pathfind.GetPathfindingZoneName("Loc_11", "Loc_03"));
    }
}
