using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dress-crafting puzzle with a path: the first pin clicked starts it, then only a pin connected to
/// the last one and not pressed yet may follow (those pulse). A wrong pin, or a dead end before
/// every pin is pressed, starts the path over; pressing every pin solves it.
/// </summary>
public class DressCraftingMG2Controller : BaseMGController
{
    [SerializeField]
    private List<DressCraftingMG2Pin> _pins;

    private DressCraftingMG2Pin _lastPin;

    public static DressCraftingMG2Controller Instance
    {
        get;
        private set;
    }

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

    void Start()
    {
        StartMG();
    }

    public override void StartMG()
    {
        UIController.Instance.UIMGController.IsStandartMG = true;
        UIController.Instance.UIMGController.MinigameEnter(MinigameBase.Instance.HelpText, EndMG, 4);
        ResetPins();
    }

    public void PinClick(DressCraftingMG2Pin pin)
    {
        if (_lastPin != null && pin.CurrentState != DressCraftingMG2Pin.PinState.Active)
        {
            ResetPins();
            return;
        }
        pin.IsPressed = true;
        _lastPin = pin;

        bool allPressed = true;
        bool anyNext = false;
        foreach (DressCraftingMG2Pin item in _pins)
        {
            if (item.IsPressed)
            {
                item.CurrentState = DressCraftingMG2Pin.PinState.Selected;
            }
            else
            {
                allPressed = false;
                if (_lastPin.IsConnectedTo(item))
                {
                    anyNext = true;
                    // Only a pin not pulsing yet is set Active, so no second pulse starts.
                    if (item.CurrentState != DressCraftingMG2Pin.PinState.Active)
                    {
                        item.CurrentState = DressCraftingMG2Pin.PinState.Active;
                    }
                }
                else
                {
                    item.CurrentState = DressCraftingMG2Pin.PinState.None;
                }
            }
        }

        if (allPressed)
        {
            EndMG();
        }
        else if (!anyNext)
        {
            ResetPins();
        }
    }

    private void ResetPins()
    {
        _lastPin = null;
        foreach (DressCraftingMG2Pin item in _pins)
        {
            item.IsPressed = false;
            // None stops a running pulse, which Start alone would leave going.
            item.CurrentState = DressCraftingMG2Pin.PinState.None;
            item.CurrentState = DressCraftingMG2Pin.PinState.Start;
        }
    }

    public override void EndMG()
    {
        GamepointManager.Instance.Check("loc09_MG_DressCrafting_WIN");
        UIController.Instance.UIMGController.MinigameExit();
        UIController.Instance.GoTo("Loc_09");
    }
}
