// Stand-in for Unity's KeyCode: the keys src uses (H and F1), with Unity's numbers.
namespace UnityEngine
{
	public enum KeyCode
	{
		H = 104,
		F1 = 282
	}
}
