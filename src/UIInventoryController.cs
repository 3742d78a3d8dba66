/*
 * Runs the inventory bar, a row of slots that each hold at most one UIInventoryItem, scrolled so
 * ten are visible in steps of 83 units. The scroll methods only shift each slot's TargetPos and
 * _currentLeftSlotIndex. Update eases slots and resting items toward those targets every frame,
 * then calls RefreshSlots, which enables the arrow buttons and shifts items left into empty slots.
 * Items call back into this controller through UIController.Instance to find slots, open the bar,
 * and set the picked object and opened zoom tool, which in turn drive the cursor type and item
 * states. The lock state is persisted to the current profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIInventoryController : MonoBehaviour
{
    /// <summary>
    /// Per-slot state. SlotTransform is the slot's on-screen rect and TargetPos is the x position
    /// Update eases it toward; scrolling changes only TargetPos.
    /// </summary>
    [Serializable]
    public class InventorySlot
    {
        public RectTransform SlotTransform;
        public Vector2 TargetPos;
        public ParticleSystem ParticleSystem;
        private UIInventoryItem _item;
        public int itemsCount;
        public string itemName;

        /// <summary>
        /// Clearing a slot by setting null runs the controller's RefreshSlots at once, so an item
        /// to its right can shift into it; filling a slot does not. This setter does not touch the
        /// item's own _slot; UIInventoryItem.Slot keeps both sides in step.
        /// </summary>
        public UIInventoryItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                if (value == null)
                {
                    UIController.Instance.UIInventoryController.RefreshSlots();
                }
            }
        }
    }

    [SerializeField]
    private Animator _inventoryAnim;
    public List<InventorySlot> _slots;
    public List<Transform> magicSlots;
    /// <summary>
    /// Counts occupied slots, not all slots; the scroll limits compare it against the ten visible
    /// positions.
    /// </summary>
    public int _itemsCount
    {
        get
        {
            return _slots.Count( slot => slot.Item != null );
        }
    }
    [SerializeField]
    private RectTransform _collectedItemsHolder;
    [SerializeField]
    public RectTransform _magicHolder;
    [SerializeField]
    private RectTransform _uncollectedItemsHolder;
    [SerializeField]
    private RectTransform _middlePoint;
    [SerializeField]
    private GameObject _flyParticle;
    [SerializeField]
    private Toggle _lockBtn;
    [SerializeField]
    private GameObject _lockBtnOn;
    [SerializeField]
    private GameObject _lockBtnOff;
    [SerializeField]
    private List<Button> _arrowButtons;

    public float ItemPickFadeTime = 0.5f;

    private bool _locked = true;
    private bool _opened = true;
    private UIInventoryItem _currentOpenedZoomTool;
    private DraggableObjectBase _currentPickedObject;
    /// <summary>
    /// Index of the leftmost visible slot. Each scroll step changes it by one together with an
    /// 83-unit shift of every TargetPos, so the two must always move together.
    /// </summary>
    private int _currentLeftSlotIndex;

    /// <summary>
    /// Template object that UIInventoryItem.SetZtActive clones for each enabled zoom tool; the
    /// clones are placed under the template's parent.
    /// </summary>
    public GameObject _ztlight;

    /// <summary>
    /// A request to close is ignored while any slotted item is in the Fly state, so a collected
    /// item's flight stays visible; a request to open is always applied.
    /// </summary>
    public bool Opened
    {
        set
        {
            if ( !value && _isAnyItemFly )
            {
                return;
            }
            _inventoryAnim.SetBool( "opened", value );
            _opened = value;
        }
    }

    /// <summary>
    /// Each assignment, including the one in Start, updates the toggle and the animator, stores the
    /// value in the profile, and writes the profile XML.
    /// </summary>
    public bool Locked
    {
        get
        {
            return _locked;
        }
        set
        {
            _lockBtn.isOn = value;
            _inventoryAnim.SetBool( "locked", value );
            ProfileManager.Instance.CurrentProfile.InventoryLocked = value;
            ProfileManager.Instance.CurrentProfile.SaveXml();
            _locked = value;
        }
    }

    /// <summary>
    /// Null restores the default cursor. An inventory item is moved under the uncollected holder so
    /// it leaves the collected bar; magic items named "first" or "second" get the matching magic
    /// cursor, and other names leave the cursor as it is. Any other draggable hides the cursor.
    /// Each case chooses the hardware or the software cursor preset from the profile's
    /// use_default_cursor flag.
    /// </summary>
    public DraggableObjectBase CurrentPickedObject
    {
        get
        {
            return _currentPickedObject;
        }
        set
        {
            _currentPickedObject = value;
            if ( _currentPickedObject == null )
            {
                if ( ProfileManager.Instance.CurrentProfile.use_default_cursor )
                {
                    UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Default;
                }
                else
                {
                    UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Default;
                }
            }
            else if ( value is UIInventoryItem )
            {
                value.transform.SetParent( _uncollectedItemsHolder );
                if ( value.GetComponent<UIInventoryItem>().magic == true )
                {
                    switch ( value.name )
                    {
                        case "first":
                            if ( ProfileManager.Instance.CurrentProfile.use_default_cursor ){
                                UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Magic1;
                            } else {
                                UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Magic1;
                            }
                            break;
                        case "second":
                            if ( ProfileManager.Instance.CurrentProfile.use_default_cursor ){
                                UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Magic2;
                            } else {
                                UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Magic2;
                            }
                            break;
                    }
                }
            }
            else
            {
                if ( ProfileManager.Instance.CurrentProfile.use_default_cursor )
                {
                    UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.None;
                }
                else
                {
                    UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.None;
                }
            }
        }
    }

    public RectTransform CollectedItemsHolder
    {
        get
        {
            return _collectedItemsHolder;
        }
    }

    public RectTransform UncollectedItemsHolder
    {
        get
        {
            return _uncollectedItemsHolder;
        }
    }

    /// <summary>
    /// True when any slotted item is flying; items that are not in a slot are not counted.
    /// </summary>
    private bool _isAnyItemFly
    {
        get
        {
            return _slots.Any(slot => slot.Item != null && slot.Item.State == InventoryItemState.Fly);
        }
    }

    public RectTransform MiddlePoint
    {
        get
        {
            return _middlePoint;
        }
    }

    public GameObject FlyParticle
    {
        get
        {
            return _flyParticle;
        }
    }

    /// <summary>
    /// Keeps at most one zoom tool in the Opened state. A new value first resets the previous tool
    /// to None and then becomes Opened; null only resets the previous tool.
    /// </summary>
    public UIInventoryItem CurrentOpenedZoomTool
    {
        get
        {
            return _currentOpenedZoomTool;
        }
        set
        {
            if ( value == null && _currentOpenedZoomTool != null )
            {
                _currentOpenedZoomTool.State = InventoryItemState.None;
            }
            else if ( value != null )
            {
                if ( _currentOpenedZoomTool != null )
                {
                    _currentOpenedZoomTool.State = InventoryItemState.None;
                }
                value.State = InventoryItemState.Opened;
            }
            _currentOpenedZoomTool = value;
        }
    }

    /// <summary>
    /// Restores the lock state and the lock button display from the profile, opens the bar and lays
    /// out the slots. TargetPos is copied only after the 4:3 relayout; if it were taken earlier,
    /// Update would ease the slots back to their scene positions.
    /// </summary>
    private void Start()
    {
        Locked = ProfileManager.Instance.CurrentProfile.InventoryLocked;
        // The _lockBtnOff object shows while the bar is locked and _lockBtnOn while it is
        // unlocked.
        if (ProfileManager.Instance.CurrentProfile.InventoryLocked == true)
        {
            UIController.Instance.UIInventoryController._lockBtnOn.SetActive(false);
            UIController.Instance.UIInventoryController._lockBtnOff.SetActive(true);

        }
        else
        {
            UIController.Instance.UIInventoryController._lockBtnOn.SetActive(true);
            UIController.Instance.UIInventoryController._lockBtnOff.SetActive(false);
        }
        Opened = true;
        // On 4:3 screens the bar is narrowed to 484 wide and the slots are laid out again with the
        // 83 step that scrolling uses. Example: slot 0 sits at -242+32 = -210, slot 1 at -127.
        if (AspectRatio.GetAspectRatio(Screen.width, Screen.height) == new Vector2(4, 3))
        {
            _collectedItemsHolder.sizeDelta = new Vector2(484, 64);
            for (int i = 0; i < _slots.Count; i++)
            {
                _slots[i].SlotTransform.anchoredPosition = new Vector2(-_collectedItemsHolder.sizeDelta.x / 2 + 32 + i * 83, _slots[i].SlotTransform.anchoredPosition.y);
            }
        }
        foreach (InventorySlot slot in _slots)
        {
            slot.TargetPos = slot.SlotTransform.anchoredPosition;
        }
    }

    /// <summary>
    /// Each frame moves every slot by deltaTime*4 of its remaining x distance to TargetPos, an
    /// ease-out. At 60 fps that is about 6.7% of the remaining distance per frame. Items in None or
    /// Opened follow their slot's target x and current y; picked or flying items keep their own
    /// motion. RefreshSlots runs every frame, so the arrows and item shifting stay current.
    /// </summary>
    private void Update()
    {
        foreach (InventorySlot slot in _slots)
        {
            slot.SlotTransform.anchoredPosition = new Vector2(Mathf.Lerp(slot.SlotTransform.anchoredPosition.x, slot.TargetPos.x, Time.deltaTime * 4), slot.SlotTransform.anchoredPosition.y);
            if (slot.Item != null)
            {
                if (slot.Item.State == InventoryItemState.None || slot.Item.State == InventoryItemState.Opened)
                {
                    slot.Item.Rect.anchoredPosition = new Vector2(Mathf.Lerp(slot.Item.Rect.anchoredPosition.x, slot.TargetPos.x, Time.deltaTime * 4), slot.SlotTransform.anchoredPosition.y);
                }
            }
        }
        RefreshSlots();
    }

    /// <summary>
    /// Scrolls one slot toward the start by shifting every target 83 units to the right; does
    /// nothing at index 0.
    /// </summary>
    public void MoveLeft()
    {
        if (_currentLeftSlotIndex > 0)
        {
            foreach (InventorySlot slot in _slots)
            {
                slot.TargetPos = slot.TargetPos + new Vector2(83, 0);
            }
            _currentLeftSlotIndex--;
        }
    }

    /// <summary>
    /// Scrolls one slot toward the end only while more than ten occupied slots lie from the left
    /// index on. Example: with 12 items the index can reach 2, showing items 2 to 11; with ten or
    /// fewer items it stays at 0.
    /// </summary>
    public void MoveRight()
    {
        if (_currentLeftSlotIndex < _itemsCount - 10)
        {
            foreach (InventorySlot slot in _slots)
            {
                slot.TargetPos = slot.TargetPos - new Vector2(83, 0);
            }
            _currentLeftSlotIndex++;
        }
    }

    /// <summary>
    /// Repeats MoveRight's step until the last ten occupied slots are in view; Drop calls it before
    /// a collected item flies in. Example: with 15 items and index 0 it shifts five times, to index
    /// 5.
    /// </summary>
    public void MoveInventoryToEnd()
    {
        while (_currentLeftSlotIndex < _itemsCount - 10)
        {
            foreach (InventorySlot slot in _slots)
            {
                slot.TargetPos = slot.TargetPos - new Vector2(83, 0);
            }
            _currentLeftSlotIndex++;
        }
    }

    /// <summary>
    /// Scrolls the visible window, left index through left+9, just far enough to include the given
    /// slot. Example: with left index 0 and slot 12 it shifts three times to index 3, showing slots
    /// 3 to 12.
    /// </summary>
    public void MoveInventoryToCurrentSlot(InventorySlot slot)
    {
        int _selectedIndex = _slots.IndexOf(slot);
        if (_selectedIndex < _currentLeftSlotIndex)
        {
            while (_currentLeftSlotIndex > _selectedIndex)
            {
                foreach (InventorySlot tempSlot in _slots)
                {
                    tempSlot.TargetPos = tempSlot.TargetPos + new Vector2(83, 0);
                }
                _currentLeftSlotIndex--;
            }
        }
        else if (_selectedIndex > _currentLeftSlotIndex + 9)
        {
            while (_currentLeftSlotIndex + 9 < _selectedIndex)
            {
                foreach (InventorySlot tempSlot in _slots)
                {
                    tempSlot.TargetPos = tempSlot.TargetPos - new Vector2(83, 0);
                }
                _currentLeftSlotIndex++;
            }
        }
    }

    /// <summary>
    /// Returns the first slot, in list order, that either holds an item with the same name or is
    /// empty, so an earlier empty slot wins over a later same-named one. Returns null when every
    /// slot holds an item with another name. Drop uses it to stack collected items.
    /// </summary>
    public InventorySlot GetSlotForItem(UIInventoryItem item)
    {
        return _slots.FirstOrDefault(slot => (slot.Item != null && slot.Item.name == item.name) || slot.Item == null);
    }

    /// <summary>
    /// Same search as GetSlotForItem, by a name string.
    /// </summary>
    public InventorySlot GetItemSlotByName(string name)
    {
        return _slots.FirstOrDefault(slot => (slot.Item != null && slot.Item.name == name) || slot.Item == null);
    }

    /// <summary>
    /// The left arrow is enabled once scrolled past the start, the right arrow while more than ten
    /// items lie from the left index on. Then each empty slot followed by an occupied one takes
    /// that item through UIInventoryItem.Slot. Clearing the old slot re-enters this method, so [A,
    /// empty, B, C] becomes [A, B, C, empty] within one call.
    /// </summary>
    private void RefreshSlots()
    {
        _arrowButtons[0].interactable = _currentLeftSlotIndex > 0;
        _arrowButtons[1].interactable = _itemsCount > 10 && _currentLeftSlotIndex < _itemsCount - 10;

        for (int i = 0; i < _slots.Count - 1; i++)
        {
            if (_slots[i].Item == null && _slots[i + 1].Item != null)
            {
                _slots[i + 1].Item.Slot = _slots[i];
            }
        }
    }

    /// <summary>
    /// Rebuilds one saved item into the given slot. It loads the prefab by itemName from Resources
    /// under Prefabs/Items and strips "(Clone)" so that name comparisons in the slot search and in
    /// the zoom tool lists match the prefab name.
    /// </summary>
    public void AddToInventory(ProfileInventoryItem savedItem, int slotIndex)
    {
        UnityEngine.Object item = Resources.Load("Prefabs/Items/" + savedItem.itemName, typeof(GameObject));
        GameObject itemGo = Instantiate(item) as GameObject;
        itemGo.name = itemGo.name.Replace("(Clone)", string.Empty);
        UIInventoryItem itemInInventory = itemGo.GetComponent<UIInventoryItem>();
        // _slot and the slot's Item are set directly instead of through Slot, so no earlier slot
        // is cleared and no compaction runs for this restore.
        itemInInventory._slot = _slots[slotIndex];

        _slots[slotIndex].Item = itemInInventory;

        itemInInventory._currentCount = savedItem.count;
        // The count text is shown only for counts above one.
        if (itemInInventory._currentCount > 1)
        {
            itemInInventory._countText.text = itemInInventory._currentCount + "/" + itemInInventory._countMax;
            itemInInventory._countText.gameObject.SetActive(true);
        }

        itemInInventory.transform.SetParent(CollectedItemsHolder);
        itemInInventory.transform.localScale = Vector3.one;
        // The item is placed at the slot's position at once with world z set to 0, so it appears
        // in place without flying.
        itemInInventory.Rect.anchoredPosition = _slots[slotIndex].SlotTransform.anchoredPosition;
        var temp = itemInInventory.Rect.position;
        temp.z = 0;
        itemInInventory.Rect.position = temp;

        itemInInventory._image.sprite = itemInInventory._sprite250;
        itemInInventory._image.sprite = itemInInventory._sprite64;

        // Drop parents the shared fly particle to a flying item; here it is put back under the
        // controller at its origin.
        FlyParticle.transform.SetParent(transform);
        FlyParticle.transform.localPosition = Vector3.zero;
        // Re-evaluates the zoom tool markers now that this item is present.
        itemInInventory.CheckZoomToolAvaliable(false);
    }
}
