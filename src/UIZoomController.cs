using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens one close-up (zoom) at a time over the location and closes it again. The open zoom gets
/// the hints (AddHintEvent, as ZoomBase.Start expects) until it closes (DelHintEvent), the scene
/// behind is darkened with _zoomFader, and the border and close button show as the caller asks.
/// </summary>
public class UIZoomController : MonoBehaviourEx
{
    public Image _zoomFader;

    [SerializeField]
    private GameObject _border;

    [SerializeField]
    private GameObject _closeButton;

    [SerializeField]
    private float _faderAlpha = 0.7f;

    [SerializeField]
    private float _fadeTime = 0.3f;

    public ZoomBase CurrentOpenedZoom { get; private set; }

    /// <summary>
    /// position is where the zoom was opened from (the switcher or the tool item); it is not used,
    /// so the zoom simply appears in its own place.
    /// </summary>
    public void ZoomTo(ZoomBase zoom, Vector3 position, bool withBorder, bool withCloseButton = true)
    {
        // Opening a zoom from inside another one replaces it.
        if (CurrentOpenedZoom != null)
            ButtonCloseZoom();

        CurrentOpenedZoom = zoom;
        zoom.gameObject.SetActive(true);
        zoom.AddHintEvent();
        _border.SetActive(withBorder);
        _closeButton.SetActive(withCloseButton);
        _zoomFader.DOFade(_faderAlpha, _fadeTime);
    }

    /// <summary>
    /// The close button, and what scripts call once a zoom's work is done. Works whatever the
    /// control state; it does not change it. The zoom's _zoomFinishedActions (its closing events
    /// set in the scene) run last.
    /// </summary>
    public void ButtonCloseZoom()
    {
        ZoomBase zoom = CurrentOpenedZoom;
        if (zoom == null)
            return;

        CurrentOpenedZoom = null;
        zoom.DelHintEvent();
        // A zoom tool spawned by UIInventoryItem goes back to the pool and its item is no longer
        // the opened tool; a scene zoom is only hidden (Recycle deactivates either).
        zoom.Recycle();
        if (zoom.ZoomToolItem == UIController.Instance.UIInventoryController.CurrentOpenedZoomTool)
            UIController.Instance.UIInventoryController.CurrentOpenedZoomTool = null;
        _border.SetActive(false);
        _closeButton.SetActive(false);
        _zoomFader.DOFade(0, _fadeTime);
        zoom._zoomFinishedActions.Invoke();
    }

    /// <summary>
    /// Closes the zoom and leaves control disabled, for a scene change or a cutscene that follows.
    /// </summary>
    public void ButtonCloseZoomControlDisabled()
    {
        ButtonCloseZoom();
        UIController.Instance.controlEnabled = false;
    }
}
