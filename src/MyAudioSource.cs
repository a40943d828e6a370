/*
 * Once per second, checks whether the loaded scene index has changed and, if so, switches the
 * background music: Sound_01 in the battle scene and Sound_16 elsewhere. Clips come from
 * AudioManager, and when a clip is not yet available a coroutine retries every half second until
 * it gets one.
 */
using UnityEngine;
using System.Collections;

public class MyAudioSource : MonoBehaviour {

	public string audioName;
	
	 AudioClip audioClip;

	AudioSource temp;

	int tempSceneInt;
	bool tempBool=true;
	void OnEnable(){
		temp=this.gameObject.GetComponent<AudioSource>();
		StartCoroutine(CheckScene());

	}
	
	
	IEnumerator CheckScene(){
		while(true){ 
			yield return new WaitForSeconds(1);
			// tempSceneInt starts at 0, so a first scene with index 0 causes no switch until the
			// scene changes.
			if(Application.loadedLevel!=tempSceneInt){
				tempSceneInt=Application.loadedLevel;
				Debug.Log(tempSceneInt);
				ChengeScene();
			
			}
		}
	}
	
	void ChengeScene(){
		if(Application.loadedLevelName=="Battle2DScene"){
			audioName="Sound_01";
			
			MyAudio(audioName);
		}else{
			if(!temp.isPlaying)temp.Play();
			// Outside battle, the clip is only reassigned when audioName is not already Sound_16,
			// so the same music carries on across non-battle scenes.
			if(audioName!="Sound_16"){
				audioName="Sound_16";
				
				MyAudio(audioName);

				if(AudioManager.SP.audioMap.ContainsKey("StartGame")){
					AudioManager.SP.audioMap.Remove("StartGame");
					Resources.UnloadUnusedAssets();
				}
			}
		}
		
	}
	

	public void MyAudio(string _audioName){
		temp=GameAppCs.SP.uiCamera.transform.parent.GetComponent<AudioSource>();
		audioClip=AudioManager.SP.GetAudio(_audioName);


		if(audioClip!=null){
			temp.clip=audioClip;
			
			
			temp.enabled=false;
			
			temp.enabled=true;
			temp.Play();
			
		}else{
			StartCoroutine(GetAudio(_audioName));
		}
	}
	
	
	IEnumerator GetAudio(string _audioName){

		// tempBool is set on entry and cleared once the clip has been found and played.
		tempBool=true;
		while(tempBool){
			yield return new WaitForSeconds(0.5f);
			audioClip=AudioManager.SP.GetAudio(_audioName);
			if(audioClip!=null){
				temp.clip=audioClip;
				
				
				temp.enabled=false;
				
				temp.enabled=true;
				tempBool=false;
				temp.Play();
			}
		}
		
		
	}

}
