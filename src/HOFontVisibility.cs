using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks a Text that LocationBase.FontFadeIn/FontFadeOut fade by its object's name; text is that
/// Text. The object is registered in the current location's textList.
/// </summary>
public class HOFontVisibility : MonoBehaviour {

	public Text text;

	// Awake registers when the location is already awake, Start catches the case where it was not.
	void Awake() {
		Register();
	}

	void Start() {
		Register();
	}

	void Register() {
		if (LocationBase.Instance != null && !LocationBase.Instance.textList.Contains(gameObject)) {
			LocationBase.Instance.textList.Add(gameObject);
		}
	}
}
