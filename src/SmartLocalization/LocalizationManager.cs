using UnityEngine;

namespace SmartLocalization
{
    /// <summary>
    /// Scene component through which the UI reaches the language manager for localized text.
    /// </summary>
    public class LocalizationManager : MonoBehaviour
    {
        public LanguageManager LanguageManager
        {
            get { return SmartLocalization.LanguageManager.Instance; }
        }
    }
}
