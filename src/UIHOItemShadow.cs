/*
 * Binds one UI slot to a shadow item the same way: the slot shows the bound HOItemShadow's sprite
 * and plays show or hide clips.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHOItemShadow : MonoBehaviour
{
    [SerializeField]
    Text _itemNameText;
    [SerializeField]
    Image _itemImage;

    [SerializeField]
    Animator _anim;

    [SerializeField]
    HOItemShadow _currentHoItemShadow;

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
    /// A non-null value shows the slot, copies the shadow's SpriteRenderer sprite and sets the
    /// shadow's CurrentHOItemShadow to this slot. Null only plays the hide clip and clears the
    /// field.
    /// </summary>
    public HOItemShadow CurrentHoItemShadow
    {
        set
        {

            if (value == null)
            {
                _anim.Play("hoDefaultController_hide");
                _currentHoItemShadow = value;
            }
            else
            {
                _anim.Play("hoDefaultController_show");
                _currentHoItemShadow = value;
                _itemImage.sprite = _currentHoItemShadow.GetComponent<SpriteRenderer>().sprite;
                _currentHoItemShadow.CurrentHOItemShadow = this;
            }
        }

        get
        {
            return _currentHoItemShadow;
        }
    }

    public void ChangeLabelText()
    {
    }
}
