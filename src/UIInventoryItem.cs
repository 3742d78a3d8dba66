/*
 * An inventory item icon that moves between the scene, the cursor and an inventory slot.
 * Collecting from the scene goes through Drop with the scene object: the item claims a slot,
 * stacking onto a same-named item, saves the inventory, then flies there with the shared fly
 * particle. Clicking picks the item up to follow the mouse, and Drop without an argument flies it
 * back. Its State drives both the controller's layout easing and the controller's refusal to close
 * the bar mid-flight. Zoom tool items open a zoom view when clicked and show a plus marker and a
 * light once CheckZoomToolAvaliable finds their required items.
 */
using System.Collections.Generic;
using UnityEngine;
using Actions;
using UnityEngine.UI;

public class UIInventoryItem : DraggableObjectBase
{
    public Sprite _sprite64;
    [SerializeField]
    private Sprite _sprite64NonHighlighted;
    public Sprite _sprite250;
    [SerializeField]
    public int _countMax = 1;
    [SerializeField]
    public Text _countText;
    /// <summary>
    /// Prefabs whose names a zoom tool needs in the inventory. Only names are compared, and for
    /// stackable prefabs the held item must be full.
    /// </summary>
    public List<GameObject> _zoomToolActivateList;
    [SerializeField]
    private bool _zoomToolItem;
    [SerializeField]
    private GameObject _zoomToolPlus;
    [SerializeField]
    private GameObject _zoomToolPlusDisabled;
    [SerializeField]
    private ZoomBase _zoomToolPrefab;
    /// <summary>
    /// Magic items rest in the magic holder, return to their slot on a short timer instead of a
    /// flight, and do not follow the mouse when picked.
    /// </summary>
    public bool magic = false;
    [SerializeField]
    private bool _withBorder;
    [SerializeField]
    private bool _withCloseButt = true;
    private RectTransform _rect;
    /// <summary>
    /// Kept in step with the slot's Item through Slot; AddToInventory sets it directly.
    /// </summary>
    public UIInventoryController.InventorySlot _slot;
    public Image _image;
    public int _currentCount;
    public GameObject ztLight;

    /// <summary>
    /// A tool that is already enabled, with its light present, shows the plus at start. Only zoom
    /// tools subscribe to the profile's difficulty event. OnDestroy and DestroyItem remove the
    /// handler; a new delegate for the same method removes the earlier one because delegates
    /// compare by target and method.
    /// </summary>
    public override void Start()
    {
        base.Start();

        if ( isZoomToolItem && IsEnabledZt() )
        {
            SetZtActive();
            _zoomToolPlusDisabled.SetActive( false );
        }

        if ( isZoomToolItem )
        {
            ProfileManager.Instance.CurrentProfile.DifficultyZT += new System.EventHandler( DifficultySwitchZT );
        }

        if ( _countMax > 1 )
        {
            _countText.gameObject.SetActive( true );
        }
    }

    private void DifficultySwitchZT(System.Object sender, System.EventArgs e)
    {
        var args = e as Profile.ZTEventArgs;

        // The tool starts as not available; the check below shows the plus for one that is, and
        // hides both markers when they are switched off.
        _zoomToolPlus.SetActive( false );
        _zoomToolPlusDisabled.SetActive( args.enable );

        CheckZoomToolAvaliable( false );
    }

    private void OnDestroy()
    {
        if ( isZoomToolItem )
        {
            ProfileManager.Instance.CurrentProfile.DifficultyZT -= new System.EventHandler( DifficultySwitchZT );
        }
    }

    public bool isZoomToolItem
    {
        get
        {
            return _zoomToolItem;
        }
    }

