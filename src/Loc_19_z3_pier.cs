/*
 * Declares a zoom view class whose Start and Update are empty; the rest comes from ZoomBase.
 */
using UnityEngine;

public class Loc_19_z3_pier : ZoomBase
{

	#region INITIALIZATION

	void Start () 
	{
	}

	# endregion


	#region GAME METHODS

	void Update () {
	
	}
	# endregion

}
