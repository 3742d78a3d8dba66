using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a location's scene file sets: its clickable zones (named as the scripts look them up, each zone's event
/// wired to the location's or zoom's handler), its named images, its close-ups (zooms, hidden until opened) and
/// the switchers to the neighbouring locations. Plain data: objects, components and field values.
/// </summary>
public static partial class Scenes
{
    static partial void LocationData(GameObject location)
    {
        // A scene keeps its zones in a group below the location (the glint looks two levels up from a zone), so a
        // zone that the location's fields refer to sits there too.
        GameObject group = null;
        foreach (Transform child in new List<Transform>(LocChildren(location.transform)))
            if (child.GetComponent<ActionZoneBase>() != null)
                child.SetParent((group = group ?? LocChild(location, "Zones")).transform, false);
        if (location.GetComponent<Loc_07>() != null) Loc07(location);
    }

    static void Loc07(GameObject location)
    {
        Loc_07 loc = location.GetComponent<Loc_07>();
        // Built outside the scene and moved in at the end, so nothing wakes before the whole scene is set; the
        // scene then wakes it in order (the location first, then its zones).
        GameObject scene = Host.MakePrefab("Loc_07_scene");

        GameObject zones = LocChild(scene, "Zones");
        GameObject images = LocChild(scene, "Images");
        LocImage(images, "harlequin_2", false);

        LocItem(zones, "ITEM_Cristal", "Item_cristal_2", new Vector2(-3, -2), loc.AddCristall, "loc07_add_Item_cristal_2");
        LocZone<ActionZoneBase>(zones, "Click_ClickBush1", new Vector2(-5, 0), loc.ClickBush1, "loc07_harlequin_bush1");
        LocZone<ActionZoneBase>(zones, "Click_ClickBush2", new Vector2(5, 0), loc.ClickBush2, "loc07_harlequin_bush2");
        LocZone<ActionZoneBase>(zones, "GO_WOW_harlequin", new Vector2(4, -1), loc.HarlequinBasket, "loc07_harlequin_Basket");
        LocZone<ActionZoneBase>(zones, "Click_Fontan", new Vector2(0, 1), loc.BbtFontan);
        LocSwitcher(zones, "GO_Loc_05", "Loc_05", new Vector2(-6, -3));
        LocSwitcher(zones, "GO_Loc_08", "Loc_08", new Vector2(6, -3));
        LocSwitcher(zones, "GO_Loc_10", "Loc_10", new Vector2(6, 3));

        GameObject zooms = LocChild(scene, "Zooms");

        var bike = LocZoom<Loc_07_z1_Bike>(zooms, zones, "zm_01", "zn_01", new Vector2(-2, 0),
            "loc07_zm01_add_item_CoolRibon", "loc07_zm01_add_item_fabric");
        GameObject bikeZones = LocChild(bike.gameObject, "Zones");
        GameObject bikeImages = LocChild(bike.gameObject, "Images");
        LocImage(bikeImages, "z1_rose", false);
        LocImage(bikeImages, "z1_lock_up", true);
        LocImage(bikeImages, "z1_close", true);
        LocImage(bikeImages, "z1_open", false);
        LocItem(bikeZones, "ITEM_CoolRibon", "Item_coolRibbon", new Vector2(-2, 1), bike.AddItemCoolRibon, "loc07_zm01_add_item_CoolRibon");
        LocZone<ActionZoneBase>(bikeZones, "USE_BikeEmblem", new Vector2(0, 0), bike.UsedItemBikeEmblem, "loc07_zm01_used_Item_bike_emblem");
        LocItem(bikeZones, "ITEM_Fabric", "Item_fabric", new Vector2(1, -1), bike.AddItemFabric, "loc07_zm01_add_item_fabric");

        var newspaper = LocZoom<Loc_07_z2_Newspaper>(zooms, zones, "zm_02", "zn_02", new Vector2(-1, 2),
            "loc07_zm02_add_item_dressDesign", "loc07_zm02_add_item_hoopNet");
        GameObject newspaperZones = LocChild(newspaper.gameObject, "Zones");
        GameObject newspaperImages = LocChild(newspaper.gameObject, "Images");
        LocImage(newspaperImages, "z2_net", true);
        LocImage(newspaperImages, "z2_net2", false);
        // The money's and the water's clips give control back at their end (their events call EndAnim).
        Animator money = newspaper.gameObject.AddComponent<Animator>();
        LocClip(money, "Loc_07_zm2_money", 2.5f, "EndAnim");
        LocClip(money, "Loc_07_zm2_water", 2.8f, "EndAnim");
        LocSet(newspaper, "_animatorMoney", money);
        GameObject flower = LocChild(newspaper.gameObject, "Flower");
        flower.SetActive(false);
        LocSet(newspaper, "_flower", flower);
        LocZone<ActionZoneBase>(newspaperZones, "USE_Banknote", new Vector2(-1, 0), newspaper.UsedItemBanknote, "loc07_zm02_used_Item_banknote");
        LocItem(newspaperZones, "ITEM_DressDesign", "Item_dressDesign", new Vector2(-1, 1), newspaper.AddItemDressDesign, "loc07_zm02_add_item_dressDesign");
        LocZone<ActionZoneBase>(newspaperZones, "USE_Net", new Vector2(1, 0), newspaper.UsedItemNet, "loc07_zm02_used_Item_net");
        LocItem(newspaperZones, "ITEM_Net", "Item_hoopNet", new Vector2(1, 1), newspaper.AddItemNet, "loc07_zm02_add_item_hoopNet");
        LocZone<ActionZoneBase>(newspaperZones, "Click_Coin", new Vector2(0, -1), newspaper.BbtCoin);
        LocZone<ActionZoneBase>(newspaperZones, "Click_Glass", new Vector2(0, -2), newspaper.BbtGlass);

        var drain = LocZoom<Loc_07_z3_Drain>(zooms, zones, "zm_03", "zn_03", new Vector2(1, -2),
            "loc07_zm03_add_item_BrideEmblem", "loc07_zm03_add_item_SouvenirKey");
        GameObject drainZones = LocChild(drain.gameObject, "Zones");
        // The key's clip gives control back at its end (its event calls EndAnim).
        Animator key = drain.gameObject.AddComponent<Animator>();
        LocClip(key, "Loc_07_z3_Drain_Key", 2f, "EndAnim");
        LocSet(drain, "_animatorKey", key);
        LocItem(drainZones, "ITEM_BrideEmblem", "Item_brideEmblem", new Vector2(-1, 0), drain.AddItemBrideEmblem, "loc07_zm03_add_item_BrideEmblem");
        LocZone<ActionZoneBase>(drainZones, "USE_LongMagnet", new Vector2(0, 0), drain.UsedItemLongMagnet, "loc07_zm03_used_Item_LongMagnet");
        LocItem(drainZones, "ITEM_SouvenirKey", "Item_souvenirKey", new Vector2(1, 0), drain.AddItemSouvenirKey, "loc07_zm03_add_item_SouvenirKey");

        var fountain = LocZoom<Loc_07_z4_Fountain>(zooms, zones, "zm_04", "zn_04", new Vector2(2, 1),
            "loc07_ZT_Coin_add_Item_coin", "loc07_zm04_add_item_WateringPot");
        GameObject fountainZones = LocChild(fountain.gameObject, "Zones");
        GameObject fountainImages = LocChild(fountain.gameObject, "Images");
        LocImage(fountainImages, "z4_watering_can", false);
        LocSet(fountain, "_animZmWateringPot", LocChild(fountain.gameObject, "WateringCan").AddComponent<Animator>());
        LocSet(fountain, "_partWater", LocChild(fountain.gameObject, "Water"));
        GameObject particle = LocChild(fountain.gameObject, "Particle");
        LocSet(fountain, "_particle", particle.AddComponent<ParticleSystem>());
        LocItem(fountainZones, "ITEM_Coin_zt", "Item_coin_zt", new Vector2(-1, 0), fountain.AddItemCoinZt, "loc07_ZT_Coin_add_Item_coin");
        LocZone<ActionZoneBase>(fountainZones, "USE_WateringPotEmpty", new Vector2(0, 0), fountain.UseItemWateringPotEmpty, "loc07_zm04_used_Item_WateringPotEmpty");
        ItemBase pot = LocItem(fountainZones, "ITEM_WateringPot", "Item_WateringPot", new Vector2(1, 0), fountain.AddItemWateringPot, "loc07_zm04_add_item_WateringPot");
        LocSet(fountain, "_ItemAddWateringPot", pot);
        LocZone<ActionZoneBase>(fountainZones, "Click_Net", new Vector2(0, -1), fountain.BbtNet);

        LocMoveIn(scene, location);
    }

