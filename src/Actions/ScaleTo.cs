using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Scales the target to a local scale.
	/// </summary>
	public class ScaleTo : Action
	{
		private Vector3 _scale;

		public static Action Create(float duration, Vector3 scale)
		{
			return new ScaleTo { Duration = duration, _scale = scale };
		}

		protected override void Update(float part)
		{
			Target.transform.localScale = Towards(Target.transform.localScale, _scale, part);
		}
	}
}
