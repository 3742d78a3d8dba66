/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;


public class UIFROGController : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
