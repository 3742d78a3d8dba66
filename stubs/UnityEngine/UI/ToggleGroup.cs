// Stand-in for Unity's ToggleGroup (UnityEngine.UI): holds its toggles; one switched on switches the others off.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class ToggleGroup : Behaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
	}
}
