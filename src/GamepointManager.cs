using System;

/// <summary>
/// Story flags ("gamepoints"). The flags live in the current profile's checkedGamepoints, so a
/// loaded or new profile brings its own progress; this singleton keeps none itself.
/// </summary>
public class GamepointManager
{
    private static GamepointManager _instance;

    /// <summary>
    /// Created on first use, so it exists before any scene object reads it in a field initializer.
    /// </summary>
    public static GamepointManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GamepointManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Raised after a flag is newly checked and saved.
    /// </summary>
    public event EventHandler CheckGamepoint;

    /// <summary>
    /// Marks the flag as reached and saves the profile; a flag already checked changes nothing.
    /// </summary>
    public void Check(string gamepoint)
    {
        Profile profile = ProfileManager.Instance.CurrentProfile;
        if (profile.checkedGamepoints.Contains(gamepoint))
        {
            return;
        }
        profile.checkedGamepoints.Add(gamepoint);
        profile.SaveXml();
        if (CheckGamepoint != null)
        {
            CheckGamepoint(this, EventArgs.Empty);
        }
    }

    public bool Checked(string gamepoint)
    {
        return ProfileManager.Instance.CurrentProfile.checkedGamepoints.Contains(gamepoint);
    }
}
