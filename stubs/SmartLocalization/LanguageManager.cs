// Stand-in for Smart Localization's LanguageManager: one instance that serves the texts of the current
// language, read from the data file Resources/Localization/Language.en.txt ("key=value" lines, "#" comments).
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager
	{
		static LanguageManager instance;

		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		static LanguageManager()
		{
			// The language file is read again after the host resets the world.
			Host.Resetting += () => instance = null;
		}

		LanguageManager()
		{
			TextAsset language = Resources.Load("Localization/Language.en") as TextAsset;
			if (language == null)
				return;
			foreach (string line in language.text.Split('\n'))
			{
				if (line.TrimStart().StartsWith("#"))
					continue;
				int equals = line.IndexOf('=');
				if (equals < 0)
					continue;
				texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
		}

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
					instance = new LanguageManager();
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		// The text for the key in the current language, or the key itself when the language has none.
		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : key;
		}
	}
}