    /// <summary>
    /// Reports whether the plus marker is shown; SetZtActive turns it on.
    /// </summary>
    public bool isZoomToolActive
    {
        get
        {
            if ( _zoomToolPlus.activeSelf )
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Example: with _countMax 3 the item is full at count 3; a single item with max 1 is full at
    /// count 1.
    /// </summary>
    public override bool ItemFull
    {
        get
        {
            return _currentCount == _countMax;
        }
    }

    /// <summary>
    /// Clears the previous slot first, which makes the controller compact its slots, then claims
    /// the new one; the value must not be null. Reassigning the same slot clears it and fills it
    /// again.
    /// </summary>
    public UIInventoryController.InventorySlot Slot
    {
        get
        {
            return _slot;
        }
        set
        {
            if ( _slot != null )
            {
                _slot.Item = null;
            }
            _slot = value;
            _slot.Item = this;
        }
    }

    public RectTransform Rect
    {
        get
        {
            return _rect;
        }
    }

    /// <summary>
    /// Caches the rect and image that Rect, Update, Drop and FlyFinish rely on, and turns off the
    /// glint.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        _rect = GetComponent<RectTransform>();
        _image = GetComponent<Image>();
        glintEnabled = false;
    }

    /// <summary>
    /// While picked, a non-magic item tracks the mouse, converted to canvas units by CanvasScaler;
    /// magic items are not moved here.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if ( State == InventoryItemState.Picked && !magic )
        {
            _rect.anchoredPosition = ( Input.mousePosition * UIController.Instance.CanvasScaler );
        }
    }

    /// <summary>
    /// Ends a flight. Returning to None lets the controller's Update ease the item again. The item
    /// is reparented to the collected bar, or to the magic holder for magic items, and gets back
    /// the small sprite and the count text. The shared particle's children are moved to the item
    /// and stopped.
    /// </summary>
    public void FlyFinish()
    {
        State = InventoryItemState.None;
        if (!magic) transform.SetParent(UIController.Instance.UIInventoryController.CollectedItemsHolder);
        else transform.SetParent(UIController.Instance.UIInventoryController._magicHolder);

        _image.sprite = _sprite64;
        if (_countMax > 1)
        {
            _countText.text = _currentCount + "/" + _countMax;
            _countText.gameObject.SetActive(true);
        }

        foreach ( Transform t in UIController.Instance.UIInventoryController.FlyParticle.transform )
        {
            t.position = transform.position;
            t.GetComponent<ParticleSystem>().Stop();
        }
    }

