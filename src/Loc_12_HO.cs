/*
 * Shows exactly one of two hidden-object sets on start: the second once the first set's win point
 * is recorded, otherwise the first.
 */
using UnityEngine;

public class Loc_12_HO : MonoBehaviour
{
    [SerializeField]
    private GameObject _setHO_01;
    [SerializeField]
    private GameObject _setHO_02;

    private void Start()
    {
        if (GamepointManager.Instance.Checked("loc12_HO_01_WIN"))
        {
            _setHO_01.SetActive(false);
            _setHO_02.SetActive(true);
        }
        else
        {
            _setHO_01.SetActive(true);
            _setHO_02.SetActive(false);
        }
    }
}
