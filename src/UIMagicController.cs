/*
 * On start, shows each of two spell objects once its gamepoint is checked; it never hides them.
 */
using UnityEngine;

public class UIMagicController : MonoBehaviour {

	public GameObject first;
	public GameObject _second;

	private void Start () {
		if (GamepointManager.Instance.Checked("loc01_cs01")){
        	first.SetActive(true);
        }
		if (GamepointManager.Instance.Checked("loc06_zm05_add_item_second_spell")){
			_second.SetActive(true);
		}
	}
}
