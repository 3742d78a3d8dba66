using System;
using UnityEngine;

/// <summary>
/// Dress-crafting table. The dress design, the fabric and the rose fabric are placed in any order;
/// once all three are in, the crafting game opens, and its win hands the dress out in Loc_09.
/// </summary>
public class Loc_09_MG_DressCrafting : MinigameBase
{
    [SerializeField]
    private GameObject _mgController;

    private void Start()
    {
        base.Start();
        // On return to a table whose three items are in but whose game is not won, the game opens
        // again without asking for any item.
        StartMG();
    }

    public void UseDressDesign()
    {
        if (CursorItem("Item_dressDesign"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc09_MG_DressCrafting_used_Item_dressDesign");
            StartMG();
        }
        else if (!Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_dressDesign"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc09_MG_DressCrafting_use_Item_dressDesign");
        }
    }

    public void UseFabric()
    {
        if (CursorItem("Item_fabric"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc09_MG_DressCrafting_used_Item_fabric");
            StartMG();
        }
        else if (!Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_fabric"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc09_MG_DressCrafting_use_Item_fabric");
        }
    }

    public void UseRoseFabric()
    {
        if (CursorItem("Item_rose_fabric"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc09_MG_DressCrafting_used_Item_rose_fabric");
            StartMG();
        }
        else if (!Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_rose_fabric"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc09_MG_DressCrafting_use_Item_rose_fabric");
        }
    }

    /// <summary>
    /// True while the three items are in and the game is not won yet.
    /// </summary>
    private bool Playing()
    {
        return Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_dressDesign") && Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_fabric")
            && Gamepoint.Checked("loc09_MG_DressCrafting_used_Item_rose_fabric") && !Gamepoint.Checked("loc09_MG_DressCrafting_WIN");
    }

    /// <summary>
    /// Called after every item use; the game's controller opens the game itself when it is switched
    /// on.
    /// </summary>
    private void StartMG()
    {
        if (Playing())
        {
            _mgController.SetActive(true);
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // While the game runs, the charged skip ends it as won, as the other mini-games' hints do.
        // The win's flag stops a later press from ending it again.
        if (Application.loadedLevelName == "Loc_09_MG_DressCrafting" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null && Playing())
        {
            _mgController.GetComponentInChildren<BaseMGController>().EndMG();
        }
    }
}
