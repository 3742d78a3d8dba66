using UnityEngine;

/// <summary>
/// Empty Start hides any base Start, so the zoom base setup does not run here.
/// </summary>
public class Loc_20_z1_boat : ZoomBase
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
