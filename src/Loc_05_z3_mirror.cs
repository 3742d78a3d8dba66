/*
 * Mirror zoom in Loc_05, where the silver powder is applied. The first visit fades in z3_words
 * once. Applying the powder consumes it, locks input, plays the powder clip and closes the zoom
 * after 5 seconds. If the mirror piece has already been used, the portal opens at 3.5 seconds,
 * with the same steps as Loc_05.UseItemMirror.
 */
using UnityEngine;
using System;

public class Loc_05_z3_mirror : ZoomBase
{

    //Anim
    [SerializeField]
    private Animator _animation;

    [SerializeField]
    private Animator _animationSilverPowder;

    //Particle
    [SerializeField]
    private ParticleSystem _particle;

    /// <summary>
    /// Turns the particle object on or off.
    /// </summary>
    public void ParticleEnable(bool enable)
    {
        _particle.gameObject.SetActive(enable);
    }

    void Start()
    {
        base.Start();

        // The flag is set right after the fade, so the words appear only on the first visit.
        if (!Gamepoint.Checked("loc05_zm03_WowMirror"))
        {
            FadeIn("z3_words", 0.5f);
            Gamepoint.Check("loc05_zm03_WowMirror");
        }
    }

    public void UseItemSilverPowder()
    {

        if (CursorItem("Item_silverPowder"))
        {

            Gamepoint.Check("loc05_used_Item_silverPowder");

            _animationSilverPowder.enabled = true;
            _animationSilverPowder.Play("Loc_05_zm_3_SilverPowder");
            UIController.Instance.controlEnabled = false;
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            AudioManager.Instance.CreateSoundAudioSource("audio/loc_05_use_sliver_powder", 0.8f);

            // Mirror piece already used, so the powder completes the portal. In the other order
            // Loc_05.UseItemMirror opens it instead.
            if (Gamepoint.Checked("loc05_used_Item_mirror_puzzle_part"))
            {

                AddTimer(3.5f, () =>
                {
                    AudioManager.Instance.CreateSoundAudioSource("audio/Location_5_portal_activate", 0.8f);

                    UIController.Instance.controlEnabled = true;
                    Gamepoint.Check("loc05_Go_portal_light");
                    _animation.Play("Loc_05_PortalOpen");
                    UIController.Instance.pathfind.MakeLocationAvaliable("Loc_07");
                    FadeIn("cristal", 0.5f);
                    FadeIn("mirrorportal1", 1f);
                });

            }

            // Runs whether or not the portal opened; input comes back and the zoom closes 5
            // seconds after the powder is used.
            AddTimer(5f, () =>
            {

                UIController.Instance.controlEnabled = true;
                UIController.Instance.UiZoomController.ButtonCloseZoom();
            });
        }
        else if (!Gamepoint.Checked("loc05_used_Item_silverPowder"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_use_Item_silverPowder");
        }
    }

    /// <summary>
    /// Gives an inventory hint while the powder is held and unused; otherwise it shows the
    /// close-zoom line.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
        if (Gamepoint.Checked("loc06_ZT_Bride_add_Item_silverPowder") && !Gamepoint.Checked("loc05_used_Item_silverPowder"))
        {
            UIHintController.Instance.HintInventory("Item_silverPowder", "USE_SilverPowder");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
