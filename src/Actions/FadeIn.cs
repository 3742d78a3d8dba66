using UnityEngine;
using UnityEngine.UI;

namespace Actions
{
	/// <summary>
	/// Fades the target's SpriteRenderer, Image and CanvasGroup (whichever it has) in to full
	/// alpha from the alpha they have. Only the alpha changes; nothing is enabled or activated.
	/// </summary>
	public class FadeIn : Action
	{
		public static Action Create(float duration)
		{
			return new FadeIn { Duration = duration };
		}

		protected override void Update(float part)
		{
			Fade(Target, 1f, part);
		}

		internal static void Fade(GameObject target, float alpha, float part)
		{
			SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				Color color = sprite.color;
				color.a += (alpha - color.a) * part;
				sprite.color = color;
			}
			Image image = target.GetComponent<Image>();
			if (image != null)
			{
				Color color = image.color;
				color.a += (alpha - color.a) * part;
				image.color = color;
			}
			CanvasGroup group = target.GetComponent<CanvasGroup>();
			if (group != null)
			{
				group.alpha += (alpha - group.alpha) * part;
			}
		}
	}
}
