// Stand-in for Unity's GridLayoutGroup (UnityEngine.UI): keeps the cell size; lays nothing out.
namespace UnityEngine.UI
{
	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize { get; set; }
	}
}
