/*
 * A three-click close-up: each method sets its own flag, the first two step the oar sprite from 1
 * to 2 to 3, and the third destroys the tool item and closes the zoom. No method checks the
 * earlier flags.
 */
using DG.Tweening;
using UnityEngine;

public class ZT_oar : ZoomBase
{
    private void Start()
    {
        base.Start();
    }

    public void FirstClickOnOar()
    {
        base.Gamepoint.Check("loc18_zt_oar_first_click");
        base.FadeOut("zt_oar_1", 0.5f);
        base.FadeIn("zt_oar_2", 0.5f);
    }

    public void SecondClickOnOar()
    {
        base.Gamepoint.Check("loc18_zt_oar_second_click");
        base.FadeOut("zt_oar_2", 0.5f);
        base.FadeIn("zt_oar_3", 0.5f);
    }

    public void ThirdClickOnOar()
    {
        base.Gamepoint.Check("loc18_zt_oar_third_click");
        this.ZoomToolItem.DestroyItem();
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
    }
}
