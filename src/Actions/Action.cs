using UnityEngine;

namespace Actions
{
	/// <summary>
	/// A timed change of a GameObject, run by MonoBehaviourEx.RunAction: started on its target, then
	/// stepped with each frame's time until done. Each step moves the value by the share of the
	/// distance still left that the step takes of the time still left, so a lone action changes its
	/// value evenly and ends exactly on the end value, while two actions on the same value blend
	/// (UIInventoryItem's ScaleTo 4 and ScaleTo 1 make a pulse that ends at 1).
	/// </summary>
	public abstract class Action
	{
		protected float Duration;
		protected float Elapsed;

		public GameObject Target { get; private set; }

		public virtual bool IsDone
		{
			get { return Elapsed >= Duration; }
		}

		public virtual void StartWithTarget(GameObject target)
		{
			Target = target;
			Elapsed = 0;
		}

		public virtual void Step(float deltaTime)
		{
			float left = Duration - Elapsed;
			float part = deltaTime >= left ? 1f : deltaTime / left;
			Elapsed = deltaTime >= left ? Duration : Elapsed + deltaTime;
			Update(part);
		}

		/// <summary>
		/// Moves the value the given part (0..1) of the way still left to its end value.
		/// </summary>
		protected virtual void Update(float part)
		{
		}

		protected static Vector3 Towards(Vector3 from, Vector3 to, float part)
		{
			return new Vector3(from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part);
		}
	}
}
