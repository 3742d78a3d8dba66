/*
 * Shows one hidden-object item's name as a label whose colour tracks whether the item has been
 * found. Assigning CurrentHoItem plays the show clip and takes the found or not-found colour from
 * UIHOController. It then links the item back to this slot and sets the label from the item's
 * TextId.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHOItemSlot : MonoBehaviour
{
    [SerializeField]
    Text _itemNameText;


    [SerializeField]
    Animator _anim;

    [SerializeField]
    HOItemDefault _currentHOItem;


    public void ShowAnim()
    {
        _anim.Play("hoDefaultController_show");
    }

    public void HideAnim()
    {
        _anim.Play("hoDefaultController_hide");
    }

    public Text Text()
    {
        return _itemNameText;
    }

    public void SetText(string text)
    {
        _itemNameText.text = text;
    }

    public HOItemDefault CurrentHoItem {
        set {
            if (value == null)
            {
                _anim.Play("hoDefaultController_hide");
                _currentHOItem = value;
            } else {
                _anim.Play("hoDefaultController_show");
                _currentHOItem = value;
                // Only inactive items get the not-found colour and a handler turning it to the
                // found colour on activation; the handler acts only while the slot still shows that
                // item. Active items get the found colour.
                if (!_currentHOItem.Active)
                {
                    _itemNameText.color = UIController.Instance.UIHOController.NotFoundWordColor;
                    // The item is copied to a local so the lambda compares against the item it was
                    // added for; once the slot shows another item, that old handler leaves the
                    // colour alone. Each assignment of an inactive item adds one more handler.
                    HOItemDefault item = _currentHOItem;
                    _currentHOItem.OnActivate += () => { if (_currentHOItem == item) _itemNameText.color = UIController.Instance.UIHOController.FoundWordColor; };
                }
                else
                {
                    _itemNameText.color = UIController.Instance.UIHOController.FoundWordColor;
                }
                _currentHOItem.CurrentItemSlot = this;
                _itemNameText.text = _currentHOItem.TextId();
            }
        }

        get {
            return _currentHOItem;
        }
    }

    /// <summary>
    /// Re-reads the current item's TextId into the label; with no item set, the call fails on null.
    /// </summary>
    public void ChangeLabelText()
    {
        _itemNameText.text = _currentHOItem.TextId();
    }
}
