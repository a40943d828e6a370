/*
 * On Awake, adds an NGUI TweenScale that grows the object from 0.98 to 1 over 0.1 s.
 */
using UnityEngine;

public class UIEffect : MonoBehaviour {

	void Awake () {

		TweenScale scale = this.gameObject.AddComponent<TweenScale>();
		scale.from = new Vector3(0.98f,0.98f, 0.98f);
		scale.to = new Vector3(1f,1,1);
		scale.duration = 0.1f;
	
	}
}
