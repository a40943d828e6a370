using UnityEngine;

public class Package_SceneCs : MonoBehaviour 
{
	// Use this for initialization
	void Awake()
	{
		// Entering this scene shows the package window at once.
		GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageCs_New.NAME);
	}
}
