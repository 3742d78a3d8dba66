/*
 * Sets up the Loc_09 scene and chooses its hint. Start runs the base setup, starts looping
 * background and ambience sounds after a short timer, and switches the UI canvas to
 * screen-space-camera rendering. If the dress-crafting puzzle is won but the dress has not been
 * given yet, it adds the dress half a second later. Hint acts only in this scene with no zoom
 * open: it walks an ordered chain of game-point checks and shows the first matching target,
 * falling back to the map hint.
 */
using System;
using UnityEngine;

public class Loc_09 : LocationBase
{
    private void Start()
    {
        base.Start();
        AddTimer(0.05f, delegate
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_09_back", 0f, 0f, 0f, 1f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_squeak", 20f, 30f, 0f, 10f, 1f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20f, 30f, 0f, 10f, 1f);
        });

        UIController.Instance.canvas.renderMode = RenderMode.ScreenSpaceCamera;

        if (Gamepoint.Checked("loc09_MG_DressCrafting_WIN") & !Gamepoint.Checked("AddingItemAfterHoMg_Item_dress"))
        {
            AddTimer(0.5f, delegate
            {
                AddingItemAfterHoMg("Item_dress", "loc09_ADD_item_Dress");
            });
        }
    }

    public void AddItemWine()
    {
        this.Gamepoint.Check("loc09_add_Item_wine");
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Order matters because the first true branch wins, so earlier steps take priority. For
        // example, with the wine added but the banknote not taken, the hint goes to zn_1 whatever
        // else is done.
        if (Application.loadedLevelName == "Loc_09" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            if (!Gamepoint.Checked("loc09_add_Item_wine"))
            {
                UIHintController.Instance.Hint("ITEM_wine");
            }
            else if (!Gamepoint.Checked("loc09_zm01_add_Item_banknote"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc08_zm01_add_Item_mitten") && !Gamepoint.Checked("loc09_zm01_used_Item_mitten"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc09_zm01_used_Item_mitten") && !Gamepoint.Checked("loc09_zm01_add_Item_towel"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc07_zm03_add_item_BrideEmblem") && !Gamepoint.Checked("loc09_zm02_used_Item_brideEmblem"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc09_zm02_used_Item_brideEmblem") && !Gamepoint.Checked("loc09_zm02_add_Item_ringBox"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (!Gamepoint.Checked("loc09_zm03_add_Item_wateringPotEmpty"))
            {
                // This branch fires whenever the watering pot has not been taken, ahead of the
                // nailfile and puzzle steps below.
                UIHintController.Instance.Hint("zn_3");
            }            
            else if (Gamepoint.Checked("loc08_zm01_add_Item_nailfile") && !Gamepoint.Checked("loc09_zm03_used_Item_nailfile"))
            {
                UIHintController.Instance.Hint("zn_3");
            }
            else if (Gamepoint.Checked("loc09_zm03_used_Item_nailfile") && !Gamepoint.Checked("loc09_zm03_add_Item_cord"))
            {
                UIHintController.Instance.Hint("zn_3");
            }
            else if (Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_dressDesign") && Gamepoint.Checked("loc05_MG_Books_add_Item_rose_fabric") && !Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_rose_fabric"))
            {
                // The fabric steps come up only after the dress design is used. Before that, the
                // design branch below points to the same target.
                UIHintController.Instance.Hint("GO_MG_ShopDoor");
            }
            else if (Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_dressDesign") && Gamepoint.Checked("loc07_zm01_add_item_fabric") && !Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_fabric"))
            {
                UIHintController.Instance.Hint("GO_MG_ShopDoor");
            }
            else if (Gamepoint.Checked("loc07_zm02_add_item_dressDesign") && !Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_dressDesign"))
            {
                UIHintController.Instance.Hint("GO_MG_ShopDoor");
            }
            else if (Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_rose_fabric") && Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_fabric") && Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_dressDesign") && !Gamepoint.Checked("loc09_MG_DressCrafting_WIN"))
            {
                UIHintController.Instance.Hint("GO_MG_ShopDoor");
            }
            else
            {
                // When no branch matches, for example because a needed item is not yet held, the
                // hint points to the map instead.
                MapHint.HintMap("Loc_09");
            }
        }
    }
}
