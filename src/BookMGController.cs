using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Book-sorting puzzle: a click on one book and then on another swaps their places; it is solved
/// when the books stand left to right in the order of _books. The win shows the reward items.
/// </summary>
public class BookMGController : BaseMGController
{
    [SerializeField]
    private List<GameObject> _books;

    private GameObject _selectedBook;

    public static BookMGController Instance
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

    /// <summary>
    /// Called by a book's zone with the book's object; books only move while the puzzle runs, i.e.
    /// once the missing book is placed and until the win.
    /// </summary>
    public void OnClick(GameObject sender)
    {
        if (!GamepointManager.Instance.Checked("loc05_MG_Books_used_Item_book_1") || GamepointManager.Instance.Checked("loc05_MG_Book_Win"))
        {
            return;
        }
        if (_selectedBook == null)
        {
            _selectedBook = sender;
            return;
        }
        if (_selectedBook != sender)
        {
            Vector3 position = _selectedBook.transform.position;
            _selectedBook.transform.position = sender.transform.position;
            sender.transform.position = position;
        }
        _selectedBook = null;
        EndCheck();
    }

    private void EndCheck()
    {
        for (int i = 1; i < _books.Count; i++)
        {
            if (_books[i - 1].transform.position.x >= _books[i].transform.position.x)
            {
                return;
            }
        }
        EndMG();
    }

    /// <summary>
    /// The win; the mini-game is left once both reward items are taken.
    /// </summary>
    public override void EndMG()
    {
        GamepointManager.Instance.Check("loc05_MG_Book_Win");
        Loc_05_MG_Books.Instance.ShowItemWin();
    }
}
