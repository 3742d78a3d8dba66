using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What the scene files of the locations Loc_01 to Loc_10 set (Loc_07's own scene is LocationData's): each
/// location's zones (named as its scripts look them up, each event wired to the location's or zoom's handler), its
/// close-ups with their zones, named images and animators, and the switchers to the next scenes. Plain data.
/// </summary>
public static partial class Scenes
{
    static partial void LocationsAData(GameObject location)
    {
        if (location.GetComponent<Loc_01>() != null) Loc01(location);
        if (location.GetComponent<Loc_02>() != null) Loc02(location);
        if (location.GetComponent<Loc_03>() != null) Loc03(location);
        if (location.GetComponent<Loc_04>() != null) Loc04(location);
        if (location.GetComponent<Loc_05>() != null) Loc05(location);
        if (location.GetComponent<Loc_06>() != null) Loc06(location);
        if (location.GetComponent<Loc_08>() != null) Loc08(location);
        if (location.GetComponent<Loc_09>() != null) Loc09(location);
        if (location.GetComponent<Loc_10>() != null) Loc10(location);
    }

    // ---- Loc_01, the bride's room: drawer (tiara, unicorn head), mirror (veil, key), table (powder box, flowers) ----
    static void Loc01(GameObject location)
    {
        Loc_01 loc = location.GetComponent<Loc_01>();
        GameObject scene = Host.MakePrefab("Loc_01_scene");
        GameObject zones = LocChild(scene, "Zones");
        LocZone<ActionZoneBase>(zones, "Click_Door", new Vector2(-6, 0), loc.BbtDor).glintEnabled = false;
        LocZone<ActionZoneBase>(zones, "Click_Picture", new Vector2(6, 2), loc.BbtPicture).glintEnabled = false;
        LocDone(LocSwitcher(zones, "GO_MG", "Loc_01_Minigame", new Vector2(-3, -2)), "loc01_MG_01_Win");
        GameObject zooms = LocChild(scene, "Zooms");

        var drawer = LocZoom<Loc_01_z1_Drawer>(zooms, zones, "zm_01", "zn_01", new Vector2(-3, -1),
            "loc01_zm01_add_item_tiara", "loc01_zm01_used_item_unicorn_head");
        GameObject drawerZones = LocChild(drawer.gameObject, "Zones");
        LocSet(drawer, "_animationAlb", LocChild(drawer.gameObject, "Album").AddComponent<Animator>());
        LocItem(drawerZones, "ITEM_tiara", "Item_tiara", new Vector2(-1, 0), drawer.AddItemTiara, "loc01_zm01_add_item_tiara");
        LocZone<ActionZoneBase>(drawerZones, "USE_unicorn_head", new Vector2(1, 0), drawer.UseUnicornHead, "loc01_zm01_used_item_unicorn_head");
        LocZone<ActionZoneBase>(drawerZones, "Click_Mirror", new Vector2(0, 1), drawer.BbtMirrorZ1).glintEnabled = false;

        var mirror = LocZoom<Loc_01_z2_Mirror>(zooms, zones, "zm_02", "zn_02", new Vector2(0, 1), "loc01_start_moveMirrorWow");
        GameObject mirrorZones = LocChild(mirror.gameObject, "Zones");
        GameObject mirrorImages = LocChild(mirror.gameObject, "Images");
        LocImage(mirrorImages, "bridal_veil_2", true);
        LocImage(mirrorImages, "bridal_veil_pipt_bg", true);
        LocImage(mirrorImages, "mirror_frame_part_1", true);
        LocImage(mirrorImages, "mirror_frame_part_2", false);
        LocImage(mirrorImages, "z2_head", false);
        LocImage(mirrorImages, "all_bridal_veil_small", false);
        LocImage(mirrorImages, "z2_reflection_alex_wonderment", false);
        // The veil's animation gives control back at its end (its event calls EndAnim on this object).
        GameObject veilAnim = LocChild(mirror.gameObject, "Fata");
        LocSet(mirror, "_animZmMirrorFata", veilAnim.AddComponent<Animator>());
        LocClip(veilAnim.GetComponent<Animator>(), "Loc_1_zm3_fata", 3f, "EndAnim");
        veilAnim.AddComponent<Loc_01_z2_MirrorEndAnim>();
        LocSet(mirror, "_pipka", LocChild(mirror.gameObject, "Pipka").AddComponent<SpriteRenderer>());
        LocItem(mirrorZones, "ITEM_veil", "Item_veil", new Vector2(-1, 1), mirror.AddItemVeil, "loc01_zm02_add_item_veil");
        LocZone<ActionZoneBase>(mirrorZones, "USE_veil", new Vector2(0, 1), mirror.UsedItemReadyVeil, "loc01_zm02_used_item_veil");
        LocZone<ActionZoneBase>(mirrorZones, "USE_key", new Vector2(1, -1), mirror.UsedItemKey, "loc01_start_moveMirrorWow");
        LocZone<ActionZoneBase>(mirrorZones, "Click_Mirror", new Vector2(0, 0), mirror.BbtMirror).glintEnabled = false;
        LocZone<ActionZoneBase>(mirrorZones, "Click_Dress", new Vector2(0, -2), mirror.BbtDress).glintEnabled = false;
        LocZone<ActionZoneBase>(mirrorZones, "Click_Veil", new Vector2(-1, 2), mirror.BbtVeil).glintEnabled = false;

        var table = LocZoom<Loc_01_z3_Table>(zooms, zones, "zm_03", "zn_03", new Vector2(3, -1), "loc01_zm03_add_item_tiaraAnDveil");
        GameObject tableZones = LocChild(table.gameObject, "Zones");
        GameObject tableImages = LocChild(table.gameObject, "Images");
        foreach (string shown in new[] { "t_p_sxem", "t_flower", "t_flower_1", "t_flower_1_shadow", "t_flower_2", "t_flower_2_shadow", "t_h_head" })
            LocImage(tableImages, shown, true);
        foreach (string hidden in new[] { "z3_tiara", "t_h_tiara", "t_h_bridal_veil", "z3_bridal_veil_2", "z3_puff_box_closed", "t_p_sxem_2",
            "t_puff_box", "z3_p_4", "t_h_flower", "t_h_flower_1", "t_h_flower_2", "z3_t_flower_0", "z3_t_flower_1", "z3_t_flower_2",
            "z3_t_flower_3", "z3_t_flower_4" })
            LocImage(tableImages, hidden, false);
        // The book's animation gives control back at its end (its event calls EndAnim on this object).
        GameObject book = LocChild(table.gameObject, "Book");
        LocSet(table, "_animZmTableBook", book.AddComponent<Animator>());
        LocClip(book.GetComponent<Animator>(), "Loc_1_zm3_book_scl", 2f, "EndAnim");
        book.AddComponent<Loc_01_z3_BookEndAnim>();
        for (int i = 0; i < 5; i++)
            LocSet(table, "_animZmTableFl_" + i, LocChild(table.gameObject, "Flower_" + i).AddComponent<Animator>());
        LocSet(table, "_animZmTiaraBlick", LocChild(table.gameObject, "TiaraBlink").AddComponent<Animator>());
        LocZone<ActionZoneBase>(tableZones, "USE_tiaraAnDveil", new Vector2(0, 1), table.UseVeilAnDtiara, "loc01_zm03_used_item_tiara", "loc01_zm03_used_item_veil");
        LocItem(tableZones, "ITEM_powder_box", "Item_puffbox_closed", new Vector2(-1, 0), table.AddPowderBox, "loc01_zm03_add_item_powder_box");
        LocZone<ActionZoneBase>(tableZones, "USE_flower", new Vector2(1, 0), table.UseFlower, "loc01_zm03_used_item_flowers");
        UnityAction[] flowers = { table.AddFlowerAnim_00, table.AddFlowerAnim_01, table.AddFlowerAnim_02, table.AddFlowerAnim_03, table.AddFlowerAnim_04 };
        for (int i = 0; i < 5; i++)
            LocZone<ActionZoneBase>(tableZones, "Click_add_flower_" + i, new Vector2(i - 2, -1), flowers[i], "loc01_zm03_add_anim_flowers_0" + (i + 1));
        LocItem(tableZones, "ITEM_ready_veil", "Item_ready_veil", new Vector2(0, 2), table.AddReadyVeil, "loc01_zm03_add_item_tiaraAnDveil");
        LocZone<ActionZoneBase>(tableZones, "Click_Magazine", new Vector2(2, 2), table.BbtMagazine).glintEnabled = false;
        LocZone<ActionZoneBase>(tableZones, "Click_Magazine2", new Vector2(2, -2), table.BbtMagazine2).glintEnabled = false;

        // The tutorial's first steps: a switcher's click and a zoom's closing tell the room.
        foreach (string switcher in new[] { "zn_01", "zn_02", "zn_03" })
            zones.transform.Find(switcher).GetComponent<ZoomSwitcher>().LbAlso(loc.Tutor1);
        foreach (ZoomBase zoom in new ZoomBase[] { drawer, mirror, table })
            zoom._zoomFinishedActions.AddListener(loc.OnClose);

        LocMoveIn(scene, location);
    }

