/*
 * Account popup with two tabs: the count button shows countView, the set button shows userView,
 * and close hides the window through the UI manager. Every enable rewires the clicks and resets to
 * the count tab, and Start sets captions and raises the panel depth to 15.
 */
using UnityEngine;
using LitJson;

public class PopUser : UIBaiscCs {
	public static string NAME="PopUser";

	public GameObject countBtn;
	public GameObject setBtn;
	public GameObject closeBtn;

	public GameObject countView;
	public GameObject userView;
	// Use this for initialization
	void Start () {
		localset();
		this.gameObject.GetComponent<UIPanel>().depth=15;
	}

	void OnEnable(){
		setListn();
        setShouldview();
	}

	void localset(){
		string loaclstr=GameAppCs.SP.GetLocalizeStr();
		UILabel countlabel=countBtn.transform.Find("Label").GetComponent<UILabel>();
		UILabel setlabel=setBtn.transform.Find("Label").GetComponent<UILabel>();
		countlabel.text=CacheManager.languageConfigMap[loaclstr+"5401"].Desc;
		setlabel.text=CacheManager.languageConfigMap[loaclstr+"5402"].Desc;
	}
	void setListn(){
		// onClick is assigned, not added to, so rewiring on each enable does not stack handlers.
		UIEventListener.Get(countBtn).onClick=Onclik;
		UIEventListener.Get(setBtn).onClick=Onclik;
		UIEventListener.Get(closeBtn).onClick=Onclik;
	}

	void Onclik(GameObject obj){
		if(obj==countBtn){
			setShouldview();
		}
		if(obj==setBtn){
			setShouldview(1);
		}
		if(obj==closeBtn){
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
	}

	/// <summary>
	/// The default 0 selects the count tab; any other value selects the set tab. The selected tab
	/// gets sprite public_01_007 and full-alpha text, the other gets public_01_006 and alpha 0.6.
	/// </summary>
	void setShouldview(int i=0){
		UISprite countSpr=countBtn.transform.FindChild("Background").GetComponent<UISprite>();
		UISprite setSpr=setBtn.transform.FindChild("Background").GetComponent<UISprite>();
		UILabel countlabel=countBtn.transform.Find("Label").GetComponent<UILabel>();
		UILabel setlabel=setBtn.transform.Find("Label").GetComponent<UILabel>();
        if(i==0){
			countSpr.spriteName="public_01_007";
			setSpr.spriteName="public_01_006";
			countView.SetActive(true);
			userView.SetActive(false);
			countlabel.alpha=1;
			setlabel.alpha=0.6f;
		}else{
			countSpr.spriteName="public_01_006";
			setSpr.spriteName="public_01_007";
			countView.SetActive(false);
			userView.SetActive(true);
			countlabel.alpha=0.6f;
			setlabel.alpha=1;
		}
	}
}
