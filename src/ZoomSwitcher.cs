/*
 * An action zone that registers itself with its ZoomBase at Start and opens that zoom on click.
 * Holding an item turns the click into a drop; otherwise the zone method runs and the zoom opens
 * only if the zone is active and control is enabled.
 */
using UnityEngine;

public class ZoomSwitcher : ActionZoneBase
{
    [SerializeField]
    private ZoomBase _zoom;

    [SerializeField]
    private bool _withBorder = true;

    public override void Start()
    {
        base.Start();
        _zoom.ConnectedZoomSwitchers.Add(this);
    }

    public override void OnLeftPointerClick()
    {
        if (UIController.Instance.UIInventoryController.CurrentPickedObject != null)
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
            if (glintEnabled)
            {
                glintEnabled = false;
                // The glint key is the scene name joined to this object's name; clearing
                // glintEnabled records it once.
                ProfileManager.Instance.CurrentProfile.checkedGlints.Add(Application.loadedLevelName + name);
            }
            return;
        }

        _zoneMethod.Invoke();
        OnActiveBBT();

        if (glintEnabled)
        {
            glintEnabled = false;
            ProfileManager.Instance.CurrentProfile.checkedGlints.Add(Application.loadedLevelName + name);
        }

        // Only the zoom is gated by Active and controlEnabled; the steps above run regardless.
        if (!Active || !UIController.Instance.controlEnabled) return;

        UIController.Instance.UiZoomController.ZoomTo(_zoom, transform.position, _withBorder);
    }

    protected override void AutoCloseZoom()
    {
        AddTimer(0.5f, () => UIController.Instance.UiZoomController.ButtonCloseZoom());
    }

    protected override void CheckZoneForDisabled()
    {
        // With two disabling gamepoints both checked, i reaches 2 and the zone turns off; an empty
        // list leaves it active.
        int i = 0;
        foreach (var gp in _disableGamepoints)
        {
            foreach (var gc in ProfileManager.Instance.CurrentProfile.checkedGamepoints)
            {
                if (gc == gp)
                {
                    i++;

                    if (i == _disableGamepoints.Count)
                    {
                        if (_autoClose && UIController.Instance.UiZoomController.CurrentOpenedZoom && UIController.Instance.UiZoomController.CurrentOpenedZoom == _zoom)
                        {
                            AutoCloseZoom();
                        }

                        Active = false;
                        if (_activeBBT)
                            ActiveBBT = true;
                    }
                }
            }
        }
    }
}
