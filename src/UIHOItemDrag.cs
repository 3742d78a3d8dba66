/*
 * Binds one UI slot to a draggable hidden-object item, showing the item's sprite and playing show
 * or hide clips on the slot's Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHOItemDrag : MonoBehaviour
{
    [SerializeField]
    Text _itemNameText;
    [SerializeField]
    Image _itemImage;

    [SerializeField]
    Animator _anim;

    [SerializeField]
    HOItemDrag _currentHoItemDrag;

    public void ShowAnim()
    {
        _anim.Play("hoDefaultController_show");
    }

    public void HideAnim()
    {
        _anim.Play("hoDefaultController_hide");
    }

    public Image Image()
    {
        return _itemImage;
    }

    public Text Text()
    {
        return _itemNameText;
    }



    /// <summary>
    /// Setting an item plays the show clip, copies the item's SpriteRenderer sprite into the slot
    /// image and stores this slot on the item. Setting null plays the hide clip but leaves the
    /// image sprite and the old item's back-reference as they were.
    /// </summary>
    public HOItemDrag CurrentHoItemDrag
    {
        set
        {
            
                if (value == null)
                {
                    _anim.Play("hoDefaultController_hide");
                    _currentHoItemDrag = value;
                }
                else
                {
                    _anim.Play("hoDefaultController_show");
                    _currentHoItemDrag = value;
                    _itemImage.sprite = _currentHoItemDrag.GetComponent<SpriteRenderer>().sprite;
                    _currentHoItemDrag.CurrentHoItemDrag = this;
                }
        }

        get
        {
            return _currentHoItemDrag;
        }
    }

    public void ChangeLabelText()
    {
    }
}
