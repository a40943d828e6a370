/*
 * On each enable, applies the configured sorting layer name and order to this object's renderer.
 */
using UnityEngine;

public class SetTreeOrder : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;
	void OnEnable(){
		this.gameObject.GetComponent<Renderer>().sortingLayerName=sortingLayerName;
		renderer.sortingOrder=sortingOrder;
	}
}
