/*
 * Turns the target about z by a set angle, counting what it has turned so far so that the steps,
 * each a share of the angle still left, add up to exactly that angle.
 */
using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Turns the target by angle degrees about the screen axis (z).
	/// </summary>
	public class RotateBy : Action
	{
		private float _angle;
		private float _turned;

		public static Action Create(float duration, float angle)
		{
			return new RotateBy { Duration = duration, _angle = angle };
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			_turned = 0;
		}

		protected override void Update(float part)
		{
			// For example, 90 degrees over 1 s in two 0.5 s steps turns 45 degrees, then the 45
			// left.
			float turn = (_angle - _turned) * part;
			_turned += turn;
			Vector3 angles = Target.transform.eulerAngles;
			Target.transform.eulerAngles = new Vector3(angles.x, angles.y, angles.z + turn);
		}
	}
}
