/*
 * A cycling symbol: currentIndex walks through the states set in the inspector and wraps at both
 * ends. Each state takes its sprite from symbolList by the enum's numeric value.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusiciansMGSymbol : MonoBehaviour
{
    public enum SymbolState
    {
        Symbol_0, Symbol_1, Symbol_2, Symbol_3, Symbol_4, Symbol_5, Symbol_6
    }

    [SerializeField]
    private List<SymbolState> symbolStateList;
    [SerializeField]
    private List<Sprite> symbolList;

    private SymbolState currentState;
    [SerializeField]
    private int currentIndex;
    public int CurrentIndex
    {
        get
        {
            return currentIndex;
        }
    }
    private void Awake()
    {
        // currentIndex is serialized, so the starting state comes from the inspector; the setter
        // also applies the sprite.
        CurrentState = symbolStateList[currentIndex];
    }

    public SymbolState CurrentState
    {
        get
        { return currentState; }
        // symbolList needs a sprite at the numeric value of every state used.
        private set
        {
            currentState = value;
            GetComponent<SpriteRenderer>().sprite = symbolList[(int)value];
        }
    }

    public void setNextImage()
    {
        currentIndex++;

        // With three states, index 2 advances to 3 and wraps to 0.
        if (currentIndex >= symbolStateList.Count)
        {
            currentIndex = 0;
        }
        CurrentState = symbolStateList[currentIndex];
        AudioManager.Instance.CreateSoundAudioSource("audio/mg_musicians_pages", 0.8f);
    }
    public void setPrevImage()
    {
        currentIndex--;

        if (currentIndex < 0)
        {
            currentIndex = symbolStateList.Count - 1;
        }
        CurrentState = symbolStateList[currentIndex];
        AudioManager.Instance.CreateSoundAudioSource("audio/mg_musicians_pages", 0.8f);
    }
}
