// Small working replacement for DOTween's tween manager: updates every live tween once a frame from the
// engine stand-in's Host.AfterUpdate and drops them all when the host resets the world.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();

		static TweenManager()
		{
			Host.AfterUpdate += Update;
			Host.Resetting += Clear;
		}

		internal static void Add(Tween tween)
		{
			tweens.Add(tween);
		}

		static void Update(float deltaTime)
		{
			// Tweens added by callbacks during this pass start on the next update.
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.active)
					tween.Update(deltaTime);
			}
			tweens.RemoveAll(tween => !tween.active);
		}

		static void Clear()
		{
			foreach (Tween tween in tweens)
				tween.active = false;
			tweens.Clear();
		}
	}
}
