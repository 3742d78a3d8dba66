/*
 * A drag-type item that keeps a link to its UI drag counterpart and caches its Animator into the
 * base _anim field at start.
 */
using UnityEngine;

public class HOItemDrag : HOItemBase
{
	private UIHOItemDrag _currentItemDrag;

	private HODrag _hoDrag;

	public UIHOItemDrag CurrentHoItemDrag
	{
		get
		{
			return _currentItemDrag;
		}

		set
		{
			_currentItemDrag = value;
		}
	}

	public override void Start()
	{
		base.Start();
		_anim = GetComponent<Animator>();
	}
}