    /// <summary>
    /// Inactive items ignore clicks. Anything already held is dropped first, so only one object is
    /// held at a time. Ordinary items become Picked; zoom tools open only from the None state, so
    /// clicking a tool that is opened or flying does nothing.
    /// </summary>
    public override void OnLeftPointerClick()
    {
        base.OnLeftPointerClick();
        if ( !Active )
        {
            return;
        }
        if ( UIController.Instance.UIInventoryController.CurrentPickedObject != null )
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
        }
        if ( !_zoomToolItem )
        {
            State = InventoryItemState.Picked;
            _image.sprite = _sprite64NonHighlighted;
        }
        else
        {
            if ( State == InventoryItemState.None )
            {
                OpenZoomTool();
            }
        }
    }

    /// <summary>
    /// The tutorial step is ended only between tutorial_step03 and tutorial_step04. Registering as
    /// the current zoom tool resets any previously opened tool to None. The spawned view is
    /// inactive when it is handed to ZoomTo with this item's position and the border and close
    /// button options.
    /// </summary>
    private void OpenZoomTool()
    {
        if ( ProfileManager.Instance.CurrentProfile.tutorial == 1 && GamepointManager.Instance.Checked( "tutorial_step03" )
            && !GamepointManager.Instance.Checked( "tutorial_step04" ) )
        {
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
        }

        UIController.Instance.UIInventoryController.CurrentOpenedZoomTool = this;
        ZoomBase zoomTool = _zoomToolPrefab.Spawn();
        zoomTool.gameObject.SetActive( false );
        zoomTool.ZoomToolItem = this;
        UIController.Instance.UiZoomController.ZoomTo( zoomTool, transform.position, _withBorder, _withCloseButt );
    }

    /// <summary>
    /// Has two paths. Without a scene object, the held item returns to its slot: the cursor is
    /// reset, a non-magic item flies along a Bezier to the slot for one second, and a magic item
    /// finishes after 0.1 s. With a scene object, the item is collected: it claims a slot, flies in
    /// from the object's screen position and ends the flight with particles. In both paths the
    /// count text is hidden, the bar is opened and the state stays Fly until FlyFinish.
    /// </summary>
    public override void Drop(ItemBase fromScene = null)
    {
        if ( fromScene == null )
        {
            State = InventoryItemState.Fly;
            if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
            {
                UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Default;
            }
            else
            {
                UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Default;
            }
            if (!magic)
            {
                RunAction(BezierTo.Create(1, Slot.SlotTransform, (callback) =>
                {
                    FlyFinish();
                }));
            }
            else
            {
                AddTimer(0.1f, () =>
                {
                    FlyFinish();
                    });
            }
        }
        else
        {
            // Takes the first empty slot or one holding a same-named item. Example: a slot whose
            // copy has count 2 gives this item count 3, and the old copy is recycled when the
            // flight ends. With no copy, the current count is simply incremented.
            var _currentItemSlot = UIController.Instance.UIInventoryController.GetSlotForItem( this );
            UIInventoryItem copyItem = null;
            if ( _currentItemSlot.Item != null )
            {
                copyItem = _currentItemSlot.Item;
                _currentCount = copyItem._currentCount;
            }
            _currentCount++;
            if ( _currentCount > 1 )
            {
                _countText.gameObject.SetActive( true );
            }

            // Claiming the slot replaces the copy in it, and the inventory is saved before the
            // flight starts, so the saved state already includes this item.
            Slot = _currentItemSlot;
            ProfileManager.Instance.CurrentProfile.SaveInventory();

            name = name.Replace("(Clone)", string.Empty);
            // The item starts under the uncollected holder at the scene object's screen point in
            // canvas units, with the large sprite. The bar is scrolled to its end so the target
            // slot is visible.
            transform.SetParent(UIController.Instance.UIInventoryController.UncollectedItemsHolder);
            transform.localScale = Vector3.one;
            _rect.anchoredPosition = ( Camera.main.WorldToScreenPoint( fromScene.transform.position ) * UIController.Instance.CanvasScaler );

            _image.sprite = _sprite250;

            UIController.Instance.UIInventoryController.MoveInventoryToEnd();

            Action scaleAction;
            scaleAction = RunAction( ScaleTo.Create( 1f, new Vector3( 4, 4, 1 ) ) );
            Action bezierAction = null;

            // The shared fly particle travels with the item during the flight.
            UIController.Instance.UIInventoryController.FlyParticle.transform.SetParent( transform );
            UIController.Instance.UIInventoryController.FlyParticle.transform.localPosition = Vector3.zero;

            foreach ( Transform t in UIController.Instance.UIInventoryController.FlyParticle.transform )
            {
                t.localPosition = Vector3.zero;
                t.GetComponent<ParticleSystem>().Play();
            }

            RunAction( ScaleTo.Create( 1f, new Vector3( 1, 1, 1 ) ) );
            // On arrival the old copy is recycled, the markers are rechecked, FlyFinish settles
            // the item and the slot's particle plays. The fly particle then goes back to the
            // uncollected holder after a burst of 20 particles.
            bezierAction = RunAction( BezierTo.Create( 1f, Slot.SlotTransform, ( callback2 ) =>
            {
                bezierAction = null;
                scaleAction = null;
                if ( copyItem != null )
                {
                    copyItem.Recycle();
                }
                CheckZoomToolAvaliable( false );
                FlyFinish();
                Slot.ParticleSystem.Play();

                UIController.Instance.UIInventoryController.FlyParticle.transform.SetParent( UIController.Instance.UIInventoryController.UncollectedItemsHolder );
                foreach ( Transform t in UIController.Instance.UIInventoryController.FlyParticle.transform )
                {
                    t.GetComponent<ParticleSystem>().Emit( 20 );
                    t.GetComponent<ParticleSystem>().Stop();
                }
            } ) );
        }

        // The count text is hidden during the flight; FlyFinish shows it again for stackable
        // items. Opening the bar here is never blocked, and setting Fly afterwards keeps the bar
        // from closing until the flight ends.
        _countText.gameObject.SetActive( false );
        UIController.Instance.UIInventoryController.Opened = true;
        State = InventoryItemState.Fly;
    }

    /// <summary>
    /// Removes the item from the scene zones and from its slot, which compacts the slots, and saves
    /// the inventory. It then rechecks with onDestroyItem true, so a tool that loses its required
    /// items can lose its plus. The handler is removed before the base class destroys the object.
    /// </summary>
    public override void DestroyItem()
    {
        LocationBase.Instance._zonesInScene.Remove( gameObject );
        if ( _slot != null )
        {
            _slot.Item = null;
        }
        ProfileManager.Instance.CurrentProfile.SaveInventory();

        CheckZoomToolAvaliable( true );
        ProfileManager.Instance.CurrentProfile.DifficultyZT -= new System.EventHandler( DifficultySwitchZT );

        base.DestroyItem();
    }

    /// <summary>
    /// The count text is hidden while the item is held.
    /// </summary>
    public override void OnPick()
    {
        _countText.gameObject.SetActive( false );
    }

    /// <summary>
    /// Requires a slot. Plays the slot's particle and shows the plus. The light is cloned from the
    /// controller's template only when none exists, so repeated calls add no extra lights, and the
    /// clone is told which item it belongs to.
    /// </summary>
    private void SetZtActive()
    {
        _slot.ParticleSystem.Play();
        _zoomToolPlus.SetActive( true );

        if ( ztLight == null )
        {
            ztLight = Instantiate( UIController.Instance.UIInventoryController._ztlight );
            ztLight.transform.SetParent( UIController.Instance.UIInventoryController._ztlight.transform.parent );
            ztLight.SetActive( true );
            ztLight.GetComponent<ZtLight>().ztobject = this.gameObject;
        }
    }

    /// <summary>
    /// True once this tool's light has been lit by SetZtActive: a tool that was enabled stays
    /// enabled when the items it needed leave the inventory (put into the tool).
    /// </summary>
    public bool IsEnabledZt()
    {
        return ztLight != null;
    }

    /// <summary>
    /// Re-evaluates the zoom tool markers. When the profile's _zt_plus is off, a zoom tool hides
    /// both markers and stops. Otherwise a zoom tool checks its own requirements, while an ordinary
    /// item scans the inventory for zoom tools that need items; onDestroyItem selects the rule used
    /// for removals.
    /// </summary>
    public void CheckZoomToolAvaliable( bool onDestroyItem = false )
    {
        if ( !ProfileManager.Instance.CurrentProfile._zt_plus && isZoomToolItem )
        {
            _zoomToolPlus.SetActive( false );
            _zoomToolPlusDisabled.SetActive( false );
            return;
        }

        // A tool that is already enabled stays enabled; the checks below still run.
        if ( isZoomToolItem && IsEnabledZt() )
        {
            SetZtActive();
            _zoomToolPlusDisabled.SetActive( false );
        }

        // A tool with no requirements is always available.
        if ( _zoomToolItem && _zoomToolActivateList.Count == 0 )
        {
            SetZtActive();
            _zoomToolPlusDisabled.SetActive( false );
        }
        else if ( _zoomToolItem && _zoomToolActivateList.Count > 0 )
        {
            // For each required name, the slots are scanned in order. A full matching item enables
            // the tool and ends the check. Reaching an empty slot either keeps an enabled tool on
            // and moves to the next name, or shows the disabled marker.
            foreach ( GameObject go in _zoomToolActivateList )
            {
                foreach ( UIInventoryController.InventorySlot slot in UIController.Instance.UIInventoryController._slots )
                {
                    if ( slot.Item != null && slot.Item.name == go.name )
                    {
                        if ( slot.Item.ItemFull )
                        {
                            SetZtActive();
                            _zoomToolPlusDisabled.SetActive( false );
                            return;
                        }
                    }
                    else if ( slot.Item == null )
                    {
                        if ( IsEnabledZt() )
                        {
                            SetZtActive();
                            _zoomToolPlusDisabled.SetActive( false );
                            break;
                        }
                        else
                        {
                            Destroy( ztLight );

                            _zoomToolPlusDisabled.SetActive( true );
                        }
                    }
                }
            }
        }
        else if ( !_zoomToolItem )
        {
            if ( !onDestroyItem )
            {
                // When an ordinary item arrives, the first enabled tool found is refreshed and the
                // scan stops; otherwise each tool's required names are matched against the slot
                // items.
                foreach ( UIInventoryController.InventorySlot slot in UIController.Instance.UIInventoryController._slots )
                {
                    if ( slot.Item != null && slot.Item._zoomToolItem && slot.Item._zoomToolActivateList.Count > 0 )
                    {
                        if ( slot.Item.IsEnabledZt() )
                        {
                            slot.Item.SetZtActive();
                            slot.Item._zoomToolPlusDisabled.SetActive( false );
                            break;
                        }

                        foreach ( GameObject go in slot.Item._zoomToolActivateList )
                        {
                            foreach ( UIInventoryController.InventorySlot s in UIController.Instance.UIInventoryController._slots )
                            {
                                if ( s.Item != null && go.name == s.Item.name )
                                {
                                    // A stackable requirement needs the held item to be full,
                                    // while a single one only needs to be present. Example: for a
                                    // prefab with _countMax 3, a held count of 2 does not enable
                                    // the tool, but 3 does. The break leaves only the inner slot
                                    // loop.
                                    if ( go.GetComponent<UIInventoryItem>()._countMax > 1 && s.Item.GetComponent<UIInventoryItem>().ItemFull )
                                    {
                                        slot.Item.SetZtActive();
                                        slot.Item._zoomToolPlusDisabled.SetActive( false );
                                        break;
                                    }
                                    else if ( go.GetComponent<UIInventoryItem>()._countMax == 1 )
                                    {
                                        slot.Item.SetZtActive();
                                        slot.Item._zoomToolPlusDisabled.SetActive( false );
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // On removal, each tool counts the full matching items for each required name; one
                // is enough to keep the tool enabled and skip its remaining names.
                foreach ( UIInventoryController.InventorySlot slot in UIController.Instance.UIInventoryController._slots )
                {
                    if ( slot.Item != null && slot.Item._zoomToolItem && slot.Item._zoomToolActivateList.Count > 0 )
                    {
                        foreach ( GameObject go in slot.Item._zoomToolActivateList )
                        {
                            int i = 0;
                            foreach ( UIInventoryController.InventorySlot s in UIController.Instance.UIInventoryController._slots )
                            {
                                if ( s != null && s.Item != null && go != null && s.Item.name == go.name && s.Item.ItemFull )
                                {
                                    i++;
                                }
                            }

                            if ( i >= 1 )
                            {
                                slot.Item.SetZtActive();
                                slot.Item._zoomToolPlusDisabled.SetActive( false );
                                break;
                            }
                            else
                            {
                                // With no full match for this name, the plus is hidden and the
                                // disabled marker shown, then both are restored if the tool's
                                // light still exists.
                                slot.Item._zoomToolPlus.SetActive( false );
                                Destroy( ztLight );

                                slot.Item._zoomToolPlusDisabled.SetActive( true );

                                if ( slot.Item.IsEnabledZt() )
                                {
                                    slot.Item.SetZtActive();
                                    slot.Item._zoomToolPlusDisabled.SetActive( false );
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hovering over an active item opens the bar.
    /// </summary>
    public override void OnPointerEnter()
    {
        base.OnPointerEnter();
        if ( !Active )
        {
            return;
        }
        UIController.Instance.UIInventoryController.Opened = true;
    }

    /// <summary>
    /// Leaving an active item closes the bar only while Locked is set, and Opened still refuses to
    /// close while an item is flying.
    /// </summary>
    public override void OnPointerExit()
    {
        base.OnPointerExit();
        if ( !Active )
        {
            return;
        }
        if ( UIController.Instance.UIInventoryController.Locked )
        {
            UIController.Instance.UIInventoryController.Opened = false;
        }
    }
}
