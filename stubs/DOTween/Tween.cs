// Small working replacement for DOTween's Tween, Tweener, TweenCallback and LoopType: a tween moves one
// value from the value it reads when it starts to its end value over the stand-in's frame time.
using System;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>DOTween's number for Yoyo; loop type 0 (DOTween's Restart) jumps back to the start value.</summary>
	public enum LoopType
	{
		Yoyo = 1
	}

	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenCallback onComplete;
		internal bool active = true;
		float elapsed;
		bool started;

		internal Tween(UnityEngine.Object target, float duration)
		{
			this.target = target;
			this.duration = duration;
		}

		// Reads the start value.
		internal abstract void Startup();
		// Sets the value at eased position t (0 = start, 1 = end).
		internal abstract void Apply(float t);

		internal void Update(float deltaTime)
		{
			if (!target)
			{
				active = false;
				return;
			}
			if (!started)
			{
				Startup();
				started = true;
			}
			elapsed += deltaTime;
			if (duration <= 0 || (loops >= 0 && elapsed >= duration * loops))
			{
				Complete();
				return;
			}
			int loop = (int)(elapsed / duration);
			float t = (elapsed - loop * duration) / duration;
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
				t = 1 - t;
			// DOTween's default ease, OutQuad.
			Apply(t * (2 - t));
		}

		// Sets the value where the tween ends, stops it and calls OnComplete.
		internal void Complete()
		{
			active = false;
			if (!target)
				return;
			if (!started)
			{
				Startup();
				started = true;
			}
			Apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0 : 1);
			if (onComplete != null)
				onComplete();
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
		{
		}
	}

	// A tweener of one value of type T between the start value and endValue.
	internal class TweenerCore<T> : Tweener
	{
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly T endValue;
		T startValue;

		internal TweenerCore(UnityEngine.Object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T endValue, float duration)
			: base(target, duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.lerp = lerp;
			this.endValue = endValue;
			TweenManager.Add(this);
		}

		internal override void Startup()
		{
			startValue = getter();
		}

		internal override void Apply(float t)
		{
			if (t >= 1)
				setter(endValue);
			else if (t <= 0)
				setter(startValue);
			else
				setter(lerp(startValue, endValue, t));
		}
	}
}
