/*
 * Serializable data for one tutorial step, read by UITutorial: arrow targets as transforms or
 * fixed positions with rotations, a dialog position and text key, a highlight zone, and a
 * gamepoint checked when the step ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
 
[Serializable]
public class TutorialStep {

	public TutorialStep(Transform _transform1, Transform _transform2, Vector2 _dialogPos, string _dialogTextId){
		transform1 = _transform1;
		transform2 = _transform2;
		dialogPos = _dialogPos;
		dialogTextId = _dialogTextId;
	}
	public TutorialStep(Vector2 _arrow1, Vector2 _arrow2, Vector2 _dialogPos, string _dialogTextId){
		arrow1 = _arrow1;
		arrow2 = _arrow2;
		dialogPos = _dialogPos;
		dialogTextId = _dialogTextId;
	}
	/// <summary>
	/// When set, UITutorial does not show or end this step unless the profile's tutorial mode is 2.
	/// </summary>
	public bool isFeature;
	public Vector2 arrow1;
	public Vector3 arrow1Rot;
	public Vector2 arrow2;
	public Vector3 arrow2Rot;
	public Transform transform1;
	public Transform transform2;

	public Vector2 dialogPos;
	public string dialogTextId;
	public Vector2 zonePosition;
	public Transform zoneTransformPosition;
	public float zoneScale = 1;
	public string checkGamepointOnEnd;
}
