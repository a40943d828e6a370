/*
 * Runs the settings panel's sound and language controls. Each enable wires click handlers for the
 * language buttons and the two sound toggles, sets each toggle by whether its AudioSource volume
 * is above zero, and fills four labels with localized text. A language click marks only that
 * button and shows a pop-up message. A sound click flips its toggle and passes the new on or off
 * value to AudioManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserView : MonoBehaviour {

		public List<LangBtns> langBtns;
		public ToggBtn backSound;
		public ToggBtn gamesound;

		// Use this for initialization
		void Start () {
		}
		void OnEnable(){
		// onClick is assigned rather than added to, so repeating this on every enable does not
		// stack handlers.
		setListn ();
				setsound ();
				localset();
		}
		void localset(){
				string curLang = GameAppCs.SP.GetLocalizeStr ();
				UILabel la = transform.Find ("labelinfo/audioLabel").GetComponent<UILabel> ();
		UILabel la1 = transform.Find ("labelinfo/backaudioLabel").GetComponent<UILabel> ();
		UILabel la2 = transform.Find ("labelinfo/gameAudioEffLabel").GetComponent<UILabel> ();
		UILabel la3 = transform.Find ("labelinfo/language").GetComponent<UILabel> ();
		
		la.text = CacheManager.languageConfigMap [curLang + "5405"].Desc;
		la1.text = CacheManager.languageConfigMap [curLang + "5406"].Desc;
		la2.text = CacheManager.languageConfigMap [curLang + "5407"].Desc;
		la3.text = CacheManager.languageConfigMap [curLang + "5408"].Desc;
		}
		void setListn(){
				foreach (LangBtns item in langBtns) {
						UIEventListener.Get (item.gameObject).onClick = btnClik;
				}
				UIEventListener.Get (this.backSound.gameObject).onClick = OnClik;
				UIEventListener.Get (this.gamesound.gameObject).onClick = OnClik;
		}
		void setsound(){
				// Background sound is read from the AudioSource on the UI camera's parent, and
				// effects from the one on the camera itself.
				if (GameAppCs.SP.uiCamera.transform.parent.GetComponent<AudioSource>().volume > 0) {
						backSound.setstate (true);
				} else {
						backSound.setstate (false);
				}
				if (GameAppCs.SP.uiCamera.GetComponent<AudioSource>().volume > 0) {
						gamesound.setstate (true);
				} else {
						gamesound.setstate (false);
				}
		}
		void btnClik(GameObject obj){
				string langstr=GameAppCs.SP.GetLocalizeStr();
				string info =string.Empty;
				

						foreach (LangBtns item in langBtns) {
								if (item.gameObject == obj) {
									item.setSpin(true);
										// The message uses key 5434 in the current language; no
										// language setting changes in this method.
										info=CacheManager.languageConfigMap[langstr+"5434"].Desc;
									FriendManager.SP.ShowPop2(info,true);
						} else {
										item.setSpin(false);
								}
								
						}		
		}

		void OnClik(GameObject obj){
		if (obj==this.backSound.gameObject) {

						// Index 0 counts as off: the click turns the toggle on and passes 1 to
						// AudioManager. Otherwise it passes 0 and turns the toggle off.
						if (backSound.index == 0) {
								backSound.setstate (true);
								AudioManager.SP.AudioBackgroundCtrl (1);
						} else {
								AudioManager.SP.AudioBackgroundCtrl (0);
								backSound.setstate (false);
						}
				}
		if (obj==this.gamesound.gameObject) {
						if (gamesound.index == 0) {
								gamesound.setstate (true);
								AudioManager.SP.AudioEffectCtrl (1);
						} else {
								gamesound.setstate (false);
								AudioManager.SP.AudioEffectCtrl (0);
						}
				}
		}
		// Update is called once per frame
		void Update () {

		}
}
