/*
 * Chooses the cursor preset each frame, hardware or custom according to the profile's
 * default-cursor flag. It takes the preset from the menu controller when that exists and otherwise
 * from the in-game UI controller, and it advances the preset's shared frame counter.
 */
using UnityEngine;
using System.Collections;

public class CursorAnimation : MonoBehaviour {
	
	int count;
	CursorsPreset Cursor;
		
	//Меняем тип курсора в зависимости от ситуации
	void Start () 
	{
		// In the Menu scene the preset is looked up after 0.1 s, from the menu controller; there is no
		// UIController there.
		if(Application.loadedLevelName == "Menu")
		{
			StartCoroutine(GetCoursor(0.1f));
		}
		else if(ProfileManager.Instance.CurrentProfile.use_default_cursor)
		{
			Cursor = UIController.Instance.CursorsHardwarePreset;
		}
		else
		{
			Cursor = UIController.Instance.CursorsPreset;
		}

	}

	IEnumerator GetCoursor(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (UIMenuController.Instance)
		{
            if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
            {
                Cursor = UIMenuController.Instance._cursorsHardwarePreset;
            }
            else
            {
                Cursor = UIMenuController.Instance._cursorsPreset;
            }
		}
		else if(UIController.Instance)
		{
			if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
			{
				Cursor = UIController.Instance.CursorsHardwarePreset;
			}
			else
			{
				Cursor = UIController.Instance.CursorsPreset;
			}
		}
	}

	/// <summary>
	/// Runs every frame from Update, so a change of the profile flag or of the active controller is
	/// picked up at once. If neither controller exists, the last preset is kept.
	/// </summary>
	void GetCoursor()
	{
		if (UIMenuController.Instance)
		{
			if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
			{
				Cursor = UIMenuController.Instance._cursorsHardwarePreset;
			}
			else
			{
				Cursor = UIMenuController.Instance._cursorsPreset;
			}
		}
		else if (UIController.Instance)
		{
			if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
			{
				Cursor = UIController.Instance.CursorsHardwarePreset;
			}
			else
			{
				Cursor = UIController.Instance.CursorsPreset;
			}
		}
	}
	

	
	void Update ()
	{
		GetCoursor();

		count = CursorsPreset.cursor_dt; 

		count++;
		CursorsPreset.cursor_dt = count;

		if (Cursor != null)
		{
			// The current cursor type is written back to itself once per frame, after the counter
			// has advanced.
			Cursor.CurrentCursorType = Cursor.CurrentCursorType;
		}

	}
}
