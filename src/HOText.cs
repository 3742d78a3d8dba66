/*
 * Runs a text-based hidden-object scene in stages, where each stage shows a text and an optional
 * narration clip and lists keyword items to find. Start hooks each keyword item so that a pick
 * marks it found, updates the UI and checks the stage. When all of a stage's keywords are found,
 * the next stage is set, and Finish is called after the last stage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HOText : HOBase
{
	[SerializeField]
	private List<HOTextStage> _stages;

	[SerializeField]
	private bool _autostartFromFirstStage;

	private HOTextStage _currentStage;

	public HOTextStage CurrentStage
	{
		get
		{
			return _currentStage;
		}

		// Setting a stage updates the UI and starts its narration, fading out the earlier stage's
		// narration first.
		set
		{
			if (_currentStage != null && _currentStage.AudioText)
			{
				AudioManager.Instance.DeleteSoundAudioSource("audio/" + _currentStage.AudioText.name);
			}
			_currentStage = value;
			UIController.Instance.UIHOTextController.SetStage(_currentStage);
			if (CurrentStage.AudioText)
			{
				AudioManager.Instance.CreateSoundAudioSource("audio/" + CurrentStage.AudioText.name, 1f, true);
			}
		}
	}

	public HOTextStage GetStage(int num)
	{
		return _stages[num];
	}

	public override void Start()
	{
		base.Start();
		UIController.Instance.UIInventoryController.gameObject.SetActive(false);
		UIController.Instance.UIHOTextController.gameObject.SetActive(true);
		// Without autostart, CurrentStage stays null until it is set through the property, and
		// Hint and CheckStageFinish both read it.
		if (_autostartFromFirstStage)
		{
			CurrentStage = _stages[0];
		}
		foreach (HOTextStage stage in _stages)
		{
			foreach (HOKeyWordItem keywordItem in stage.KeyWordItems)
			{
				// Entries without an item get no handler, so a pick can never mark them found.
				if (keywordItem != null && keywordItem.Item)
				{
					HOKeyWordItem _keywordItem = keywordItem;
					keywordItem.Item.OnPick += () => 
					{				
						_keywordItem.Found = true;
						UIController.Instance.UIHOTextController.OnItemFoundHandler();
						CheckStageFinish();
					};
				}
			}
		}
	}

	public override void Exit()
	{
		base.Exit();
		UIController.Instance.UIHOTextController.gameObject.SetActive(false);
		UIController.Instance.UIInventoryController.gameObject.SetActive(true);
	}

	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint(sender, e);
		foreach (HOKeyWordItem item in CurrentStage.KeyWordItems)
		{
			if (!item.Found)
			{
				UIHintController.Instance.HintHO(item.Item.transform);
				break;
			}
		}
	}

	private void CheckStageFinish()
	{
		if (_currentStage.KeyWordItems.Any(kwi => !kwi.Found))
		{
			return;
		}
		// Stages advance by list position. Finding the last stage's keywords calls Finish;
		// otherwise the following stage becomes current, which swaps the narration and UI.
		if (_stages.IndexOf(_currentStage) == _stages.Count - 1)
		{
			Finish();
		} else
		{
			CurrentStage = _stages[_stages.IndexOf(_currentStage) + 1];
		}
	}

	[System.Serializable]
	public class HOTextStage
	{
		public string Text;
		public AudioClip AudioText;
		public List<HOKeyWordItem> KeyWordItems;
	}

	[System.Serializable]
	public class HOKeyWordItem
	{
		public string KeyWord;
		public HOItemText Item;
		[HideInInspector]
		public bool Found;
	}
}
