using UnityEngine;

/// <summary>
/// The light that marks a usable zoom-tool item; it stays on the item in ztobject as the bar
/// scrolls.
/// </summary>
public class ZtLight : MonoBehaviour {

	public GameObject ztobject;

	void Update() {
		if (ztobject != null) {
			transform.position = ztobject.transform.position;
		}
	}
}
