/*
 * Each time the popup is enabled, it waits one frame and then sizes the background to the label,
 * adding 100 to the width and 30 to the height.
 */
using UnityEngine;
using System.Collections;

public class ShowEventPop : MonoBehaviour {

	public UILabel label;
	public UISprite bagroundSprite;

	void Start () {
	}

	void OnEnable(){
		StartCoroutine(LateLabelWidth());
	}

	IEnumerator LateLabelWidth(){
		yield return null;
		bagroundSprite.width=label.width+100;
		bagroundSprite.height=label.height+30;
	}

}
