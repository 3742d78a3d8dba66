using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop-door puzzle: the shards and the two handle pieces are dropped into place; once every piece
/// is placed the door is mended, which opens the dress shop.
/// </summary>
public class DressShopDoorMGController : BaseMGController
{
    [SerializeField]
    private List<DressShopDoorMGItem> _items;

    /// <summary>
    /// Handle slots still free; a handle piece claims one when it snaps in.
    /// </summary>
    public bool isLeftAvaible = true;
    public bool isRightAvaible = true;

    public static DressShopDoorMGController Instance
    {
        get;
        private set;
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        StartMG();
    }

    public override void StartMG()
    {
        UIController.Instance.UIMGController.IsStandartMG = true;
        UIController.Instance.UIMGController.MinigameEnter(MinigameBase.Instance.HelpText, EndMG, 4);
    }

    public bool IsLeftHandleAvaible()
    {
        return isLeftAvaible;
    }

    public bool IsRightHandleAvaible()
    {
        return isRightAvaible;
    }

    /// <summary>
    /// Called after each piece snaps in.
    /// </summary>
    public void EndCheck()
    {
        foreach (DressShopDoorMGItem item in _items)
        {
            if (!item.IsCorrect)
            {
                return;
            }
        }
        EndMG();
    }

    public override void EndMG()
    {
        GamepointManager.Instance.Check("loc08_MG_DressShopDoor_WIN");
        UIController.Instance.pathfind.MakeLocationAvaliable("Loc_09");
        UIController.Instance.UIMGController.MinigameExit();
        UIController.Instance.GoTo("Loc_08");
    }
}
