/*
 * Runs a hidden-object scene of twelve item-to-spot pairs. Each USE handler requires its item on
 * the cursor and its flag unset, then sets the flag, calls Use on the picked object, fades in any
 * changed scene art and calls ShowHideInventoryItemByName with the item's name. Hint follows the
 * same order and points at ItemsForInventory[i] and _actionZones[i] for the first unset flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class Loc_20_HO1 : HODrag
{
    #region Properties

    /// <summary>
    /// Hint targets, where index i must line up with ItemsForInventory[i] and the i-th flag in
    /// Hint; a list with fewer than twelve entries would throw once hints reach a missing index.
    /// </summary>
    [SerializeField]
    private List<Transform> _actionZones;

    #endregion

    #region Method

    public void USEgarterOnShtora()
    {
        // The flag check turns a second drop of the same item into a no-op.
        if (CursorItem("garter")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_garter_on_shtora"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_garter_on_shtora");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // The raised curtain and its shadow fade in while the lowered curtain fades out.
            FadeIn("shtora-up", 0.5f);
            FadeIn("shtora-up_S", 0.5f);
            FadeOut("shtora-down", 0.5f);
            ShowHideInventoryItemByName("garter");
        }
    }

    public void USEpumpOnBall()
    {
        if (CursorItem("pump")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_pump_on_ball"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_pump_on_ball");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // Swaps the flat ball art for the inflated one.
            FadeIn("bal-2_Nadut", 0.5f);
            FadeOut("bal-2_Sdut", 0.5f);
            ShowHideInventoryItemByName("pump");
        }
    }

    public void USEbeadsOnBusi()
    {
        if (CursorItem("beads")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_beads_on_busi"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_beads_on_busi");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // Only the new art is faded in here; nothing is faded out.
            FadeIn("busi-1", 0.5f);
            ShowHideInventoryItemByName("beads");
        }
    }

    public void USEdiceOnKosti()
    {
        if (CursorItem("dice")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_dice_on_kosti"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_dice_on_kosti");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            FadeIn("kost", 0.5f);
            ShowHideInventoryItemByName("dice");
        }
    }

    public void USEcreamOnKoffee()
    {
        if (CursorItem("cream")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_cream_on_koffee"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_cream_on_koffee");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();

            // Cream changes no scene art here; pen, wiper and broom are handled the same way.
            ShowHideInventoryItemByName("cream");
        }
    }

    public void USEpenOnBumaga()
    {
        if (CursorItem("pen")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_pen_on_bumaga"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_pen_on_bumaga");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            ShowHideInventoryItemByName("pen");
        }
    }

    public void USEwiperOnGryazStekl()
    {
        if (CursorItem("wiper")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_wiper_on_gryaz_stekl"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_wiper_on_gryaz_stekl");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            ShowHideInventoryItemByName("wiper");
        }
    }

    public void USEscarfOnVeshalka()
    {
        if (CursorItem("scarf")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_scarf_on_veshalka"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_scarf_on_veshalka");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // The scarf and its shadow fade in together.
            FadeIn("sharf", 0.5f);
            FadeIn("sharf_S", 0.5f);
            ShowHideInventoryItemByName("scarf");
        }
    }

    public void USEstickersOnChemod()
    {
        if (CursorItem("stickers")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_stickers_on_chemod"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_stickers_on_chemod");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            FadeIn("chemod_Nakl", 0.5f);
            ShowHideInventoryItemByName("stickers");
        }
    }

    public void USErabbitEarOnZayac()
    {
        if (CursorItem("rabbit_ear")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_rabbit_ear_on_zayac"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_rabbit_ear_on_zayac");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // Ear and shadow fade in, as with the scarf.
            FadeIn("zayac_uho", 0.5f);
            FadeIn("zayac_uho_S", 0.5f);
            ShowHideInventoryItemByName("rabbit_ear");
        }
    }

    public void USEsteeringWheelOnRul()
    {
        if (CursorItem("steering_wheel")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_steering_wheel_on_rul"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_steering_wheel_on_rul");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // Steering wheel art only; no shadow sprite is faded.
            FadeIn("rul", 0.5f);
            ShowHideInventoryItemByName("steering_wheel");
        }
    }

    public void USEbroomOnPautina()
    {
        if (CursorItem("broom")
            && !GamepointManager.Instance.Checked("loc20_ho01_use_broom_on_pautina"))
        {
            GamepointManager.Instance.Check("loc20_ho01_use_broom_on_pautina");
            UIController.Instance.UIInventoryController.CurrentPickedObject.Use();
            // Last of the twelve steps; its flag is the final one Hint checks.
            ShowHideInventoryItemByName("broom");
        }
    }
    #endregion

    #region Hints

    protected override void Hint(object sender, EventArgs e)
    {
        // base.Hint runs first, then at most one HO hint. With all twelve flags set, no branch
        // matches and only the base call has effect.
        base.Hint(sender, e);

        if (!Gamepoint.Checked("loc20_ho01_use_garter_on_shtora"))
        {
            // Example: with garter and pump done, the beads branch is the first to match and
            // points at index 2.
            UIHintController.Instance.HintHO(ItemsForInventory[0].name,
                _actionZones[0].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_pump_on_ball"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[1].name,
                _actionZones[1].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_beads_on_busi"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[2].name,
                _actionZones[2].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_dice_on_kosti"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[3].name,
                _actionZones[3].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_cream_on_koffee"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[4].name,
                _actionZones[4].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_pen_on_bumaga"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[5].name,
                _actionZones[5].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_wiper_on_gryaz_stekl"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[6].name,
                _actionZones[6].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_scarf_on_veshalka"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[7].name,
                _actionZones[7].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_stickers_on_chemod"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[8].name,
                _actionZones[8].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_rabbit_ear_on_zayac"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[9].name,
                _actionZones[9].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_steering_wheel_on_rul"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[10].name,
                _actionZones[10].name);
        }
        else if (!Gamepoint.Checked("loc20_ho01_use_broom_on_pautina"))
        {
            UIHintController.Instance.HintHO(ItemsForInventory[11].name,
                _actionZones[11].name);
        }
    }

    #endregion
}
