/*
 * Spins sprite1 and sprite2 by 8 degrees in opposite directions about z every 0.05 seconds, from a
 * coroutine started on each enable.
 */
using UnityEngine;
using System.Collections;

public class ProtocolUI : MonoBehaviour {
		public Transform sprite1;
		public Transform sprite2;
		void OnEnable(){
				StartCoroutine(SpriteRtn());
		}
		IEnumerator SpriteRtn(){
				while(true){
						yield return new WaitForSeconds(0.05f);
						sprite1.Rotate(new Vector3(0f,0f,-8f));
						sprite2.Rotate(new Vector3(0f,0f,8f));
				}
		}
}
