// Stand-in for Unity's ScriptableObject: a data asset that is an Object and nothing more.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject()
		{
		}
	}
}
