/*
 * Each frame, makes the child texture follow the texFath texture's x/y position and copy its width
 * and height.
 */
using UnityEngine;

public class GuidHand : MonoBehaviour {

	
	
	public UITexture texFath;
	public UITexture child;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(texFath!=null&&child!=null){
			// The child keeps its own z, so only its placement in the plane follows.
			child.transform.position=new Vector3(texFath.transform.position.x,texFath.transform.position.y,child.transform.position.z);
			child.width=texFath.width;
			child.height=texFath.height;
		}
	}




}
