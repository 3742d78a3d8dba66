/*
 * Fills shadow-item slots with the scene's active items and, on 4:3 screens, sets the grid cell
 * width to _iPadCellSize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHOShadowController : MonoBehaviour
{
    public GameObject PickEffect;
    public ParticleSystem PickParticle;
    [SerializeField]
    private GridLayoutGroup _group;
    [SerializeField]
    List<UIHOItemShadow> _shapeSprites;
    [SerializeField]
    int _iPadCellSize = 130;


    public List<UIHOItemShadow> UIitemsSprites()
    {
        return _shapeSprites;
    }

    void Start()
    {
        if (AspectRatio.GetAspectRatio(Screen.width, Screen.height) == new Vector2(4, 3))
            _group.cellSize = new Vector2(_iPadCellSize, _group.cellSize.y);
    }

    /// <summary>
    /// Slot i gets items[ActiveItemsIndexes[i]] through its setter, which shows it and links it
    /// back. Slots past the active count keep whatever they held.
    /// </summary>
    public void SetItemsToSearch(List<HOItemShadow> items, HOShadow hoShadow)
    {
            for (int i = 0; i < hoShadow.ActiveItemsIndexes.Count; i++)
            {
                _shapeSprites[i].CurrentHoItemShadow = items[hoShadow.ActiveItemsIndexes[i]];
            }
    }
}
