/*
 * Language toggle button holding one language type. Its lights show at full alpha when that type
 * matches FontManager's current language and at half alpha otherwise, and while selected the
 * second light spins every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class LangBtns : MonoBehaviour 
{
	public List<UISprite> lights;
	bool canspin;
	public int type;
	// Use this for initialization
	void Start () 
	{
		localset();
	}

	void localset(){
		string loaclstr=GameAppCs.SP.GetLocalizeStr();
		UILabel lable=transform.Find("Label").GetComponent<UILabel>();
		switch(name)
		{
			case"Chinese_Btn":
				lable.text=CacheManager.languageConfigMap[loaclstr+"5403"].Desc;
				break;
			case"English_Btn":
				lable.text=CacheManager.languageConfigMap[loaclstr+"5404"].Desc;
				break;

		}
	}

	void OnEnable(){
		setShould();
	}
	void setShould(){
		if(type == FontManager.SP.nowLanguageType)
		{
			canspin = true;
			foreach (UISprite sp in lights) {
				sp.alpha = 1f;
			}
		}
		else
		{
			canspin = false;
			foreach (UISprite sp in lights) {
				sp.alpha = 0.5f;
			}
		}
	}
	
	
	/// <summary>
	/// Enabling records the current language in LastType before switching, so the previous choice
	/// is kept; disabling only dims the lights.
	/// </summary>
	public void setSpin(bool en){
		canspin=en;
		if(canspin){
			foreach (UISprite sp in lights) {
				sp.alpha = 1f;
			}
			FontManager.SP.LastType = FontManager.SP.GetNowType();
			FontManager.SP.ChangeLanguage(type);
		}else{
			foreach (UISprite sp in lights) {
				sp.alpha = 0.5f;
			}
		}
	}

	void spin(){
		if(canspin){
			// Needs at least two sprites in lights; turns -2 degrees around z per frame, so spin
			// speed follows the frame rate.
			lights[1].transform.Rotate(0,0,-2);
		}
	}

	// Update is called once per frame
	void Update () {
		spin();
	}
}
