/*
 * Maps a CursorType value to a cursor texture and hotspot and applies it at once through
 * Cursor.SetCursor in software mode. Assigning CurrentCursorType is the way in. It first checks
 * whether the UI inventory is carrying a picked object. If so, the cursor is hidden or limited to
 * the five magic images; otherwise the image is chosen by type. Types backed by a texture list go
 * through NextFrame, which picks a frame from the static counter cursor_dt. Textures and hotspots
 * are set on the asset, which the editor's asset menu can create.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu]
public class CursorsPreset : ScriptableObject {
    /// <summary>
    /// Image used to hide the cursor, for CursorType.None and whenever a non-magic inventory item
    /// or a draggable item is being carried.
    /// </summary>
    [SerializeField] private Texture2D _cursorNone;
    /// <summary>
    /// Frame lists for animated types; NextFrame always reads index 0 at least, so each list needs
    /// one texture or more for its type to be shown.
    /// </summary>
    [SerializeField] private List<Texture2D> _cursorDefault;
    [SerializeField] private List<Texture2D> _cursorHand;
    [SerializeField] private List<Texture2D> _cursorZoom;
    [SerializeField] private List<Texture2D> _cursorUse;
    /// <summary>
    /// Single-image types (cutscene, back, the eight directions and the five magic states) are
    /// applied as is, with no animation.
    /// </summary>
    [SerializeField] private Texture2D _cursorCutscene;
    [SerializeField] private Texture2D _cursorBack;
    [SerializeField] private Texture2D _cursorLeft;
    [SerializeField] private Texture2D _cursorRight;
    [SerializeField] private Texture2D _cursorUp;
    [SerializeField] private Texture2D _cursorDown;
    [SerializeField] private Texture2D _cursorUpLeft;
    [SerializeField] private Texture2D _cursorDownRight;
    [SerializeField] private Texture2D _cursorUpRight;
    [SerializeField] private Texture2D _cursorDownLeft;
    /// <summary>
    /// Animated like the lists above, through NextFrame.
    /// </summary>
    [SerializeField] private List<Texture2D> _cursorQuestion;
    [SerializeField] private Texture2D _cursorMagic1;
    [SerializeField] private Texture2D _cursorMagic2;
    [SerializeField] private Texture2D _cursorMagic3;
    [SerializeField] private Texture2D _cursorMagic4;
    [SerializeField] private Texture2D _cursorMagic5;

    /// <summary>
    /// Hotspots pair one to one with the textures above and are passed unchanged as the click
    /// point, measured from the texture's top-left corner.
    /// </summary>
    [SerializeField] private Vector2 _cursorNoneHotSpot;
    /// <summary>
    /// List types use this one hotspot for every frame.
    /// </summary>
    [SerializeField] private Vector2 _cursorDefaultHotSpot;
    [SerializeField] private Vector2 _cursorHandHotSpot;
    [SerializeField] private Vector2 _cursorZoomHotSpot;
    [SerializeField] private Vector2 _cursorUseHotSpot;
    [SerializeField] private Vector2 _cursorCutsceneHotSpot;
    [SerializeField] private Vector2 _cursorBackHotSpot;
    [SerializeField] private Vector2 _cursorLeftHotSpot;
    [SerializeField] private Vector2 _cursorRightHotSpot;
    [SerializeField] private Vector2 _cursorUpHotSpot;
    [SerializeField] private Vector2 _cursorDownHotSpot;
    [SerializeField] private Vector2 _cursorUpLeftHotSpot;
    [SerializeField] private Vector2 _cursorDownRightHotSpot;
    [SerializeField] private Vector2 _cursorUpRightHotSpot;
    [SerializeField] private Vector2 _cursorDownLeftHotSpot;
    [SerializeField] private Vector2 _cursorQuestionHotSpot;
    [SerializeField] private Vector2 _cursorMagic1HotSpot;
    [SerializeField] private Vector2 _cursorMagic2HotSpot;
    [SerializeField] private Vector2 _cursorMagic3HotSpot;
    [SerializeField] private Vector2 _cursorMagic4HotSpot;
    [SerializeField] private Vector2 _cursorMagic5HotSpot;

    /// <summary>
    /// Public backing field; writing it directly skips the setter, so no cursor image changes.
    /// </summary>
    public CursorType _currentCursorType = CursorType.Default;
    public CursorType CurrentCursorType {
        get {
            return _currentCursorType;
        }
        // The setter does not compare with the current type, so assigning the same value again
        // re-applies it and, for list types, picks up the current cursor_dt frame.
        set {
            // A picked inventory object overrides the requested type; both exits of this branch
            // return before _currentCursorType is stored, so the getter keeps the last type set
            // with nothing picked.
            if (UIController.Instance != null && UIController.Instance.UIInventoryController.CurrentPickedObject != null)
            {
                // Non-magic inventory items and draggable items hide the cursor; a magic item, or
                // a picked object with neither component, goes to the else branch.
                if (((UIController.Instance.UIInventoryController.CurrentPickedObject.GetComponent<UIInventoryItem>() != null && !UIController.Instance.UIInventoryController.CurrentPickedObject.GetComponent<UIInventoryItem>().magic) || UIController.Instance.UIInventoryController.CurrentPickedObject.GetComponent<DraggableItem>() != null))
                {
                    Cursor.SetCursor(_cursorNone, _cursorNoneHotSpot, CursorMode.ForceSoftware);
                    return;
                } else {
                    // Only the five magic types change the image here; any other value, None
                    // included, leaves the current cursor as it is.
                    switch (value) {
                    case CursorType.Magic1:
                            Cursor.SetCursor(_cursorMagic1, _cursorMagic1HotSpot, CursorMode.ForceSoftware);
                            break;
                        
                    case CursorType.Magic2:
                            Cursor.SetCursor(_cursorMagic2, _cursorMagic2HotSpot, CursorMode.ForceSoftware);
                            break;
                            
                    case CursorType.Magic3:
                            Cursor.SetCursor(_cursorMagic3, _cursorMagic3HotSpot, CursorMode.ForceSoftware);
                            break;
                            
                    case CursorType.Magic4:
                            Cursor.SetCursor(_cursorMagic4, _cursorMagic4HotSpot, CursorMode.ForceSoftware);
                            break;
                            
                    case CursorType.Magic5:
                            Cursor.SetCursor(_cursorMagic5, _cursorMagic5HotSpot, CursorMode.ForceSoftware);
                            break;
                        
                    }
                    return;
                }
                

            } else {
                // Nothing picked: each enum case listed maps to its own texture, with the animated
                // types going through NextFrame.
                switch (value) {
                    case CursorType.None:
                        Cursor.SetCursor(_cursorNone, _cursorNoneHotSpot, CursorMode.ForceSoftware);
                        break;

                    case CursorType.Default:
                            NextFrame(_cursorDefault, _cursorDefaultHotSpot);
                            break;

                    case CursorType.Hand:
                            NextFrame(_cursorHand, _cursorHandHotSpot);
                            break;

                    case CursorType.Zoom:
                            NextFrame(_cursorZoom, _cursorZoomHotSpot);
                            break;

                    case CursorType.Use:
                            NextFrame(_cursorUse, _cursorUseHotSpot);
                            break;

                    case CursorType.Cutscene:
                            Cursor.SetCursor(_cursorCutscene, _cursorCutsceneHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.Back:
                            Cursor.SetCursor(_cursorBack, _cursorBackHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.Left:
                            Cursor.SetCursor(_cursorLeft, _cursorLeftHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.Right:
                            Cursor.SetCursor(_cursorRight, _cursorRightHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.Up:
                            Cursor.SetCursor(_cursorUp, _cursorUpHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.Down:
                            Cursor.SetCursor(_cursorDown, _cursorDownHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.DownLeft:
                            Cursor.SetCursor(_cursorDownLeft, _cursorDownLeftHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.DownRight:
                            Cursor.SetCursor(_cursorDownRight, _cursorDownRightHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.UpLeft:
                            Cursor.SetCursor(_cursorUpLeft, _cursorUpLeftHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.UpRight:
                            Cursor.SetCursor(_cursorUpRight, _cursorUpRightHotSpot, CursorMode.ForceSoftware);
                            break;

                    case CursorType.Question:
                            NextFrame(_cursorQuestion, _cursorQuestionHotSpot);
                            break;

                    case CursorType.Magic1:
                            Cursor.SetCursor(_cursorMagic1, _cursorMagic1HotSpot, CursorMode.ForceSoftware);
                            break;
                        
                    case CursorType.Magic2:
                            Cursor.SetCursor(_cursorMagic2, _cursorMagic2HotSpot, CursorMode.ForceSoftware);
                            break;
                            
                    case CursorType.Magic3:
                            Cursor.SetCursor(_cursorMagic3, _cursorMagic3HotSpot, CursorMode.ForceSoftware);
                            break;
                            
                    case CursorType.Magic4:
                            Cursor.SetCursor(_cursorMagic4, _cursorMagic4HotSpot, CursorMode.ForceSoftware);
                            break;
                            
                    case CursorType.Magic5:
                            Cursor.SetCursor(_cursorMagic5, _cursorMagic5HotSpot, CursorMode.ForceSoftware);
                            break;

                }
            }
                // Reached only from the branch with nothing picked.
                _currentCursorType = value;
        }
    }

    /// <summary>
    /// Static, so one counter is shared by every preset instance; NextFrame reads it and may
    /// rewrite it, but nothing in this class increments it.
    /// </summary>
    public static int cursor_dt = 0;
    /// <summary>
    /// Frame index is cursor_dt / 5 with integer division, so each frame spans five counter steps.
    /// Example with three frames: cursor_dt 12 gives index 2, and cursor_dt 15 gives 3, past the
    /// last frame, so the counter is reset and frame 0 is shown.
    /// </summary>
    private void NextFrame(List<Texture2D> L, Vector2 HotSpot) {

            // Past the end, the counter is pushed to -1000; while it is zero or negative the check
            // below fails and frame 0 keeps showing.
            if (cursor_dt / 5 > L.Count - 1) {
                cursor_dt = -1000;
            }
            // Counters from 1 to 4 also divide to index 0, and zero or negative counters use L[0]
            // directly.
            if (cursor_dt > 0) {
                Cursor.SetCursor(L[cursor_dt / 5], HotSpot, CursorMode.ForceSoftware);
            } else {
                Cursor.SetCursor(L[0], HotSpot, CursorMode.ForceSoftware);
            }
    }

    void Update()
    {

    }

}
