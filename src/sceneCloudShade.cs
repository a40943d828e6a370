/*
 * Fades a cloud sprite from opaque to transparent as it rises through a height band that ends at
 * 37. The band starts at 33 for cloud_001 and at 35 for other clouds.
 */
using UnityEngine;

public class sceneCloudShade : MonoBehaviour
{
	public SpriteRenderer r;
	private float colorHight;

	private float targetHight = 37;

	void Start ()
	{
		r = transform.GetComponent<SpriteRenderer> ();
		setColorIndexHight ();
	}

	private void setColorIndexHight(){
		if (name == "cloud_001") {
			colorHight = 33;
		} else {
			colorHight = 35;
		}

	}
	private void setFps ()
	{
		if (r.transform.position.y > colorHight) {
			if (r.transform.position.y < targetHight) {
				// For cloud_001 at y 35: (35−33)/(37−33) = 0.5, so alpha is 0.5. Outside the band
				// the last color is left as it was.
				float colorIndex = (r.transform.position.y - colorHight) / (targetHight - colorHight);
				Color tempC = new Color (1, 1, 1, 255f * (1 - colorIndex) / 255);
				r.color = tempC;
			}
		}
	}

	void Update ()
	{

		if (r != null) {
			setFps ();
		}
	}
}
