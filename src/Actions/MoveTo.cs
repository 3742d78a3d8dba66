using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Moves the target to a world position.
	/// </summary>
	public class MoveTo : Action
	{
		private Vector3 _position;

		public static Action Create(float duration, Vector3 position)
		{
			return new MoveTo { Duration = duration, _position = position };
		}

		protected override void Update(float part)
		{
			Target.transform.position = Towards(Target.transform.position, _position, part);
		}
	}
}
