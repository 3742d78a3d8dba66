namespace Actions
{
	/// <summary>
	/// Fades the target's SpriteRenderer, Image and CanvasGroup (whichever it has) out to zero
	/// alpha. Only the alpha changes: DraggableItem later brings such objects back by setting their
	/// colour to white.
	/// </summary>
	public class FadeOut : Action
	{
		public static Action Create(float duration)
		{
			return new FadeOut { Duration = duration };
		}

		protected override void Update(float part)
		{
			FadeIn.Fade(Target, 0f, part);
		}
	}
}
