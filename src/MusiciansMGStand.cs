/*
 * Musicians-puzzle stand that switches between active and inactive visuals. ButtonHandler steps
 * all of its symbols together, forward or back, and then asks MusiciansMGController to check for a
 * win.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusiciansMGStand : MonoBehaviour
{
    [SerializeField]
    private GameObject active;
    [SerializeField]
    private GameObject nonActive;
    [SerializeField]
    private List<MusiciansMGSymbol> symbols;

    public void SetStandActive(bool isStandActive)
    {
        if (isStandActive)
        {
            active.SetActive(true);
            nonActive.SetActive(false);
        }
        else
        {
            active.SetActive(false);
            nonActive.SetActive(true);
        }
    }
    /// <summary>
    /// When isRight is true every symbol moves to its next image; when false, to its previous one.
    /// </summary>
    public void ButtonHandler(bool isRight)
    {
        if (isRight)
        {
            foreach (var item in symbols)
            {
                item.setNextImage();
            }
        }
        else
        {
            foreach (var item in symbols)
            {
                item.setPrevImage();
            }
        }
        MusiciansMGController.Instance.EndCheck();
    }

}
