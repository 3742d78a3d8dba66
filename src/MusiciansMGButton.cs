/*
 * Shows this object's sprite while the pointer is over it and hides the sprite when the pointer
 * leaves, as a hover highlight.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MusiciansMGButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
