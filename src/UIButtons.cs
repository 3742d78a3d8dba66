/*
 * Shows and hides the HUD's side button groups, toggles whether the left buttons respond, and
 * reveals the map button, which stays hidden at start until a particular gamepoint has been
 * checked.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIButtons : MonoBehaviourEx
{
    [SerializeField] GameObject _buttonMap;
    [SerializeField] GameObject _left;
    [SerializeField] GameObject _right;
    public GameObject _buttonTasks;
    public Animation _zoneBack;
    public GameObject _zoneBackHighlight;


    [SerializeField] List<Button> _leftButtons = new List<Button>();

    public void ShowButtons()
    {
        _left.SetActive(true);
        _right.SetActive(true);
    }
    public void HideButtons()
    {
        _left.SetActive(false);
        _right.SetActive(false);
    }

    public void SetUiLeftButtons(bool setSwitch)
    {
        // Called from UIController.controlEnabled, so these buttons follow whether player control
        // is on.
        foreach (Button button in _leftButtons)
            button.interactable = setSwitch;
    }

    void Start () 
    {
        if(GamepointManager.Instance != null && GamepointManager.Instance.Checked("loc02_Dialog_Harlequin_01"))
        {
            _buttonMap.SetActive(true);
        }
        else
        { 
            _buttonMap.SetActive(false);
        }
    }

    public void ButtonShowMap(bool setMap=true)
    {
        _buttonMap.SetActive(setMap);
        // Pulses the button to 1.2 scale and back, 0.2 s each way, even when setMap is false and
        // the button is being hidden.
        _buttonMap.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).OnComplete(() => {
            _buttonMap.transform.DOScale(Vector3.one, 0.2f);
        });
    }
}
