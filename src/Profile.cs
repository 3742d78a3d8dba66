using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Assets.Scripts;

/// <summary>
/// A player's saved state, written as XML to Constants.SavePath/name.xml: settings, difficulty
/// switches, story flags, found hidden-object items, unlocked locations and the inventory.
/// Volumes are mixer decibels.
/// </summary>
public class Profile
{
    /// <summary>
    /// Arguments of DifficultyZT: whether zoom-tool "+" markers are shown.
    /// </summary>
    public class ZTEventArgs : EventArgs
    {
        public bool enable;
    }

    /// <summary>
    /// Raised when _zt_plus changes.
    /// </summary>
    public event EventHandler DifficultyZT;

    public string name;
    /// <summary>
    /// "start" until the first location is entered; the menu then plays Loc_01.
    /// </summary>
    public string currentScene = "start";
    /// <summary>
    /// 0 not chosen yet, 1 Easy, 2 Advanced, 3 Hard, 4 Custom.
    /// </summary>
    public int Difficulty;

    public bool _objectives;
    public bool _tasks;
    public bool _glints;
    public bool _ho_sparcles;
    public bool _hint;
    public bool _skip;
    /// <summary>
    /// Hint recharge time in seconds.
    /// </summary>
    public float _hint_slider;
    /// <summary>
    /// Skip recharge time in seconds.
    /// </summary>
    public float _skip_slider;

    private bool _ztPlus;
    public bool _zt_plus
    {
        get { return _ztPlus; }
        set
        {
            if (_ztPlus == value)
            {
                return;
            }
            _ztPlus = value;
            if (DifficultyZT != null)
            {
                DifficultyZT(this, new ZTEventArgs { enable = value });
            }
        }
    }

    public float music_volume;
    public float effects_volume;
    public float voice_volume;
    public float ambients_volume;
    public bool fullscreen = true;
    public bool use_default_cursor;
    /// <summary>
    /// 0 off, 1 full tutorial, 2 feature steps only.
    /// </summary>
    public int tutorial;

    public List<string> checkedGamepoints = new List<string>();
    public List<string> checkedGlints = new List<string>();
    /// <summary>
    /// Locations unlocked on the map.
    /// </summary>
    public List<string> Locations = new List<string>();
    public List<Hog> Hogs = new List<Hog>();
    /// <summary>
    /// Inventory items in slot order.
    /// </summary>
    public List<ProfileInventoryItem> InventoryList = new List<ProfileInventoryItem>();
    public bool InventoryLocked = true;

    /// <summary>
    /// A new profile starts with the Easy switches, which is also what the difficulty dialog shows
    /// for a profile that has not chosen yet.
    /// </summary>
    public Profile()
    {
        LoadDifficilty(DifficultyTypes.Easy);
    }

    /// <summary>
    /// Sets the preset's switches; Difficulty itself is set by the caller.
    /// </summary>
    public void LoadDifficilty(DifficultyTypes type)
    {
        switch (type)
        {
            case DifficultyTypes.Easy:
                // Easy: every help on (objectives, task marks, zoom-tool "+", glints, HO sparkles); hint every 20 s, skip every 40 s.
                SetSwitches(true, true, true, true, true, true, true, 20f, 40f);
                break;
            case DifficultyTypes.Advanced:
                // Advanced: no glints and no HO sparkles, the other helps on; hint every 60 s, skip every 90 s.
                SetSwitches(true, true, true, false, false, true, true, 60f, 90f);
                break;
            case DifficultyTypes.Hard:
                // Hard: only hint and skip, with long recharges; hint every 120 s, skip every 180 s.
                SetSwitches(false, false, false, false, false, true, true, 120f, 180f);
                break;
        }
    }

    private void SetSwitches(bool objectives, bool tasks, bool ztPlus, bool glints, bool hoSparcles, bool hint, bool skip, float hintSeconds, float skipSeconds)
    {
        _objectives = objectives;
        _tasks = tasks;
        _zt_plus = ztPlus;
        _glints = glints;
        _ho_sparcles = hoSparcles;
        _hint = hint;
        _skip = skip;
        _hint_slider = hintSeconds;
        _skip_slider = skipSeconds;
    }

    /// <summary>
    /// Stores the inventory bar's items in slot order (prefab name without "(Clone)" and count),
    /// then saves. The list is replaced, not refilled, because a restored item saves while
    /// UIController.Start is still walking the old list.
    /// </summary>
    public void SaveInventory()
    {
        var items = new List<ProfileInventoryItem>();
        foreach (UIInventoryController.InventorySlot slot in UIController.Instance.UIInventoryController._slots)
        {
            if (slot.Item != null)
            {
                items.Add(new ProfileInventoryItem
                {
                    itemName = slot.Item.name.Replace("(Clone)", string.Empty),
                    count = slot.Item._currentCount
                });
            }
        }
        InventoryList = items;
        SaveXml();
    }

    public void SaveXml()
    {
        Directory.CreateDirectory(Constants.SavePath);
        using (var writer = new StreamWriter(GetPath(name)))
        {
            new XmlSerializer(typeof(Profile)).Serialize(writer, this);
        }
    }

    public static Profile LoadXML(string name)
    {
        using (var reader = new StreamReader(GetPath(name)))
        {
            return (Profile)new XmlSerializer(typeof(Profile)).Deserialize(reader);
        }
    }

    /// <summary>
    /// Reads a profile from XML text, e.g. a save shipped in StreamingAssets/Saves.
    /// </summary>
    public static Profile LoadXMLforSaveLoader(string text)
    {
        using (var reader = new StringReader(text))
        {
            return (Profile)new XmlSerializer(typeof(Profile)).Deserialize(reader);
        }
    }

    internal static string GetPath(string name)
    {
        return Constants.SavePath + "/" + name + ".xml";
    }
}
