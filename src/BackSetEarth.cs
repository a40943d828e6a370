/*
 * Fades the back sprite's alpha each physics step from the earth's z rotation: alpha is 1 at 140
 * degrees, falls to 0 at 320, then climbs again; 230 gives 0.5.
 */
using UnityEngine;

public class BackSetEarth : MonoBehaviour {
	public Transform earth;
	public SpriteRenderer back;

	// Use this for initialization
	void Start () {
	
	}
	void setColorAlpha(float val)
	{
		if (val >= 140f && val <= 320) {
			float newVal = (val - 140)/(180);
			setAlpha(1 - newVal);
			return;		
		} else if( val < 360 && val > 140)
		{
			float newValEx = (val - 320)/(180);
			setAlpha(newValEx);
			return;
		}
		
		float newValEx2 = ( val + 40)/(180);
		setAlpha(newValEx2);
		
		
	}

	void setAlpha(float _alpha){
			back.color = new Color(back.color.r, back.color.g, back.color.b, _alpha);
	}
	void FixedUpdate ()
	{
		setColorAlpha (earth.eulerAngles.z);
	}
}
