/*
 * Keeps Active in line with the profile's checked gamepoints: it turns on when all listed enabling
 * gamepoints are checked and off when all listed disabling ones are. The checks run at Start and
 * again on each CheckGamepoint event from GamepointManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DragAndDrop : MonoBehaviourEx
{
	GamepointManager _gamepoint;
	
	public bool Active = false;
	public float _posLocX = 0;
	public float _posLocY = 0;
	public float _offsetX = 0;
	public float _offsetY = 0;
	public int _curSortOrder;
	public int _setOrder = 200;
    public List<SpriteRenderer> _objectsToFadeOnPick;
    [SerializeField]
	List<string> _enableGamepoints;
    [SerializeField]
	List<string> _disableGamepoints;

    // Use this for initialization
    void Start()
	{
	    _curSortOrder = GetComponent<SpriteRenderer>().sortingOrder;
        _gamepoint = GamepointManager.Instance;
        // Unsubscribing first keeps the handler from being added twice.
        _gamepoint.CheckGamepoint -= OnCheck;
        _gamepoint.CheckGamepoint += OnCheck;
        CheckForEnabled();
        CheckForDisabled();
	}

    void OnDestroy()
    {
        GamepointManager.Instance.CheckGamepoint -= OnCheck;
    }

    void OnCheck(object sender, System.EventArgs e)
    {
        CheckForEnabled();
        // The disable check runs second, so when both lists are fully checked, Active ends up
        // false.
        CheckForDisabled();
    }
    
    /// <summary>
    /// Counts matches across both lists. For example, an enable list [A, B] with checked [B, A]
    /// reaches 2 and sets Active. An empty list never sets anything, and a gamepoint listed twice
    /// in the profile counts twice.
    /// </summary>
    void CheckForEnabled()
    {
        int just_checked = 0;
        for (int i = 0; i < _enableGamepoints.Count;i++)
        {
            for (int j = 0; j < ProfileManager.Instance.CurrentProfile.checkedGamepoints.Count; j++)
            {
                if (ProfileManager.Instance.CurrentProfile.checkedGamepoints[j] == _enableGamepoints[i])
                {
                    just_checked++;
                    if (just_checked == _enableGamepoints.Count)
                    {
                        Active = true;
                    }
                }
            }
        }
    }

    void CheckForDisabled()
    {
        int just_checked = 0;
        for (int i = 0; i < _disableGamepoints.Count; i++)
        {
            for (int j = 0; j < ProfileManager.Instance.CurrentProfile.checkedGamepoints.Count; j++)
            {
                if (ProfileManager.Instance.CurrentProfile.checkedGamepoints[j] == _disableGamepoints[i])
                {
                    just_checked++;
                    if (just_checked == _disableGamepoints.Count)
                    {
                        Active = false;
                    }
                }
            }
        }
    }
}
