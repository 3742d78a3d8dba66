/*
 * Fills a fixed list of UI drag slots with hidden-object items and, on 4:3 screens, sets the grid
 * cell width. SetItemsToSearch writes each slot through its CurrentHoItemDrag setter, which plays
 * the show animation and links item and slot both ways. It then renames the slot and sets the
 * popup text on its DraggableItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHODragController : MonoBehaviour
{
    public GameObject PickEffect;
    public ParticleSystem PickParticle;
    [SerializeField]
    private GridLayoutGroup _group;
    [SerializeField]
    List<UIHOItemDrag> _shapeSprites;

    [SerializeField]
    int _iPadCellSize = 130;


    public List<UIHOItemDrag> UIitemsSprites()
    {
        return _shapeSprites;
    }

    void Start()
    {
        // Only the width changes, and only when GetAspectRatio returns exactly (4, 3); the height
        // keeps its serialized value.
        if (AspectRatio.GetAspectRatio(Screen.width, Screen.height) == new Vector2(4, 3))
            _group.cellSize = new Vector2(_iPadCellSize, _group.cellSize.y);
    }

    public void SetItemsToSearch(List<HOItemDrag> items, HODrag hoDrag)
    {
        string stringTemplate = "id_Loc20_HO_1_ITEM_";
        // The three passes share slot indexes, so a later pass overwrites an earlier one: with
        // five inventory items and ActiveItemsIndexes [3, 1], slot 0 ends with items[3] and slot 1
        // with items[1].
        for (int i = 0; i < hoDrag.ItemsForInventory.Count; i++)
        {
            _shapeSprites[i].CurrentHoItemDrag = items[i];
            _shapeSprites[i].name = items[i].name;
            _shapeSprites[i].GetComponent<DraggableItem>()._popupText = stringTemplate + items[i].name;
        }
        for (int i = 0; i < hoDrag.ActiveItemsIndexes.Count; i++)
        {
            _shapeSprites[i].CurrentHoItemDrag = items[hoDrag.ActiveItemsIndexes[i]];
            _shapeSprites[i].name = items[hoDrag.ActiveItemsIndexes[i]].name;
            _shapeSprites[i].GetComponent<DraggableItem>()._popupText = stringTemplate + items[hoDrag.ActiveItemsIndexes[i]].name;
        }


        // This pass starts at slot MaxCountItemsInInventory and reads ReserveItemsIndexes at that
        // same index, so it does nothing unless the reserve list is longer than that count.
        for (int i = hoDrag.MaxCountItemsInInventory; i < hoDrag.ReserveItemsIndexes.Count; i++)
        {
            _shapeSprites[i].CurrentHoItemDrag = items[hoDrag.ReserveItemsIndexes[i]];
            _shapeSprites[i].name = items[hoDrag.ReserveItemsIndexes[i]].name;
            _shapeSprites[i].GetComponent<DraggableItem>()._popupText = stringTemplate + items[hoDrag.ReserveItemsIndexes[i]].name;
        }
    }
}
