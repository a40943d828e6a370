/*
 * Fills the account panel: Start wires the bind button, sets localized captions, then shows the
 * stored login name and current server. The bind button is made visible only when no "PlayerPwd"
 * preference exists. A click on it then sets cacheMem.usershowIndex to 2 and opens UserSetting,
 * which reads that index to show its registration form.
 */
using UnityEngine;

public class CountView : MonoBehaviour {
	
	public UILabel usercount;

	public UILabel userserver;

	public GameObject bind;
	
	// Use this for initialization
	void Start () {
		setListen();
		localset();
		setLabel();
		if(!PlayerPrefs.HasKey("PlayerPwd")){
			bind.SetActive(true);
		}
	}

	void setListen(){
		UIEventListener.Get(bind).onClick=Onclik;
	}

	void localset(){
		string loaclstr=GameAppCs.SP.GetLocalizeStr();
		UILabel bindlabel=bind.transform.Find("Label").GetComponent<UILabel>();
		UILabel countlabel=transform.Find("Labelinfo/nowcountLabel").GetComponent<UILabel>();
		UILabel serverla=transform.Find("Labelinfo/nowserverLabel").GetComponent<UILabel>();
		UILabel labelt=transform.Find("Label").GetComponent<UILabel>();
		// The caption key depends on whether a password is already stored, so the same button
		// reads differently for bound and unbound accounts.
		if(!PlayerPrefs.HasKey("PlayerPwd")){
			bindlabel.text=CacheManager.languageConfigMap[loaclstr+"5409"].Desc;
		}else{
			bindlabel.text=CacheManager.languageConfigMap[loaclstr+"5410"].Desc;
		}
		countlabel.text=CacheManager.languageConfigMap[loaclstr+"5411"].Desc;
		serverla.text=CacheManager.languageConfigMap[loaclstr+"5412"].Desc;
		labelt.text=CacheManager.languageConfigMap[loaclstr+"10282"].Desc;
	}

	void Onclik(GameObject obj){
		if(obj==bind){
			if(!PlayerPrefs.HasKey("PlayerPwd")){
				cacheMem.usershowIndex=2;
				GameAppCs.SP.Ui2dManager.ShowUIByName2(UserSetting.NAME,true,2,true,null);
			}
		}

	}

	void setLabel(){
		if(PlayerPrefs.HasKey("PlayerUName")){
			// Besides being shown, the stored name is copied into the cached user record.
			CacheManager.SP.userVo.Count=PlayerPrefs.GetString("PlayerUName");
			usercount.text=PlayerPrefs.GetString("PlayerUName");
		}else{
			string loaclstr=GameAppCs.SP.GetLocalizeStr();
			usercount.text=CacheManager.languageConfigMap[loaclstr+"10264"].Desc;
		}
		// The server name is held URL-escaped, so it is unescaped before display.
		userserver.text=WWW.UnEscapeURL(GameAppCs.SP.myServer.name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
