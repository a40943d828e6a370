/*
 * Shows a post-battle popup whose buttons depend on FightManager.SP.PvpBattleValue.x. On the first
 * enable only, it finds the close button, sets its label, hooks up clicks and lays out the
 * buttons. When x is -1, close is cloned into a second button and the two get the survive labels.
 * Otherwise close is centered. Every click goes to OnClik.
 */
using UnityEngine;


public class PopPvpDown : UIBaiscCs {

	static public new string NAME ="PopPvpDown";

	public UIButton close;

	public object Data;

	// Use this for initialization
	void Start () {
	
	}

	GameObject TempBtn;
	/// <summary>
	/// Once set to 1, later enables skip the finding, labeling, listener hookup and layout. The
	/// button layout therefore follows the PvpBattleValue seen the first time.
	/// </summary>
	private int Ini_Falg=0;//是否执行过初始化



	void OnEnable()
	{
		Ini();
	}
	
	void Ini ()
	{
		if (Ini_Falg==0)
		{
			FindIni();
			LocalSet();
			SetListen();
			CreateBtnForSurvive();
			Ini_Falg	=1;

		}
	}

	void FindIni()
	{

		close =transform.Find("close").GetComponent<UIButton>();
	}
	void CreateBtnForSurvive()
	{
		if (FightManager.SP.PvpBattleValue.x==-1)
		{
			// This check stops a second clone from being made if one already exists.
			if (TempBtn!=null) 
			{
				return;
			}
			close.transform.localPosition=new Vector3(-260,-266,0);
			// The clone shares close's parent and scale. It gets OnClik too, and OnClik tells the
			// two buttons apart by comparing obj with TempBtn.
			TempBtn=GameObject.Instantiate(close.gameObject)as GameObject;
			TempBtn.transform.parent=(close.transform.parent);
			TempBtn.transform.localScale=close.transform.localScale;
			TempBtn.transform.localPosition=new Vector3(260,-266,0);
			
			UIEventListener.Get(TempBtn).onClick=OnClik;
			LocalsetSurvive();
			
		}else{
			close.transform.localPosition=new Vector3(33,-266,0);
			if (TempBtn!=null) 
			{
				GameObject.Destroy(TempBtn);
				
			}
			// Puts back the plain close label, which the survive layout had replaced.
			LocalSet();
		}

	}
	void  	LocalSet ()
	{
		UILabel LabAttk=close.transform.Find("Label").GetComponent<UILabel>();

		LabAttk.text =CacheManager.languageConfigMap["5181"].Desc;

	}
	void LocalsetSurvive()
	{
		UILabel LabAttk=close.transform.Find("Label").GetComponent<UILabel>();
		UILabel LabSurvive=TempBtn.transform.Find("Label").GetComponent<UILabel>();
		
		LabAttk.text =CacheManager.languageConfigMap["5542"].Desc;
		LabSurvive.text =CacheManager.languageConfigMap["5543"].Desc;

	}
	void SetListen()
	{
		UIEventListener.Get(close.gameObject).onClick=OnClik;
	}
	void OnClik(GameObject obj)
	{
		if (FightManager.SP.PvpBattleValue.x==-1) 
		{
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);

			// The clone sends the survive fight mark. The original close button sets showView to 2
			// and requests survive data.
			if (obj==TempBtn) 
			{
			
				HttpSendManager.SP.SendSurviveFightMark();
			}else{
				SurviveManager.SP.showView=2;
				HttpSendManager.SP.SendGetSurvive();
			}
			return;
		}
		// Outside the x == -1 case, only the close button reacts. It hides the popup, returns to
		// the player's own world and switches the 3D camera back on.
		if (obj==close.gameObject) {
						GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);

			if(FightManager.SP.PvpBattleValue.x==1)
			{
				GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
			}else{
				GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);		
			}
			
			GameAppCs.SP.CameraFor3D.gameObject.SetActive(true);
		}
	
	}
	public void StartIni()
	{
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
