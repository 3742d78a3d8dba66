/*
 * In Awake, applies the set sorting order and layer to the assigned renderer, if any.
 */
using UnityEngine;

public class SortingRenderer : MonoBehaviour
{
    public Renderer renderer;
    public int sortingOrder;
    public string sortingLayerName = "Default";

    void Awake()
    {
        if (renderer != null)
        {
            renderer.sortingOrder = sortingOrder;
            renderer.sortingLayerName = sortingLayerName;
        }
    }
}
