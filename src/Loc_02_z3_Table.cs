/*
 * Runs a table zoom that holds a four-wheel combination lock, a slot for the casket part and two
 * item pickups, and records each step as a named Gamepoint flag. Start draws every wheel at its
 * serialized position. Each wheel click advances that wheel, redraws it and updates its match
 * entry in twin; once all four match, the opened-box art fades in and the win flag is set. The
 * piano-key and sun-lock handlers each check the other's flag, so the zoom closes only after both
 * are done, in either order.
 */
using UnityEngine;
using System;

public class Loc_02_z3_Table : ZoomBase
{
    [SerializeField]
    private GameObject _zoom;

    /// <summary>
    /// Current position of each wheel, used as an index into LockSprite; the click cycle keeps it
    /// within 0..3.
    /// </summary>
    [SerializeField]
    private int[] LockCurNum = new int[4];

    /// <summary>
    /// Target position per wheel; a wheel counts as solved when its LockCurNum equals this value.
    /// </summary>
    [SerializeField]
    private int[] LockWinNum = new int[4];

    [SerializeField]
    private Sprite[] LockSprite = new Sprite[4];

    [SerializeField]
    private GameObject[] LockLayers = new GameObject[4];

    /// <summary>
    /// Per-wheel match entries. A click recomputes only the clicked wheel's entry, so the other
    /// entries keep their serialized values until those wheels are turned.
    /// </summary>
    [SerializeField]
    private bool[] twin = new bool[4];

    private void Start()
    {
        base.Start();

        // Draws each wheel at its stored position when the zoom opens; the loop runs over
        // LockLayers and reads the other arrays at the same index.
        for (int i = 0; i < LockLayers.Length; i++)
        {
            SpriteRenderer lockRenderer = LockLayers[i].GetComponent<SpriteRenderer>();

            lockRenderer.sprite = LockSprite[LockCurNum[i]];
        }
    }

    #region IncludedFunctions

    public void AddItemPianoKeys()
    {
        if (!Gamepoint.Checked("loc02_zm03_add_Item_PianoKeys"))
        {
            Gamepoint.Check("loc02_zm03_add_Item_PianoKeys");

            // Closes the zoom only if the sun lock is already used; otherwise AddItemSunLock
            // closes it later.
            if (Gamepoint.Checked("loc02_zm03_used_Item_SunLock"))
            {
                _zoom.SetActive(false);
            }
        }
    }

    public void AddItemMetalSponge()
    {
        if (!Gamepoint.Checked("loc02_zm03_add_Item_metal_sponge"))
        {
            Gamepoint.Check("loc02_zm03_add_Item_metal_sponge");
        }
    }

    public void AddItemSunLock()
    {
        // Mirror of AddItemPianoKeys: hides the lock art, sets the flag, then closes the zoom if
        // the piano keys are already taken.
        if (!Gamepoint.Checked("loc02_zm03_used_Item_SunLock"))
        {
            FadeOut("z3_lock_sun", 0.5f);

            Gamepoint.Check("loc02_zm03_used_Item_SunLock");

            if (Gamepoint.Checked("loc02_zm03_add_Item_PianoKeys"))
            {
                _zoom.SetActive(false);
            }
        }
    }

