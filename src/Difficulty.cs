/// <summary>
/// Applies the current profile's hint and skip settings to the running game.
/// </summary>
public static class Difficulty
{
    /// <summary>
    /// Sets the hint and skip recharge times from the profile's sliders and shows or hides the
    /// hint and skip images. In the menu there is no hint controller; UIController.Start calls
    /// this again when a location is entered.
    /// </summary>
    public static void SwitchDifficulty()
    {
        UIHintController hintController = UIHintController.Instance;
        if (!hintController)
        {
            return;
        }
        Profile profile = ProfileManager.Instance.CurrentProfile;
        hintController._hintCooldownTime = profile._hint_slider;
        hintController._skipCooldownTime = profile._skip_slider;
        // The shine and gray bottle are shared by both modes and follow the last call, so the
        // mode that is switched on goes last.
        if (profile._hint)
        {
            hintController._hintBtn.DeactivateButtonSkip(profile._skip);
            hintController._hintBtn.DeactivateButton(true);
        }
        else
        {
            hintController._hintBtn.DeactivateButton(false);
            hintController._hintBtn.DeactivateButtonSkip(profile._skip);
        }
    }
}
