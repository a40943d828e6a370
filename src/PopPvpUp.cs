/*
 * Shows a post-battle result popup. OnEnable runs a one-time Ini, which finds the widgets and
 * hides player info during the newbie guide. Ini also hooks up clicks, sets the labels, fills the
 * content through StartIni, and lays out the buttons by FightManager.SP.PvpBattleValue.x the same
 * way PopPvpDown does. StartIni shows the player name, power and the reward from
 * FightManager.SP.fightGift. It shows the four-digit rank only for x values other than -1, 1 and
 * 3, and only outside the guide. A coroutine also points the guide's touch area at the close
 * button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PopPvpUp : UIBaiscCs {

	static public new string NAME ="PopPvpUp";

	public UIButton close;
	
	public UILabel PowerNum;

	public UILabel Rolename;

	public GameObject lab;

	
	/// <summary>
	/// Holds the four digit sprites Rank0 to Rank3, from left to right.
	/// </summary>
	public List<UISprite> ranks;

	public Transform  pare;

	public Transform  bound;
	
	
	public Transform up;
	public Transform down;

	public PageItemCs rewardIcon;

	private int Ini_Falg=0;//是否执行过初始化

	private Vector3 orgPos;

	// Use this for initialization
	void Start () {
	
	}
	GameObject TempBtn;



	void OnEnable()
	{
		Ini();
		StartCoroutine (GuidPopPvp());
	}
	
	void Ini ()
	{
		if (Ini_Falg==0)
		{
			FindIni();
			if(NewbieGuideManager.Instance.isGuide)
			{
				PowerNum.gameObject.SetActive(false);
				Rolename.gameObject.SetActive(false);
				lab.gameObject.SetActive(false);
			}
			SetListen();
			// The flag is set before StartIni runs because StartIni calls Ini itself. With the
			// flag already set, that inner call returns at once instead of running the setup
			// again.
			Ini_Falg	=1;
 			LocalSet();
			StartIni();
			CreateBtnForSurvive();
		}
	}

	private IEnumerator GuidPopPvp()
	{
		// Waits 0.1 s before hiding the guide mask and placing a 370×86 touch area on
		// close.transform.position.
		yield return new WaitForSeconds(0.1f);
		if(NewbieGuideManager.Instance.isGuide)
		{
			NewbieGuideManager.Instance.HideMask();
			if(NewbieGuideManager.Instance.newbieGuideID == 16)
			{
				NewbieGuideManager.Instance.nowGuide.clickNo = 3;
			}
			NewbieGuideManager.Instance.SetTouchArea(close.transform.position,new Vector2(370,86),NewbieGuideManager.PostionType.UIPosition);
		}
	}


	void FindIni()
	{

		// The list is cleared first so that, after the loop, it holds exactly the four Rank
		// sprites.
		ranks.Clear ();
		close =transform.Find("close").GetComponent<UIButton>();
		PowerNum=transform.Find("Views/PowerNum").GetComponent<UILabel>();

		Rolename=transform.Find("Views/Rolename").GetComponent<UILabel>();

		for (int i=0; i<4; i++) {


						UISprite tmpsp = transform.Find ("Views/general/ranIndex/Rank" + i).GetComponent<UISprite> ();
		
						ranks.Add (tmpsp);
		
				}

		bound=transform.Find ("Views/general/ranIndex");
		orgPos=bound.position;

		up=	transform.Find("Views/general/up");
		down=transform.Find("Views/general/down");
		pare=transform.Find("Views/general");
		

	
	}
	void CreateBtnForSurvive()
	{
		if (FightManager.SP.PvpBattleValue.x==-1) {
			if (TempBtn!=null) {
				return;
			}
			// In survive mode, close moves to x = -345 and its clone sits at x = 345 on the same
			// row.
			close.transform.localPosition=new Vector3(-345,-320,0);
			TempBtn=GameObject.Instantiate(close.gameObject)as GameObject;
			TempBtn.transform.parent=(close.transform.parent);
			TempBtn.transform.localScale=close.transform.localScale;
			TempBtn.transform.localPosition=new Vector3(345,-320,0);

			UIEventListener.Get(TempBtn).onClick=OnClik;
			LocalsetSurvive();
				
		}else{
			// In any other mode, close sits alone at (33, -440), and a leftover clone is
			// destroyed.
			close.transform.localPosition=new Vector3(33,-440,0);
			if (TempBtn!=null) {
				GameObject.Destroy(TempBtn);
			
			}
			LocalSet();
		}
	}

	void LocalSet()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
		UILabel LabA = transform.Find ("Views/Labs/NAME").GetComponent<UILabel> ();
		UILabel LabC = transform.Find ("Views/Labs/POWER").GetComponent<UILabel> ();
		UILabel LabB= transform.Find ("Views/general/RANK").GetComponent<UILabel>();
		UILabel LabD= transform.Find ("Views/general/Child/REWARD").GetComponent<UILabel>();

		LabA.text = CacheManager.languageConfigMap [localizeStr + "5115"].Desc;
		LabC.text = CacheManager.languageConfigMap [localizeStr + "5117"].Desc;
		LabB.text = CacheManager.languageConfigMap [localizeStr + "5112"].Desc;
		LabD.text = CacheManager.languageConfigMap [localizeStr + "5521"].Desc;
		
	}
	void  	LocalsetSurvive ()
	{
	
		UILabel LabA=close.transform.Find("Label").GetComponent<UILabel>();
		UILabel LabB=TempBtn.transform.Find("Label").GetComponent<UILabel>();
	
		// Sets the two survive button labels. These keys are looked up without the language
		// prefix.
		LabA.text =CacheManager.languageConfigMap["5542"].Desc;
		LabB.text =CacheManager.languageConfigMap["5544"].Desc;
		
		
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
			
			// The clone requests the survive fight gift. Close sets showView to 2 and requests
			// survive data.
			if (obj==TempBtn) 
			{
				HttpSendManager.SP.SendgetSurviveFightGift();
				
			}else{
				SurviveManager.SP.showView=2;
				HttpSendManager.SP.SendGetSurvive();
			}
			
			return;
		}


		if (obj == close.gameObject) {
			
						GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
			
						// An x of 1 returns to the player's own world. An x of 3 sets
						// FriendTypeVec.y to 2 and opens enemyucode through GotoFriend. Any other
						// value returns to the player's own world.
						if (FightManager.SP.PvpBattleValue.x == -1) {
								HttpSendManager.SP.SendsurviveFight ();
						} else if (FightManager.SP.PvpBattleValue.x == 1) {
								GameAppCs.SP.GotoWorld (CacheManager.SP.userVo.ucode);
						} else if (FightManager.SP.PvpBattleValue.x == 3) {
								FriendManager.SP.FriendTypeVec.y = 2;
								HttpSendManager.SP.GotoFriend(FightManager.SP.enemyucode);
						} else {
								GameAppCs.SP.GotoWorld (CacheManager.SP.userVo.ucode);		
						}
						
						GameAppCs.SP.CameraFor3D.gameObject.SetActive (true);
				}

		// Shows the guide mask again, since GuidPopPvp hid it.
		if(NewbieGuideManager.Instance.isGuide)
		{
			NewbieGuideManager.Instance.ShowMask();
		}
	
	}

	public void StartIni(int now =-1,int last =0)
	{
		Ini ();
		Rolename.text = CacheManager.SP.userVo.Rolename;
		// "N0" groups thousands with no decimals, so 1234567 shows as "1,234,567" under an English
		// culture.
		PowerNum.text = string.Format("{0:N0}",CacheManager.SP.userVo.Strategy);
	
		SetIcon(); 
				// For these cases the rank panel is hidden and setRank never runs.
				if (FightManager.SP.PvpBattleValue.x == -1||FightManager.SP.PvpBattleValue.x == 1|| FightManager.SP.PvpBattleValue.x == 3 || NewbieGuideManager.Instance.isGuide) {//挑战排行 不显示名次
			pare.gameObject.SetActive (false);
						return;
				}
		setRank();
}
	//设置奖励icon
	void SetIcon()
	{
		// With no gift, the icon's parent object is hidden and nothing else runs.
		if (FightManager.SP.fightGift == null) {//排行奖励肯定领取过了，没有
			rewardIcon.transform.parent.gameObject.SetActive(false);
			return;
		}
		rewardIcon.transform.parent.gameObject.SetActive(true);

		// The code reuses one rewardIcon and one LabNum for every entry. Each entry overwrites the
		// one before, so the icon shows the last one processed. The order is trade dragons, battle
		// dragons, DNA, equipment, then gold.
		UILabel LabNum = rewardIcon.transform.Find("Label_Num").GetComponent<UILabel>();
		if (FightManager.SP.fightGift.econDragonList != null) {
						for (int i= 0; i<FightManager.SP.fightGift.econDragonList.Count; i++) {
								// Each dragon's Config is looked up by its code. The dragon joins
								// the world cache only if its id is not already there.
								FightManager.SP.fightGift.econDragonList [i].Config = CacheManager.tradeDragonConfigMap [FightManager.SP.fightGift.econDragonList [i].econdragoncode];
						
								Debug.Log ("FightManager.SP.fightGift.econDragonList[i].Config" + FightManager.SP.fightGift.econDragonList [i].Config);
								LabNum.text = "*  1";
								rewardIcon.Data = FightManager.SP.fightGift.econDragonList [i];
								rewardIcon.Type = 0;
								rewardIcon.InitLoad ();
								if (!CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey (FightManager.SP.fightGift.econDragonList [i].econdragonid)) {
										CacheManager.SP.worldVo.ecDragonDataMap.Add (FightManager.SP.fightGift.econDragonList [i].econdragonid, FightManager.SP.fightGift.econDragonList [i]);
								}
				
						}
		}

		if (FightManager.SP.fightGift.battleDragonList != null) {
						for (int i= 0; i<FightManager.SP.fightGift.battleDragonList.Count; i++) {
								FightManager.SP.fightGift.battleDragonList [i].Config = CacheManager.battleDragonConfigMap [FightManager.SP.fightGift.battleDragonList [i].battledragoncode];
								LabNum.text = "*   1";
								rewardIcon.Data = FightManager.SP.fightGift.battleDragonList [i];
								rewardIcon.Type = 1;
								rewardIcon.InitLoad ();
								if (!CacheManager.SP.worldVo.pkgdragonDataMap.ContainsKey (FightManager.SP.fightGift.battleDragonList [i].battledragonid)) {
										CacheManager.SP.worldVo.pkgdragonDataMap.Add (FightManager.SP.fightGift.battleDragonList [i].battledragonid, FightManager.SP.fightGift.battleDragonList [i]);
								}
						}
		}
		if (FightManager.SP.fightGift.DNA.Length > 0) {
			Debug.Log("DNA");
			// Entries are split on '/' and fields on ','. For example, "5,a,3" gives param {5, 2}
			// and the label "*   3". A letter other than s/a/b/c leaves param[1] at 0.
			string[] DNAs = FightManager.SP.fightGift.DNA.Split('/');
			for(int i = 0;i<DNAs.Length;i++)
			{
				string[] temp = DNAs[i].Split(',');
				Debug.Log(temp[0] + "..."+temp[1]);
				int[] param = new int[2]; 
				param[0] = int.Parse(temp[0]);
				switch(temp[1])
				{
				case "s":
					param[1] = 1;
					break;
				case "a":
					param[1] = 2;
					break;	
				case "b":
					param[1] = 3;
					break;	
				case "c":
					param[1] = 4;
					break;	
				}
				LabNum.text = "*   " + temp[2];
				rewardIcon.Data = param;
				rewardIcon.Type = 2;
				rewardIcon.InitLoad ();
			}
				Debug.Log(FightManager.SP.fightGift.DNA);
		}
		if (FightManager.SP.fightGift.equipList != null) {
			for (int i= 0; i<FightManager.SP.fightGift.equipList.Count; i++) {
				// Unlike the dragons, equipment is added to weaponsGet with no duplicate check.
				FightManager.SP.fightGift.equipList [i].Config = CacheManager.equipConfigMap [FightManager.SP.fightGift.equipList [i].equipcode];
				LabNum.text = "*   1";
				rewardIcon.Data = FightManager.SP.fightGift.equipList [i];
				rewardIcon.Type = 3;
				rewardIcon.InitLoad ();
				CacheManager.SP.worldVo.weaponsGet.Add(FightManager.SP.fightGift.equipList [i]);
			}
		}
		if(FightManager.SP.fightGift.gold > 0)
		{
			// Gold sets Type 6 and reloads the icon without setting Data.
			rewardIcon.Type = 6;
			rewardIcon.InitLoad ();
			LabNum.text = "*   "+FightManager.SP.fightGift.gold;
		}
	}


	void setRank()
	{
        int num=0;
		
		// Only x == 2 computes num, the smaller of Pvp.x and Pvp.y, and shows the up arrow. For
		// example, Pvp (15, 8) gives 8. Any other x keeps num at 0 and hides both arrows.
		if (FightManager.SP.PvpBattleValue.x==2 ){

			
			if (FightManager.SP.Pvp.x>FightManager.SP.Pvp.y)
			        {
				    num =(int)FightManager.SP.Pvp.y;
			}
			else{
				num =(int)FightManager.SP.Pvp.x;
				}

			up.gameObject.SetActive(true);
			down.gameObject.SetActive(false);
		}else{
			up.gameObject.SetActive(false);
			down.gameObject.SetActive(false);
				}
		setEveryRank (num);
		// Each call raises the rank digits by 0.5 world units.
		Vector3 modify2=bound.position;
		modify2.y+=0.5f;
		bound.position=modify2;
		ok=1;
}
	int ok=0;
	/// <summary>
	/// Digits fill the four sprites, and 'b' blanks a slot. One digit goes in slot 2, two digits in
	/// slots 1–2, three in slots 0–2, and four in all slots. For example, 57 gives blank, 5, 7,
	/// blank. A number with five or more digits leaves the sprites unchanged.
	/// </summary>
	void setEveryRank(int num)
	{
		char[] ss = num.ToString().ToCharArray();
		if (ss.Length == 1) {
						setSingle (ranks [0],'b');
						setSingle (ranks [2], ss [0]);
						setSingle (ranks [1],'b');
						setSingle (ranks [3],'b');

				} else if (ss.Length == 2) {
						setSingle (ranks [0],'b');
						setSingle (ranks [1], ss [0]);
						setSingle (ranks [2], ss [1]);
						setSingle (ranks [3],'b');
				} else if (ss.Length == 3) {
						setSingle (ranks [0], ss [0]);
						setSingle (ranks [1], ss [1]);
						setSingle (ranks [2], ss [2]);
						setSingle (ranks [3],'b');
				} else if (ss.Length == 4) {
						for (int i= 0; i<ranks.Count; i++) {
				
								setSingle (ranks [i], ss [i]);
				
						}
		
		}
	}
	void setSingle(UISprite sp,char num='b')
	{
	
		if (num != 'b') {
			
			string name = string.Empty;
			// The digit '7' selects the sprite "num_02_007". A blank slot gets the sprite name
			// "null".
			name = "num_02_00" + num.ToString();
			sp.spriteName = name;
						
				} else {
			sp.spriteName = "null";
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
