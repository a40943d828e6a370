/*
 * Sets up a box whose child label starts at half opacity. Each enable runs a one-time lookup of
 * the child named Label, then starts a coroutine. Every 0.1 seconds it gives the first sprite in
 * sps the shared taskAtlas until that sprite has an atlas. SetValue shows the outline child and
 * restores full opacity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Box : MonoBehaviour
{

   public UILabel label;
   public List<UISprite>  sps;
   int isIni=0;

    void OnEnable() {
     Ini();   
     StartCoroutine(SetAtlas());
    }

    void Ini() {
        if(isIni==0) {
            FindIni();
            isIni=1;
        }
    }

    IEnumerator SetAtlas() {
        while(true) {
          if(sps[0].atlas==null) {
            UIAtlas temAtlas=GameAppCs.SP.Ui2dManager.uiMap["taskAtlas"].obj as UIAtlas;
            sps[0].atlas=temAtlas;
          }else {
              break;
          }
          yield return new WaitForSeconds((float)0.1);
        }
    }

    void FindIni() {
       label=transform.Find("Label").GetComponent<UILabel>();
       label.alpha=(float)0.5;
    }

    public void SetValue() {
       Ini();   
       transform.Find("outline").gameObject.SetActive(true);
       label.alpha=1;
    }
	
	void Update () {
	}
}
