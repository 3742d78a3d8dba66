using UnityEngine;

/// <summary>
/// Empty Start hides any base Start, so the zoom base setup does not run here.
/// </summary>
public class Loc_20_z2_fountain : ZoomBase {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