    // ---- Loc_02, the hall: mirror (powder box), drawer (casket part, sun lock, cap, crystal), table (lock), door ----
    static void Loc02(GameObject location)
    {
        Loc_02 loc = location.GetComponent<Loc_02>();
        GameObject scene = Host.MakePrefab("Loc_02_scene");
        GameObject zones = LocChild(scene, "Zones");
        GameObject particles = LocChild(scene, "HoParticles");
        particles.AddComponent<ParticleSystem>();
        LocSet(loc, "_hoParticles", particles);
        LocSet(loc, "_animatorXela", LocChild(scene, "Xela").AddComponent<Animator>());
        LocSet(loc, "_last", LocChild(scene, "Last").AddComponent<SpriteRenderer>());
        LocZone<ActionZoneBase>(zones, "Click_Dor", new Vector2(-6, 0), loc.BbtDor).glintEnabled = false;
        LocZone<ActionZoneBase>(zones, "Click_Book", new Vector2(6, 2), loc.BbtBook).glintEnabled = false;
        LocZone<ActionZoneBase>(zones, "Click_Armchair", new Vector2(6, -2), loc.BbtArmchair).glintEnabled = false;
        LocDone(LocSwitcher(zones, "GO_HO", "Loc_02_HO", new Vector2(-4, -2)), "loc02_HO_01_WIN");
        LocSwitcher(zones, "GO_Loc_03", "Loc_03", new Vector2(0, 4));
        GameObject zooms = LocChild(scene, "Zooms");

        var mirror = LocZoom<Loc_02_z2_Mirror>(zooms, zones, "zm_02", "zn_02", new Vector2(0, 1), "loc02_zm01_used_Item_PowderBox");
        // Control is off while the powder's symbols show; the zoom stays open until closed.
        LocSet(zones.transform.Find("zn_02").GetComponent<ZoomSwitcher>(), "_autoClose", false);
        GameObject mirrorZones = LocChild(mirror.gameObject, "Zones");
        GameObject mirrorImages = LocChild(mirror.gameObject, "Images");
        foreach (string shown in new[] { "Xela", "mirror_harlequin" }) LocImage(mirrorImages, shown, true);
        foreach (string hidden in new[] { "mirror_craks", "mirror_broken_harlequin", "z2_mirror_broken_harlequins01", "mirror_broken_symbols",
            "powder_symbols02", "z2_mirror_broken_symbols01" })
            LocImage(mirrorImages, hidden, false);
        // The powder's clip gives control back at its end (its event calls EndAnim on the zoom).
        LocSet(mirror, "_animatorMirror", mirror.gameObject.AddComponent<Animator>());
        LocClip(mirror.GetComponent<Animator>(), "Loc_02_z2_Mirror_Powder", 2f, "EndAnim");
        LocSet(mirror, "_animatorXela", LocChild(mirror.gameObject, "XelaAnim").AddComponent<Animator>());
        // The film of the breaking mirror plays when it is shown: its end event calls OnVideoEnd.
        GameObject canvasVideo = LocChild(mirror.gameObject, "CanvasVideo");
        GameObject video = LocChild(canvasVideo, "Video");
        Animator film = video.AddComponent<Animator>();
        film.defaultState = LocClip(film, "Loc_02_z2_Mirror_Video", 5f, "OnVideoEnd").name;
        video.SetActive(false);
        LocSet(mirror, "_video", video);
        LocSet(mirror, "_canvasVideo", canvasVideo);
        LocSet(mirror, "_first", LocChild(mirror.gameObject, "First").AddComponent<SpriteRenderer>());
        LocSet(mirror, "_last", LocChild(mirror.gameObject, "Last").AddComponent<SpriteRenderer>());
        LocZone<ActionZoneBase>(mirrorZones, "Click_wow_mirror", new Vector2(0, 1), mirror.ClickWowMirror, "loc02_zm02_Click_WowMirror");
        LocZone<ActionZoneBase>(mirrorZones, "USE_powder_box", new Vector2(0, 0), mirror.UsedPowderBox, "loc02_zm01_used_Item_PowderBox");
        LocZone<ActionZoneBase>(mirrorZones, "Click_Code", new Vector2(1, 1), mirror.ClickCode).glintEnabled = false;
        LocZone<ActionZoneBase>(mirrorZones, "Click_dress", new Vector2(-1, -1), mirror.ClickBBT_P).glintEnabled = false;
        LocZone<ActionZoneBase>(mirrorZones, "Click_GoodBye", new Vector2(1, -1), mirror.ClickBBT_GB).glintEnabled = false;

        var drawer = LocZoom<Loc_02_z1_Drawer>(zooms, zones, "zm_01", "zn_01", new Vector2(-2, -1),
            "loc02_zm01_add_Item_CasketPart", "loc02_zm01_used_Item_SunLock", "loc02_zm01_used_Item_HarlequinCap", "loc02_zm01_add_Item_Cristal_1");
        // The drawer is also reached through its opened niche once the hidden-object scene is won.
        LocSet(LocZone<ZoomSwitcher>(zones, "zn_01_02", new Vector2(-2, -2), null, "loc02_zm01_add_Item_Cristal_1"), "_zoom", drawer);
        GameObject drawerZones = LocChild(drawer.gameObject, "Zones");
        GameObject drawerImages = LocChild(drawer.gameObject, "Images");
        foreach (string shown in new[] { "casket_part", "hubcap", "harlequin_pink", "harlequin_blue" }) LocImage(drawerImages, shown, true);
        foreach (string hidden in new[] { "z1_lock_sun02", "openDoor_HO", "z1_niche", "z1_b_hubcap" }) LocImage(drawerImages, hidden, false);
        GameObject harlequins = LocChild(drawer.gameObject, "Harlequins");
        LocSet(drawer, "_animator", harlequins.AddComponent<Animator>());
        LocSet(drawer, "_partH", new[] { LocChild(harlequins, "Pink"), LocChild(harlequins, "Blue") });
        LocItem(drawerZones, "ITEM_casket_part", "Item_cascet_part", new Vector2(-1, 0), drawer.AddItemCasketPart, "loc02_zm01_add_Item_CasketPart");
        LocZone<ActionZoneBase>(drawerZones, "USE_sun_lock", new Vector2(0, 1), drawer.UsedSunLock, "loc02_zm01_used_Item_SunLock");
        LocZone<ActionZoneBase>(drawerZones, "USE_harlequin_cap", new Vector2(1, 0), drawer.UsedHarlequinCap, "loc02_zm01_used_Item_HarlequinCap");
        LocItem(drawerZones, "ITEM_cristal", "Item_cristal_1", new Vector2(0, -1), drawer.AddItemCristal, "loc02_zm01_add_Item_Cristal_1");

        var table = LocZoom<Loc_02_z3_Table>(zooms, zones, "zm_03", "zn_03_2", new Vector2(2, -1), "loc02_zm03_add_Item_PianoKeys", "loc02_zm03_used_Item_SunLock",
            "loc02_zm03_add_Item_metal_sponge");
        GameObject tableZones = LocChild(table.gameObject, "Zones");
        GameObject tableImages = LocChild(table.gameObject, "Images");
        LocImage(tableImages, "box_1", true);
        foreach (string hidden in new[] { "z3_2", "z3_cap", "lock_sun", "z3_lock_sun", "z3_cover_box", "box_3" }) LocImage(tableImages, hidden, false);
        LocSet(table, "_zoom", LocChild(table.gameObject, "Box"));
        LocZone<ActionZoneBase>(tableZones, "USE_cascet_part", new Vector2(0, 0), table.UsedCascetPart, "loc02_zm01_used_Item_CascetPart");
        // The combination lock: four dials 0..3, opened at 1 2 3 0.
        LocZone<ActionZoneBase>(tableZones, "Click_code_2", new Vector2(0, -2), null, "loc02_zm03_win_Case");
        UnityAction[] dials = { table.ClickCombinationLock_0, table.ClickCombinationLock_1, table.ClickCombinationLock_2, table.ClickCombinationLock_3 };
        var layers = new GameObject[4];
        var sprites = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            layers[i] = LocZone<ActionZoneBase>(tableZones, "CombinationLock_" + i, new Vector2(i - 1.5f, -1), dials[i], "loc02_zm03_win_Case").gameObject;
            layers[i].GetComponent<ActionZoneBase>().glintEnabled = false;
            layers[i].AddComponent<SpriteRenderer>();
            sprites[i] = (Sprite)Activator.CreateInstance(typeof(Sprite), true);
            sprites[i].name = "lock_" + i;
        }
        LocSet(table, "LockLayers", layers);
        LocSet(table, "LockSprite", sprites);
        LocSet(table, "LockWinNum", new[] { 1, 2, 3, 0 });
        LocItem(tableZones, "ITEM_sun_lock", "Item_sun_lock", new Vector2(0, 1), table.AddItemSunLock, "loc02_zm03_used_Item_SunLock");
        LocItem(tableZones, "ITEM_piano_keys", "Item_piano_keys", new Vector2(2, 1), table.AddItemPianoKeys, "loc02_zm03_add_Item_PianoKeys");
        // The sponge for Loc_07's coin.
        LocItem(tableZones, "ITEM_metal_sponge", "Item_metal_sponge", new Vector2(-2, 0), table.AddItemMetalSponge, "loc02_zm03_add_Item_metal_sponge");
        LocZone<ActionZoneBase>(tableZones, "Click_Mirror", new Vector2(-2, 2), table.ClickMirrorBbt).glintEnabled = false;
        LocZone<ActionZoneBase>(tableZones, "Click_NotCode", new Vector2(2, 2), table.ClickNotCodeBbt).glintEnabled = false;

