/*
 * Shows one named level picture from the children of _levels, fades it in and opens this object as
 * the current dialog. On confirm it travels to that level. Close hides all the pictures after 0.4
 * s, and the dialog is switched off 0.5 s after travel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITeleport : MonoBehaviourEx
{
    [SerializeField] private GameObject _levels;

    string _level;

    public void ShowLevel(string name)
    {
        _level = name;
        

        foreach (Transform item in _levels.transform)
        {
            item.gameObject.SetActive(false);
        }
        GameObject show = _levels.transform.Find(name).gameObject;
        show.SetActive(true);
        show.GetComponent<Image>().DOFade(1f, 0.5f);
        
        UIController.Instance.UIDialogsController.SwitchDialog(gameObject);
    }

    public void SelectLevel()
    {
        Debug.Log(_level);
        UIController.Instance.GoTo(_level);
        Close();
        AddTimer(0.5f, () =>
        {
            UIController.Instance.UIDialogsController.SwitchDialog(null);
        });
    }

    public void Close()
    {
        foreach (Transform item in _levels.transform)
        {
            // Copied to a local so each timer closure hides its own child.
            var s = item;
            AddTimer(0.4f, () =>
            {                
                s.gameObject.SetActive(false);
            });
        }
    }
}