    // ---- builders ----

    /// <summary>A close-up, hidden until its switcher (a ZoomSwitcher zone among the location's zones) opens it;
    /// once everything in it is done (the gamepoints) the switcher is off, closing the zoom if open.</summary>
    static T LocZoom<T>(GameObject zooms, GameObject zones, string name, string switcherName, Vector2 switcherAt, params string[] done) where T : ZoomBase
    {
        GameObject go = LocChild(zooms, name);
        go.SetActive(false);
        T zoom = go.AddComponent<T>();
        ZoomSwitcher switcher = LocZone<ZoomSwitcher>(zones, switcherName, switcherAt, null, done);
        LocSet(switcher, "_zoom", zoom);
        LocSet(switcher, "_autoClose", true);
        LocSet(switcher, "_activeBBT", true);
        return zoom;
    }

    /// <summary>A clip of an animator's controller, as its asset sets it: its length and the functions that its events
    /// call at its end.</summary>
    static AnimationClip LocClip(Animator animator, string name, float length, params string[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        foreach (string function in events) clip.AddEvent(new AnimationEvent { time = length, functionName = function });
        animator.clips.Add(clip);
        return clip;
    }

    static LocationSwitcher LocSwitcher(GameObject zones, string name, string locationName, Vector2 at)
    {
        LocationSwitcher switcher = LocZone<LocationSwitcher>(zones, name, at, null);
        switcher._locationName = locationName;
        return switcher;
    }

    /// <summary>A zone giving an inventory item (the prefab Resources/Prefabs/Items/itemName) and showing its picture,
    /// which fades out when it is taken; spent once its gamepoint is set.</summary>
    static ItemBase LocItem(GameObject zones, string name, string itemName, Vector2 at, UnityAction onClick, string gamepoint)
    {
        ItemBase item = LocZone<ItemBase>(zones, name, at, onClick, gamepoint);
        item.gameObject.AddComponent<SpriteRenderer>();
        item._fadeOutList.Add(item.gameObject);
        item._item = Resources.Load<GameObject>("Prefabs/Items/" + itemName).GetComponent<UIInventoryItem>();
        return item;
    }

    /// <summary>A clickable zone: a 1x1 collider at the given place, its event calling the handler, switched off
    /// once all the given gamepoints are set.</summary>
    static T LocZone<T>(GameObject zones, string name, Vector2 at, UnityAction onClick, params string[] disableGamepoints) where T : ActionZoneBase
    {
        GameObject go = LocChild(zones, name);
        go.transform.localPosition = new Vector3(at.x, at.y, 0);
        go.AddComponent<Collider2D>();
        T zone = go.AddComponent<T>();
        if (onClick != null) ((Button.ButtonClickedEvent)UiGet(zone, "_zoneMethod")).AddListener(onClick);
        ((List<string>)UiGet(zone, "_disableGamepoints")).AddRange(disableGamepoints);
        return zone;
    }

    /// <summary>A named image that the scripts fade in and out (hidden ones start disabled and transparent).</summary>
    static void LocImage(GameObject images, string name, bool visible)
    {
        GameObject go = LocChild(images, name);
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.color = new Color(1, 1, 1, visible ? 1 : 0);
        sprite.enabled = visible;
        go.AddComponent<ImageVisibility>().image = sprite;
    }

    static GameObject LocChild(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void LocSet(object target, string name, object value) { UiSet(target, name, value); }

    /// <summary>Moves what was built outside the scene under the location's root; it wakes with the scene.</summary>
    static void LocMoveIn(GameObject built, GameObject location)
    {
        foreach (Transform child in new List<Transform>(LocChildren(built.transform))) child.SetParent(location.transform, false);
        Object.DestroyImmediate(built);
    }

    static IEnumerable<Transform> LocChildren(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++) yield return parent.GetChild(i);
    }
}
