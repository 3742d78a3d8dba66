/*
 * Zoom with fireflies guarding vines. Using herbicide once stops the firefly animator, fades each
 * firefly out by name, plays the herbicide animation, uses up the item and blocks input. After
 * 3.05 seconds input returns and the particle system stops emitting. Taking the faucet afterwards
 * sets the flag that Hint checks after the herbicide flag.
 */
using UnityEngine;

public class Loc_03_z2_Fontain_mini : ZoomBase
{
    /// <summary>
    /// Жучки
    /// </summary>
    #region Fields (4)

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private Animator _animatorFireflies;

    [SerializeField]
    private ParticleSystem _particle;

    [SerializeField]
    private GameObject[] _fireflies = new GameObject[3];

    #endregion Fields

    /// <summary>
    /// Гербицид на жучики
    /// </summary>
    #region Methods (4)

    // Public Methods (3)

    public void UseItemHerbicide()
    {
        if (CursorItem("Item_herbicide"))
        {
            // The nested flag check means a second herbicide use does nothing and shows no BBT.
            if (!Gamepoint.Checked("loc03_zm01_used_Item_herbicide"))
            {
                _animatorFireflies.enabled = false;
                for (int i = 0; i < _fireflies.Length; i++)
                {
                    // Each firefly is faded by its GameObject name. The loop follows the
                    // serialized array length, not the default of 3.
                    FadeOut(_fireflies[i].name, 0.5f);
                }
                _animator.enabled = true;
                _animator.Play("Loc_03_zm1_Herbicide");
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc03_zm01_used_Item_herbicide");
                AudioManager.Instance.CreateSoundAudioSource("audio/use_herbicide");
                UIController.Instance.controlEnabled = false;
                // Only emission is switched off, so particles already emitted can finish their
                // lifetime instead of vanishing.
                AddTimer(3.05f, () => { UIController.Instance.controlEnabled = true; _particle.enableEmission = false; });
            }
        }
        else if (!Gamepoint.Checked("loc03_zm01_used_Item_herbicide"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm01_BBT_pricklyVines");
        }
    }


    public void AddItemFauset()
    {
        Gamepoint.Check("loc03_zm1_add_Item_fauset");
    }

    public void EndAnim()
    {

    }

    protected override void Hint(object sender, System.EventArgs e)
    {
        // The herbicide hint waits until herbicide has been taken in the music room minigame.
        if (Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_Herbicide") && !Gamepoint.Checked("loc03_zm01_used_Item_herbicide"))
        {
            UIHintController.Instance.HintInventory("Item_herbicide", "USE_item_herbicide");
        }
        //лиана открылась + жучки скрылись
        ///клик лиама-> кран
        else if (Gamepoint.Checked("loc03_zm01_used_Item_herbicide") && !Gamepoint.Checked("loc03_zm1_add_Item_fauset"))
        {
            UIHintController.Instance.Hint("ITEM_fauset");
        }
        ///выйти по ESC
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
    #endregion Methods
}
