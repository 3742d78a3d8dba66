/*
 * Declares a zoom view class with no members of its own; its behaviour comes from ZoomBase.
 */
using UnityEngine;

public class Loc_16_z4_fireplace : ZoomBase
{
	#region Methods
	#endregion

}
