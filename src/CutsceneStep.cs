using System;
using UnityEngine;

/// <summary>
/// One step of a Cutscene: an optional video, an optional voice line and an optional subtitle
/// (localization id and the speaking character, whose colour CharactersTextColorsPreset gives).
/// </summary>
[Serializable]
public class CutsceneStep
{
    public MovieTexture Video;
    public AudioClip AudioDialog;
    public string TextId;
    public string CharacterName;
}
