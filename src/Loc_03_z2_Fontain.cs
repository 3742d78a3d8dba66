/*
 * Fountain zoom. The faucet, rake and empty bucket are each used on a hotspot; each use plays an
 * animation, uses up the held item, sets a Gamepoint flag and blocks input for a fixed time.
 * Pickup handlers set more flags, and taking the piano keys also lights up the fountain. The rake
 * and bucket share _animatorRakeNWater, which is switched off again when the filled bucket is
 * taken. Hint reads the flags in a fixed order to choose the suggested action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Loc_03_z2_Fontain : ZoomBase
{
    [SerializeField]
    private Animator _animatorValve;

    [SerializeField]
    private Animator _animatorRakeNWater;

    [SerializeField]
    private ItemBase _itemBucketFull;
    /// <summary>
    /// Список обьектов масштабирования
    /// </summary>
    #region Fields (2)

    [SerializeField]
    private List<GameObject> _gameObjectsZoon;

    [SerializeField]
    private Animator _animatorLightFontamLoc;
    #endregion Fields

    /// <summary>
    /// Выключает отображение всех обьектов у которых галочка SerializeField в GameObjectsZoon
    /// </summary>
    #region Methods (12)

    // Public Methods (11)

    public void ZoomOff()
    {
        // Every listed object is deactivated; an empty list does nothing.
        foreach (GameObject gameObjectZoon in _gameObjectsZoon)
        {
            gameObjectZoon.gameObject.SetActive(false);
        }
    }


    public void AddItemBadFlute()
    {
        Gamepoint.Check("loc03_zm2_add_Item_badFlute");
    }


    public void AddItemZtCleaningFlute()
    {
        Gamepoint.Check("loc03_zm02_add_Item_zt_cleaning_flute");
    }
    public void AddItemPianoKey()
    {
        // i runs from 1 to 6, so light_01 to light_06 fade in.
        for (int i = 1; i < 7; i++)
        {
            FadeIn("light_0" + i, 0.5f);
        }
        _animatorLightFontamLoc.enabled = true;
        _animatorLightFontamLoc.Play("light_FONTAN");
        FadeIn("buttons_light_MG", 0.5f);
        Gamepoint.Check("loc03_zm2_add_Item_piano_keys");
        // Once the piano-key flag is set, Hint moves on to suggesting the minigame until
        // loc03_MG_Fountain_Win is set.
        Gamepoint.Check("loc03_zm2_go_Mg_fontan");
    }

    public void AddItemBucket()
    {
        // Stops the shared rake and water animator once the filled bucket has been taken.
        _animatorRakeNWater.enabled = false;
        Gamepoint.Check("loc03_zm02_add_item_water_bucket_empty_full");

    }
    /// <summary>
    /// Вентиль
    /// </summary>
    public void UseItemValve()
    {
        if (CursorItem("Item_faucet"))
        {
            // The faucet check is nested, so using the faucet a second time does nothing and shows
            // no BBT. The else branch runs only when no faucet is held.
            if (!Gamepoint.Checked("loc03_zm02_used_Item_valve"))
            {
                _animatorValve.enabled = true;
                _animatorValve.Play("Loc_03_zm2_valve");
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc03_zm02_used_Item_valve");
                AudioManager.Instance.CreateSoundAudioSource("audio/use_valve");
                UIController.Instance.controlEnabled = false;
                // Input is blocked for 1.5 seconds after the valve animation starts.
                AddTimer(1.5f, () => UIController.Instance.controlEnabled = true);
            }
        }
        else if (!Gamepoint.Checked("loc03_zm02_used_Item_valve"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm02_USE_valve");
        }

    }

    /// <summary>
    /// Грабли
    /// </summary>
    public void UseItemRake()
    {
        // Same pattern as the valve: it acts once while the rake is held, and shows a BBT only
        // while the rake is unused.
        if (CursorItem("Item_rake"))
        {
            if (!Gamepoint.Checked("loc03_zm02_used_Item_rake"))
            {
                _animatorRakeNWater.enabled = true;
                _animatorRakeNWater.Play("Loc_03_z2_Fontain_Rake");
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc03_zm02_used_Item_rake");
                AudioManager.Instance.CreateSoundAudioSource("audio/use_rake");
                UIController.Instance.controlEnabled = false;
                AddTimer(2.5f, () => UIController.Instance.controlEnabled = true);
            }
        }
        else if (!Gamepoint.Checked("loc03_zm02_used_Item_rake"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm02_use_Item_rake");
        }

    }


    public void UseItemWaterBucket()
    {
        if (CursorItem("Item_water_bucket_empty"))
        {
            _animatorRakeNWater.enabled = true;
            _animatorRakeNWater.Play("Loc_03_z2_Fontain_Bucket");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc03_zm02_used_item_water_bucket_empty");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_water_bucket");
            UIController.Instance.controlEnabled = false;
            // After 3.5 seconds the timer restores input and also auto-clicks the full bucket, so
            // the player gets it without clicking again.
            AddTimer(3.5f, () => { UIController.Instance.controlEnabled = true; AvtoClickItemBucketFul(); });
        }
        else if (!Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm02_use_item_water_bucket_empty");
        }

    }


    public void AvtoClickItemBucketFul()
    {
        _animatorRakeNWater.enabled = false;
        // Sends a left click to the serialized full-bucket ItemBase, which runs its own click
        // handling.
        _itemBucketFull.OnLeftPointerClick();
    }

    public void BBT_buttan()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm02_BBT_buttan");
    }
    public void BBT_water()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc03_zm02_BBT_water");
    }

    protected override void Hint(object sender, System.EventArgs e)
    {

       

        // The branches are tried in order and the first true one wins. The flute comes first, then
        // faucet, rake, piano keys, the minigame, and finally the bucket steps.
        if (!Gamepoint.Checked("loc03_zm02_add_Item_zt_cleaning_flute"))
        {
            UIHintController.Instance.Hint("ITEM_badFlute");
        }
        
        else if (Gamepoint.Checked("loc03_zm1_add_Item_fauset") && !Gamepoint.Checked("loc03_zm02_used_Item_valve"))
        {
            UIHintController.Instance.HintInventory("Item_faucet", "USE_valve");
        }

        else if (Gamepoint.Checked("loc03_zm02_used_Item_valve") && !Gamepoint.Checked("loc03_zm02_used_Item_rake"))
        {
            UIHintController.Instance.HintInventory("Item_rake", "USE_rake");
        }
        else if (Gamepoint.Checked("loc03_zm02_used_Item_rake") && !Gamepoint.Checked("loc03_zm2_add_Item_piano_keys"))
        {
            UIHintController.Instance.Hint("ITEM_Piano_key");
        }
        else if (Gamepoint.Checked("loc03_zm2_add_Item_piano_keys") && !Gamepoint.Checked("loc03_MG_Fountain_Win"))
        {
            UIHintController.Instance.Hint("GO_MG");
        }
        else if(Gamepoint.Checked("loc03_Mirror_Hall_First_time") && Gamepoint.Checked("loc06_add_ItemWaterBucketEmpty") && !Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty"))
        {
            // Needs the Mirror Hall first-visit flag and the empty bucket from loc06. Because of
            // the branch order, it is reached only when no earlier step is pending.
            UIHintController.Instance.HintInventory("Item_water_bucket_empty", "USE_water_bucket");
        }
        else if (Gamepoint.Checked("loc06_add_ItemWaterBucketEmpty") && Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty") && !Gamepoint.Checked("loc03_zm02_add_item_water_bucket_empty_full"))
        {
            // After the bucket has been used, this points at the filled bucket until its pickup
            // flag is set.
            UIHintController.Instance.Hint("ITEM_water_bucket_full");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
    #endregion Methods
}
