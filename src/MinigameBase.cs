/*
 * Base controller for minigame scenes. Awake registers the object as the static Instance, collects
 * its elements and raises OnStart, then OnReset. Start routes input to the UIController's event
 * system and restarts the hint and skip timers. Finish raises OnFinish, sets Finished and asks the
 * minigame UI to exit.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class MinigameBase : LocationBase
{
    [SerializeField] protected string _helpText;
    private bool _finished;

    public static MinigameBase Instance = null;

    /// <summary>
    /// Events start with empty handlers, so they can be raised with no null check.
    /// </summary>
    public event Action OnStart = () => { };

    public event Action OnFinish = () => { };

    public event Action OnReset = () => { };

    public bool _isStandart = true;
    
    private List<MinigameElementBase> _elements = new List<MinigameElementBase>();

    public List<MinigameElementBase> Elements
    {
        get { return _elements; }
    }

    public bool Finished
    {
        get
        {
            return _finished;
        }
        set
        {
            _finished = value;
        }
    }

    public string HelpText
    {
        get
        {
            return _helpText;
        }
        set
        {
            _helpText = value;
        }
    }



    /// <summary>
    /// Ends the game directly, unlike Skip, which hands off to the minigame UI.
    /// </summary>
    public virtual void StorySkip()
    {
        Finish();
    }

    public virtual void Skip()
    {
        UIController.Instance.UIMGController.Skip();
    }

    /// <summary>
    /// Empty override, so hint requests do nothing here.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
    }

    public virtual void Awake()
    {
        base.Awake();
        Instance = null;
        Instance = this;
        // Passing true also collects elements on inactive children.
        _elements.AddRange(GetComponentsInChildren<MinigameElementBase>(true));
        // Raised during Awake, so only handlers already subscribed receive it.
        OnStart();
        ButtonReset();
    }

    public virtual void Start()
    {
        base.Start();
        EventSystem.current = UIController.Instance.EventSystem;

        UIHintController.Instance._lastSkipTime = DateTime.UtcNow;
        UIHintController.Instance._lastHintTime = DateTime.UtcNow;
        UIHintController.Instance._skipReady = false;
    }

    public virtual void Finish()
    {
        // Handlers run before _finished is set, so Finished still reads false.
        OnFinish();
        _finished = true;
        UIController.Instance.UIMGController.MinigameExit();

    }

    public virtual void ButtonReset()
    {
        OnReset();
    }
}
