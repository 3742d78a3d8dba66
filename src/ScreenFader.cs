/*
 * Fades the CanvasGroup's alpha to 0 or 1 over one second, then runs the optional callback when
 * the tween completes.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ScreenFader : MonoBehaviour
{
	[SerializeField]
	private CanvasGroup _canvasGroup;

	public void FadeOut(Action callback = null)
	{
		_canvasGroup.DOFade(0f, 1f).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
	}

	public void FadeIn(Action callback = null)
	{
		_canvasGroup.DOFade(1f, 1f).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
	}
}
