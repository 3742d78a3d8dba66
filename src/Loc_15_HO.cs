/*
 * Switches to the second hidden-object set once the first is won; otherwise both sets keep the
 * active state set in the editor.
 */
using UnityEngine;

public class Loc_15_HO : MonoBehaviour
{
    [SerializeField]
    private GameObject _setHO_01;
    [SerializeField]
    private GameObject _setHO_02;

    private void Start()
    {
        if (GamepointManager.Instance.Checked("loc15_HO_01_WIN"))
        {
            _setHO_01.SetActive(false);
            _setHO_02.SetActive(true);
        }
    }
}
