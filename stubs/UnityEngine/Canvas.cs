// Stand-in for Unity's Canvas, RenderMode, CanvasGroup, ICanvasRaycastFilter and
// RectTransformUtility: the canvas settings are kept, nothing is drawn.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceCamera = 1
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public CanvasGroup()
		{
			alpha = 1f;
			interactable = true;
			blocksRaycasts = true;
		}

		public float alpha { get; set; }
		public bool interactable { get; set; }
		public bool blocksRaycasts { get; set; }
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public static class RectTransformUtility
	{
		/// <summary>Screen and local points are the same here.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint;
			return true;
		}
	}
}
