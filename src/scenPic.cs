/*
 * Sets the three level-back sprites of one stage slot from a resource code. The LevelBack1 to
 * LevelBack3 sprites are collected into sp when first needed.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class scenPic : MonoBehaviour {

	public List<UISprite> sp = new List<UISprite>();

	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		get();

	}
	void get()
	{
		// Filled only while empty, so repeated OnEnable calls add no duplicates. setPic calls this
		// too, so it works even before OnEnable.
		if (sp.Count == 0) {
			for(int i=1;i<4;i++){
				sp.Add(transform.Find("LevelBack"+i).GetComponent<UISprite>());
				
				
			}
		}
	}
	public void setPic(int copy){
		get ();
		// Codes 1–4 each set the first back and one shared sprite for the second and third. Any
		// other code leaves the current sprites unchanged.
		switch (copy) {
		case 1:
			sp[0].spriteName="GK_01_012";
			sp[1].spriteName="GK_01_018";
			sp[2].spriteName="GK_01_018";
			break;
		case 2:
			sp[0].spriteName="GK_01_008";
			sp[1].spriteName="GK_01_016";
			sp[2].spriteName="GK_01_016";
			break;
		case 3:
			sp[0].spriteName="GK_01_013";
			sp[1].spriteName="GK_01_019";
			sp[2].spriteName="GK_01_019";
			break;
		case 4:
			sp[0].spriteName="GK_01_009";
			sp[1].spriteName="GK_01_017";
			sp[2].spriteName="GK_01_017";
			break;
		}
	
		}

	// Update is called once per frame
	void Update () {
	
	}
}
