/*
 * Runs the fountain path puzzle. Child cells of gridHolder are indexed into gridMatrix by their
 * own coordinates, and the path starts on startCell. Each arrow click tries to move curCell one
 * step in that button's direction. A step fails if it leaves the grid, enters a reserved cell or
 * uses an exit the current cell lacks; a failure blinks the target and restarts the minigame after
 * about 1.5 s. Reaching endCell with every lightbulb lit fades in the exit and ends the game.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FountainMGController : BaseMGController
{
    /// <summary>
    /// The first matrix index is CurrentX, from 0 to 4, and the second is CurrentY, from 0 to 6; Up
    /// and Down change X, while Left and Right change Y.
    /// </summary>
    private const int maxX = 5;
    private const int maxY = 7;

    [SerializeField]
    Transform gridHolder;
    [SerializeField]
    GameObject cellPrefab;

    FountainMGCell[,] gridMatrix;

    [SerializeField]
    FountainMGCell curCell;

    [SerializeField]
    List<FountainMGLightBulb> lightbulbs;

    [SerializeField]
    FountainMGCell startCell;
    [SerializeField]
    FountainMGCell endCell;

    [SerializeField]
    CanvasGroup Exit;

    [SerializeField]
    private string _helpText;

    [SerializeField]
    private Animator _AnimWinMG;

    [SerializeField]
    private GameObject _partWinMG;

    [SerializeField]
    private UnityEngine.UI.Button _button;


    /// <summary>
    /// Singleton set in Awake; a second instance destroys its own GameObject. Buttons subscribe to
    /// WrongButton through it.
    /// </summary>
    public static FountainMGController Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Starts with an empty delegate, so invoking it with no subscribers does not throw.
    /// </summary>
    public event Action WrongButton = delegate { };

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
        // Builds list as maxY rows of maxX false flags, which is 7 rows of 5.
        for (int i = 0; i < maxY; i++)
        {
            list.Add(new List<bool>());
            for (int j = 0; j < maxX; j++)
            {
                list[i].Add(false);
            }
        }
        Debug.Log("d");
    }

    public List<List<bool>> list = new List<List<bool>>();
    void Start()
    {
        StartMG();
    }

    public override void StartMG()
    {
        UIController.Instance.UIMGController.IsStandartMG = true;
        UIController.Instance.UIMGController.MinigameEnter(_helpText, null, 4);
        StartPosMg();
    }

    public override void EndMG()
    {
        _button.interactable = false;
        UIController.Instance.controlEnabled = false;
        // If curCell is not endCell, the win animation plays and the exit is deferred through
        // AddTimer; otherwise the exit runs at once.
        if (curCell != endCell)
        {
            _AnimWinMG.enabled = true;
            _AnimWinMG.Play("Loc_03_MG_Win");
            AddTimer(2, MgWinAnim);
        }
        else
        {
            MgWinAnim();
        }
    }

    public void MgWinAnim()
    {
        // Control is re-enabled first because EndMG turned it off.
        UIController.Instance.controlEnabled = true;
        GamepointManager.Instance.Check("loc03_MG_Fountain_Win");
        MinigameExit();
        UIController.Instance.UIMGController.MinigameExit();
        UIController.Instance.pathfind.MakeLocationAvaliable("Loc_11");
        UIController.Instance.GoTo("Loc_03");
    }


    void MinigameExit()
    {
        UIController.Instance.UIMGController.gameObject.SetActive(false);
        UIController.Instance.UIInventoryController.gameObject.SetActive(true);
    }

    void StartPosMg()
    {
        // Rebuilds the index from scratch: each child is reset and stored at its own CurrentX,
        // CurrentY. A child whose coordinates fall outside 5 by 7 throws, and when two children
        // share coordinates the later one keeps the slot.
        gridMatrix = new FountainMGCell[maxX, maxY];
        foreach (Transform child in gridHolder)
        {
            child.GetComponent<FountainMGCell>().SetInitialState();
            gridMatrix[child.GetComponent<FountainMGCell>().CurrentX, child.GetComponent<FountainMGCell>().CurrentY] = child.GetComponent<FountainMGCell>();

        }
        curCell = startCell;
        startCell.SetCurrent();
    }

    public void ButtonRestart()
    {
        // There is nothing to reset while the path is still on the start cell.
        if (curCell == startCell)
            return;
        AudioManager.Instance.CreateSoundAudioSource("audio/FountainMG_error", 0.8f);
        StartPosMg();
        list.Clear();
        for (int i = 0; i < maxY; i++)
        {
            list.Add(new List<bool>());
            for (int j = 0; j < maxX; j++)
            {
                list[i].Add(false);
            }
        }
    }

    public void ButtonClick(FountainMGButton button)
    {
        // The event fires before the direction is read, and buttons change direction only when
        // their tween ends, so the switch sees the direction shown before this click.
        WrongButton();
        FountainMGCell cellToCheck = null;
        switch (button.bDirection)
        {
            case FountainMGButton.BDirection.Down:

                // Down increases X. From (4, y) the step would leave the grid, so only the restart
                // runs and nothing blinks.
                if (curCell.CurrentX < maxX - 1)
                {
                    // The target blinks even when the fault is the current cell's missing Down
                    // exit and not a reservation.
                    if (gridMatrix[curCell.CurrentX + 1, curCell.CurrentY].IsReserved || !curCell.IsAbleDirection(FountainMGCell.CellDirection.Down))
                    {
                        gridMatrix[curCell.CurrentX + 1, curCell.CurrentY].ErrorBlink();
                        StartCoroutine(RestartDelay());
                        return;
                    }
                    else
                    {
                        cellToCheck = gridMatrix[curCell.CurrentX + 1, curCell.CurrentY];

                    }

                }
                else
                {
                    StartCoroutine(RestartDelay());
                    return;
                }
                break;
            case FountainMGButton.BDirection.Left:
                if (curCell.CurrentY > 0)
                {
                    if ((gridMatrix[curCell.CurrentX, curCell.CurrentY - 1].IsReserved) || (!curCell.IsAbleDirection(FountainMGCell.CellDirection.Left)))
                    {
                        gridMatrix[curCell.CurrentX, curCell.CurrentY - 1].ErrorBlink();
                        StartCoroutine(RestartDelay());
                        return;
                    }
                    else
                    {
                        cellToCheck = gridMatrix[curCell.CurrentX, curCell.CurrentY - 1];
                    }

                }
                else
                {
                    StartCoroutine(RestartDelay());
                    return;
                }
                break;
            case FountainMGButton.BDirection.Up:
                if (curCell.CurrentX > 0)
                {
                    if (gridMatrix[curCell.CurrentX - 1, curCell.CurrentY].IsReserved || (!curCell.IsAbleDirection(FountainMGCell.CellDirection.Up)))
                    {
                        gridMatrix[curCell.CurrentX - 1, curCell.CurrentY].ErrorBlink();
                        StartCoroutine(RestartDelay());
                        return;
                    }
                    else
                    {
                        cellToCheck = gridMatrix[curCell.CurrentX - 1, curCell.CurrentY];
                    }

                }
                else
                {
                    StartCoroutine(RestartDelay());
                    return;
                }
                break;
            case FountainMGButton.BDirection.Right:
                if (curCell.CurrentY < maxY - 1)
                {
                    if (gridMatrix[curCell.CurrentX, curCell.CurrentY + 1].IsReserved || (!curCell.IsAbleDirection(FountainMGCell.CellDirection.Right)))
                    {
                        gridMatrix[curCell.CurrentX, curCell.CurrentY + 1].ErrorBlink();
                        StartCoroutine(RestartDelay());
                        return;
                    }
                    else
                    {
                        cellToCheck = gridMatrix[curCell.CurrentX, curCell.CurrentY + 1];
                    }

                }
                else
                {
                    StartCoroutine(RestartDelay());
                    return;
                }
                break;
        }
        // Reached only after a successful step: the cell being left takes its dimmed correct look
        // before the target becomes current.
        gridMatrix[curCell.CurrentX, curCell.CurrentY].SetCorrect();

        if (cellToCheck != null)
        {
            curCell = cellToCheck;
        }
        // SetCurrent reserves the new cell and lights its bulb, if it has one, and the check below
        // depends on that.
        curCell.SetCurrent();

        bool isAllLightbulbActive = true;
        foreach (FountainMGLightBulb lightbulb in lightbulbs)
        {
            if (!lightbulb.IsActive)
            {
                isAllLightbulbActive = false;
                break;
            }
        }
        // Reaching endCell without every bulb lit does not end the game.
        if (isAllLightbulbActive && curCell == endCell)
        {
            _partWinMG.SetActive(true);
            _button.interactable = false;
            Exit.DOFade(1, 1.5f).OnComplete(() =>
            {
                EndMG();
            });
        }
    }

    /// <summary>
    /// Counts fixedDeltaTime steps until 1.5 s have added up, then calls StartMG, which resets the
    /// grid to startCell.
    /// </summary>
    IEnumerator RestartDelay()
    {
        float timer = 0;
        while (timer < 1.5f)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            timer += Time.fixedDeltaTime;
        }
        StartMG();
    }

    [ContextMenu("GenerateGrid")]
    void GenerateCellGrid()
    {
        for (int i = 0; i < maxY; i++)
        {
            for (int j = 0; j < maxX; j++)
            {
                Transform cell = Instantiate(cellPrefab).transform;
                FountainMGCell newCell = cell.GetComponent<FountainMGCell>();
                newCell.CurrentX = j;
                newCell.CurrentY = i;

                cell.SetParent(gridHolder);
                cell.localPosition = GetPosForCell(newCell);
                cell.name = "cell " + i + " " + j;
            }
        }
    }

    public Vector3 GetPosForCell(FountainMGCell cell)
    {
        // Each X step moves the cell 60 units right and each Y step 80 units down, so cell (2, 3)
        // lands at (-73, 16, 0).
        return new Vector3(-193 + cell.CurrentX * 60f, 256 - cell.CurrentY * 80, 0);
    }
}
