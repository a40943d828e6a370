/*
 * Shows the battle-over result panel: the star count, score grade, battle level and experience
 * bar, plus the OK button that leaves the battle. OnEnable caches child references from winObj by
 * path, wires the button and fills two localized labels. SetBattleResultLevel then copies
 * FightManager state into those widgets. Unity runs OnEnable before Start, so when Start repeats
 * the refresh the cached references are already set.
 */
using UnityEngine;
using System.Collections.Generic;

public class BttleOverOtherCs : UIBaiscCs {

	public new static string NAME = "BttleOverOtherCs";
	public GameObject winObj;
	public GameObject failObj;
	public GameObject btnOK;

	private UILabel levelUI;
	private UISprite levelBar;
	private UISprite updateLevelImg;
	private GameObject showSp1;
	private GameObject showSp2;
	private GameObject showSp3;
	private GameObject showSp4;
	private GameObject showSp5;

	private GameObject sp_0;
	private GameObject sp_1;
	private GameObject sp_2;
	private GameObject sp_3;
	private GameObject sp_4;
	private GameObject failRetButton;
	private GameObject failRefightButton;
	List<RewardItem> allEquips = new List<RewardItem>();
		
	void Start(){
		//设置战斗结果评价

		SetBattleResultLevel ();
	}

	void OnEnable(){
		// The level label, bar and icon are looked up on every enable, while the score and star
		// objects are cached once and reused.
		levelUI          = winObj.transform.FindChild("LevelText").transform.GetComponent<UILabel>();
		levelBar         = winObj.transform.FindChild("LevelBar").transform.GetComponent<UISprite>();
			
		updateLevelImg   = winObj.transform.FindChild("LevelIcon").transform.GetComponent<UISprite>();

		if( sp_0 == null )
		sp_0             = winObj.transform.FindChild("Score").transform.FindChild("0").gameObject;
		if( sp_1 == null )
		sp_1             = winObj.transform.FindChild("Score").transform.FindChild("1").gameObject;
		if( sp_2 == null )
		sp_2             = winObj.transform.FindChild("Score").transform.FindChild("2").gameObject;
		if( sp_3 == null )
		sp_3             = winObj.transform.FindChild("Score").transform.FindChild("3").gameObject;
		if( sp_4 == null )
		sp_4             = winObj.transform.FindChild("Score").transform.FindChild("4").gameObject;

		if( showSp1 == null )
		showSp1          = winObj.transform.FindChild("star_1").transform.FindChild("showSp").gameObject;
		if( showSp2 == null )
		showSp2          = winObj.transform.FindChild("star_2").transform.FindChild("showSp").gameObject;
		if( showSp3 == null )
		showSp3          = winObj.transform.FindChild("star_3").transform.FindChild("showSp").gameObject;
		if( showSp4 == null )
		showSp4          = winObj.transform.FindChild("star_4").transform.FindChild("showSp").gameObject;
		if( showSp5 == null )
		showSp5          = winObj.transform.FindChild("star_5").transform.FindChild("showSp").gameObject;

		// Assigning onClick, rather than adding to it, replaces any earlier handler, so repeated
		// enables do not stack calls.
		UIEventListener.Get(this.btnOK).onClick = new UIEventListener.VoidDelegate (returnToMain);

		string gLanguage = GameAppCs.SP.GetLocalizeStr ();
		UILabel tempLabel1 = winObj.transform.FindChild ("RewardsLable").transform.GetComponent<UILabel> (); 
		UILabel tempLabel2 = winObj.transform.FindChild ("ScoreLable").transform.GetComponent<UILabel> ();
		// The number is appended as text to the language prefix from GetLocalizeStr to form the
		// languageConfigMap key.
		tempLabel1.text = CacheManager.languageConfigMap [gLanguage + 20023].Desc;
		tempLabel2.text = CacheManager.languageConfigMap [gLanguage + 20024].Desc;

		SetBattleResultLevel ();
	}

	/// <summary>
	/// Hides all five score grades and star markers, then for starLevel n shows stars 1..n and
	/// score object sp_(5-n). For example, 3 shows stars 1-3 and sp_2. Any value outside 1..5 is
	/// shown like 1.
	/// </summary>
	private void SetBattleResultLevel(){

		int starLevel = FightManager.SP.starLevel;
		sp_0.SetActive(false); sp_1.SetActive(false); sp_2.SetActive(false); sp_3.SetActive(false); sp_4.SetActive(false);
		showSp1.SetActive(false); showSp2.SetActive(false); showSp3.SetActive(false); showSp4.SetActive(false); showSp5.SetActive(false);
		switch (starLevel) {
		case 1:
			sp_4.gameObject.SetActive(true);
			showSp1.SetActive(true);
			break;
		case 2:
			sp_3.gameObject.SetActive(true);
			showSp1.SetActive(true);
			showSp2.SetActive(true);
			break;
		case 3:
			sp_2.gameObject.SetActive(true);
			showSp1.SetActive(true);
			showSp2.SetActive(true);
			showSp3.SetActive(true);
			break;
		case 4:
			sp_1.gameObject.SetActive(true);
			showSp1.SetActive(true);
			showSp2.SetActive(true);
			showSp3.SetActive(true);
			showSp4.SetActive(true);
			break;
		case 5:
			sp_0.gameObject.SetActive(true);
			showSp1.SetActive(true);
			showSp2.SetActive(true);
			showSp3.SetActive(true);
			showSp4.SetActive(true);
			showSp5.SetActive(true);
			break;
		default:
			sp_4.gameObject.SetActive(true);
			showSp1.SetActive(true);
			break;
		}
		levelUI.text = "LV." + CacheManager.SP.userVo.Battlelevel;
		// fillAmount on an NGUI filled sprite is a 0..1 fraction, so expBarValue is used as the
		// filled part of the bar.
		levelBar.fillAmount = FightManager.SP.expBarValue;

	}

	private void SetBattleDrop(){

	}

	/// <summary>
	/// Sets Time.timeScale back to 1 so any pause or slow-down left from the battle does not carry
	/// into the map, then re-enables the 3D camera.
	/// </summary>
	private void returnToMain(GameObject obj){
		Time.timeScale = 1;
		GameAppCs.SP.GotoMap ();
		GameAppCs.SP.CameraFor3D.gameObject.SetActive (true);
	}
	

}
