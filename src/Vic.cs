/*
 * Vic switches on every LightGroup listed in lits when setLitEnable is called. smallStar shrinks
 * its star to 0.01 scale on enable, sets its fill through setValue, and setStart plays a short
 * pop-in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Vic : MonoBehaviour {
	public List<LightGroup> lits;
	// Use this for initialization
	void Start () {
	
	}
	
	public void setLitEnable(){
		foreach(LightGroup litgroup in lits){
			litgroup.gameObject.SetActive(true);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}

public class smallStar : MonoBehaviour {//浮动的星星扩大
	public UISprite star;
	// Use this for initialization
	void OnEnable () {
		star.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
	}
	
	public void setValue(float val){
		star.fillAmount = val;
	}
	
	public void setStart(){
		StartCoroutine(Bump());
	}
	
	IEnumerator  Bump(){
		// Steps run 0.02 s apart: scale goes 0.8, 1.6, 2.4, then down by 0.5 to 1.9, 1.4 and 0.9,
		// and settles at 1 on the seventh step, about 0.12 s in all.
		for(int i =1;;i++){
			if(i < 4){
				star.transform.localScale = new Vector3(0.8F*i,0.8F*i,0.8F*i);
			}else if(i>6){
				star.transform.localScale = new Vector3(1,1,1);
				break;
			}else{
				star.transform.localScale = new Vector3(star.transform.localScale.x-0.5F,star.transform.localScale.y-0.5F,star.transform.localScale.z-0.5F);
			}
			yield return new WaitForSeconds(0.02F);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
