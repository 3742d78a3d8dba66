using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music-room puzzle: the stands turn their symbols, and when every symbol shows its winning
/// position the game ends. OnEndMG tells the music room.
/// </summary>
public class MusiciansMGController : BaseMGController
{
    [SerializeField]
    private List<MusiciansMGStand> _stands;
    /// <summary>
    /// Each symbol is solved at the index of _winIndexes with the same position in the list.
    /// </summary>
    [SerializeField]
    private List<MusiciansMGSymbol> _symbols;
    [SerializeField]
    private List<int> _winIndexes;

    public static MusiciansMGController Instance
    {
        get;
        private set;
    }

    public event Action OnEndMG = () => { };

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public override void StartMG()
    {
        UIController.Instance.UIMGController.IsStandartMG = true;
        UIController.Instance.UIMGController.MinigameEnter(MinigameBase.Instance.HelpText, EndMG, 4);
        foreach (MusiciansMGStand stand in _stands)
        {
            stand.SetStandActive(true);
        }
    }

    /// <summary>
    /// Called by a stand after it turned its symbols.
    /// </summary>
    public void EndCheck()
    {
        for (int i = 0; i < _symbols.Count; i++)
        {
            if (_symbols[i].CurrentIndex != _winIndexes[i])
            {
                return;
            }
        }
        EndMG();
    }

    /// <summary>
    /// The win: the puzzle closes and the room's rewards can be taken.
    /// </summary>
    public override void EndMG()
    {
        GamepointManager.Instance.Check("loc04_MG_MusicRoom_WIN");
        foreach (MusiciansMGStand stand in _stands)
        {
            stand.SetStandActive(false);
        }
        UIController.Instance.UIMGController.MinigameExit();
        OnEndMG();
        gameObject.SetActive(false);
    }
}
