/*
 * Shows one of the two hidden-object sets on start: the second once loc20_HO_01_WIN is set,
 * otherwise the first. A separate public method hides the particle object.
 */
using UnityEngine;
 
public class Loc_20_HO : MonoBehaviourEx
{
    #region Properties

    [SerializeField]
    private GameObject _setHO_01;

    [SerializeField]
    private GameObject _setHO_02;

    [SerializeField]
    private GameObject particle;
    #endregion

    private void Start()
    {
        if (GamepointManager.Instance.Checked("loc20_HO_01_WIN"))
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

    public void FadeParticlesFromHO2InChashka()
    {
        particle.SetActive(false);
    }
}
