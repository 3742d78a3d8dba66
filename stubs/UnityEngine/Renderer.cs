// Stand-in for Unity's Renderer and SpriteRenderer: they keep the flags, sorting, colour and sprite
// that scripts set and read; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Renderer()
		{
			enabled = true;
			sortingLayerName = "Default";
		}

		public bool enabled { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public SpriteRenderer()
		{
			color = Color.white;
		}

		public Color color { get; set; }
		public Sprite sprite { get; set; }
	}
}
