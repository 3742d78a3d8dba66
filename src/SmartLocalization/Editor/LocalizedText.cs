/*
 * Sets the required Text to the LanguageManager value for localizedKey at Start and again whenever
 * the language changes. OnDestroy unsubscribes only if a manager instance still exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour
	{
		private Text textObject;
		public string localizedKey = "INSERT_KEY_HERE";

		private void Start()
		{
			textObject = GetComponent<Text>();
			LanguageManager instance = LanguageManager.Instance;
			instance.OnChangeLanguage += OnChangeLanguage;
			OnChangeLanguage(instance);
		}

		private void OnDestroy()
		{
			if (LanguageManager.HasInstance)
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		private void OnChangeLanguage(LanguageManager languageManager)
		{
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
	}
}
