using UnityEngine;

public class AnimEvent:MonoBehaviour
{
	/// <summary>
	/// Static: the last call from any instance overwrites the value.
	/// </summary>
	public static int _IventAnimEnd;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void EndAnim(int ivent) 
	{
		_IventAnimEnd = ivent;
	}
}
