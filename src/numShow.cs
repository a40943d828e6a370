/*
 * Shows one digit by keeping one of ten child sprites active. The first enable or StartIni clears
 * cs and refills it from the children named "c0" to "c9" in order, so index i is child "c"+i.
 * SetAct then activates index k and hides the rest; a k outside 0 to 9 hides them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class numShow : MonoBehaviour
{
    public  static string NAME="numShow";
    public List<UISprite> cs;
    int isIni=0;
	// Use this for initialization
	void Start () {
	
	}


    void OnEnable() {   
        Ini();
    }

    void Ini() {
        if(isIni==0) {
            FindIni();
            isIni=1;
        }
    }

    void FindIni() {
       cs.Clear();
       for(int i=0;i<=9;i++) {
           UISprite  temp=transform.Find("c"+i).GetComponent<UISprite>();
           cs.Add(temp);
       }
    }

    public void  StartIni(int k) {
        
        Ini();
        SetAct(k);
    }

    void SetAct(int k) {
        for(int i=0;i<cs.Count;i++) {
          if(i==k){
              cs[i].gameObject.SetActive(true);
          }else {
              cs[i].gameObject.SetActive(false);
          }
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
