/*
 * Ends the harlequin dialog: sets its flag, restores control and shows the closing bubble.
 */
using UnityEngine;

public class Loc_03_dialog : MonoBehaviourEx {

    public void End()
    {
        Debug.Log("123");
        GamepointManager.Instance.Check("loc03_dialog_harlequin");
        UIController.Instance.controlEnabled = true;
        UIController.Instance.UIBBTController.ShowBBT("id_loc03_Dialog_BBT_End");
        
    }
}
