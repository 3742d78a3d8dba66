/*
 * Drives the hint and skip bottle button's visuals with DOTween fades. The isSkip setter chooses
 * whether the skip or the hint image pair is shown, based on the profile's _skip and _hint flags
 * and on UIHintController readiness. SetHintProgress lights five lamps as charge grows.
 * OnChargedHint restores the bottle and shine, and UseHint resets them and stamps the use time in
 * UIHintController.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HintBtn : MonoBehaviour
{
	[SerializeField]
	private Image skipActive;

	[SerializeField]
	private Image skipDisabled;

	[SerializeField]
	private Image hintActive;

	[SerializeField]
	private Image hintDisabled;

	[SerializeField]
	private Image shine;

	[SerializeField]
	private Image light01;

	[SerializeField]
	private Image light02;

	[SerializeField]
	private Image light03;

	[SerializeField]
	private Image light04;

	[SerializeField]
	private Image light05;

	[SerializeField]
	private Image cork;

	[SerializeField]
	private Image corkFg;

	[SerializeField]
	private Image bottleGray;

	private bool _isSkip;

	public bool isSkip
	{
		get
		{
			return _isSkip;
		}
		set
		{
			_isSkip = value;
			// In skip mode the hint pair always fades to 0. If the profile lacks _skip, the skip
			// images keep whatever alpha they already had.
			if (_isSkip)
			{
				if (UIHintController.Instance.isReady() && ProfileManager.Instance.CurrentProfile._skip)
				{
					skipActive.DOFade(1f, 0.2f);
					skipDisabled.DOFade(0f, 0.2f);
				}
				else if (ProfileManager.Instance.CurrentProfile._skip)
				{
					skipActive.DOFade(0f, 0.2f);
					skipDisabled.DOFade(1f, 0.2f);
				}
				hintActive.DOFade(0f, 0.2f);
				hintDisabled.DOFade(0f, 0.2f);
			}
			else
			{
				if (UIHintController.Instance.isReady() && ProfileManager.Instance.CurrentProfile._hint)
				{
					hintActive.DOFade(1f, 0.2f);
					hintDisabled.DOFade(0f, 0.2f);
				}
				else if (ProfileManager.Instance.CurrentProfile._hint)
				{
					hintActive.DOFade(0f, 0.2f);
					hintDisabled.DOFade(1f, 0.2f);
				}
				skipActive.DOFade(0f, 0.2f);
				skipDisabled.DOFade(0f, 0.2f);
			}
		}
	}

	/// <summary>
	/// Re-applies the current mode, but a ready controller fades in the disabled image and a
	/// not-ready one fades in the active image. If neither branch matches, nothing changes.
	/// </summary>
	private void isSkipToggle()
	{
		if (isSkip && ProfileManager.Instance.CurrentProfile._skip)
		{
			if (UIHintController.Instance.isReady())
			{
				skipActive.DOFade(0f, 0.2f);
				skipDisabled.DOFade(1f, 0.2f);
			}
			else
			{
				skipActive.DOFade(1f, 0.2f);
				skipDisabled.DOFade(0f, 0.2f);
			}
			hintActive.DOFade(0f, 0.2f);
			hintDisabled.DOFade(0f, 0.2f);
		}
		else if (ProfileManager.Instance.CurrentProfile._hint)
		{
			if (UIHintController.Instance.isReady())
			{
				hintActive.DOFade(0f, 0.2f);
				hintDisabled.DOFade(1f, 0.2f);
			}
			else
			{
				hintActive.DOFade(1f, 0.2f);
				hintDisabled.DOFade(0f, 0.2f);
			}
			skipActive.DOFade(0f, 0.2f);
			skipDisabled.DOFade(0f, 0.2f);
		}
	}

	/// <summary>
	/// Hides all lamps, shrinks and fades the shine, and greys the bottle. Both last-use times then
	/// get the same UTC timestamp.
	/// </summary>
	public void UseHint()
	{
		light01.enabled = false;
		light02.enabled = false;
		light03.enabled = false;
		light04.enabled = false;
		light05.enabled = false;
		shine.DOFade(0f, 0.5f);
		shine.rectTransform.DOScale(new Vector3(0f, 0f, 0f), 0.3f);
		bottleGray.DOFade(1f, 0.5f);
		isSkipToggle();
		UIHintController.Instance._lastHintTime = DateTime.UtcNow;
		UIHintController.Instance._lastSkipTime = DateTime.UtcNow;
	}

	/// <summary>
	/// Thresholds are 0.2, 0.4, 0.6, 0.8 and 0.98. The enabled check makes each lamp fade in once,
	/// so a percent of 0.5 lights lamps 1 and 2 only.
	/// </summary>
	public void SetHintProgress(float percent)
	{
		if (percent > 0.2f && !light01.enabled)
		{
			light01.enabled = true;
			light01.DOFade(1f, 0.5f);
		}
		if (percent > 0.4f && !light02.enabled)
		{
			light02.enabled = true;
			light02.DOFade(1f, 0.5f);
		}
		if (percent > 0.6f && !light03.enabled)
		{
			light03.enabled = true;
			light03.DOFade(1f, 0.5f);
		}
		if (percent > 0.8f && !light04.enabled)
		{
			light04.enabled = true;
			light04.DOFade(1f, 0.5f);
		}
		if (percent > 0.98f && !light05.enabled)
		{
			light05.enabled = true;
			light05.DOFade(1f, 0.5f);
		}
	}

	public void OnChargedHint()
	{
		// Profiles named "Cheater" or "editor" skip this animation but still get the image refresh
		// below.
		if (ProfileManager.Instance.CurrentProfile.name != "Cheater" && ProfileManager.Instance.CurrentProfile.name != "editor")
		{
			bottleGray.DOFade(0f, 0.5f);
			shine.DOFade(1f, 2f);
			// The shine overshoots to scale 2 in 0.5 s, then settles back to 1 in 0.3 s when that
			// tween completes.
			shine.rectTransform.DOScale(new Vector3(2f, 2f, 2f), 0.5f).OnComplete(delegate
			{
				shine.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
			});
		}
		isSkipToggle();
	}

	public void OnNotReadyHint()
	{
	}

	/// <summary>
	/// Passing true shows and false hides the shine, the hint images and the grey bottle. The skip
	/// pair is left as is.
	/// </summary>
	public void DeactivateButton(bool value)
	{
		shine.gameObject.SetActive(value);
		hintActive.gameObject.SetActive(value);
		hintDisabled.gameObject.SetActive(value);
		bottleGray.gameObject.SetActive(value);
	}

	public void DeactivateButtonSkip(bool value)
	{
		shine.gameObject.SetActive(value);
		skipActive.gameObject.SetActive(value);
		skipDisabled.gameObject.SetActive(value);
		bottleGray.gameObject.SetActive(value);
	}
}
