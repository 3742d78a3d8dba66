/*
 * Base for zoom views. Start caches the GamepointManager and subscribes Hint, which does nothing
 * here, to the hint controller's event. Subclasses get helpers to find an action zone by name,
 * fade named location images in or out with DOTween, test which inventory item is held, and close
 * the zoom after a timer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 618

public class ZoomBase : MonoBehaviourEx
{
    public ZoomType Type;

    [HideInInspector]
    public GamepointManager Gamepoint = GamepointManager.Instance;

    [HideInInspector]
    public System.Collections.Generic.List<ZoomSwitcher> ConnectedZoomSwitchers;

    [HideInInspector]
    public UIInventoryItem ZoomToolItem;

    [SerializeField]
    public Button.ButtonClickedEvent _zoomFinishedActions;

    public void Start()
    {
        Debug.Log("zoom " + name);

        // Reads Instance again, since the field initializer reads it when the component is
        // created.
        Gamepoint = GamepointManager.Instance;

        // Removing before adding keeps one subscription even if AddHintEvent ran earlier.
        UIHintController.Instance.HintEvent -= Hint;
        UIHintController.Instance.HintEvent += Hint;
    }

    protected virtual void Hint(object sender, System.EventArgs e)
    {
        
    }

    protected ActionZoneBase Zone(string name)
    {
        GameObject zone = null;
        // There is no break, so with duplicate names the last match wins; null entries are skipped
        // and no match returns null.
        foreach (var z in LocationBase.Instance._zonesInScene)
            if (z != null && z.name == name)
                zone = z;

        if (zone != null)
            return zone.GetComponent<ActionZoneBase>();

        return null;
    }

    protected void FadeIn(string imgName, float length)
    {
        foreach (var img in LocationBase.Instance.imagesList)
            if (img != null && img.gameObject.name == imgName)
            {
                // Child renderers are enabled before fading to full alpha; only the first image
                // with that name is handled.
                foreach (var child in img.GetComponent<ImageVisibility>().imagesList)
                {
                    child.enabled = true;
                    child.DOFade(1, length);
                }
                if(img.GetComponent<ImageVisibility>().image)
                {
                    img.GetComponent<ImageVisibility>().image.enabled = true;
                    img.GetComponent<SpriteRenderer>().DOFade(1, length);
                }
                break;
            }
    }

    protected void FadeOut(string imgName, float length)
    {
        foreach (var img in LocationBase.Instance.imagesList)
        {
            var i = img;
            if (i != null && i.gameObject.name == imgName)
            {
                foreach (var child in i.GetComponent<ImageVisibility>().imagesList)
                    child.DOFade(0, length).OnComplete(() => child.enabled = false);
                i.gameObject.GetComponent<SpriteRenderer>().DOFade(0, length).OnComplete(() =>
                {
                    if(i.GetComponent<ImageVisibility>().image)
                        i.GetComponent<ImageVisibility>().image.enabled = false;
                });
                break;
            }
        }
    }

    protected bool CursorItem(string name)
    {
        // False when nothing is held or the held item has another name.
        if (UIController.Instance.UIInventoryController.CurrentPickedObject != null && UIController.Instance.UIInventoryController.CurrentPickedObject.name == name)
            return true;

        return false;
    }

    public void AddHintEvent()
    {
        UIHintController.Instance.HintEvent += Hint;
    }

    public void DelHintEvent()
    {
        UIHintController.Instance.HintEvent -= Hint;
        UIHintController.Instance.DeleteHint();
    }

    protected void ClozeZoom()
    {
        // The hint handler is removed at once, while the close waits for the timer.
        UIHintController.Instance.HintEvent -= Hint;
        AddTimer(1, () => UIController.Instance.UiZoomController.ButtonCloseZoom());
    }
}
