using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;

/// <summary>
/// Owns the player profiles, one XML file each in Constants.SavePath named after the profile.
/// CurrentProfile is never null: at first use it is the most recently saved profile, or an
/// unsaved "Player" profile when there is none yet.
/// </summary>
public class ProfileManager
{
    private static ProfileManager _instance;

    /// <summary>
    /// Created on first use, so it exists before any scene object reads it.
    /// </summary>
    public static ProfileManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ProfileManager();
            }
            return _instance;
        }
    }

    public Profile CurrentProfile { get; set; }

    private ProfileManager()
    {
        CurrentProfile = LoadLastSavedProfile();
    }

    /// <summary>
    /// Names of the saved profiles, in ordinal order of the name.
    /// </summary>
    public List<string> GetAllProfilesNames()
    {
        if (!Directory.Exists(Constants.SavePath))
        {
            return new List<string>();
        }
        return Directory.GetFiles(Constants.SavePath, "*.xml")
            .Select(file => Path.GetFileNameWithoutExtension(file))
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Makes a profile with the new-profile settings, saves it and makes it current.
    /// </summary>
    public Profile CreateNewProfile(string name)
    {
        var profile = new Profile();
        profile.name = name;
        profile.SaveXml();
        CurrentProfile = profile;
        return profile;
    }

    /// <summary>
    /// Deletes the profile's file. When it was the current profile, the most recently saved of the
    /// remaining ones becomes current, or an unsaved "Player" profile when none is left.
    /// </summary>
    public void DeleteProfile(string name)
    {
        string path = Profile.GetPath(name);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        if (CurrentProfile.name == name)
        {
            CurrentProfile = LoadLastSavedProfile();
        }
    }

    private Profile LoadLastSavedProfile()
    {
        if (Directory.Exists(Constants.SavePath))
        {
            FileInfo last = new DirectoryInfo(Constants.SavePath).GetFiles("*.xml")
                .OrderByDescending(file => file.LastWriteTimeUtc)
                .FirstOrDefault();
            if (last != null)
            {
                return Profile.LoadXML(Path.GetFileNameWithoutExtension(last.Name));
            }
        }
        var profile = new Profile();
        profile.name = "Player";
        return profile;
    }
}
