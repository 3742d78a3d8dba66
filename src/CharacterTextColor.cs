using System;
using UnityEngine;

/// <summary>
/// Subtitle colour of one speaking character.
/// </summary>
[Serializable]
public class CharacterTextColor
{
    public string CharacterName;
    public Color TextColor;
}
