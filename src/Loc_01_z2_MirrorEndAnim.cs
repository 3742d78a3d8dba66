/*
 * Re-enables UI control, which the mirror's veil sequence turns off, when EndAnim runs.
 */
using UnityEngine;

public class Loc_01_z2_MirrorEndAnim : ZoomBase
{
    public void EndAnim()
    {
        UIController.Instance.controlEnabled = true;
    }
}
