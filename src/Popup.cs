/*
 * Shows its text through the UI controller's popup; Hide passes null instead.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
	[SerializeField] private string _popupText;

	public void Show()
	{
		if (_popupText != null)
		{
			UIController.Instance.ShowPopUp(_popupText);
		}
	}

	public void Hide()
	{

			UIController.Instance.ShowPopUp(null);

	}
}
