using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asset mapping the characters who speak in cutscenes to their subtitle colours.
/// </summary>
[CreateAssetMenu]
public class CharactersTextColorsPreset : ScriptableObject {
    public List<CharacterTextColor> CharactersColors;
}
