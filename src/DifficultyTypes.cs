/// <summary>
/// The difficulty presets Profile.LoadDifficilty knows; custom difficulty has no preset.
/// </summary>
public enum DifficultyTypes
{
    Easy,
    Advanced,
    Hard
}
