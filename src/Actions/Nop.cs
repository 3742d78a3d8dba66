namespace Actions
{
	/// <summary>
	/// Does nothing for a while: a delay inside a Sequence.
	/// </summary>
	public class Nop : Action
	{
		public static Action Create(float duration)
		{
			return new Nop { Duration = duration };
		}
	}
}
