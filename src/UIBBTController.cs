/*
 * Shows a short localized speech bubble on a canvas group, fading it in and hiding it after a
 * delay that grows with the text length. The event methods map a situation to a text id, picking
 * at random among variants where there are several, and all go through ShowBBT.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBBTController : MonoBehaviourEx
{
    public CanvasGroup bbt; 
    [SerializeField] Text _bbtText;
    // Counts the bubbles shown, so the timer of an earlier bubble does not hide a later one.
    int _bbtShown;
    public void ShowItemNotFullBBT()
    {
        ShowBBT("id_NotFullItem");
    }

    public void ShowWrongItemBBT()
    {
        // With int arguments Random.Range excludes the upper bound, so this yields 0 to 4, one per
        // variant id.
        int message = Random.Range(0, 5);
        switch (message)
        {
            case 0:
                ShowBBT("id_ShowWrongItemBBT_1");
                break;
            case 1:
                ShowBBT("id_ShowWrongItemBBT_2");
                break;
            case 2:
                ShowBBT("id_ShowWrongItemBBT_3");
                break;
            case 3:
                ShowBBT("id_ShowWrongItemBBT_4");
                break;
            case 4:
                ShowBBT("id_ShowWrongItemBBT_5");
                break;
        }
    }

    public void ShowDisabledZoneBBT()
    {
        int message = Random.Range(0, 3);
        switch (message)
        {
            case 0:
                ShowBBT("id_ShowDisabledZoneBBT_1");
                break;
            case 1:
                ShowBBT("id_ShowDisabledZoneBBT_2");
                break;
            case 2:
                ShowBBT("id_ShowDisabledZoneBBT_3");
                break;
        }
    }

    public void ShowBBT(string text) 
    {        
        _bbtText.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(text);
        // Turning the object off and on restarts it even while a bubble is already up.
        bbt.gameObject.SetActive(false);
        bbt.gameObject.SetActive(true);
        bbt.interactable = true;
        float _bbtShowTime = 0.12f;
        // E.g. a first call captures 1; a second call raises the counter to 2, so only the second
        // call's timer (2 == 2) hides the bubble.
        int shown = ++_bbtShown;
        // Texts under 20 characters stay a fixed 2 seconds after the fade-in; longer ones stay
        // 0.12 s per character, so 30 characters give 3.6 s.
        if (_bbtText.text.Length < 20)
             bbt.DOFade(1, 0.5f).OnComplete(() => 
            {
                AddTimer(2f, () => { if (shown == _bbtShown) HideBBT(); });
            });
        else
            bbt.DOFade(1, 0.5f).OnComplete(() =>
            {
                AddTimer(_bbtText.text.Length*_bbtShowTime, () => { if (shown == _bbtShown) HideBBT(); });
            });
    }

    public void HideBBT()
    {
        bbt.interactable = false;
        bbt.DOFade(0, 0.5f);
    }
}
