/*
 * Renders a stage's localized sentence with its keywords highlighted by rich-text tags, styled one
 * way before they are found and another after. SetStage stores the stage, rebuilds the text, marks
 * each keyword's item active and plays the next-stage clip. OnItemFoundHandler rebuilds from the
 * localized source, while SetFoundStyle restyles one word in the text already built. SetStyle
 * writes shared opening and closing tag fields that the next Replace reads, so it must run right
 * before each replacement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static HOText;

public class UIHOTextController : MonoBehaviour
{
    public ParticleSystem PickParticle;
    [SerializeField]
    Animator _anim;
    [SerializeField]
    Text _textField;
    [SerializeField]
    bool _notFoundWordBold;
    [SerializeField]
    bool _notFoundWordItalic;
    [SerializeField]
    bool _notFoundWordUpper;
    [SerializeField]
    bool _foundWordBold;
    [SerializeField]
    bool _foundWordItalic;
    [SerializeField]
    bool _foundWordUpper;

    [SerializeField]
    Color32 _notFoundWordColor = Color.yellow;
    [SerializeField]
    Color32 _foundWordColor = Color.white;

    string _styleOpening = string.Empty;
    string _styleClosing = string.Empty;

    HOTextStage _currentStage;
    string _currentText = string.Empty;


    /// <summary>
    /// Closing tags mirror the opening order, italic closed before bold, so they nest; the colour
    /// tag is always present and outermost.
    /// </summary>
    void SetStyle(bool found)
    {
        _styleOpening = string.Empty;
        _styleClosing = string.Empty;
        if (found)
        {
            _styleOpening += "<color="+HexConverter(_foundWordColor)+">";
            if (_foundWordBold)
            {
                _styleOpening += "<b>";
            }

            if (_foundWordItalic)
            {
                _styleOpening += "<i>";
            }


            if (_foundWordItalic)
            {
                _styleClosing += "</i>";
            }

            if (_foundWordBold)
            {
                _styleClosing += "</b>";
            }
            _styleClosing += "</color>";
        }
        else
        {

            _styleOpening += "<color=" + HexConverter(_notFoundWordColor) + ">";
            if (_notFoundWordBold)
            {
                _styleOpening += "<b>";
            }

            if (_notFoundWordItalic)
            {
                _styleOpening += "<i>";
            }


            if (_notFoundWordItalic)
            {
                _styleClosing += "</i>";
            }

            if (_notFoundWordBold)
            {
                _styleClosing += "</b>";
            }

            _styleClosing += "</color>";
        }
    }

    public void SetStage(HOTextStage stage)
    {
        this._currentStage = stage;
        // This not-found style is overwritten per keyword inside OnItemFoundHandler, which needs
        // _currentStage set on the line above.
        SetStyle(false);
        OnItemFoundHandler();
        // Null entries and entries without an item are skipped.
        foreach (HOKeyWordItem item in stage.KeyWordItems)
        {
            if (item != null && item.Item != null)
            {
                item.Item.Active = true;
            }
        }

        _anim.Play("hoTextController_next");
    }


    public void OnItemFoundHandler()
    {
        // Starting again from the localized source drops any tags added earlier, so each keyword
        // is wrapped once per rebuild.
        _currentText = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(_currentStage.Text);
        for (int i=0; i< _currentStage.KeyWordItems.Count; i++)
        {
            RefreshKeyWord(_currentStage.KeyWordItems[i]);
        }
    }

    void RefreshKeyWord(HOKeyWordItem item)
    {
        SetStyle(item.Found);
        string localizeKey = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(item.KeyWord);
        // String.Replace changes every ordinal, case-sensitive match of the localized keyword. The
        // word is upper-cased when the upper-case flag for its state, found or not found, is set.
        _currentText = _currentText.Replace(localizeKey, (_styleOpening + ((item.Found && _foundWordUpper || !item.Found && _notFoundWordUpper) ? localizeKey.ToUpper() : localizeKey) + _styleClosing));
        _textField.text = _currentText;
    }

    public void SetFoundStyle(string wordLocslizedId)
    {
        SetStyle(true);



        string localizeKey = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(wordLocslizedId);

        // This works on the text as last built, so a word already wrapped in not-found tags gets
        // the found tags nested inside them.
        _currentText = _currentText.Replace(localizeKey, (_styleOpening +  (_foundWordUpper ? localizeKey.ToUpper() : localizeKey) + _styleClosing));
        _textField.text = _currentText;
    }

    public void SetText()
    {
    }

    /// <summary>
    /// Uses the same RGBA hex format as the pair counter; Color.white converts to Color32(255, 255,
    /// 255, 255) and gives #FFFFFFFF.
    /// </summary>
    string HexConverter(Color32 c)
    {
        return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
    }
}
