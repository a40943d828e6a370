/*
 * Copies the parent camera's orthographic size onto this camera every frame, so both keep the same
 * zoom.
 */
using UnityEngine;

public class BubbleCamera : MonoBehaviour {

	public Camera fatherCamera;
	
	void OnEnable()
	{
		fatherCamera = transform.parent.GetComponent<Camera>();
	}


	void GetSize()
	{
		
		gameObject.GetComponent<Camera>().orthographicSize = fatherCamera.orthographicSize;
		
	}

	// Update is called once per frame
	void Update () 
	{
		GetSize();
	}
}
