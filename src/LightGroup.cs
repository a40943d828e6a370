/*
 * Cycles each listed sprite's alpha every 0.3 seconds while active, producing a chasing light
 * pattern.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightGroup : MonoBehaviour {
	public List<UISprite > lits;
	void Start () {
		gameObject.SetActive(false);
	}

	void OnEnable(){
		StartCoroutine(lightshadow());
	}

	IEnumerator lightshadow(){
		// Counter advances per tick and per sprite, so neighbours differ by one phase; three
		// sprites first get 2, 3, 4.
		int sp = 0;
		while(true){
		sp++;
		sp %=6;
			foreach(UISprite sprite in lits){
				sp ++;
				sp %=6;
				setLight(sprite,sp);
			}
			yield return new WaitForSeconds(0.3f);
		}
	}
	void setLight(UISprite s,int type){
		switch(type){
			case 1:
			s.alpha = 0;
			break;
			case 2:
			s.alpha = 0.25f;
			break;
			case 3:
			s.alpha = 0.5f;
			break;
			case 4:
			s.alpha = 0.75f;
			break;
			case 6:
			s.alpha = 0.1f;
			break;
		}
	}
	void Update () {
	
	}
}
