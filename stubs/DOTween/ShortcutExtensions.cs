// Small working replacement for DOTween's shortcut extensions (core, UI, SpriteRenderer and audio modules):
// each DO… call makes a tweener that moves the property from its current value to the end value.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
		}

		// Turns each angle the short way round, as DOTween's default rotate mode does.
		static float LerpAngle(float a, float b, float t)
		{
			return a + ((((b - a) % 360) + 540) % 360 - 180) * t;
		}

		static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(LerpAngle(a.x, b.x, t), LerpAngle(a.y, b.y, t), LerpAngle(a.z, b.z, t));
		}

		static Tweener Float(Object target, System.Func<float> getter, System.Action<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float>(target, getter, setter, Lerp, endValue, duration);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return Float(target, () => target.volume, v => target.volume = v, endValue, duration);
		}

		public static Tweener DOSetFloat(this AudioMixer target, string floatName, float endValue, float duration)
		{
			return Float(target, () => { float v; return target.GetFloat(floatName, out v) ? v : 0; }, v => target.SetFloat(floatName, v), endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, Lerp, endValue, duration);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			// Takes no snapping argument, unlike DOTween's DOMove, whose optional snapping rounds
			// the moved values to whole numbers.
			return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, Lerp, endValue, duration);
		}

		/// <summary>
		/// Takes no rotate mode, unlike DOTween's DORotate, whose optional mode can also turn the
		/// long way. Here every angle turns the short way.
		/// </summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, LerpAngles, endValue, duration);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v.x, v.y, v.z), LerpAngles, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
		}
	}
}
