/*
 * Handles one hidden-object item. A left click while the zone is active picks it: linked objects
 * fade, the pick animation plays, the sort order rises, the collider turns off and the list text
 * changes from yellow to white. Each pick also raises a counter shared by all instances, which
 * checks a numbered gamepoint for picks 1 to 12.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HOItemPick : ActionZoneBase
{
	[SerializeField]
	Animator _anim;
    [SerializeField]
    List<ObjectFader> _objectsToFadeOnPick;
    [SerializeField]
    Text _text;
    float _fadeTime = 0.5f;
    /// <summary>
    /// This counter is static and shared by every instance; it starts from zero on each entry to
    /// the scene, when the items start.
    /// </summary>
    public static int _CountItemsGr_1;

	void Start ()
	{
		base.Start ();
        _CountItemsGr_1 = 0;
        _text.GetComponent<Text>();
        _text.color = Color.yellow;
	}
	
	public void Pick ()
	{
        foreach (ObjectFader objectFader in _objectsToFadeOnPick)
        {
            objectFader.FadeOutByTime(0.5f);
        }
		StartParticles ();
        name = "PickedItem";
		_anim.Play ("ItemPick");
        GetComponent<SpriteRenderer>().sortingOrder = 1000;
		GetComponent<PolygonCollider2D> ().enabled = false;
        StrikeOutText();
        CountingItemsGr_1();
    }

    void CountingItemsGr_1()
    {
        _CountItemsGr_1++;
        BlockShow();
        // Example: the twelfth pick checks loc06_HO_WIN_Block_ItemN_12. A thirteenth pick raises
        // the counter to 13, checks nothing and resets it to 0.
        if (_CountItemsGr_1 <= 12)
        {
            GamepointManager.Instance.Check("loc06_HO_WIN_Block_ItemN_" + _CountItemsGr_1);
        }
        else
        {
            _CountItemsGr_1 = 0;
        }
    }

    void BlockShow()
    {

    }

    void StrikeOutText()
    {
        _text.GetComponent<Text>();
        _text.color = Color.white;
    }

    void StartParticles ()
	{
	}
    
	public override void OnLeftPointerClick ()
	{
		base.OnLeftPointerClick ();
		if (!Active)
			return;
		Pick ();
	}
}
