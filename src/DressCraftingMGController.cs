using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dress-crafting puzzle with lines: a click on one pin and then another draws a line between
/// them, a click on a line removes it. It is solved when every pin is joined to its partner and no
/// other line is drawn.
/// </summary>
public class DressCraftingMGController : BaseMGController
{
    [SerializeField]
    private List<DressCraftingMG1Pin> _pins;
    [SerializeField]
    private DressCraftingMG1Line _linePrefab;
    [SerializeField]
    private Transform _linesHolder;

    private List<DressCraftingMG1Line> _lines = new List<DressCraftingMG1Line>();
    private DressCraftingMG1Pin _selectedPin;

    public static DressCraftingMGController Instance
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
    }

    /// <summary>
    /// The first click selects a pin, a click on it again deselects it, and a click on another pin
    /// draws the line unless the two are already joined.
    /// </summary>
    public void PinClick(DressCraftingMG1Pin pin)
    {
        if (_selectedPin == null)
        {
            _selectedPin = pin;
            return;
        }
        if (_selectedPin != pin && FindLine(_selectedPin, pin) == null)
        {
            DressCraftingMG1Line line = Instantiate(_linePrefab);
            line.transform.SetParent(_linesHolder);
            line.transform.position = _selectedPin.transform.position;
            line.CalculateLinePosition(pin.transform.position);
            line.FromPin = _selectedPin;
            line.ToPin = pin;
            _lines.Add(line);
        }
        _selectedPin = null;
        EndCheck();
    }

    public void RemoveLine(DressCraftingMG1Line line)
    {
        _lines.Remove(line);
        Destroy(line.gameObject);
    }

    private DressCraftingMG1Line FindLine(DressCraftingMG1Pin pin0, DressCraftingMG1Pin pin1)
    {
        return _lines.Find(x => (x.FromPin == pin0 && x.ToPin == pin1) || (x.FromPin == pin1 && x.ToPin == pin0));
    }

    private void EndCheck()
    {
        foreach (DressCraftingMG1Line line in _lines)
        {
            if (line.FromPin.PinToConnect != line.ToPin && line.ToPin.PinToConnect != line.FromPin)
            {
                return;
            }
        }
        foreach (DressCraftingMG1Pin pin in _pins)
        {
            if (pin.PinToConnect != null && FindLine(pin, pin.PinToConnect) == null)
            {
                return;
            }
        }
        foreach (DressCraftingMG1Line line in _lines)
        {
            line.SetInteractable(false);
        }
        EndMG();
    }

    public override void EndMG()
    {
        GamepointManager.Instance.Check("loc09_MG_DressCrafting_WIN");
        UIController.Instance.UIMGController.MinigameExit();
        UIController.Instance.GoTo("Loc_09");
    }
}
