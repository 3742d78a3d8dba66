/*
 * Runs the books minigame scene. Placing Item_book_mg works only after the growth potion has been
 * collected. It consumes the book, sets the used flag and enters the minigame UI, and Start
 * re-enters that UI on later visits until the win flag is set. After the win, the bride top and
 * rose fabric must both be collected before ExitMG returns to Loc_05. Hint also works as a skip:
 * during an unfinished game it ends the game through BookMGController.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class Loc_05_MG_Books : MinigameBase
{

    [SerializeField]
    private BookMGController BookMGController;

    /// <summary>
    /// These book objects are hidden in ShowItemWin only after the game was skipped through Hint.
    /// </summary>
    [SerializeField]
    private GameObject[] _ObjBook = new GameObject[9];

    //Item
    [SerializeField]
    private ItemBase _itemGrowthPotion;

    //Anim
    [SerializeField]
    private Animator _animOpen;

    /// <summary>
    /// True by default. Hint clears it when it skips the game, and ShowItemWin then deactivates
    /// every entry of _ObjBook.
    /// </summary>
    private bool _checkScip = true;

    /// <summary>
    /// Assigned in Start, so it refers to the most recently started instance.
    /// </summary>
    public static Loc_05_MG_Books Instance { get; private set; }


    void Start()
    {
        base.Start();
        Instance = this;

        // Book placed but game not won means the player left mid-game, so the minigame UI is
        // entered again.
        if (Gamepoint.Checked("loc05_MG_Books_used_Item_book_1") && !Gamepoint.Checked("loc05_MG_Book_Win"))
        {

            StartMG();
        }

    }


    #region Minigame Books
    public void UseItemBook_0()
    {
        if (CursorItem("Item_book_mg"))
        {
            // Without the potion flag the book goes back to the inventory with a "wrong" line;
            // with it the book is consumed and the game starts.
            if (!Gamepoint.Checked("loc05_MG_Book_add_Item_growth_potion"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
                UIController.Instance.UIBBTController.ShowBBT("id_loc05_MG_Books_use_Item_wrongTheBook");
            }
            else
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();

                Gamepoint.Check("loc05_MG_Books_used_Item_book_1");

                FadeIn("l_book6", 0.5f);
                FadeIn("l_book11", 0.5f);

                StartMG();

                AudioManager.Instance.CreateSoundAudioSource("audio/use_books", 0.8f);
            }

        }
        else if (!Gamepoint.Checked("loc05_MG_Books_used_Item_book_1"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_MG_Books_use_Item_book_1");
        }

    }

    public void ShowItemWin()
    {
        // The flag check sits inside the loop, so with the default true the loop changes nothing.
        for (int i = 0; i < _ObjBook.Length; i++)
        {
            if (!_checkScip)
            {
                _ObjBook[i].SetActive(false);
            }
        }

        _animOpen.enabled = true;
        // A fade time of 0 makes the two reward items appear at once, ready for AddItemBrideTop
        // and AddItemRoseFabric.
        FadeIn("item_brideTop", 0f);
        FadeIn("item_rose_fabric", 0f);

        AudioManager.Instance.CreateSoundAudioSource("audio/MG_Books_victory", 0.8f);
    }

    public void AddItemBrideTop()
    {
        Gamepoint.Check("loc05_MG_Books_add_Item_brideTop");
        ExitMG();
    }

    public void AddItemRoseFabric()
    {
        Gamepoint.Check("loc05_MG_Books_add_Item_rose_fabric");
        ExitMG();
    }

    public void AddItemGrowthPotion()
    {
        Gamepoint.Check("loc05_MG_Book_add_Item_growth_potion");
    }


    /// <summary>
    /// Called after each reward pickup, and leaves only when both reward flags are set. For
    /// example, taking the bride top first does nothing; taking the rose fabric next exits to
    /// Loc_05 after 0.5 seconds.
    /// </summary>
    private void ExitMG()
    {
        if (Gamepoint.Checked("loc05_MG_Books_add_Item_rose_fabric") && Gamepoint.Checked("loc05_MG_Books_add_Item_brideTop"))
        {
            AddTimer(0.5f, () =>
            {
                UIController.Instance.UIMGController.MinigameExit();
                UIController.Instance.GoTo("Loc_05");
            });
        }
    }

    /// <summary>
    /// Closes the minigame UI only while a game is in progress, that is, book placed and no win.
    /// </summary>
    public void MinigameExit()
    {
        if (Gamepoint.Checked("loc05_MG_Books_used_Item_book_1") && !Gamepoint.Checked("loc05_MG_Book_Win"))
        {
            UIController.Instance.UIMGController.MinigameExit();
        }
    }

    public void StartMG()
    {
        // Passes an empty completion callback and the value 4 unchanged to MinigameEnter.
        UIController.Instance.UIMGController.MinigameEnter(_helpText, () => { }, 4);
    }

    #endregion



    protected override void Hint(object sender, EventArgs e)
    {


        if (Application.loadedLevelName == "Loc_05_MG_Books" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {


            // The skip clears _checkScip before EndMG, so a later ShowItemWin hides the book
            // objects and fades in bookWin immediately.
            if (Gamepoint.Checked("loc05_MG_Books_used_Item_book_1") && !Gamepoint.Checked("loc05_MG_Book_Win"))
            {
                _checkScip = false;
                FadeIn("bookWin", 0f);
                BookMGController.EndMG();
            }

            else if (Gamepoint.Checked("loc06_HO_WIN_Add_Item_book_2") && Gamepoint.Checked("loc06_zm03_add_Item_book_1") && !Gamepoint.Checked("loc05_MG_Books_used_Item_book_1"))
            {
                UIHintController.Instance.HintInventory("Item_book_mg", "USE_Book");
            }
            else if (Gamepoint.Checked("loc05_MG_Book_Win") && !Gamepoint.Checked("loc05_MG_Books_add_Item_brideTop"))
            {
                UIHintController.Instance.Hint("ITEM_brideTop");
            }
            else if (Gamepoint.Checked("loc05_MG_Book_Win") && !Gamepoint.Checked("loc05_MG_Books_add_Item_rose_fabric"))
            {
                UIHintController.Instance.Hint("ITEM_rose_fabric");
            }
            else if (!Gamepoint.Checked("loc05_MG_Book_add_Item_growth_potion"))
            {
                UIHintController.Instance.Hint("ITEM_growth_potion");
            }
            else
            {
                UIHintController.Instance.Hint("EXIT_loc_05");
            }
        }

    }
}
