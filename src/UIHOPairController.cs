/*
 * Builds the line telling the player how many pairs to find. The count is wrapped in Unity
 * rich-text tags for a colour and optional bold and italic.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIHOPairController : MonoBehaviour
{
    [SerializeField]
    Text _textField;
    [SerializeField]
    bool _countBold;
    [SerializeField]
    bool _countItalic;
    [SerializeField]
    string _firstTextPart = "Find ";
    [SerializeField]
    string _secondTextPart = " pairs on the scene.";

    [SerializeField]
    Color32 _countColor = Color.yellow;

    string _styleOpening = string.Empty;
    string _styleClosing = string.Empty;

    /// <summary>
    /// The tags are built once here, with closing tags in reverse order of opening so they nest:
    /// italic closes before bold and the colour tag stays outermost. Calling SetCount before Awake
    /// shows the count unstyled.
    /// </summary>
    void Awake()
    {
        _styleOpening = string.Empty;
        _styleClosing = string.Empty;
        _styleOpening += "<color=" + HexConverter(_countColor) + ">";
        if (_countBold)
        {
            _styleOpening += "<b>";
        }

        if (_countItalic)
        {
            _styleOpening += "<i>";
        }


        if (_countItalic)
        {
            _styleClosing += "</i>";
        }

        if (_countBold)
        {
            _styleClosing += "</b>";
        }
        _styleClosing += "</color>";
    }

    /// <summary>
    /// With the default text parts and a count of 3, this reads Find, then the styled 3, then pairs
    /// on the scene.
    /// </summary>
    public void SetCount(int count)
    {
        // The count is wrapped in the style tags built in Awake.
        _textField.text = _firstTextPart + _styleOpening + count + _styleClosing + _secondTextPart;
    }

    /// <summary>
    /// Formats the colour as #RRGGBBAA, two uppercase hex digits per channel with alpha last;
    /// Color32(255, 0, 0, 255) gives #FF0000FF.
    /// </summary>
    string HexConverter(Color32 c)
    {
        return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
    }
}
