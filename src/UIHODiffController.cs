/*
 * Writes a line such as "Find 3 pairs on the scene." into a Text. The count is wrapped in a
 * rich-text color tag and optional bold and italic tags, all built once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIHODiffController : MonoBehaviour
{
    [SerializeField]
    private Text _textField;
    [SerializeField]
    private bool _countBold;
    [SerializeField]
    private bool _countItalic;
    [SerializeField]
    private string _firstTextPart = "Find ";
    [SerializeField]
    private string _secondTextPart = " pairs on the scene.";
    [SerializeField]
    private Color32 _countColor = Color.yellow;

    private string _styleOpening = string.Empty;
    private string _styleClosing = string.Empty;

    void Awake()
    {
        this._styleOpening = string.Empty;
        this._styleClosing = string.Empty;

        // Closing tags are added in the reverse order of the opening tags so they nest: color, b,
        // i open, then i, b, color close.
        this._styleOpening += "<color=" + this.HexConverter(this._countColor) + ">";
        if (this._countBold) this._styleOpening += "<b>";
        if (this._countItalic) this._styleOpening += "<i>";
        if (this._countItalic) this._styleClosing += "</i>";
        if (this._countBold) this._styleClosing += "</b>";
        this._styleClosing += "</color>";
    }

    /// <summary>
    /// If this is called before Awake, the style strings are still empty and the count appears
    /// unstyled.
    /// </summary>
    public void SetCount(int count)
    {
        // The count is wrapped in the style tags built in Awake.
        this._textField.text = _firstTextPart + this._styleOpening + count + this._styleClosing + _secondTextPart;
    }

    /// <summary>
    /// Gives hex RRGGBBAA; Color32(255,0,0,255) becomes #FF0000FF.
    /// </summary>
    string HexConverter(Color32 c)
    {
        return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
    }
}
