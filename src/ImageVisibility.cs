using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks a scene image that LocationBase and ZoomBase fade by its object's name: image is the
/// renderer switched on before a fade-in and off after a fade-out, imagesList the child sprites
/// faded with it. The object is registered in the current location's imagesList.
/// </summary>
public class ImageVisibility : MonoBehaviour {

	public SpriteRenderer image;
	public List<SpriteRenderer> imagesList = new List<SpriteRenderer>();

	// Awake registers when the location is already awake (so a location's or zoom's Start finds
	// the image), Start catches the case where it was not.
	void Awake() {
		Register();
	}

	void Start() {
		Register();
	}

	void Register() {
		if (LocationBase.Instance != null && !LocationBase.Instance.imagesList.Contains(gameObject)) {
			LocationBase.Instance.imagesList.Add(gameObject);
		}
	}
}
