/*
 * Builds the object tree of locations 11 to 20 at runtime. LocationsBData checks which location
 * component the given object carries and calls that location's builder, and it gives a fixed way
 * back from a few scenes chosen by name. Each builder makes a separate scene with LbScene and
 * fills its Zones group with clickable zones, pickups and switchers wired to handlers. It adds
 * close-ups with LbZoom and ends with LocMoveIn. LbAt places each zone by how many children its
 * group already has, so the order of calls decides where every zone sits. LbZoom finds Zones with
 * Find, so LbZones must run on the scene first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What the scene files of Loc_11 to Loc_20 set: each location's zones (named as the scripts and hints look them
/// up, each event wired to the location's or zoom's handler), its named images, its close-ups and the way to its
/// hidden-object or mini-game scene. Plain data, built with the location helpers of LocationScene.cs.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The name loop and the ten component checks are separate ifs, so an object that matches none
    /// of them is left as it is, and the name test always runs before any builder.
    /// </summary>
    static partial void LocationsBData(GameObject location)
    {
        // The stand-in scenes of a hidden-object or mini-game win (entering counts as the win) lead back.
        foreach (string stub in new[] { "Loc_13_MG", "Loc_14_HO", "Loc_14_MG", "Loc_16_HO" })
            if (location.name == stub) LocSwitcher(LocChild(location, "Zones"), "GO_" + stub.Substring(0, 6), stub.Substring(0, 6), new Vector2(0, -4));
        // Loc17, Loc18 and Loc20 never read their component; the other builders take their zone
        // handlers from it.
        if (location.GetComponent<Loc_11>() != null) Loc11(location);
        if (location.GetComponent<Loc_12>() != null) Loc12(location);
        if (location.GetComponent<Loc_13>() != null) Loc13(location);
        if (location.GetComponent<Loc_14>() != null) Loc14(location);
        if (location.GetComponent<Loc_15>() != null) Loc15(location);
        if (location.GetComponent<Loc_16>() != null) Loc16(location);
        if (location.GetComponent<Loc_17>() != null) Loc17(location);
        if (location.GetComponent<Loc_18>() != null) Loc18(location);
        if (location.GetComponent<Loc_19>() != null) Loc19(location);
        if (location.GetComponent<Loc_20>() != null) Loc20(location);
    }

    // ---- Loc_11: the queen, the two crystals in the central mirror, the portal ----

    static void Loc11(GameObject location)
    {
        // The location's own zone handlers are method groups on this component, so it is fetched
        // before any zone is built.
        Loc_11 loc = location.GetComponent<Loc_11>();
        // Names without a leading "-" start visible and the three with one start hidden, as
        // LbImages decides.
        GameObject scene = LbScene("Loc_11", "Queen_of_Reflections_0", "textile_1", "-Queen_of_Reflections", "-queen_hand_02", "-z2_cristal_ligth");
        GameObject zones = LbZones(scene);
        // The strings after the handler are the zone's disable gamepoints, passed through LbZone's
        // params array. A zone may list none, as the four Bbt zones below do.
        LbZone(zones, "CLICK_VideoQueen_1", loc.DialogueQueen_01Video, "loc11_zoom_enabled");
        LbZone(zones, "CLICK_DialogueQueen_1", loc.DialogueQueen_01, "loc11_dialog_Queen_CLICK_start");
        LbZone(zones, "CLICK_VideoQueen_2", loc.DialogueQueen_02Video, "loc11_start_moveLoc11_XelaQueen_2_Wow");
        LbZone(zones, "Click_Gate", loc.BbtGate);
        LbZone(zones, "Click_Space", loc.BbtSpace);
        LbZone(zones, "Click_Mirror", loc.BbtMirror);
        LbZone(zones, "Click_Stairs", loc.BbtStairs);
        GameObject portal = LocChild(scene, "PortalEffect");
        // The portal child is switched off before it is handed to the location, so it starts
        // hidden.
        portal.SetActive(false);
        loc._PortallEffect = portal;
        // An Animator is added to the Effect child and stored by field name through LocSet.
        LocSet(loc, "_effectAnimator", LocChild(scene, "Effect").AddComponent<Animator>());

        // This needs the Zones child made above. The close-up goes under Zooms and its switcher
        // zn_2 goes among the location's zones.
        var mirror = LbZoom<Loc_11_z2_central_mirror>(scene, "zm_2", "zn_2");
        // The close-up's Particle child is put into its _particle field by name.
        LocSet(mirror, "_particle", LocChild(mirror.gameObject, "Particle"));
        GameObject mirrorZones = LbZones(mirror.gameObject);
        LbZone(mirrorZones, "USE_cristal_1", mirror.UseCristal, "loc11_zm02_used_Item_cristal_1");
        LbZone(mirrorZones, "USE_cristal_3_2", mirror.UseCristal_2, "loc11_zm02_used_Item_cristal_2");
        // This must come after LbZoom above. It finds the switcher by the name zn_2 that LbZoom
        // gave it, and Find returns null if that name is missing.
        LocSet(loc, "_avtoClickInZoom", zones.transform.Find("zn_2").GetComponent<ZoomSwitcher>());
        // This is the last step of every builder here, after all zones and close-ups are in place.
        LocMoveIn(scene, location);
    }

    // ---- Loc_12: the harlequin, the power box, the fence (planks), the popper, two hidden-object rounds ----

    static void Loc12(GameObject location)
    {
        Loc_12 loc = location.GetComponent<Loc_12>();
        GameObject scene = LbScene("Loc_12", "harlequins", "crows", "-lamps");
        GameObject zones = LbZones(scene);
        LbZone(zones, "CLICK_Harlequin", loc.ClickHarlequin, "loc12_dialog_harlequin");
        // LbSwitcher adds loc12_HO_02_WIN to the switcher's disable list after LocSwitcher builds
        // it.
        LbSwitcher(zones, "GO_HO", "Loc_12_HO", "loc12_HO_02_WIN");
        // This is a pickup with no handler: ITEM_confetti gives Item_confetti, and its gamepoint
        // is the one the popper's confetti zone lists below.
        LbPickup(zones, "confetti", "loc12_zm03_used_confetti");
        // LbAt is read before the switcher exists. If Zones started empty, CLICK_Harlequin took
        // index 0 at (-6, 3), and this switcher takes index 3 at (0, 3).
        LocSwitcher(zones, "GO_Loc_13", "Loc_13", LbAt(zones));

        // The trailing string goes to LocZoom as the close-up's done gamepoint. It is the same one
        // that the box's switch zone lists below.
        var box = LbZoom<Loc_12_z1_power_box>(scene, "zm_01", "zn_01", "loc12_zm01_click_z1_up");
        LbImages(box.gameObject, "-z1_open", "-z1_up", "-z1_down");
        GameObject boxZones = LbZones(box.gameObject);
        LbZone(boxZones, "CLICK_z1_open", box.CLICK_z1_open, "loc12_zm01_click_z1_open");
        // The switch turns the lamps on in the location.
        LbPicture(LbZone(boxZones, "CLICK_z1_up", box.CLICK_z1_up, "loc12_zm01_click_z1_up"), false).LbAlso(loc.LampsTurn);

        var fence = LbZoom<Loc_12_z2_fence>(scene, "zm_02", "zn_02", "loc12_add_item_planks");
        LbImages(fence.gameObject, "z2_boards");
        GameObject fenceZones = LbZones(fence.gameObject);
        LbZone(fenceZones, "USE_item_naildrawer", fence.USE_item_naildrawer, "loc12_use_item_naildrawer");
        // LocItem returns the pickup it makes, and the fence keeps it in _boardsForDrope. Its
        // gamepoint is also the fence's done gamepoint above.
        fence._boardsForDrope = LocItem(fenceZones, "ITEM_planks", "Item_planks", LbAt(fenceZones), fence.AddItemPlanks, "loc12_add_item_planks");

        var popper = LbZoom<Loc_12_z3_popper>(scene, "zm_03", "zn_03", "loc12_zm03_click_popper_handle");
        LbImages(popper.gameObject, "z3_spring1", "-z3_spring2", "z3_disk", "z3_handle1", "-z3_handle2", "-z3_confetti", "z3_door_opened", "-z3_door_closed");
        GameObject popperZones = LbZones(popper.gameObject);
        // Passing true shows the spring zone from the start, while the confetti and handle zones
        // start transparent with their renderer off.
        LbPicture(LbZone(popperZones, "USE_item_spring", popper.UseItemSpring, "loc12_zm03_used_spring"), true);
        LbPicture(LbZone(popperZones, "USE_item_confetti", popper.UseItemConfetti, "loc12_zm03_used_confetti"), false);
        LbZone(popperZones, "CLICK_door", popper.ClickPopperDoor, "loc12_zm03_click_popper_door");
        // The popper's bang scares the crows away.
        LbPicture(LbZone(popperZones, "CLICK_handle", popper.ClickPopperHandle, "loc12_zm03_click_popper_handle"), false).LbAlso(loc.CrowsHide);
        LocMoveIn(scene, location);
    }

    // ---- Loc_13: the bridge (planks), the boulders (jack), the cobon, the coin machine, the mini-game ----

    static void Loc13(GameObject location)
    {
        Loc_13 loc = location.GetComponent<Loc_13>();
        GameObject scene = LbScene("Loc_13", "-boards", "stone");
        GameObject zones = LbZones(scene);
        // The bridge zone is a picture shown from the start, and its click goes to the location's
        // planks handler.
        LbPicture(LbZone(zones, "CLICK_bridge", loc.USE_item_planks_on_bridge, "loc13_click_bridge"), true);
        // Loc_13_MG is one of the scenes that LocationsBData sends straight back to Loc_13 on
        // entry.
        LbSwitcher(zones, "GO_MG", "Loc_13_MG", "loc13_MG_WIN");
        LbPickup(zones, "coin100", "loc13_z4_used_coin100");
        LocSwitcher(zones, "GO_Loc_12", "Loc_12", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_14", "Loc_14", LbAt(zones));

        // The close-up's done gamepoint is the same string its jack zone disables on.
        var boulders = LbZoom<Loc_13_z2_boulders>(scene, "zm_02", "zn_02", "loc12_used_item_jack");
        LbImages(boulders.gameObject, "-z2_jack", "z2_stone");
        LbZone(LbZones(boulders.gameObject), "USE_jack", boulders.Use_item_jack, "loc12_used_item_jack");

        // There are two done gamepoints, one for each pickup in this close-up.
        var cobon = LbZoom<Loc_13_z3_cobon>(scene, "zm_03", "zn_03", "loc13_zm03_add_item_garden_trimmer", "loc13_zm03_add_item_spoon");
        GameObject cobonZones = LbZones(cobon.gameObject);
        LocItem(cobonZones, "ITEM_garden_trimmer", "Item_garden_trimmer", LbAt(cobonZones), cobon.ADD_Item_garden_trimmer, "loc13_zm03_add_item_garden_trimmer");
        LocItem(cobonZones, "ITEM_spoon", "Item_spoon", LbAt(cobonZones), cobon.ADD_Item_spoon, "loc13_zm03_add_item_spoon");

        var machine = LbZoom<Loc_13_z4_machine>(scene, "zm_04", "zn_04", "loc13_z4_add_item_crossbowbolt");
        GameObject machineZones = LbZones(machine.gameObject);
        LbZone(machineZones, "USE_coin25", machine.USE_item_coin25, "loc13_z4_used_coin25");
        LbZone(machineZones, "USE_coin50", machine.USE_item_coin50, "loc13_z4_used_coin50");
        // Its gamepoint matches the coin100 pickup made on the location above, so using the coin
        // here is what spends that pickup.
        LbZone(machineZones, "USE_coin100", machine.USE_item_coin100, "loc13_z4_used_coin100");
        LocItem(machineZones, "ITEM_crossbowbolt", "Item_crossbowbolt", LbAt(machineZones), machine.ADD_Item_crossbowbolt, "loc13_z4_add_item_crossbowbolt");
        LocMoveIn(scene, location);
    }

    // ---- Loc_14: the generator (gas, tape, five cables), the worktable, the hidden-object and mini-game stand-ins ----

    static void Loc14(GameObject location)
    {
        Loc_14 loc = location.GetComponent<Loc_14>();
        // The five cabel images start shown and their _on forms hidden, as does fg_cable4_on.
        GameObject scene = LbScene("Loc_14", "-fg_cable4_on", "jerrycan", "crossbow",
            "cabel1", "cabel2", "cabel3", "cabel4", "cabel5", "-cabel1_on", "-cabel2_on", "-cabel3_on", "-cabel4_on", "-cabel5_on");
        GameObject zones = LbZones(scene);
        // Both target scenes are in the name list of LocationsBData, which gives each one a
        // switcher back to Loc_14.
        LbSwitcher(zones, "GO_HO", "Loc_14_HO", "loc14_HO_WIN");
        LbSwitcher(zones, "GO_MG", "Loc_14_MG", "loc14_MG_WIN");
        LocSwitcher(zones, "GO_Loc_13", "Loc_13", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_15", "Loc_15", LbAt(zones));
        // The gas and tape zones start as visible pictures.
        LbPicture(LbZone(zones, "USE_gas_on_generator", loc.USE_gas_on_generator, "loc14_use_gas_on_generator"), true);
        LbPicture(LbZone(zones, "USE_tape_on_cable4", loc.USE_tape_on_cable4, "loc14_use_tape_on_cable4"), true);
        LbZone(zones, "CLICK_cable1", loc.CLICK_cable1, "loc14_click_cable1");
        LbZone(zones, "CLICK_cable2", loc.CLICK_cable2, "loc14_click_cable2");
        LbZone(zones, "CLICK_cable3", loc.CLICK_cable3, "loc14_click_cable3");
        LbZone(zones, "CLICK_cable4", loc.CLICK_cable4, "loc14_click_cable4");
        LbZone(zones, "CLICK_cable5", loc.CLICK_cable5, "loc14_click_cable5");
        LocItem(zones, "ITEM_jerrycan", "Item_jerrycan", LbAt(zones), loc.ADD_Item_jerrycan, "loc14_add_item_jerrycan");
        LocItem(zones, "ITEM_crossbow", "Item_crossbow", LbAt(zones), loc.ADD_Item_crossbow, "loc14_add_item_crossbow");

        // The three done gamepoints match this close-up's three pickups; the resin use is not one
        // of them.
        var table = LbZoom<Loc_14_z1_worktable>(scene, "zm_01", "zn_01", "loc14_zm01_add_item_coin50", "loc14_zm01_add_item_fire_bucket_handle", "loc14_zm01_add_item_old_torch");
        LbImages(table.gameObject, "z1_add_item_coin50", "z1_add_item_fire_bucket_handle", "-z1_use_item_resin_in_spoon", "z1_add_item_old_torch");
        GameObject tableZones = LbZones(table.gameObject);
        LocItem(tableZones, "ITEM_coin50", "Item_coin50", LbAt(tableZones), table.ADD_Item_coin50, "loc14_zm01_add_item_coin50");
        LocItem(tableZones, "ITEM_fire_bucket_handle", "Item_fire_bucket_handle", LbAt(tableZones), table.ADD_Item_fire_bucket_handle, "loc14_zm01_add_item_fire_bucket_handle");
        LbZone(tableZones, "USE_resin", table.Use_item_resin, "loc14_zm01_used_item_resin");
        // The returned pickup is kept in _oldTorchForDrop, set directly rather than through
        // LocSet.
        table._oldTorchForDrop = LocItem(tableZones, "ITEM_old_torch", "Item_old_torch", LbAt(tableZones), table.ADD_Item_Old_torch, "loc14_zm01_add_item_old_torch");
        LocMoveIn(scene, location);
    }

    // ---- Loc_15: the rope (razor), the vine (lit torch), the golf course, the car (lever), the lights, two HO rounds ----

    static void Loc15(GameObject location)
    {
        Loc_15 loc = location.GetComponent<Loc_15>();
        // An Animation component is added to the location object itself, not to the scene built
        // below.
        location.AddComponent<Animation>();
        GameObject scene = LbScene("Loc_15", "rope");
        GameObject zones = LbZones(scene);
        LbZone(zones, "USE_razor", loc.UseItemRazor, "loc15_use_item_razor");
        // The rope pickup is stored by field name through LocSet, unlike the fence and table
        // pickups, which are assigned directly.
        LocSet(loc, "_ropeForDrop", LocItem(zones, "ITEM_rope", "Item_rope", LbAt(zones), loc.AddItemRope, "loc15_add_item_rope"));
        LbSwitcher(zones, "GO_HO", "Loc_15_HO", "loc15_HO_02_WIN");
        // The gamepoint of this thread-loop pickup is the one the car's USE_thread_loop zone lists
        // below.
        LbPickup(zones, "thread_loop", "loc15_zm03_used_item_thread_loop");
        LocSwitcher(zones, "GO_Loc_14", "Loc_14", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_16", "Loc_16", LbAt(zones));

        var vine = LbZoom<Loc_15_z1_school_vine>(scene, "zm_01", "zn_01", "loc15_zm01_used_item_torch", "loc15_zm01_add_item_lamp");
        LbImages(vine.gameObject, "fence1", "-fence2", "z1_main", "z1_onFire", "-z1_fire_bucket_handle");
        GameObject vineZones = LbZones(vine.gameObject);
        LbZone(vineZones, "USE_fire_bucket_handle", vine.UseItemFireBucketHandle, "loc15_zm01_used_fire_bucket_handle");
        LocItem(vineZones, "ITEM_fire_bucket", "Item_fire_bucket", LbAt(vineZones), vine.AddItemFireBucket, "loc15_zm01_add_item_fire_bucket");
        LbZone(vineZones, "USE_lit_torch", vine.UseItemTorch, "loc15_zm01_used_item_torch");
        LocItem(vineZones, "ITEM_lamp", "Item_lamp", LbAt(vineZones), vine.AddItemLamp, "loc15_zm01_add_item_lamp");

        var golf = LbZoom<Loc_15_z2_golf>(scene, "zm_02", "zn_02", "loc15_zm02_used_item_bugspray", "loc15_zm02_add_item_button", "loc15_zm02_add_item_flag", "loc15_zm02_add_item_lamp");
        LbImages(golf.gameObject, "z2_bugs", "flag");
        GameObject golfZones = LbZones(golf.gameObject);
        LbZone(golfZones, "USE_bugspray", golf.UseItemBugspray, "loc15_zm02_used_item_bugspray");
        LocItem(golfZones, "ITEM_button", "Item_button", LbAt(golfZones), golf.AddItemButton, "loc15_zm02_add_item_button");
        LocItem(golfZones, "ITEM_flag", "Item_flag", LbAt(golfZones), golf.AddItemFlag, "loc15_zm02_add_item_flag");
        // This close-up and the vine each make their own Item_lamp pickup, each under its own
        // gamepoint.
        LocItem(golfZones, "ITEM_lamp", "Item_lamp", LbAt(golfZones), golf.AddItemLamp, "loc15_zm02_add_item_lamp");

        var car = LbZoom<Loc_15_z3_car>(scene, "zm_03", "zn_03", "loc15_zm03_click_lever");
        // The image name with a space is passed as it stands, so the image lookup must match it
        // exactly.
        LbImages(car.gameObject, "z3_locker first position", "z3_rope", "z3_door", "z3_fg_rope", "z3_item_handle");
        GameObject carZones = LbZones(car.gameObject);
        LbZone(carZones, "USE_thread_loop", car.UseItemThreadLoop, "loc15_zm03_used_item_thread_loop");
        LbZone(carZones, "CLICK_door", car.ClickDoor, "loc15_zm03_click_door");
        // The zone is named ITEM_handle but gives Item_cabinet_handle, because the zone name and
        // the item name are separate arguments.
        LocItem(carZones, "ITEM_handle", "Item_cabinet_handle", LbAt(carZones), car.AddItemHandle, "loc15_zm03_add_item_handle");
        // Pulling the lever drives the car away in the location.
        LbZone(carZones, "CLICK_lever", car.ClickLever, "loc15_zm03_click_lever").LbAlso(loc.HideCar);

        var light = LbZoom<Loc_15_z4_light>(scene, "zm_04", "zn_04", "loc15_zm04_add_item_razor", "loc15_zm04_add_item_coin", "loc15_zm04_used_item_lamps");
        GameObject lightZones = LbZones(light.gameObject);
        LocItem(lightZones, "ITEM_razor", "Item_razor", LbAt(lightZones), light.AddItemRazor, "loc15_zm04_add_item_razor");
        // ITEM_coin gives Item_coin25.
        LocItem(lightZones, "ITEM_coin", "Item_coin25", LbAt(lightZones), light.AddItemCoin, "loc15_zm04_add_item_coin");
        LbZone(lightZones, "USE_lamps", light.UseItemLamps, "loc15_zm04_used_item_lamps");
        LocMoveIn(scene, location);
    }

    // ---- Loc_16: the nail drawer, the HO entrance (cleaner spray), the tree, the corner, the fireplace, the chair ----

    static void Loc16(GameObject location)
    {
        Loc_16 loc = location.GetComponent<Loc_16>();
        GameObject scene = LbScene("Loc_16", "naildrawer");
        GameObject zones = LbZones(scene);
        LocItem(zones, "ITEM_naildrawer", "Item_naildrawer", LbAt(zones), loc.ADD_Item_naildrawer, "loc16_add_item_naildrawer");
        LbZone(zones, "USE_cleaner_spray", loc.Use_item_cleaner_spray, "loc16_used_item_cleaner_spray");
        LbPickup(zones, "statuette", "loc16_zm03_used_item_statuette");
        // The entrance to the hidden-object scene is a dirty sign until the spray cleans it (its picture fades in).
        LbPicture(LbSwitcher(zones, "GO_HO", "Loc_16_HO", "loc16_HO_WIN"), false);
        LocSwitcher(zones, "GO_Loc_15", "Loc_15", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_17", "Loc_17", LbAt(zones));

        var tree = LbZoom<Loc_16_z1_tree>(scene, "zm_01", "zn_01", "loc16_zm01_add_item_spring", "loc16_zm01_add_item_resin", "loc16_zm01_add_item_gas");
        LbImages(tree.gameObject, "z1_spring", "-z1_spoon_without_resin", "-z1_spoon_with_resin", "-z1_hose", "-z1_jerrycan_empty", "-z1_jerrycan_full");
        GameObject treeZones = LbZones(tree.gameObject);
        LocItem(treeZones, "ITEM_spring", "Item_spring", LbAt(treeZones), tree.ADD_Item_spring, "loc16_zm01_add_item_spring");
        LbZone(treeZones, "USE_spoon", tree.Use_item_spoon, "loc16_zm01_used_item_spoon");
        LocItem(treeZones, "ITEM_resin", "Item_resin", LbAt(treeZones), tree.ADD_Item_resin, "loc16_zm01_add_item_resin");
        // One zone lists two disable gamepoints through the params array.
        LbZone(treeZones, "USE_hose_and_jerrycan", tree.Use_item_hose_and_jerrycan, "loc16_zm01_used_item_hose", "loc16_zm01_used_item_jerrycan");
        LocItem(treeZones, "ITEM_gas", "Item_gas", LbAt(treeZones), tree.ADD_Item_gas, "loc16_zm01_add_item_gas");

        var corner = LbZoom<Loc_16_z2_corner>(scene, "zm_02", "zn_02", "loc16_zm02_add_item_gate_shard_1", "loc16_zm02_add_item_flashlight", "loc16_zm02_add_item_eye", "loc16_zm02_add_item_lamp");
        LbImages(corner.gameObject, "z2_photos_places", "-z2_gate_shard_1", "-clean", "z2_flashlight_empty", "-z2_flashlight", "z2_eye", "z2_lamp");
        GameObject cornerZones = LbZones(corner.gameObject);
        LbZone(cornerZones, "USE_photo_parts", corner.Use_item_photo_parts, "loc16_zm02_used_item_photo_part");
        LocItem(cornerZones, "ITEM_gate_shard_1", "Item_gate_shard_1", LbAt(cornerZones), corner.ADD_Item_gate_shard_1, "loc16_zm02_add_item_gate_shard_1");
        LbZone(cornerZones, "USE_battery", corner.Use_item_battery, "loc16_zm02_used_item_battery");
        LocItem(cornerZones, "ITEM_flashlight", "Item_flashlight", LbAt(cornerZones), corner.ADD_Item_flashlight, "loc16_zm02_add_item_flashlight");
        LocItem(cornerZones, "ITEM_eye", "Item_eye", LbAt(cornerZones), corner.ADD_Item_eye, "loc16_zm02_add_item_eye");
        LocItem(cornerZones, "ITEM_lamp", "Item_lamp", LbAt(cornerZones), corner.ADD_Item_lamp, "loc16_zm02_add_item_lamp");

        var fireplace = LbZoom<Loc_16_z3_fireplace>(scene, "zm_03", "zn_03", "loc16_zm03_add_item_statuette_pieces", "loc16_zm03_add_item_button", "loc16_zm03_add_item_gate_shard_2", "loc16_zm03_add_item_lit_torch");
        LbImages(fireplace.gameObject, "z3_fireplace_with_fire", "-z3_fireplace_with_no_fire", "-z3_water_bucket", "-z3_statuette_pieces_part1",
            "-z3_old_torch", "-z3_lit_torch", "-z3_gate_shard_2", "-z3_button");
        GameObject fireplaceZones = LbZones(fireplace.gameObject);
        // This zone also lists two disable gamepoints, one for each item it takes.
        LbZone(fireplaceZones, "USE_water_bucket_and_old_torch", fireplace.Use_item_water_bucket_and_old_torch, "loc16_zm03_used_item_water_bucket", "loc16_zm03_used_item_old_torch");
        LocItem(fireplaceZones, "ITEM_statuette_pieces", "Item_statuette_pieces", LbAt(fireplaceZones), fireplace.ADD_Item_statuette_pieces, "loc16_zm03_add_item_statuette_pieces");
        LocItem(fireplaceZones, "ITEM_lit_torch", "Item_lit_torch", LbAt(fireplaceZones), fireplace.ADD_Item_lit_torch, "loc16_zm03_add_item_lit_torch");
        LbZone(fireplaceZones, "USE_statuette", fireplace.Use_item_statuette, "loc16_zm03_used_item_statuette");
        LocItem(fireplaceZones, "ITEM_button", "Item_button", LbAt(fireplaceZones), fireplace.ADD_Item_button, "loc16_zm03_add_item_button");
        LocItem(fireplaceZones, "ITEM_gate_shard_2", "Item_gate_shard_2", LbAt(fireplaceZones), fireplace.ADD_Item_gate_shard_2, "loc16_zm03_add_item_gate_shard_2");

        var chair = LbZoom<Loc_16_z4_chair>(scene, "zm_04", "zn_04", "loc16_zm03_add_item_gate_shard_3");
        LbImages(chair.gameObject, "-z4_gate_shard_3");
        GameObject chairZones = LbZones(chair.gameObject);
        LbZone(chairZones, "USE_photo3", chair.Use_item_photo3, "loc16_zm03_used_item_photo3");
        LocItem(chairZones, "ITEM_gate_shard_3", "Item_gate_shard_3", LbAt(chairZones), chair.ADD_Item_gate_shard_3, "loc16_zm03_add_item_gate_shard_3");
        LocMoveIn(scene, location);
    }

    // ---- Loc_17: the parking: the ladder (golf club), the cart (green lamp, wrench, cleaner), the gate (three shards) ----

    static void Loc17(GameObject location)
    {
        // Every zone here is wired to a close-up's handler or is a switcher or pickup, so no
        // Loc_17 component is needed.
        GameObject scene = LbScene("Loc_17", "stairs1", "-stairs2");
        GameObject zones = LbZones(scene);
        LocSwitcher(zones, "GO_Loc_16", "Loc_16", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_18", "Loc_18", LbAt(zones));
        // The golf-club pickup's gamepoint is the one the ladder's zone and done list use below.
        LbPickup(zones, "golf_club", "loc17_zm01_used_Item_golfClub");

        var ladder = LbZoom<Loc_17_z1_Ladder>(scene, "zm_01", "zn_01", "loc17_zm01_used_Item_golfClub");
        // The ladder's Animator is added to its Ladder child and stored in the field anim by name.
        LocSet(ladder, "anim", LocChild(ladder.gameObject, "Ladder").AddComponent<Animator>());
        LbZone(LbZones(ladder.gameObject), "USE_golf_club", ladder.UseGolfClub, "loc17_zm01_used_Item_golfClub");

        var cart = LbZoom<Loc_17_z2_Cart>(scene, "zm_02", "zn_02", "loc17_zm02_add_item_green_lamp", "loc17_zm02_add_item_cleaner");
        LbImages(cart.gameObject, "-z2_cover", "z2_bulb", "-z2_spray", "-z2_main");
        GameObject cartZones = LbZones(cart.gameObject);
        LbZone(cartZones, "CLICK_cover", cart.ClickCover, "loc17_zm02_clicked_CartCover");
        LocItem(cartZones, "ITEM_green_lamp", "Item_green_lamp", LbAt(cartZones), cart.AddItemGreenLamp, "loc17_zm02_add_item_green_lamp");
        LbZone(cartZones, "USE_wrench", cart.UsedItemWrench, "loc17_zm02_used_Item_wrench");
        LocItem(cartZones, "ITEM_cleaner", "Item_cleaner_spray", LbAt(cartZones), cart.AddItemCleaner, "loc17_zm02_add_item_cleaner");

        var gate = LbZoom<Loc_17_z3_ParkingGate>(scene, "zm_03", "zn_03", "loc17_ParkingGate_opened");
        // The three key images start hidden and their shadows shown.
        LbImages(gate.gameObject, "-z3_key1", "-z3_key2", "-z3_key3", "z3_door_closed", "z3_key1_shadow", "z3_key2_shadow", "z3_key3_shadow", "-z3_door_opened_1", "-z3_door_opened_2");
        GameObject gateZones = LbZones(gate.gameObject);
        LbZone(gateZones, "USE_gate_shard_1", gate.UsedGateShard1, "loc17_zm03_used_Item_gateShard1");
        LbZone(gateZones, "USE_gate_shard_2", gate.UsedGateShard2, "loc17_zm03_used_Item_gateShard2");
        LbZone(gateZones, "USE_gate_shard_3", gate.UsedGateShard3, "loc17_zm03_used_Item_gateShard3");
        LocMoveIn(scene, location);
    }

    // ---- Loc_18: the skeleton (crowbar, eye, fire bucket), the cabinet with the safe (oar) ----

    static void Loc18(GameObject location)
    {
        // No images are passed, so LbImages returns before touching an Images child.
        GameObject scene = LbScene("Loc_18");
        GameObject zones = LbZones(scene);
        LocSwitcher(zones, "GO_Loc_17", "Loc_17", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_19", "Loc_19", LbAt(zones));

        var skeleton = LbZoom<Loc_18_z1_Skeleton>(scene, "zm_01", "zn_01", "loc18_zm01_add_item_crowbar", "loc18_zm01_used_item_eye", "loc18_zm01_add_item_fire_bucket", "loc18_zm01_add_item_lamp");
        LbImages(skeleton.gameObject, "-z1_fire_bucket_handle");
        GameObject skeletonZones = LbZones(skeleton.gameObject);
        LocItem(skeletonZones, "ITEM_crowbar", "Item_crowbar", LbAt(skeletonZones), skeleton.AddItemMounting, "loc18_zm01_add_item_crowbar");
        LbZone(skeletonZones, "USE_eye", skeleton.UseItemEye, "loc18_zm01_used_item_eye");
        LbZone(skeletonZones, "USE_fire_bucket_handle", skeleton.UseItemFireBucketHandle, "loc18_zm01_used_fire_bucket_handle");
        LocItem(skeletonZones, "ITEM_fire_bucket", "Item_fire_bucket", LbAt(skeletonZones), skeleton.AddItemFireBucket, "loc18_zm01_add_item_fire_bucket");
        LocItem(skeletonZones, "ITEM_lamp", "Item_lamp", LbAt(skeletonZones), skeleton.AddItemLamp, "loc18_zm01_add_item_lamp");

        // The cabinet's safe (its buttons and combination) is the mini-game part's; the cabinet's own zones are here.
        SafeData(scene);
        // The lookup runs after SafeData(scene) and includes inactive objects. If none is found,
        // cabinet is null and the next line throws.
        var cabinet = scene.GetComponentInChildren<Loc_18_z2_Cabinet>(true);
        // The rename gives it the zm_ name that LbZoom gives the other close-ups.
        cabinet.gameObject.name = "zm_02";
        // The switcher is built directly with LocZone and a null handler, with two disable
        // gamepoints. LbZoom is not used because the cabinet already exists.
        ZoomSwitcher switcher = LocZone<ZoomSwitcher>(zones, "zn_02", LbAt(zones), null, "loc18_zm02_add_item_oar", "loc18_zm02_add_item_photo_parts");
        // The cabinet is linked as the switcher's zoom, and two flags are set, all by field name
        // through LocSet after the switcher exists.
        LocSet(switcher, "_zoom", cabinet);
        LocSet(switcher, "_autoClose", true);
        LocSet(switcher, "_activeBBT", true);
        LbImages(cabinet.gameObject, "z2_handle", "z2_door", "closed_glass1", "-cupboard_door_opened", "-z2_main", "-z2_fg_item_oar");
        GameObject cabinetZones = LbZones(cabinet.gameObject);
        LbZone(cabinetZones, "USE_cabinet_handle", cabinet.UseItemCabinetHandle, "loc18_zm02_use_item_cabinet_handle");
        LbZone(cabinetZones, "CLICK_cabinet_door", cabinet.ClickCabinetDoorWithHandle, "loc18_zm02_click_cabinet_door_with_handle");
        // ITEM_photo_parts gives Item_photo3, and ITEM_oar below gives Item_oar_zt.
        LocItem(cabinetZones, "ITEM_photo_parts", "Item_photo3", LbAt(cabinetZones), cabinet.AddItemPhotoParts, "loc18_zm02_add_item_photo_parts");
        LbZone(cabinetZones, "USE_safe_buttons", cabinet.UseSafeButtons, "loc18_zm02_used_safe_buttons");
        LocItem(cabinetZones, "ITEM_oar", "Item_oar_zt", LbAt(cabinetZones), cabinet.AddItemOar, "loc18_zm02_add_item_oar");
        LocMoveIn(scene, location);
    }

    // ---- Loc_19: the lake: the fire bucket (water, fishing line), the old boat (wrench, oar), the island ----

    static void Loc19(GameObject location)
    {
        Loc_19 loc = location.GetComponent<Loc_19>();
        // The water bucket and fishing line images start hidden.
        GameObject scene = LbScene("Loc_19", "-water_bucket", "-fishing_line");
        GameObject zones = LbZones(scene);
        LocSwitcher(zones, "GO_Loc_18", "Loc_18", LbAt(zones));
        LocSwitcher(zones, "GO_Loc_20", "Loc_20", LbAt(zones));
        LbZone(zones, "USE_fire_bucket", loc.Use_fire_bucket, "loc19_used_item_fire_bucket");
        LocItem(zones, "ITEM_water_bucket", "Item_water_bucket", LbAt(zones), loc.ADD_water_bucket, "loc19_add_item_water_bucket");
        LocItem(zones, "ITEM_fishing_line", "Item_fishing_line", LbAt(zones), loc.ADD_fishing_line, "loc19_add_item_fishing_line");

        var boat = LbZoom<Loc_19_z1_old_boat>(scene, "zm_01", "zn_01", "loc19_zm1_add_item_wrench", "loc19_zm1_used_item_oar");
        LbImages(boat.gameObject, "z1_wrench");
        GameObject boatZones = LbZones(boat.gameObject);
        LocItem(boatZones, "ITEM_wrench", "Item_wrench", LbAt(boatZones), boat.ADD_zm1_item_wrench, "loc19_zm1_add_item_wrench");
        LbZone(boatZones, "USE_oar", boat.Use_zm1_item_oar, "loc19_zm1_used_item_oar");

        var island = LbZoom<Loc_19_z2_island>(scene, "zm_02", "zn_02", "loc19_zm2_add_item_battery", "loc19_zm2_add_item_photo");
        LbImages(island.gameObject, "z2_add_battery", "z2_use_flashlight", "-z2_add_photo");
        GameObject islandZones = LbZones(island.gameObject);
        LocItem(islandZones, "ITEM_battery", "Item_battery", LbAt(islandZones), island.ADD_zm2_item_battery, "loc19_zm2_add_item_battery");
        LbZone(islandZones, "USE_flashlight", island.Use_zm2_item_flashlight, "loc19_zm2_used_item_flashlight");
        LocItem(islandZones, "ITEM_photo", "Item_photo_parts", LbAt(islandZones), island.ADD_zm2_item_photo, "loc19_zm2_add_item_photo");

        // This close-up has no done gamepoints and no zones of its own, and the returned component
        // is not kept.
        LbZoom<Loc_19_z3_pier>(scene, "zm_03", "zn_03");
        LocMoveIn(scene, location);
    }

    // ---- Loc_20: two hidden-object rounds; the boat and the fountain close-ups ----

    static void Loc20(GameObject location)
    {
        GameObject scene = LbScene("Loc_20");
        GameObject zones = LbZones(scene);
        LbSwitcher(zones, "GO_HO", "Loc_20_HO", "loc20_HO_02_WIN");
        LocSwitcher(zones, "GO_Loc_19", "Loc_19", LbAt(zones));
        // Both close-ups here are built with no done gamepoints and no zones, and the results are
        // discarded.
        LbZoom<Loc_20_z1_boat>(scene, "zm_01", "zn_01");
        LbZoom<Loc_20_z2_fountain>(scene, "zm_02", "zn_02");
        LocMoveIn(scene, location);
    }

    // ---- helpers for this part ----

    /// <summary>A scene built outside the location (moved in at the end), with its named images (a leading "-"
    /// starts one hidden).</summary>
    static GameObject LbScene(string name, params string[] images)
    {
        // The scene is named after the location plus "_scene", so "Loc_19" gives "Loc_19_scene".
        // It is filled before LocMoveIn puts it into the location.
        GameObject scene = Host.MakePrefab(name + "_scene");
        LbImages(scene, images);
        return scene;
    }

    static void LbImages(GameObject parent, params string[] images)
    {
        // With no names nothing is done, so the Images child is only looked up when there are
        // images.
        if (images.Length == 0) return;
        GameObject group = LocChild(parent, "Images");
        // TrimStart drops every leading dash while StartsWith checks only the first, so "-z1_open"
        // becomes z1_open, hidden, and "z1_up" stays visible.
        foreach (string image in images) LocImage(group, image.TrimStart('-'), !image.StartsWith("-"));
    }

    /// <summary>A zone that is a picture too, faded by its own name (e.g. one that appears when it becomes usable).</summary>
    static T LbPicture<T>(T zone, bool visible) where T : ActionZoneBase
    {
        // An existing SpriteRenderer on the zone is reused, and one is added only when none is
        // found.
        SpriteRenderer sprite = zone.GetComponent<SpriteRenderer>() ?? zone.gameObject.AddComponent<SpriteRenderer>();
        // Alpha 1 or 0 goes with the renderer on or off, so a hidden zone is both transparent and
        // not drawn until ImageVisibility changes it.
        sprite.color = new Color(1, 1, 1, visible ? 1 : 0);
        sprite.enabled = visible;
        zone.gameObject.AddComponent<ImageVisibility>().image = sprite;
        // It returns the same zone typed as T, so callers can chain LbAlso or keep a
        // LocationSwitcher.
        return zone;
    }

    /// <summary>
    /// Every zone group in this part is the Zones child of its scene or close-up.
    /// </summary>
    static GameObject LbZones(GameObject parent) { return LocChild(parent, "Zones"); }

    /// <summary>An item that the story uses here and for which no script has a pickup handler: a plain pickup ITEM_x giving
    /// Item_x, spent once the flag of its use is set.</summary>
    static ItemBase LbPickup(GameObject zones, string item, string usedGamepoint)
    {
        // For "coin100" this builds ITEM_coin100 giving Item_coin100, with no click handler and
        // usedGamepoint as its only gamepoint.
        return LocItem(zones, "ITEM_" + item, "Item_" + item, LbAt(zones), null, usedGamepoint);
    }

    /// <summary>The next free place in a zone group (one unit apart), so every zone has a place of its own.</summary>
    static Vector2 LbAt(GameObject zones)
    {
        // The child count taken before the new zone is added becomes that zone's index, so LbAt
        // must be evaluated before the zone is made.
        int i = zones.transform.childCount;
        // Seven columns run two units apart from x = -6 to 6, and rows go down two units from y =
        // 3. Index 0 is (-6, 3), 6 is (6, 3), 7 wraps to (-6, 1), and 9 is (-2, 1).
        return new Vector2(-6 + 2 * (i % 7), 3 - 2 * (i / 7));
    }

    static ActionZoneBase LbZone(GameObject zones, string name, UnityAction onClick, params string[] disableGamepoints)
    {
        // LbAt is evaluated as an argument before LocZone runs, so the new zone takes the next
        // free place.
        return LocZone<ActionZoneBase>(zones, name, LbAt(zones), onClick, disableGamepoints);
    }

    /// <summary>A second handler on the zone's event.</summary>
    static void LbAlso(this ActionZoneBase zone, UnityAction onClick)
    {
        ((UnityEngine.UI.Button.ButtonClickedEvent)UiGet(zone, "_zoneMethod")).AddListener(onClick);
    }

    static LocationSwitcher LbSwitcher(GameObject zones, string name, string locationName, params string[] disableGamepoints)
    {
        // LocSwitcher takes no gamepoints, so they are added afterwards to the switcher's
        // _disableGamepoints list, read through UiGet and cast. An empty params array adds
        // nothing.
        LocationSwitcher switcher = LocSwitcher(zones, name, locationName, LbAt(zones));
        ((System.Collections.Generic.List<string>)UiGet(switcher, "_disableGamepoints")).AddRange(disableGamepoints);
        return switcher;
    }

    /// <summary>A close-up (under "Zooms") with its switcher among the location's zones.</summary>
    static T LbZoom<T>(GameObject scene, string name, string switcherName, params string[] done) where T : ZoomBase
    {
        // Zooms is reused if the scene has it; otherwise LocChild is called for it. Zones is found
        // with Find, so without an earlier LbZones call .gameObject throws on null.
        Transform zooms = scene.transform.Find("Zooms");
        GameObject zones = scene.transform.Find("Zones").gameObject;
        // The switcher is placed among the location's zones with LbAt, and done is passed on as
        // given, empty when no strings follow.
        return LocZoom<T>(zooms != null ? zooms.gameObject : LocChild(scene, "Zooms"), zones, name, switcherName, LbAt(zones), done);
    }
}
