/*
 * Drives the hidden-object scene of location 5, where found items and thirteen mirror shards are
 * tracked as Gamepoint flags. Update turns each left click into a raycast and hands the hit
 * collider's name to ClickRegionMirror and then setVarItemsHO. Both methods share the _once flag,
 * which BlockClick raises and lowers on timers. CheckParticl and CheckMirror rebuild the visible
 * state from the flags, so they run in Start and after each change. Once the mirror flags are
 * complete, the mirror becomes a findable item, and Hint walks the same flags in order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Loc_05_HO : HODefault
{
    [Serializable]
    public class ClickItemsInteractive
    {
        public string _clickObjName;
        public string _animFlightName;
        public GameObject _gameObj;
        public string _interactiveVar;
        public ActionZoneBase _itemAterInteractiveEnabled;
    }

    [SerializeField]
    private Animation _animatorFlight;
    [SerializeField]
    private List<ClickItemsInteractive> _ClickItemsMirror;
    [SerializeField]
    private GameObject _objMirror;
    [SerializeField]
    private GameObject _objClickItemsMirror;
    [SerializeField]
    private GameObject _objUseMirror;
    [SerializeField]
    private ActionZoneBase _itemAterInteractive;
    /// <summary>
    /// Sorting order given to placed shards and the sack shard so they draw above the other
    /// sprites.
    /// </summary>
    private int _sortingOrder = 1000;
    [SerializeField]
    private GameObject[] _particl = new GameObject [13];
    [SerializeField]
    private GameObject[] _objUseMirrorHide = new GameObject[13];
    private float _timeBlockClick = 0.5f;
    /// <summary>
    /// Blocks shard clicks: ClickRegionMirror sets it, and BlockClick's timers set and clear it.
    /// </summary>
    private bool _once;
    [SerializeField ]
    private List<Transform> _squareOfmirror_1;
    [SerializeField]
    private List<Transform> _squareOfmirror_2;
    [SerializeField]
    private List<Transform> _squareOfmirror_3;
    [SerializeField]
    private List<Transform> _squareOfmirror_4;
    [SerializeField]
    private List<Transform> _squareOfmirror_5;
    [SerializeField]
    private List<Transform> _squareOfmirror_6;
    [SerializeField]
    private List<Transform> _squareOfmirror_7;
    [SerializeField]
    private List<Transform> _squareOfmirror_8;
    [SerializeField]
    private List<Transform> _squareOfmirror_9;
    [SerializeField]
    private List<Transform> _squareOfmirror_10;
    [SerializeField]
    private List<Transform> _squareOfmirror_11;
    [SerializeField]
    private List<Transform> _squareOfmirror_12;
    [SerializeField]
    private List<Transform> _squareOfmirror_13;
    [SerializeField]
    private List<Transform> _hammer;
    [SerializeField]
    private Transform _sack;
    [SerializeField]
    private Transform _mirror;

    private void Start()
    {
        base.Start();
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_05_HO_back", 0.0f, 00, 00.0f, 1.0f);
        });
        CheckParticl();
        CheckMirror();
        // Restores the delayed activation that setVarItemsHoWotch performs when the sandglass flag
        // is set.
        if (Gamepoint.Checked("loc05_HO_01_ITEM_sandglass"))
        {
            _itemAterInteractive.Active = true;
        }
    }

    public void ClickRegionMirror(string objName)   {
        foreach (ClickItemsInteractive item in _ClickItemsMirror)
        {
            // ClickRegionMirror runs before setVarItemsHO in Update, so _once is read before that
            // click's BlockClick sets it; the next click is accepted again after about 0.5 s.
            if (item._clickObjName == objName && !_once)
            {
                UIController.Instance.controlEnabled = false;
                item._gameObj.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _sortingOrder;
                Gamepoint.Check(item._interactiveVar);
                item._itemAterInteractiveEnabled.Active = true;
                CheckMirror();
                CheckParticl();
                _once = true;
                AudioManager.Instance.CreateSoundAudioSource("audio/ho_05_place_shard", 0.8f, false);
                // Control is off for 1.2 s, longer than the 0.5 s click block.
                AddTimer(1.2f, () => { UIController.Instance.controlEnabled = true; });
            }
        }  
    }

    public void CheckMirror() {
        // Uses & so every flag is read; mirror flags 1 to 11 and 13 are required.
        if (Gamepoint.Checked("loc05_HO_01_mirror_1") & Gamepoint.Checked("loc05_HO_01_mirror_2") & Gamepoint.Checked("loc05_HO_01_mirror_3") & Gamepoint.Checked("loc05_HO_01_mirror_4")
            & Gamepoint.Checked("loc05_HO_01_mirror_5") & Gamepoint.Checked("loc05_HO_01_mirror_6") & Gamepoint.Checked("loc05_HO_01_mirror_7") & Gamepoint.Checked("loc05_HO_01_mirror_8") 
            & Gamepoint.Checked("loc05_HO_01_mirror_9") & Gamepoint.Checked("loc05_HO_01_mirror_10") & Gamepoint.Checked("loc05_HO_01_mirror_11") & Gamepoint.Checked("loc05_HO_01_mirror_13")) {
            Gamepoint.Check("loc05_HO_01_mirror_GO");
            AddTimer(0.5f, () => { FadeIn("mirror", 0.5f); });
            _objUseMirror.SetActive(false);
            // The assembled mirror becomes an HOItemDefault that can be collected, and the
            // shard-use object is hidden.
            _objMirror.GetComponent<HOItemDefault>().enabled = true;
            
        }
       
    }

    public void ClickSack()
    {
         // The first click opens the sack; every later click sets mirror_12 and replays the flight
         // animation.
         if (!Gamepoint.Checked("loc05_HO_01_SackMirror")) {
             Gamepoint.Check("loc05_HO_01_SackMirror");
             FadeOut("sack_close", 0.5f);
             FadeIn("item_sack_open", 0.5f);
        }
        else if (Gamepoint.Checked("loc05_HO_01_SackMirror"))
        {
            Gamepoint.Check("loc05_HO_01_mirror_12");
            _objClickItemsMirror.GetComponent<SpriteRenderer>().sortingOrder = _sortingOrder;
            _animatorFlight.Play("HO_05_Flight_mirror_12");
            CheckMirror();
            CheckParticl();
        }
    }

    public void Hammer() {
        // The broken sandglass fades in 0.9 s later; clicks are blocked through BlockClick, and
        // control is off for 1.2 s.
        if (CursorItem("ITEM_item_hammer"))
        {
            AddTimer(0.9f, () => { FadeIn("broke_sandglass", 0.01f); });
            FadeOut("ITEM_item_hammer", 0.01f);
            Gamepoint.Check("loc05_HO_01_used_item_hammer");
            AudioManager.Instance.CreateSoundAudioSource("audio/ho_05_use_hammer", 0.8f, false);
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            BlockClick(_timeBlockClick);
            UIController.Instance.controlEnabled = false;
            AddTimer(1.2f, () => { UIController.Instance.controlEnabled = true; });
        }
        else {
            // Any click without the hammer on the cursor shows the message, even after the hammer
            // was used.
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_HO_01_USE_Clock_BBT");
        }
    }

    public void ClickMirror()
    {
        // Sets mirror_2 directly and re-checks the full mirror; particles are not refreshed here.
        Gamepoint.Check("loc05_HO_01_mirror_2");
        CheckMirror();
    }

    public void USE_mirror()
    {
        // The message shows only until the mirror is complete.
        if (!Gamepoint.Checked("loc05_HO_01_mirror_GO")) {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_HO_01_USE_mirror_BBT");
        }
    }

    protected virtual void Update()
    {
        base.Update();
        if (Input.GetMouseButtonUp(0))
        {
            // A zero direction makes the ray a point test at the clicked world position.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
               ClickRegionMirror(hit.collider.gameObject.name);
               // Every hit collider goes through both calls, whatever object it is.
               setVarItemsHO(hit.collider.gameObject.name);     
            }
        }
    }


    public void HideMirror() {
        for (int i = 0; i < _objUseMirrorHide.Length; i++)
        {
            _objUseMirrorHide[i].gameObject.SetActive(false);
        }
    }

    public void setVarItemsHoWotch()
    {
        BlockClick(_timeBlockClick);
        Gamepoint.Check("loc05_HO_01_ITEM_sandglass");
        // The interactive zone is enabled 1.2 s after the flag is set.
        AddTimer(1.2f, () => { _itemAterInteractive.Active = true;});
    }

    /// <summary>
    /// Any clicked collider name becomes a flag "loc05_HO_01_" + name, e.g. "item_bell" sets
    /// loc05_HO_01_item_bell. It is set after 1 s, and the particles are checked then.
    /// </summary>
    public void setVarItemsHO(string name)
    {
        BlockClick(_timeBlockClick);
        AddTimer(1f, () => {
            Gamepoint.Check("loc05_HO_01_" + name);  
            CheckParticl();
        }
        );
        
    }
    public void setVarItemsHoMirror_part6()
    {
        BlockClick(_timeBlockClick);
        // The part-6 flag has no block in CheckParticl, so the call only refreshes the other
        // slots.
        Gamepoint.Check("loc05_HO_01_mirror_part06");
        CheckParticl();
    }

    private void BlockClick(float time) {
        // With time 0.5, _once turns true at 0.1 s and false at 0.5 s; a time below 0.1 would
        // leave it true.
        AddTimer(0.1f, () => { _once = true; });
        AddTimer(time, () => { _once = false; });
    } 

    public void CheckParticl() {

            // Each block pairs a found-item flag with a mirror flag. The particle shows while the
            // item is found and its shard not placed, hides once the shard is placed, and is left
            // untouched while the item is not found. E.g. the bell found and mirror_4 unset turns
            // _particl[3] on.
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_spider")) {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_1"))
                {
                    _particl[0].SetActive(true);
                }
                else {
                    _particl[0].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_sandglass"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_2"))
                {
                    _particl[1].SetActive(true);
                }
                else {
                    _particl[1].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_glasses"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_3"))
                {
                    _particl[2].SetActive(true);
                }
                else {
                    _particl[2].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_bell"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_4"))
                {
                    _particl[3].SetActive(true);
                }
                else {
                    _particl[3].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_leaf"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_5"))
                {
                    _particl[4].SetActive(true);
                }
                else {
                    _particl[4].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_watch_open"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_6"))
                {
                    _particl[5].SetActive(true);
                }
                else {
                    _particl[5].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_pawn"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_7"))
                {
                    _particl[6].SetActive(true);
                }
                else {
                    _particl[6].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_note"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_8"))
                {
                    _particl[7].SetActive(true);
                }
                else {
                    _particl[7].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_tree"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_9"))
                {
                    _particl[8].SetActive(true);
                }
                else {
                    _particl[8].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_candle"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_10"))
                {
                    _particl[9].SetActive(true);
                }
                else {
                    _particl[9].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_rope"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_11"))
                {
                    _particl[10].SetActive(true);
                }
                else {
                    _particl[10].SetActive(false);
                }
            }
            // Slot 11 depends on the opened sack rather than on a found item.
            if (Gamepoint.Checked("loc05_HO_01_SackMirror"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_12"))
                {
                    _particl[11].SetActive(true);
                }
                else {
                    _particl[11].SetActive(false);
                }
            }
            if (Gamepoint.Checked("loc05_HO_01_ITEM_item_butterfly"))
            {
                if (!Gamepoint.Checked("loc05_HO_01_mirror_13"))
                {
                    _particl[12].SetActive(true);
                }
                else {
                    _particl[12].SetActive(false);
                }
            }

    }
    protected override void Hint(object sender, EventArgs e)
    {
        // Base hints run first, then this priority list runs when no zoom is open in this scene.
        base.Hint(sender, e);
        if (Application.loadedLevelName == "Loc_05_HO" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            // The order is the hammer, then shards 1 to 11 and 13, then the finished mirror; if
            // none applies, no HO hint is shown.
            if (!Gamepoint.Checked("loc05_HO_01_used_item_hammer"))
            {
                UIHintController.Instance.HintHO(_hammer);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_1"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_1);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_2"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_2);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_3"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_3);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_4"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_4);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_5"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_5);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_6"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_6);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_7"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_7);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_8"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_8);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_9"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_9);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_10"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_10);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_11"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_11);
            }
            else if (!Gamepoint.Checked("loc05_HO_01_mirror_13"))
            {
                UIHintController.Instance.HintHO(_squareOfmirror_13);
            }
            else if (Gamepoint.Checked("loc05_HO_01_mirror_GO"))
            {
                UIHintController.Instance.HintHO(_mirror);
            }
        }
    }
    public void ExitHoTestVar() {
        // Only sets the win flag; nothing else happens here.
        Gamepoint.Check("loc05_HO_01_WIN");
    }
   
}
