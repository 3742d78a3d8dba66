// Small working replacement for DOTween's tween settings and control extensions: OnComplete, SetLoops, Kill.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		// loops -1 repeats forever; Yoyo goes back and forth, the default jumps back to the start value.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		// Stops the tween; with complete it first sets the end value and calls OnComplete. A tween never made
		// (null) is ignored, as DOTween ignores an invalid tween.
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active)
				return;
			if (complete)
				t.Complete();
			else
				t.active = false;
		}
	}
}
