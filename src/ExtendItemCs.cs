using UnityEngine;

/// <summary>
/// Receives NGUI button messages; no behaviour of its own.
/// </summary>
public class ExtendItemCs : UIButtonMessage {

	// Use this for initialization
	void Start () {
        
	}

   
}
