/*
 * Hides sprites from the front of lisSp, one for each full 20 points of the cached activity count,
 * up to five; the rest of the list stays shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveSet : MonoBehaviour {

		public List<UISprite> lisSp=new List<UISprite>();
		// Use this for initialization
		void Start () {

		}
		public void setlightLevel(){

				// Example: a count of 65 first matches the 60 branch, so k is 3. Sprites 0 to 2
				// are hidden and every later sprite is shown.
				if (CacheManager.SP.taskVo.active.active_num >= 100) {
						makeActive(5);
				} else if (CacheManager.SP.taskVo.active.active_num >= 80) {
						makeActive(4);
				} else if (CacheManager.SP.taskVo.active.active_num >= 60) {
						makeActive(3);
				} else if (CacheManager.SP.taskVo.active.active_num >= 40) {
						makeActive(2);
				} else if (CacheManager.SP.taskVo.active.active_num >= 20) {
						makeActive(1);
				} else {
						makeActive(0);
				}
		}

		void makeActive(int k){
			for (int i=0; i<lisSp.Count; i++) {
					if (i < k) {
							lisSp [i].gameObject.SetActive(false);
					} else {
							lisSp [i].gameObject.SetActive(true);
					}
			}	
		}
		// Update is called once per frame
		void Update () {

		}
}