    public void UsedCascetPart()
    {
        // With the casket part on the cursor, the casket art is swapped on every call, but the
        // sound, the removal of the item and the flag happen only the first time.
        if (CursorItem("Item_cascet_part"))
        {
            FadeIn("z3_2", 0.5f);
            FadeIn("z3_cap", 0.5f);

            FadeOut("box_1", 0.5f);

            if (!Gamepoint.Checked("loc02_zm01_used_Item_CascetPart"))
            {
                AudioManager.Instance.CreateSoundAudioSource("audio/code_lock_turn", 0.8f);
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc02_zm01_used_Item_CascetPart");
            }
        }
        else
        {
            // Without the right item, the prompt bubble shows only while the part is still
            // unplaced.
            if (!Gamepoint.Checked("loc02_zm01_used_Item_CascetPart"))
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm03_use_Item_CascetPart");
                
            }
        }
    }

    public void ClickMirrorBbt()
    {
        // The mirror bubble has two texts, chosen by whether the powder box flag is set.
        if (!Gamepoint.Checked("loc02_zm01_used_Item_PowderBox"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm03_ClickMirrorBBT");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm03_ClickMirrorBBT_2");
        }
    }

    public void ClickNotCodeBbt()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm03_ClickNotCodeBBT");
    }

    #region CombinationLock
    /// <summary>
    /// Each wrapper takes no arguments and forwards its fixed wheel index, then plays the turn
    /// sound.
    /// </summary>
    public void ClickCombinationLock_0()
    {
        ClickCombinationLock(0);

        AudioManager.Instance.CreateSoundAudioSource("audio/code_lock_turn", 0.8f);
    }
    public void ClickCombinationLock_1()
    {
        ClickCombinationLock(1);

        AudioManager.Instance.CreateSoundAudioSource("audio/code_lock_turn", 0.8f);
    }
    public void ClickCombinationLock_2()
    {
        ClickCombinationLock(2);

        AudioManager.Instance.CreateSoundAudioSource("audio/code_lock_turn", 0.8f);
    }
    public void ClickCombinationLock_3()
    {
        ClickCombinationLock(3);

        AudioManager.Instance.CreateSoundAudioSource("audio/code_lock_turn", 0.8f);
    }

    /// <summary>
    /// Steps wheel curI through 0, 1, 2, 3 and back to 0; for example, a wheel at 3 goes to 0 and a
    /// wheel at 1 goes to 2.
    /// </summary>
    private void ClickCombinationLock(int curI)
    {
        SpriteRenderer lockRenderer = LockLayers[curI].GetComponent<SpriteRenderer>();

        if (LockCurNum[curI] < 3)
        {
            LockCurNum[curI]++;
        }
        else
        {
            LockCurNum[curI] = 0;
        }

        lockRenderer.sprite = LockSprite[LockCurNum[curI]];

        // With a target of 2, a click from 1 to 2 marks the wheel solved and checks the whole
        // lock; the next click, to 3, clears the mark again.
        if (LockCurNum[curI] == LockWinNum[curI])
        {
            twin[curI] = true;

            CombinationLockWin(curI);
        }
        else
        {
            twin[curI] = false;
        }
    }



    /// <summary>
    /// Scans twin in order and returns at the first unsolved wheel; only when the scan reaches the
    /// last index with every entry true does it fade in the open lock and box, set the win flag and
    /// play the box sound.
    /// </summary>
    private void CombinationLockWin(int curI)
    {
        for (int i = 0; i < twin.Length; i++)
        {
            if (twin[i] == false)
            {
                return;
            }
            else
            {
                if (i == twin.Length - 1)
                {
                    FadeIn("lock_sun", 0.5f);
                    FadeIn("z3_lock_sun", 0.5f);
                    FadeIn("z3_cover_box", 0.5f);

                    FadeIn("box_3", 0.5f);

                    Gamepoint.Check("loc02_zm03_win_Case");

                    AudioManager.Instance.CreateSoundAudioSource("audio/box_open", 0.8f);
                }
            }
        }
    }
    #endregion 
    #endregion // IncludedFunctions

    #region Hint
    /// <summary>
    /// One chain: the first step still open gets the hint, in the order piano keys, casket part,
    /// code lock, sun lock.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
        // Example: with the piano keys taken but the casket part neither picked up nor used, the
        // casket, code and sun-lock branches all fail, so the close-zoom bubble shows.
        if (!Gamepoint.Checked("loc02_zm03_add_Item_PianoKeys"))
        {
            UIHintController.Instance.Hint("ITEM_piano_keys");
        }
        else if (Gamepoint.Checked("loc02_zm01_add_Item_CasketPart") && !Gamepoint.Checked("loc02_zm01_used_Item_CascetPart"))
        {
            UIHintController.Instance.HintInventory("Item_cascet_part", "USE_cascet_part");
        }

        else if (!Gamepoint.Checked("loc02_zm03_win_Case") && Gamepoint.Checked("loc02_zm01_used_Item_CascetPart"))
        {
            UIHintController.Instance.Hint("Click_code_2");
        }

        // The sun lock is the last step; with none left the close-zoom bubble shows.
        else if (Gamepoint.Checked("loc02_zm03_win_Case") && !Gamepoint.Checked("loc02_zm03_used_Item_SunLock"))
        {
            UIHintController.Instance.Hint("ITEM_sun_lock");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
    #endregion
}
