// Stand-in for Unity's script attributes (SerializeField, HideInInspector, RequireComponent,
// ContextMenu, CreateAssetMenu, Range): markers with their arguments, nothing reads them here
// except SerializeField.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public Type m_Type0;
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
			menuItem = itemName;
		}

		public readonly string menuItem;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

		public readonly float min;
		public readonly float max;
	}
}
