using UnityEngine;

public class talentCS : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Opens the talent tree screen once, when this object starts.
        GameAppCs.SP.Ui2dManager.ShowUIByName2(geniusTree.NAME, true, 5);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
