/*
 * Holds the hidden-object item slots and the colors for found and unfound words, and shows one
 * slot per item to search. On a 4:3 screen, Start widens the grid cells to _iPadCellSize and keeps
 * their height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class UIHOController : MonoBehaviour
{
    [SerializeField]
    private GridLayoutGroup _group;
    [SerializeField]
    private List<UIHOItemSlot> _textLabels;
    public GameObject PickEffect;
    public ParticleSystem PickParticle;
    [SerializeField]
    private Color _notFoundWordColor = Color.yellow;
    [SerializeField]
    private Color _foundWordColor = Color.white;
    [SerializeField]
    private int _iPadCellSize = 130;

    public List<UIHOItemSlot> TextLabels()
    {
        return _textLabels;
    }

    public Color NotFoundWordColor
    {
        get { return _notFoundWordColor; }
    }

    public Color FoundWordColor
    {
        get { return _foundWordColor; }
    }

    void Start()
    {
        if (AspectRatio.GetAspectRatio(Screen.width, Screen.height) == new Vector2(4, 3))
        {
            _group.cellSize = new Vector2(_iPadCellSize, this._group.cellSize.y);
        }
    }

    /// <summary>
    /// Slot i gets items[i]. With 5 slots and 3 items, slots 0 to 2 are filled and shown and slots
    /// 3 and 4 are hidden. Items beyond the slot count are not shown.
    /// </summary>
    public void SetItemsToSearch(List<HOItemDefault> items)
    {
        for (int i = 0; i < _textLabels.Count; i++)
        {
            if (i < items.Count)
            {
                _textLabels[i].CurrentHoItem = items[i];
                _textLabels[i].gameObject.SetActive(true);
            }
            else
            {
                _textLabels[i].gameObject.SetActive(false);
            }
        }
    }
}
