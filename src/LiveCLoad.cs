using UnityEngine;

public class LiveCLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Runs once when this object starts, so the live-challenge screen opens as soon as the
        // scene with this component loads.
        GameAppCs.SP.Ui2dManager.ShowUIByName2(LiveChallenge.NAME, true, 1, true);


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
