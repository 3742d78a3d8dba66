/*
 * Flowers zoom. Watering with the full bucket swaps the dried and closed flowers for opened ones,
 * reveals the hand and violin, plays the watering animation, uses up the bucket and blocks input
 * for about three seconds. Each pickup handler then sets a Gamepoint flag and stops the animator.
 * Hint reads those same flags in order to point at the next step.
 */
using UnityEngine;
using System;

public class Loc_03_z1_Flowers : ZoomBase
{
    /// <summary>
    /// Анимации
    /// </summary>
    #region Fields (1)

    [SerializeField]
    private Animator _animator;

    #endregion Fields

    /// <summary>
    /// Кликает на ключ дверь пианино
    /// </summary>
    #region Methods (3)

    // Public Methods (3)

    public void ITEM_z1_pianokey()
    {
        // Once this flag is set, Hint stops pointing at the piano key.
        Gamepoint.Check("loc03_zm1_item_piano_key");
    }

    public void AddItemMusicViolin()
    {
        // Turning the animator off stops it from driving the scene objects after an instrument has
        // been taken.
        _animator.enabled = false;

        Gamepoint.Check("loc03_zm1_add_Item_music_violin");

    }


    /// <summary>
    /// Кликает на аниме руки
    /// </summary>
    public void AddItemMusicHand()
    {
        _animator.enabled = false;

        Gamepoint.Check("loc03_zm1_add_Item_music_hand");
    }
    #endregion Methods

    /// <summary>
    /// Лейка: клик на полив цветов
    /// </summary>
    #region Methods (3)

    // Public Methods (2)

    public void UseItemWaterBucketFull()
    {
        // The flag guard lets watering happen only once; using the full bucket again leaves the
        // scene as it is.
        if (CursorItem("Item_water_bucket_full") && !Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full")) {
            FadeOut("flowers_dried", 0.5f);
            FadeOut("flowers_closed", 0.5f);
            FadeIn("flowers_opened", 0.5f);
            FadeIn("hand", 0.5f);
            FadeIn("z1_violin", 0.5f);
            FadeIn("violin", 0.5f);
            FadeIn("z1_hand", 0.5f);
            FadeIn("z1_flowers_opened", 0.5f);
            _animator.enabled = true;
            _animator.Play("Loc_03_zm1_Water");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc03_zm01_used_Item_water_bucket_full");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_water_bucket_full");
            UIController.Instance.controlEnabled = false;
            // Input stays blocked for 3.02 seconds. EndAnim also re-enables control, so whichever
            // of the two runs first gives control back.
            AddTimer(3.02f, () => UIController.Instance.controlEnabled = true);
        }
        // Herbicide is handed back with a BBT. For any other cursor state, the carnation BBT shows
        // only while the flowers are unwatered, so right after a successful watering nothing else
        // is shown, because the flag was just set.
        if (CursorItem("Item_herbicide"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
            UIController.Instance.UIBBTController.ShowBBT("id_Loc03_zm01_not_kherb");
        }
        else if (!Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm01_BBT_carnationFlower");
        }
    }



    public void EndAnim()
    {
        UIController.Instance.controlEnabled = true;
    }

    /// <summary>
    /// The branches are tried in order and only the first true one hints: piano key, watering,
    /// violin, hand, then the close-zoom BBT.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {

        //Клик- пианино ключ
        if (!Gamepoint.Checked("loc03_zm1_item_piano_key"))
        {
            UIHintController.Instance.Hint("ITEM_z1_pianokey");
        }
        //флаг поливается -> рука, скрипка
        else if (Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty") && !Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full"))
        {
            // The watering hint waits until the empty bucket has been used in the fountain zoom.
            UIHintController.Instance.HintInventory("Item_water_bucket_full", "USE_ItemWaterBucketFull_1");
        }
        ///клик- скрипка
        else if (Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full") && !Gamepoint.Checked("loc03_zm1_add_Item_music_violin"))
        {
            UIHintController.Instance.Hint("ITEM_music_violin");
        }
        ///клик рука
        else if (Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full") && !Gamepoint.Checked("loc03_zm1_add_Item_music_hand"))
        {
            UIHintController.Instance.Hint("ITEM_music_hand");
        }
        ///выйти по ESC
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
    #endregion Methods
}
