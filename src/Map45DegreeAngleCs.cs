using UnityEngine;

public class Map45DegreeAngleCs : MonoBehaviour {

	private MapEidterInfo _mapEidterInfo;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only stores the info; this class never reads or changes it.
	/// </summary>
	public void SetMapEidterInfo(MapEidterInfo info){
		_mapEidterInfo = info;
	}

	public MapEidterInfo GetMapEidterInfo(){
		return _mapEidterInfo;
	}



}