        var door = LocZoom<Loc_02_z4_Door>(zooms, zones, "zm_04", "zn_04_0", new Vector2(0, 3), "loc02_zm04_Click_Handle");
        GameObject doorZones = LocChild(door.gameObject, "Zones");
        GameObject doorImages = LocChild(door.gameObject, "Images");
        LocImage(doorImages, "doorClosed", true);
        LocImage(doorImages, "doorHandle", false);
        LocImage(doorImages, "doorOpen", false);
        LocSet(door, "_animatorHandle", LocChild(door.gameObject, "Handle").AddComponent<Animator>());
        LocZone<ActionZoneBase>(doorZones, "USE_door_handle", new Vector2(0, 0), door.UseItemDoorHandle, "loc02_zm04_used_Item_door_handle");
        LocZone<ActionZoneBase>(doorZones, "Click_handle", new Vector2(0, 0.5f), door.ClickHandle, "loc02_zm04_Click_Handle");

        LocMoveIn(scene, location);
    }

    // ---- Loc_03, the garden: flowers (piano key, violin, hand), fountain (flute, valve, rake, piano key, bucket),
    //      the vine by the fountain (herbicide, faucet), the fountain mini-game and the portal to Loc_11 ----
    static void Loc03(GameObject location)
    {
        Loc_03 loc = location.GetComponent<Loc_03>();
        GameObject scene = Host.MakePrefab("Loc_03_scene");
        GameObject zones = LocChild(scene, "Zones");
        GameObject images = LocChild(scene, "Images");
        LocImage(images, "harlequin", true);
        LocImage(images, "portal_01", false);
        LocSet(loc, "_portalAnimator", LocChild(scene, "Portal").AddComponent<Animator>());
        LocSet(loc, "_waterAnimator", LocChild(scene, "Water").AddComponent<Animator>());
        Animator light = LocChild(scene, "LightFontan").AddComponent<Animator>();
        LocSet(loc, "_animatorLightFontamLoc", light);
        LocZone<ActionZoneBase>(zones, "Dialog_harlequin", new Vector2(4, 0), loc.Dialog_harlequin, "loc03_dialog_harlequin");
        LocSwitcher(zones, "GO_Loc_02", "Loc_02", new Vector2(0, -4));
        LocSwitcher(zones, "GO_Loc_04", "Loc_04", new Vector2(6, 2));
        LocSwitcher(zones, "GO_Loc_11", "Loc_11", new Vector2(0, 2));
        GameObject zooms = LocChild(scene, "Zooms");

        var flowers = LocZoom<Loc_03_z1_Flowers>(zooms, zones, "zm_1", "zn_1", new Vector2(-4, -1),
            "loc03_zm1_item_piano_key", "loc03_zm1_add_Item_music_violin", "loc03_zm1_add_Item_music_hand");
        GameObject flowersZones = LocChild(flowers.gameObject, "Zones");
        GameObject flowersImages = LocChild(flowers.gameObject, "Images");
        foreach (string shown in new[] { "flowers_dried", "flowers_closed" }) LocImage(flowersImages, shown, true);
        foreach (string hidden in new[] { "flowers_opened", "hand", "z1_violin", "violin", "z1_hand", "z1_flowers_opened" }) LocImage(flowersImages, hidden, false);
        // The water's clip gives control back at its end (its event calls EndAnim).
        LocSet(flowers, "_animator", flowers.gameObject.AddComponent<Animator>());
        LocClip(flowers.GetComponent<Animator>(), "Loc_03_zm1_Water", 3f, "EndAnim");
        LocItem(flowersZones, "ITEM_z1_pianokey", "Item_piano_keys", new Vector2(-1, -1), flowers.ITEM_z1_pianokey, "loc03_zm1_item_piano_key");
        LocZone<ActionZoneBase>(flowersZones, "USE_ItemWaterBucketFull_1", new Vector2(0, 0), flowers.UseItemWaterBucketFull, "loc03_zm01_used_Item_water_bucket_full");
        LocItem(flowersZones, "ITEM_music_violin", "Item_music_violin", new Vector2(-1, 1), flowers.AddItemMusicViolin, "loc03_zm1_add_Item_music_violin");
        LocItem(flowersZones, "ITEM_music_hand", "Item_music_hand", new Vector2(1, 1), flowers.AddItemMusicHand, "loc03_zm1_add_Item_music_hand");

        var fountain = LocZoom<Loc_03_z2_Fontain>(zooms, zones, "zm_2", "zn_2", new Vector2(0, -1), "loc03_MG_Fountain_Win");
        // Once the fountain game is won, the fountain is reached through a second place, for the bucket.
        LocSet(LocZone<ZoomSwitcher>(zones, "zn_2_1", new Vector2(0, -2), null, "loc03_zm02_add_item_water_bucket_empty_full"), "_zoom", fountain);
        GameObject fountainZones = LocChild(fountain.gameObject, "Zones");
        GameObject fountainImages = LocChild(fountain.gameObject, "Images");
        for (int i = 1; i < 7; i++) LocImage(fountainImages, "light_0" + i, false);
        LocImage(fountainImages, "buttons_light_MG", false);
        LocSet(fountain, "_animatorValve", LocChild(fountain.gameObject, "Valve").AddComponent<Animator>());
        LocSet(fountain, "_animatorRakeNWater", LocChild(fountain.gameObject, "RakeNWater").AddComponent<Animator>());
        LocSet(fountain, "_animatorLightFontamLoc", light);
        ItemBase flute = LocItem(fountainZones, "ITEM_badFlute", "Item_zt_cleaning_flute", new Vector2(-2, 0), fountain.AddItemBadFlute, "loc03_zm02_add_Item_zt_cleaning_flute");
        ((UnityEngine.UI.Button.ButtonClickedEvent)UiGet(flute, "_zoneMethod")).AddListener(fountain.AddItemZtCleaningFlute);
        LocZone<ActionZoneBase>(fountainZones, "USE_valve", new Vector2(-1, 1), fountain.UseItemValve, "loc03_zm02_used_Item_valve");
        LocZone<ActionZoneBase>(fountainZones, "USE_rake", new Vector2(1, 1), fountain.UseItemRake, "loc03_zm02_used_Item_rake");
        LocItem(fountainZones, "ITEM_Piano_key", "Item_piano_keys", new Vector2(0, 1), fountain.AddItemPianoKey, "loc03_zm2_add_Item_piano_keys");
        LocDone(LocSwitcher(fountainZones, "GO_MG", "Loc_03_MG_Fountain", new Vector2(0, 0)), "loc03_MG_Fountain_Win");
        LocZone<ActionZoneBase>(fountainZones, "USE_water_bucket", new Vector2(1, -1), fountain.UseItemWaterBucket, "loc03_zm02_used_item_water_bucket_empty");
        ItemBase bucket = LocItem(fountainZones, "ITEM_water_bucket_full", "Item_water_bucket_full", new Vector2(1, -2), fountain.AddItemBucket, "loc03_zm02_add_item_water_bucket_empty_full");
        LocSet(fountain, "_itemBucketFull", bucket);
        LocZone<ActionZoneBase>(fountainZones, "Click_buttan", new Vector2(-1, -1), fountain.BBT_buttan).glintEnabled = false;
        LocZone<ActionZoneBase>(fountainZones, "Click_water", new Vector2(-2, -2), fountain.BBT_water).glintEnabled = false;

        var vine = LocZoom<Loc_03_z2_Fontain_mini>(zooms, zones, "zm_3", "zn_3", new Vector2(2, -1), "loc03_zm1_add_Item_fauset");
        GameObject vineZones = LocChild(vine.gameObject, "Zones");
        GameObject vineImages = LocChild(vine.gameObject, "Images");
        var fireflies = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            LocImage(vineImages, "firefly_" + (i + 1), true);
            fireflies[i] = vineImages.transform.Find("firefly_" + (i + 1)).gameObject;
        }
        LocSet(vine, "_fireflies", fireflies);
        LocSet(vine, "_animator", LocChild(vine.gameObject, "Vine").AddComponent<Animator>());
        LocSet(vine, "_animatorFireflies", LocChild(vine.gameObject, "Fireflies").AddComponent<Animator>());
        LocSet(vine, "_particle", LocChild(vine.gameObject, "Particle").AddComponent<ParticleSystem>());
        LocZone<ActionZoneBase>(vineZones, "USE_item_herbicide", new Vector2(0, 0), vine.UseItemHerbicide, "loc03_zm01_used_Item_herbicide");
        LocItem(vineZones, "ITEM_fauset", "Item_faucet", new Vector2(0, 1), vine.AddItemFauset, "loc03_zm1_add_Item_fauset");

        LocMoveIn(scene, location);
    }

    // ---- Loc_04, the music hall: desk (piano key, notes), wardrobe (book key), the music room and the piano ----
    static void Loc04(GameObject location)
    {
        Loc_04 loc = location.GetComponent<Loc_04>();
        GameObject scene = Host.MakePrefab("Loc_04_scene");
        GameObject zones = LocChild(scene, "Zones");
        LocSet(loc, "_animatorStep", LocChild(scene, "Steps").AddComponent<Animator>());
        GameObject stepsParticles = LocChild(scene, "StepsParticles");
        stepsParticles.AddComponent<ParticleSystem>();
        stepsParticles.SetActive(false);
        LocSet(loc, "_StepsParticles", stepsParticles);
        LocSet(loc, "_nisha", LocChild(scene, "Nisha"));
        LocZone<ActionZoneBase>(zones, "Click_LocClose", new Vector2(6, 3), loc.BbtLocClose).glintEnabled = false;
        LocZone<ActionZoneBase>(zones, "Click_Board", new Vector2(-6, 3), loc.BbtBoard).glintEnabled = false;
        LocSwitcher(zones, "GO_MG_music_room", "Loc_04_MG_MusicRoom", new Vector2(-4, 0));
        LocDone(LocSwitcher(zones, "GO_MG_piano", "Loc_04_MG_Piano", new Vector2(4, 0)), "loc04_MG_Piano_WIN");
        LocSwitcher(zones, "GO_Loc_03", "Loc_03", new Vector2(0, -4));
        LocSwitcher(zones, "GO_Loc_05", "Loc_05", new Vector2(-6, 0));
        LocSwitcher(zones, "GO_Loc_06", "Loc_06", new Vector2(0, 4));
        GameObject zooms = LocChild(scene, "Zooms");

        var desk = LocZoom<Loc_04_z1_Desk>(zooms, zones, "zm_1", "zn_1", new Vector2(-2, -2), "loc04_zm1_piano_key", "loc04_zm1_add_Item_note_01");
        // The desk closes itself once everything in it is taken.
        LocSet(zones.transform.Find("zn_1").GetComponent<ZoomSwitcher>(), "_autoClose", false);
        GameObject deskZones = LocChild(desk.gameObject, "Zones");
        GameObject deskImages = LocChild(desk.gameObject, "Images");
        foreach (string shown in new[] { "z1_piano_key", "z1_notes" }) LocImage(deskImages, shown, true);
        // The scissors' clip gives control back at its end (its event calls EndAnim).
        LocSet(desk, "_animatorScissors", desk.gameObject.AddComponent<Animator>());
        LocClip(desk.GetComponent<Animator>(), "Loc_04_Animations_Scissors_Use", 2f, "EndAnim");
        LocItem(deskZones, "ITEM_piano_key", "Item_piano_keys", new Vector2(-1, 0), desk.ITEM_piano_key, "loc04_zm1_piano_key");
        LocZone<ActionZoneBase>(deskZones, "Use_Notes", new Vector2(1, 0), desk.UseNotes, "loc04_zm01_used_Item_scissors");
        LocItem(deskZones, "ITEM_note", "Item_note", new Vector2(1, 1), desk.AddItemNote, "loc04_zm1_add_Item_note_01");

        var wardrobe = LocZoom<Loc_04_z2_Wardrobe>(zooms, zones, "zm_2", "zn_2", new Vector2(-5, 1), "loc04_zm02_used_Item_BookKey");
        LocSet(zones.transform.Find("zn_2").GetComponent<ZoomSwitcher>(), "_autoClose", false);
        GameObject wardrobeZones = LocChild(wardrobe.gameObject, "Zones");
        GameObject wardrobeImages = LocChild(wardrobe.gameObject, "Images");
        LocImage(wardrobeImages, "door_closed", true);
        LocImage(wardrobeImages, "z2_book", false);
        LocImage(wardrobeImages, "z2_open", false);
        LocZone<ActionZoneBase>(wardrobeZones, "USE_book", new Vector2(0, 0), wardrobe.UseBook, "loc04_zm02_used_Item_BookKey");

        LocMoveIn(scene, location);
    }

    // ---- Loc_05: the chest (hidden objects), globe, knight and mirror zooms, the broken mirror and the portal ----
    static void Loc05(GameObject location)
    {
        Loc_05 loc = location.GetComponent<Loc_05>();
        GameObject scene = Host.MakePrefab("Loc_05_scene");
        GameObject zones = LocChild(scene, "Zones");
        GameObject images = LocChild(scene, "Images");
        LocImage(images, "chest_lid_1", true);
        foreach (string hidden in new[] { "chest_lid_3", "glass_portal", "cristal", "mirrorportal1" }) LocImage(images, hidden, false);
        // The light and the mirror's pieces shown when the mirror part goes in.
        LocImage(images, "light", false);
        LocImage(images, "mirror_pieces", false);
        images.transform.Find("light").gameObject.AddComponent<ObjectFader>();
        images.transform.Find("mirror_pieces").gameObject.AddComponent<ObjectFader>();
        LocSet(loc, "_objectFaderInLight", new System.Collections.Generic.List<ObjectFader> { images.transform.Find("light").GetComponent<ObjectFader>() });
        LocSet(loc, "_objectFaderInMirror", new System.Collections.Generic.List<ObjectFader> { images.transform.Find("mirror_pieces").GetComponent<ObjectFader>() });
        GameObject particles = LocChild(scene, "HoParticles");
        particles.AddComponent<ParticleSystem>();
        LocSet(loc, "_hoParticles", particles);
        // One animator plays the light and the portal opening (its clip is shared with the mirror zoom).
        Animator portal = LocChild(scene, "Portal").AddComponent<Animator>();
        LocSet(loc, "_animation", portal);
        LocSet(loc, "_animationPortal", LocChild(scene, "PortalToSquare").AddComponent<Animator>());
        LocZone<ActionZoneBase>(zones, "CLICK_OPEN_HO", new Vector2(-4, -2), loc.GoHo, "loc05_Click_Open_Go");
        LocDone(LocSwitcher(zones, "GO_HO", "Loc_05_HO", new Vector2(-4, -1)), "loc05_HO_01_WIN");
        LocItem(zones, "ITEM_screwdriver", "Item_screwdriver", new Vector2(5, -3), loc.AddItemScrewdriver, "loc05_add_Item_screwdriver");
        LocZone<ActionZoneBase>(zones, "Use_Mirror_0", new Vector2(0, 1), loc.UseItemMirror, "loc05_used_Item_mirror_puzzle_part");
        LocZone<ActionZoneBase>(zones, "GO_Loc_07_Teleport", new Vector2(0, 2), loc.Teleport_to_Square);
        LocZone<ActionZoneBase>(zones, "Click_portal", new Vector2(1, 2), loc.BbtGoPortal).glintEnabled = false;
        LocDone(LocSwitcher(zones, "GO_MG_Books", "Loc_05_MG_Books", new Vector2(4, 0)), "loc05_MG_Books_add_Item_rose_fabric", "loc05_MG_Books_add_Item_brideTop");
        LocSwitcher(zones, "GO_Loc_04", "Loc_04", new Vector2(0, -4));
        GameObject zooms = LocChild(scene, "Zooms");

        var globe = LocZoom<Loc_05_z1_Globe>(zooms, zones, "zm_1", "zn_1", new Vector2(-2, 0),
            "loc05_zm01_add_item_mirror_puzzle_part", "loc05_zm01_add_Item_little_boot", "loc05_zm01_add_brideBottom");
        GameObject globeZones = LocChild(globe.gameObject, "Zones");
        GameObject globeImages = LocChild(globe.gameObject, "Images");
        foreach (string shown in new[] { "globe", "USE_globe_01" }) LocImage(globeImages, shown, true);
        foreach (string hidden in new[] { "z1_open", "z1_item_mirror_puzzle_part", "z1_item_little_boot", "globe_open", "USE_globe_02" }) LocImage(globeImages, hidden, false);
        // The scissors' clip gives control back at its end (its event calls EndAnim), as the zoom's timer does.
        LocSet(globe, "_animation", globe.gameObject.AddComponent<Animator>());
        LocClip(globe.GetComponent<Animator>(), "Loc_05_zm_1_Scissors", 3f, "EndAnim");
        LocZone<ActionZoneBase>(globeZones, "Use_Globe", new Vector2(0, 0), globe.UsedGlobe, "loc05_zm01_used_Item_globe");
        LocItem(globeZones, "ITEM_mirror_globe", "Item_mirror_puzzle_part", new Vector2(-1, 1), globe.AddItemMirror_globe, "loc05_zm01_add_item_mirror_puzzle_part");
        LocItem(globeZones, "ITEM_little_boot", "Item_little_boot", new Vector2(1, 1), globe.AddItemLittleBoot, "loc05_zm01_add_Item_little_boot");
        LocZone<ActionZoneBase>(globeZones, "Use_scissors", new Vector2(0, -1), globe.UsedScissors, "loc05_zm01_used_Item_scissors");
        LocItem(globeZones, "ITEM_brideBottom", "Item_brideBottom", new Vector2(0, -2), globe.AddItemBrideBottom, "loc05_zm01_add_brideBottom");

        var knight = LocZoom<Loc_05_z2_knight>(zooms, zones, "zm_2", "zn_2", new Vector2(2, 0), "loc05_zm02_add_Item_mirror");
        GameObject knightZones = LocChild(knight.gameObject, "Zones");
        LocImage(LocChild(knight.gameObject, "Images"), "z2_fingers", false);
        LocZone<ActionZoneBase>(knightZones, "Use_item_sword", new Vector2(-1, 0), knight.UsedSword, "loc05_zm02_used_Item_sword");
        LocZone<ActionZoneBase>(knightZones, "Use_item_helmet", new Vector2(0, 1), knight.UsedHelmet, "loc05_zm02_used_Item_helmet");
        LocItem(knightZones, "ITEM_mirror", "Item_mirror_puzzle_part", new Vector2(1, 0), knight.AddItemMirror, "loc05_zm02_add_Item_mirror");
        LocZone<ActionZoneBase>(knightZones, "Click_mirror", new Vector2(1, -1), knight.BbtMirror).glintEnabled = false;

        var mirror = LocZoom<Loc_05_z3_mirror>(zooms, zones, "zm_3", "zn_3", new Vector2(0, 0), "loc05_used_Item_silverPowder");
        LocSet(zones.transform.Find("zn_3").GetComponent<ZoomSwitcher>(), "_autoClose", false);
        GameObject mirrorZones = LocChild(mirror.gameObject, "Zones");
        LocImage(LocChild(mirror.gameObject, "Images"), "z3_words", false);
        LocSet(mirror, "_animation", portal);
        LocSet(mirror, "_animationSilverPowder", LocChild(mirror.gameObject, "SilverPowder").AddComponent<Animator>());
        LocSet(mirror, "_particle", LocChild(mirror.gameObject, "Particle").AddComponent<ParticleSystem>());
        LocZone<ActionZoneBase>(mirrorZones, "USE_SilverPowder", new Vector2(0, 0), mirror.UseItemSilverPowder, "loc05_used_Item_silverPowder");

        LocMoveIn(scene, location);
    }

    // ---- Loc_06, the stage room: toys (hidden objects, two rounds), window sill, chair and bed zooms ----
    static void Loc06(GameObject location)
    {
        Loc_06 loc = location.GetComponent<Loc_06>();
        GameObject scene = Host.MakePrefab("Loc_06_scene");
        GameObject zones = LocChild(scene, "Zones");
        GameObject images = LocChild(scene, "Images");
        LocImage(images, "harlequine", true);
        GameObject particles = LocChild(scene, "HoParticles");
        particles.AddComponent<ParticleSystem>();
        LocSet(loc, "_hoParticles", particles);
        UnityAction[] toys = { loc.ClickHoDrag_1, loc.ClickHoDrag_2, loc.ClickHoDrag_3 };
        for (int i = 1; i <= 3; i++)
        {
            LocImage(images, "toy_" + i, true);
            LocImage(images, "toy_" + i + "_02", false);
            LocZone<ActionZoneBase>(zones, "Click_toy_" + i, new Vector2(i - 6, -3), toys[i - 1], "loc06_ClickHo_Item_" + i);
        }
        LocDone(LocSwitcher(zones, "GO_HO_01", "Loc_06_HO", new Vector2(-4, -2)), "loc06_HO_01_WIN");
        LocDone(LocSwitcher(zones, "GO_HO_02", "Loc_06_HO", new Vector2(-4, -1)), "loc06_HO_02_WIN");
        LocItem(zones, "ITEM_water_bucket_empty", "Item_water_bucket_empty", new Vector2(5, -3), loc.AddItemWaterBucketEmpty, "loc06_add_ItemWaterBucketEmpty");
        LocItem(zones, "ITEM_Scissors", "Item_scissors", new Vector2(6, -2), loc.AddItemScissors, "loc06_add_ItemScissors");
        LocSwitcher(zones, "GO_Loc_04", "Loc_04", new Vector2(0, -4));
        GameObject zooms = LocChild(scene, "Zooms");

        var sill = LocZoom<Loc_06_z1_windowstill>(zooms, zones, "zm_1", "zn_1", new Vector2(-2, 2), "loc06_zm01_add_Item_net", "loc06_zm01_add_Item_mirror_puzzle_part");
        GameObject sillZones = LocChild(sill.gameObject, "Zones");
        GameObject sillImages = LocChild(sill.gameObject, "Images");
        foreach (string hidden in new[] { "z1_without_cap", "z1_cap", "z1_mirrow", "glass_without_cap" }) LocImage(sillImages, hidden, false);
        LocSet(sill, "_animatorScrewdriver", LocChild(sill.gameObject, "Screwdriver").AddComponent<Animator>());
        LocItem(sillZones, "ITEM_net", "Item_net", new Vector2(-1, 0), sill.AddItemNet, "loc06_zm01_add_Item_net");
        LocZone<ActionZoneBase>(sillZones, "Use_screwdriver", new Vector2(0, 0), sill.UsedScrewdriver, "loc06_zm02_used_Item_screwdriver");
        LocZone<ActionZoneBase>(sillZones, "CLICK_telescope", new Vector2(1, 0), sill.ClockTelescope, "loc06_zm01_CLICK_telescope");
        LocItem(sillZones, "ITEM_mirror_puzzle_part", "Item_mirror_puzzle_part", new Vector2(1, 1), sill.AddItemMirrorPuzzlePart, "loc06_zm01_add_Item_mirror_puzzle_part");
        LocZone<ActionZoneBase>(sillZones, "Click_telescop", new Vector2(1, -1), sill.BbtTelescop).glintEnabled = false;

        var chair = LocZoom<Loc_06_z2_chair>(zooms, zones, "zm_2", "zn_2", new Vector2(2, 0), "loc06_zm02_add_Item_cleaner", "loc06_zm02_add_Item_BookKey");
        // The chair and the bed close themselves once everything in them is taken.
        LocSet(zones.transform.Find("zn_2").GetComponent<ZoomSwitcher>(), "_autoClose", false);
        GameObject chairZones = LocChild(chair.gameObject, "Zones");
        GameObject chairImages = LocChild(chair.gameObject, "Images");
        LocImage(chairImages, "z2_wires1", true);
        LocImage(chairImages, "z2_wires2", false);
        LocSet(chair, "_animatorScissors", LocChild(chair.gameObject, "Scissors").AddComponent<Animator>());
        LocItem(chairZones, "ITEM_cleaner", "Item_cleaner", new Vector2(-1, 0), chair.AddItemCleaner, "loc06_zm02_add_Item_cleaner");
        LocZone<ActionZoneBase>(chairZones, "USE_clippers", new Vector2(0, 0), chair.UsedClippers, "loc06_zm02_used_Item_clippers");
        LocItem(chairZones, "ITEM_item_note", "Item_note", new Vector2(0, 1), chair.AddItemNote, "loc06_zm02_add_Item_Note");
        LocItem(chairZones, "ITEM_book_key", "Item_book_key", new Vector2(1, 1), chair.AddItemBookKey, "loc06_zm02_add_Item_BookKey");

        var bed = LocZoom<Loc_06_z3_bed>(zooms, zones, "zm_3", "zn_3", new Vector2(4, 1), "loc06_zm03_add_Item_book_1", "loc06_zm03_add_Item_littleSword_zt");
        LocSet(zones.transform.Find("zn_3").GetComponent<ZoomSwitcher>(), "_autoClose", false);
        GameObject bedZones = LocChild(bed.gameObject, "Zones");
        GameObject bedImages = LocChild(bed.gameObject, "Images");
        LocImage(bedImages, "bed_01", true);
        LocImage(bedImages, "z3_little_boot", false);
        LocImage(bedImages, "blanket_open", false);
        LocSet(bed, "_openBlanket", new System.Collections.Generic.List<ObjectFader> { bedImages.transform.Find("blanket_open").gameObject.AddComponent<ObjectFader>() });
        LocItem(bedZones, "ITEM_item_book_1", "Item_book_mg", new Vector2(-1, 0), bed.AddItemBook_1, "loc06_zm03_add_Item_book_1");
        LocZone<ActionZoneBase>(bedZones, "Click_blanket", new Vector2(0, 0), bed.ClickBlanket, "loc06_zm03_Click_blanket");
        // The small card opens the big one (with its narration), a click on the big one closes it.
        GameObject card = LocZone<ActionZoneBase>(bedZones, "z3_item_card", new Vector2(1, 0), () => bed.NarrativeOpen("loc06_narrative"), "loc06_zm03_click_NarrativeOpen").gameObject;
        GameObject cardBig = LocZone<ActionZoneBase>(bedZones, "z3_card_big", new Vector2(1, 1), bed.NarrativeClose, "loc06_zm03_click_NarrativeClose").gameObject;
        foreach (GameObject picture in new[] { card, cardBig })
        {
            SpriteRenderer sprite = picture.AddComponent<SpriteRenderer>();
            sprite.color = new Color(1, 1, 1, picture == card ? 1 : 0);
            sprite.enabled = picture == card;
            picture.AddComponent<ImageVisibility>().image = sprite;
        }
        LocSet(bed, "_narrativeSpMini", new System.Collections.Generic.List<GameObject> { card });
        LocSet(bed, "_narrativeSpBig", new System.Collections.Generic.List<GameObject> { cardBig });
        LocSet(bed, "_narrativeId_BBT", "id_loc06_zm03_Narrative");
        LocSet(bed, "_narrativeVarOpen", "loc06_zm03_click_NarrativeOpen");
        LocSet(bed, "_narrativeVarClose", "loc06_zm03_click_NarrativeClose");
        LocZone<ActionZoneBase>(bedZones, "USE_item_little_boot", new Vector2(0, -1), bed.UsedItemLittleBoot, "loc06_zm03_used_item_little_boot");
        LocItem(bedZones, "ITEM_littleSword_zt", "Item_littleSword_zt", new Vector2(1, -1), bed.AddItemLittleSword_zt, "loc06_zm03_add_Item_littleSword_zt");
        LocZone<ActionZoneBase>(bedZones, "Click_BBT", new Vector2(-1, 1), bed.BBT).glintEnabled = false;

        LocMoveIn(scene, location);
    }

    // ---- Loc_08, the shops: the info stand (magnet, nail file, mitten), the souvenir shop door, two hidden-object
    //      rounds and the dress-shop door mini-game ----
    static void Loc08(GameObject location)
    {
        Loc_08 loc = location.GetComponent<Loc_08>();
        GameObject scene = Host.MakePrefab("Loc_08_scene");
        GameObject zones = LocChild(scene, "Zones");
        GameObject particles = LocChild(scene, "HoParticles");
        particles.AddComponent<ParticleSystem>();
        LocSet(loc, "_hoParticles", particles);
        LocDone(LocSwitcher(zones, "GO_HO_1", "Loc_08_HO", new Vector2(-4, -1)), "loc08_HO_01_WIN");
        LocDone(LocSwitcher(zones, "GO_HO_2", "Loc_08_HO", new Vector2(-4, -2)), "loc08_HO_02_WIN");
        LocDone(LocSwitcher(zones, "GO_MG_ShopDoor", "Loc_08_MG_DressShopDoor", new Vector2(4, 0)), "loc08_MG_DressShopDoor_WIN");
        LocSwitcher(zones, "GO_Loc_07", "Loc_07", new Vector2(-6, -3));
        LocSwitcher(zones, "GO_Loc_09", "Loc_09", new Vector2(6, 0));
        GameObject zooms = LocChild(scene, "Zooms");

        var info = LocZoom<Loc_08_z1_Info>(zooms, zones, "zm_1", "zn_1", new Vector2(-2, 1),
            "loc08_zm01_add_item_zt_magnet", "loc08_zm01_add_Item_nailfile", "loc08_zm01_add_Item_mitten");
        GameObject infoZones = LocChild(info.gameObject, "Zones");
        LocSet(info, "_animatorNail", LocChild(info.gameObject, "Nail").AddComponent<Animator>());
        LocSet(info, "_animatorHeater", LocChild(info.gameObject, "Heater").AddComponent<Animator>());
        LocSet(info, "_animatorMitten", LocChild(info.gameObject, "Mitten").AddComponent<Animator>());
        LocItem(infoZones, "ITEM_zt_magnet", "Item_zt_magnet", new Vector2(-1, 0), info.AddItemZtMagnetr, "loc08_zm01_add_item_zt_magnet");
        LocZone<ActionZoneBase>(infoZones, "CLICK_bag", new Vector2(0, -1), info.ClickBag, "loc08_zm01_Click_Bag");
        LocItem(infoZones, "ITEM_item_Nailfile", "Item_nailfile", new Vector2(0, -2), info.AddItemNailfile, "loc08_zm01_add_Item_nailfile");
        LocZone<ActionZoneBase>(infoZones, "USE_item_Cord", new Vector2(1, 0), info.UsedCord, "loc08_zm01_used_Item_cord");
        LocZone<ActionZoneBase>(infoZones, "Click_cord", new Vector2(1, -1), info.BbtCord, "loc08_zm01_used_Item_cord").glintEnabled = false;
        LocItem(infoZones, "ITEM_item_mitten", "Item_mitten", new Vector2(1, 1), info.AddItemMitten, "loc08_zm01_add_Item_mitten");

        var door = LocZoom<Loc_08_z2_Souvenir_Shop_Door>(zooms, zones, "zm_2", "zn_2", new Vector2(2, 1), "loc08_zm02_used_Item_souvenirKey");
        GameObject doorZones = LocChild(door.gameObject, "Zones");
        GameObject doorImages = LocChild(door.gameObject, "Images");
        LocImage(doorImages, "door2_close", true);
        LocImage(doorImages, "z2_key1", false);
        LocImage(doorImages, "z2_key2", false);
        LocSet(door, "_animatorDoors", LocChild(door.gameObject, "Doors").AddComponent<Animator>());
        LocZone<ActionZoneBase>(doorZones, "USE_item_SouvenirKey", new Vector2(0, 0), door.UsedSouvenirKey, "loc08_zm02_used_Item_souvenirKey");
        LocZone<ActionZoneBase>(doorZones, "Click_nailfile", new Vector2(0, -1), door.BbtNailfile).glintEnabled = false;

        LocMoveIn(scene, location);
    }

    // ---- Loc_09, the dress shop: wine, counter (banknote, towel), showcase (ring box), storeroom (watering pot,
    //      cord) and the dress-crafting table ----
    static void Loc09(GameObject location)
    {
        Loc_09 loc = location.GetComponent<Loc_09>();
        GameObject scene = Host.MakePrefab("Loc_09_scene");
        GameObject zones = LocChild(scene, "Zones");
        LocItem(zones, "ITEM_wine", "Item_wine", new Vector2(5, -2), loc.AddItemWine, "loc09_add_Item_wine");
        LocDone(LocSwitcher(zones, "GO_MG_ShopDoor", "Loc_09_MG_DressCrafting", new Vector2(0, 2)), "loc09_MG_DressCrafting_WIN");
        LocSwitcher(zones, "GO_Loc_08", "Loc_08", new Vector2(-6, -3));
        GameObject zooms = LocChild(scene, "Zooms");

        var counter = LocZoom<Loc_09_z1_Counter>(zooms, zones, "zm_1", "zn_1", new Vector2(-3, 0), "loc09_zm01_add_Item_banknote", "loc09_zm01_add_Item_towel");
        GameObject counterZones = LocChild(counter.gameObject, "Zones");
        LocImage(LocChild(counter.gameObject, "Images"), "z1_towel", false);
        LocItem(counterZones, "ITEM_banknote", "Item_banknote", new Vector2(-1, 0), counter.AddItemBanknote, "loc09_zm01_add_Item_banknote");
        LocZone<ActionZoneBase>(counterZones, "USE_mitten", new Vector2(1, 0), counter.UsedItemMitten, "loc09_zm01_used_Item_mitten");
        LocItem(counterZones, "ITEM_towel", "Item_towel", new Vector2(1, 1), counter.AddItemTowel, "loc09_zm01_add_Item_towel");

        var showcase = LocZoom<Loc_09_z2_Showcase>(zooms, zones, "zm_2", "zn_2", new Vector2(0, 0), "loc09_zm02_add_Item_ringBox");
        GameObject showcaseZones = LocChild(showcase.gameObject, "Zones");
        GameObject showcaseImages = LocChild(showcase.gameObject, "Images");
        LocImage(showcaseImages, "z2_showcase_closed", true);
        LocImage(showcaseImages, "z2_ring_box", false);
        LocZone<ActionZoneBase>(showcaseZones, "USE_brideEmblem", new Vector2(0, 0), showcase.UsedItemBrideEmblem, "loc09_zm02_used_Item_brideEmblem");
        LocItem(showcaseZones, "ITEM_ringBox", "Item_ringBox", new Vector2(0, 1), showcase.AddItemRingBox, "loc09_zm02_add_Item_ringBox");

        var storeroom = LocZoom<Loc_09_z3_Storeroom>(zooms, zones, "zm_3", "zn_3", new Vector2(3, 0), "loc09_zm03_add_Item_wateringPotEmpty", "loc09_zm03_add_Item_cord");
        GameObject storeroomZones = LocChild(storeroom.gameObject, "Zones");
        LocImage(LocChild(storeroom.gameObject, "Images"), "z3_cord", false);
        LocItem(storeroomZones, "ITEM_wateringPotEmpty", "Item_WateringPotEmpty", new Vector2(-1, 0), storeroom.AddItemWateringPotEmpty, "loc09_zm03_add_Item_wateringPotEmpty");
        LocZone<ActionZoneBase>(storeroomZones, "USE_nailfile", new Vector2(1, 0), storeroom.UsedItemNailfile, "loc09_zm03_used_Item_nailfile");
        LocItem(storeroomZones, "ITEM_cord", "Item_cord", new Vector2(1, 1), storeroom.AddItemCord, "loc09_zm03_add_Item_cord");

        LocMoveIn(scene, location);
    }

    // ---- Loc_10, the café: the harlequin's basket, then the café's own text chain: the full basket's things
    //      (in the scene, dark) each used on its place, the ring opens the cage and the crystal leads to Loc_11 ----
    static readonly string[][] CafeSteps =
    {
        // scene item, its place, the handler's name, its gamepoint
        new[] { "item_lighter_dark", "USE_item_lighter_dark_1", "UsedItemCanLight", "canLight" },
        new[] { "item_net", "USE_item_net", "UsedItemNet", "net" },
        new[] { "Item_Moon_Light", "USE_item_moon", "UsedItemMoon", "moon" },
        new[] { "item_watering_can", "USE_item_watering_can", "UsedItemDried", "dried" },
        new[] { "item_coin_light", "USE_item_coin", "UsedItemCoin", "coin" },
        new[] { "item_dress_dark", "USE_item_dress_dark", "UsedItemDress", "dress" },
        new[] { "item_wine_dark", "USE_item_wine_dark", "UsedItemWine", "wine" },
        new[] { "item_ring_dark", "USE_item_ring_dark", "UsedItemRing", "ring" },
    };

    // The key words of the café's five text stages (those the café's uses mark found; the candles' stage has one of its own).
    static readonly string[][] CafeWords =
    {
        new[] { "lo10_candles" }, new[] { "lo10_bugs", "lo10_dried" }, new[] { "lo10_music", "lo10_flowers" }, new[] { "lo10_dress", "lo10_wine" },
        new[] { "lo10_marry" },
    };

    static void Loc10(GameObject location)
    {
        Loc_10 loc = location.GetComponent<Loc_10>();
        GameObject scene = Host.MakePrefab("Loc_10_scene");
        GameObject zones = LocChild(scene, "Zones");
        GameObject images = LocChild(scene, "Images");
        LocImage(images, "harlequins", true);
        foreach (string shown in new[] { "back_dark", "light_out_of_door", "items_Cristall", "Close_Birdcage" }) LocImage(images, shown, true);
        foreach (string hidden in new[] { "Item_Moon_dark", "item_dress_darkL", "Xela_character1", "Ryan_Mask_Light", "moon", "Item_Flovers_Light",
            "lights_machine", "Alex_dress", "item_ringbox", "Alex_character1", "Open_Birdcage", "Cristall_down" })
            LocImage(images, hidden, false);
        // What the café's script switches by name.
        for (int i = 1; i <= 3; i++) LocChild(images, "back_dark" + i).AddComponent<SpriteRenderer>();
        LocChild(scene, "PSBugs").AddComponent<ParticleSystem>();
        foreach (string magic in new[] { "PSMagic", "PSMagic_late" })
        {
            GameObject particles = LocChild(scene, magic);
            particles.AddComponent<ParticleSystem>();
            particles.SetActive(false);
        }
        LocSet(loc, "_animator", LocChild(scene, "Cafe").AddComponent<Animator>());
        LocSet(loc, "_effectAnimator", LocChild(scene, "Effect").AddComponent<Animator>());
        // The café's text: five stages, shown (and the inventory hidden) only while its chain runs.
        GameObject text = LocChild(scene, "HOText");
        text.SetActive(false);
        HOText hotext = text.AddComponent<HOText>();
        hotext.GamePointName = "loc10_MG_Cafe";
        var stages = (System.Collections.Generic.List<HOText.HOTextStage>)UiGet(hotext, "_stages");
        for (int i = 0; i < 5; i++)
        {
            var stage = new HOText.HOTextStage { Text = "id_loc10_HO_stage_" + i, KeyWordItems = new System.Collections.Generic.List<HOText.HOKeyWordItem>() };
            foreach (string word in CafeWords[i])
            {
                // The word's item, which the text's hint points at; the café's uses mark the words found, so the item
                // takes no click (its collider is off).
                HOItemText item = LocChild(text, word).AddComponent<HOItemText>();
                item.glintEnabled = false;
                item.gameObject.AddComponent<PolygonCollider2D>().enabled = false;
                stage.KeyWordItems.Add(new HOText.HOKeyWordItem { KeyWord = word, Item = item });
            }
            stages.Add(stage);
        }
        // The blank one the scene was given in its place would wake (hiding the inventory) and answer hints.
        HOText blank = (HOText)UiGet(loc, "_hotext");
        if (blank != null) UnityEngine.Object.DestroyImmediate(blank.gameObject);
        LocSet(loc, "_hotext", hotext);

        LocZone<ActionZoneBase>(zones, "USE_GO_MG", new Vector2(0, 0), loc.UsedItemFullBasket, "loc10_used_Item_fullBasket");
        GameObject things = LocChild(scene, "Things");
        for (int i = 0; i < CafeSteps.Length; i++)
        {
            GameObject thing = LocChild(things, CafeSteps[i][0]);
            thing.transform.localPosition = new Vector3(i - 4, -3, 0);
            SpriteRenderer sprite = thing.AddComponent<SpriteRenderer>();
            thing.AddComponent<ImageVisibility>().image = sprite;
            thing.AddComponent<PolygonCollider2D>();
            thing.AddComponent<DraggableItem>();
            var handler = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), loc, CafeSteps[i][2]);
            LocZone<ActionZoneBase>(zones, CafeSteps[i][1], new Vector2(i - 4, 2), handler, "loc10_used_Item_" + CafeSteps[i][3]).glintEnabled = false;
        }
        LocItem(zones, "ITEM_cristall", "Item_cristal_2", new Vector2(0, 3), loc.AddCristallLoc, "loc10_MG_Cafe_add_Item_cristal_2");
        LocZone<ActionZoneBase>(zones, "Click_cristall", new Vector2(0, 4), loc.BbtCristall, "loc10_MG_Cafe_Win").glintEnabled = false;
        UnityAction[] remarks = { loc.BBT_Click_man, loc.BBT_Click_female, loc.BBT_Click_waiter, loc.BBT_Click_machine, loc.BBT_Click_candles, loc.BBT_Click_flowers };
        string[] remarkZones = { "Click_man", "Click_female", "Click_waiter", "Click_machine", "Click_candles", "Click_flowers" };
        for (int i = 0; i < remarks.Length; i++)
            LocZone<ActionZoneBase>(zones, remarkZones[i], new Vector2(i - 3, 5), remarks[i]).glintEnabled = false;
        LocZone<ActionZoneBase>(zones, "Click_harlequin", new Vector2(5, 0), loc.ClickDialog, "loc10_ADD_item_zt_FullBasket");
        LocSwitcher(zones, "GO_Loc_07", "Loc_07", new Vector2(-6, -3));

        LocMoveIn(scene, location);
    }

    // ---- helpers ----

    /// <summary>Switches the zone off once the given gamepoints are set.</summary>
    static T LocDone<T>(T zone, params string[] gamepoints) where T : ActionZoneBase
    {
        ((System.Collections.Generic.List<string>)UiGet(zone, "_disableGamepoints")).AddRange(gamepoints);
        return zone;
    }
}
