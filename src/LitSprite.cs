/*
 * Makes the sprites in sps pulse while isLight is true. Each frame their alpha rises by 0.02
 * toward 1, then falls by 0.02 toward 0.2, and the cycle repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class LitSprite : MonoBehaviour {

		public List<UISprite> sps = new List<UISprite>();
		
		int state=0;
		public bool isLight = true;
		// Use this for initialization
		void Start () {

		}

		void setFPS(){
				if (state == 0) {
						Anima();
				} else if (state == 1) {
						subAnima();
				}
		}
		void Anima(){
		
				foreach (UISprite item in sps) {
						// Within 0.03 of the target, the alpha snaps to it and state flips. One
						// sprite reaching the bound reverses the direction for all of them from
						// the next frame on.
						if(Mathf.Abs(item.alpha-1) < 0.03f){
								item.alpha=1;
								state=1;
						}else{
								item.alpha+=0.02f;
						}
				}
		}
		void subAnima(){
				foreach (UISprite item in sps) {
						if(Mathf.Abs(item.alpha-0.2f) < 0.03f){
								item.alpha=0.2f;
								state=0;
						}else{
								item.alpha-=0.02f;
						}
				}
		}

		// Update is called once per frame
		void Update () {
				if (isLight) {
						setFPS();
				}
		}
		public void SetDisable(){
				this.gameObject.SetActive(false);
		}
}
