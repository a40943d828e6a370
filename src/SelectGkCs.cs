/*
 * Drives a chapter's stage-select screen of eight stage buttons and eight sweep buttons, rebuilt
 * each time the object is enabled. OnEnable calls Ini, which locks map touch, finds the buttons
 * once, resets the sweep buttons, fills each slot from the chapter's discover config and the
 * cached instance and task records, then sets localized titles. A stage click either shows why the
 * stage is locked, forces the purchase popup when Explorenum is zero or less, or asks the server
 * to start that instance's battle. A sweep click stores selectindex and opens a popup carrying the
 * "SweepBattle" command. RecallSweep uses that index to send the sweep, and SweepAni and
 * showBattleUIAnimation show queued sweep rewards one at a time. The score, lock, level-back and
 * text fields are reused per slot, so each holds only the last slot touched.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using LitJson;



public class SelectGkCs : UIBaiscCs
{
		
		
		
	public static string NAME = "SelectGkCs";
	private UILabel lvlTxt;
	private UILabel nameTxt;
	private UILabel proTxt;
	private List<GameObject> BrushBtns = new List<GameObject> ();
	private GameObject task;
	private UISprite s_0;
	private UISprite s_1;
	private UISprite s_2;
	private UISprite s_3;
	private UISprite s_4;
	private UISprite lockui1;
	private UISprite lockui2;
	private UISprite levelBack1;
	private UISprite levelBack2;
	private UISprite levelBack3;
	
	/// <summary>
	/// Smallest carbon_id in the current chapter. Slot k maps to code firstInstanceCode + k in
	/// IniUIConfig, startBattle and RecallSweep.
	/// </summary>
	private int firstInstanceCode;
	
	private GameObject closeButton;
	private GameObject[] instanceButtons;
	/// <summary>
	/// Per-slot lock state set by IniUIConfig: 0 means the stage has an instance record, 1 means no
	/// record and Battlelevel is below the minimum, 2 means no record otherwise. startBattle
	/// refuses 1 and 2. A slot with no discover entry keeps its previous value.
	/// </summary>
	private int[] judgetype=new int[8];
	List<GameObject> allTasks = new List<GameObject> ();
	private int isLoad;
	private SourceConfig source;

	// Use this for initialization
	void Start ()
	{
		// Searched by name across the whole scene, not under this transform, once in Start.
		closeButton = GameObject.Find ("CloseButton").gameObject;
		UIEventListener.Get (closeButton).onClick = hideSelf;
	}

	void OnEnable ()
	{

		source = null;

		Ini ();

	}


	public void Ini ()
	{
		// Map touch stays off while this screen is open; hideSelf turns it back on.
		Map2dCs map2d = ((Map2dCs)GameObject.Find ("Map2dCs").GetComponent ("Map2dCs"));
		map2d.touchEnabled = false;

		isLoad = 0;
		GetIni ();
		setBrushdefault ();
		IniUIConfig ();
		Localset ();

		HttpSendManager.SP.SkipBattleTime ();
	}


	void Localset ()
	{
		UILabel Title = transform.FindChild ("Title").transform.GetChild (0).GetComponent<UILabel> ();
		UILabel MapTitle = transform.FindChild ("MapTitle").transform.GetChild (0).GetComponent<UILabel> ();
		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
		Title.text = CacheManager.languageConfigMap [localizeStr + "20000"].Desc;
		int ChapterId = CacheManager.SP.currentChapterId - 1;
		// The chapter title key is the locale prefix plus 5414 + (chapter − 1), joined as text.
		// For example, chapter 3 gives prefix + "5416".
		MapTitle.text = CacheManager.languageConfigMap [localizeStr + (5414 + ChapterId)].Desc;
	}


	void GetIni ()
	{

		// Runs only on the first open. Buttons are found scene-wide as "Level1".."Level8", and
		// allTasks receives the same objects in the same order, so an allTasks index equals the
		// slot index.
		if (instanceButtons == null || instanceButtons.Length < 8) {
			instanceButtons = new GameObject[8];
			for (int i = 0; i < 8; i++) {
				
				instanceButtons [i] = GameObject.Find ("Level" + (i + 1));
				allTasks.Add (instanceButtons [i]);
				
				
				UIEventListener.Get (instanceButtons [i]).onClick = startBattle;		
				
			}
		}

		// Sweep buttons come from this transform's BrushBtns child and are collected once.
		if (BrushBtns.Count == 0) {
			for (int i = 0; i < 8; i++) {
				BrushBtns.Add (transform.Find ("BrushBtns/Button" + (i + 1)).gameObject);
				UIEventListener.Get (BrushBtns [i]).onClick = startBrush;
			}
		}
	}

	void setBrushdefault ()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr ();

		// Every sweep button starts disabled; IniUIConfig later enables only slots rated 5 or 6.
		foreach ( GameObject brObj in BrushBtns) {
			UILabel label = brObj.transform.Find ("Label").GetComponent<UILabel> ();
			label.text = CacheManager.languageConfigMap [localizeStr + "5522"].Desc;
			SetBrushState (brObj);
		}
	}

	/// <summary>
	/// The BoxCollider's isTrigger doubles as the enabled flag that startBrush reads, and it picks
	/// which sprite pair is shown. Below Battlelevel 20 the flag is forced false, so a rating-6
	/// stage at level 15 still stays disabled.
	/// </summary>
	void SetBrushState (GameObject obj, bool sta = false)
	{
		//扫荡相关规则
		if (CacheManager.SP.userVo.Battlelevel < 20) {
			sta = false;
		}

		UISprite BrushSp = obj.transform.Find ("Background").GetComponent<UISprite> ();
		UISprite BrushSp1 = obj.transform.Find ("Background_1").GetComponent<UISprite> ();
		obj.GetComponent<BoxCollider> ().isTrigger = sta;
		if (sta) {
			BrushSp.spriteName = "public_01_011";
			BrushSp1.spriteName = "public_01_011";
			
		} else {
			BrushSp.spriteName = "HY_01_004";
			BrushSp1.spriteName = "HY_01_004";
		}

	}

	//ui显示
	private void IniUIConfig ()
	{
		Dictionary<int, DiscoverConfig> discoverDic=new Dictionary<int, DiscoverConfig>();
		// Start value for the minimum search. If the chapter has no entries, it stays at 1000000,
		// no key matches, and all eight slots are only reset.
		firstInstanceCode = 1000000;
		foreach (KeyValuePair<int,DiscoverConfig> o in CacheManager.discoverConfigMap) {
			//通过章节筛选出本章节的所有关卡
			Debug.Log(o.Value.chapter_id+"..........."+CacheManager.SP.currentChapterId);
	
			if (o.Value.chapter_id == CacheManager.SP.currentChapterId) {
			
				discoverDic.Add(o.Key,o.Value);
				//获取第一关的编号
				if (o.Value.carbon_id < firstInstanceCode) {
					
					firstInstanceCode = o.Value.carbon_id;
					
					Debug.Log("firstInstanceCode"+firstInstanceCode);
				}
				
			}
			
		}

		// Slot k looks up discoverDic key firstInstanceCode + k. For example, a lowest id of 2001
		// covers keys 2001 to 2008, and a slot whose key has no entry keeps only the reset state
		// below.
		for(int i = firstInstanceCode; i < firstInstanceCode + 8; i++) {
			DiscoverConfig instanceItem=null;
			var carObj = instanceButtons [i - firstInstanceCode];
			// Each slot is reset first (collider on, level backs shown, stars and task marker
			// hidden) so state from an earlier opening does not linger.
			carObj.GetComponent<BoxCollider> ().enabled = true;
			lvlTxt = carObj.transform.FindChild ("LvlTxt").GetComponent<UILabel> ();
			nameTxt = carObj.transform.FindChild ("NameTxt").GetComponent<UILabel> ();
			proTxt = carObj.transform.FindChild ("ProTxt").GetComponent<UILabel> ();
			lockui1 = carObj.transform.FindChild ("Lock1").GetComponent<UISprite> ();
			lockui2 = carObj.transform.FindChild ("Lock2").GetComponent<UISprite> ();
			task = carObj.transform.FindChild ("Task").gameObject;
			s_0 = carObj.transform.FindChild ("Score").transform.FindChild ("0").GetComponent<UISprite> ();
			s_1 = carObj.transform.FindChild ("Score").transform.FindChild ("1").GetComponent<UISprite> ();
			s_2 = carObj.transform.FindChild ("Score").transform.FindChild ("2").GetComponent<UISprite> ();
			s_3 = carObj.transform.FindChild ("Score").transform.FindChild ("3").GetComponent<UISprite> ();
			s_4 = carObj.transform.FindChild ("Score").transform.FindChild ("4").GetComponent<UISprite> ();
			
			levelBack1 = carObj.transform.FindChild ("LevelBack1").GetComponent<UISprite> ();
			levelBack2 = carObj.transform.FindChild ("LevelBack2").GetComponent<UISprite> ();
			levelBack3 = carObj.transform.FindChild ("LevelBack3").GetComponent<UISprite> ();
			levelBack1.gameObject.SetActive (true);
			levelBack2.gameObject.SetActive (true);
			levelBack3.gameObject.SetActive (true);
			
			s_0.gameObject.SetActive (false);
			s_1.gameObject.SetActive (false);
			s_2.gameObject.SetActive (false);
			s_3.gameObject.SetActive (false);
			s_4.gameObject.SetActive (false);
			task.SetActive (false);
			if(discoverDic.TryGetValue(i,out instanceItem)){
			
				nameTxt.text = instanceItem.carbon_name;		
				
				// level_recommen is "min/max", so "10/20" gives 10 and 20. Without a '/', IndexOf
				// returns -1 and Substring throws ArgumentOutOfRangeException.
				int minLevel = int.Parse (instanceItem.level_recommen.Substring (0, instanceItem.level_recommen.IndexOf ("/")));
				int maxLevel = int.Parse (instanceItem.level_recommen.Substring (instanceItem.level_recommen.IndexOf ("/") + 1));

				lvlTxt.text = "L v " + minLevel + " - " + maxLevel;
				// With "10/20": level 25 shows white, 15 shows yellow (both bounds inclusive), and
				// 5 shows red with the collider off, so the slot cannot be clicked.
				if(CacheManager.SP.userVo.Battlelevel>maxLevel){
					lvlTxt.color = Color.white;
				}else if(CacheManager.SP.userVo.Battlelevel<minLevel){
					lvlTxt.color = Color.red;
					instanceButtons [i - firstInstanceCode].GetComponent<BoxCollider> ().enabled = false;
				}else if(CacheManager.SP.userVo.Battlelevel>=minLevel&&CacheManager.SP.userVo.Battlelevel<=maxLevel){
					lvlTxt.color = Color.yellow;
				}
				
				// Null when the player has no record for this stage. Null leads to the locked
				// branch below and blocks the style 1/11 marker.
				InstanceVo instanceVo = CacheManager.SP.instanceVos.Where (p => p.instancecode == i).FirstOrDefault ();
				
			
				
				
				
				Debug.Log(i+".....................charcode..........."+firstInstanceCode+"......."+instanceItem.front_task_id);
				TaskConfig taskc=null;
				int code=CacheManager.SP.taskVo.mainTask.taskcode;
				if(CacheManager.taskConfigMap.ContainsKey(code)){
					taskc=CacheManager.taskConfigMap [code];
					// Styles 1 and 11 apply to any stage. Styles 9 and 10 apply only when cause[0]
					// equals this stage's carbon_id as text.
					if(taskc.style == 1 || taskc.style == 11 || ((taskc.style == 9 || taskc.style == 10) && instanceItem.carbon_id.ToString () == taskc.cause [0]))        
					{
						if (CacheManager.SP.taskVo.mainTask.isOver < 1) {
							if (taskc.style == 1 || taskc.style == 11) {
								if (instanceVo != null) {
									// For style 1/11, the marker appears only in the last chapter
									// of map2dChapters, on the frontier stage: the last slot, or
									// one whose next code has no record. For example, records for
									// 2001–2003 put it on 2003.
									if (cacheMem.map2dChapters [cacheMem.map2dChapters.Count - 1] == CacheManager.SP.currentChapterId) {
										if (i == firstInstanceCode + 7) {
											task.SetActive (true);
										} else {
											InstanceVo tempInstanceVo = CacheManager.SP.instanceVos.Where (p => p.instancecode == i + 1).FirstOrDefault ();
											if (tempInstanceVo == null) {
												
												task.SetActive (true);
											}
										}
									} 
								}
							}
						
							// An unfinished style 9/10 task marks the stage with no further
							// checks.
							if (taskc.style != 1 && taskc.style != 11) {
								task.SetActive (true);
							} 

						}
					}
					// Random tasks are checked only when the main task's code is in taskConfigMap.
					// They follow the same rules, skipping style 9/10 tasks aimed at other stages.
					foreach (TaskItems itm in CacheManager.SP.taskVo.rndTask) {
						code=itm.taskcode;
						
						// Direct indexer: each random task code must be a key, or
						// KeyNotFoundException is thrown.
						taskc = CacheManager.taskConfigMap [code];
						if(taskc.style != 1 && taskc.style != 11)        
						{
							if(taskc.style != 9 && taskc.style != 10)
							{
								continue;
							}
							if(instanceItem.carbon_id.ToString () != taskc.cause [0])
							{
								continue;
							}
						}
						
						if (itm.isOver < 1) {
							if (taskc.style == 1 || taskc.style == 11) {
								if (instanceVo != null) {
									if (cacheMem.map2dChapters [cacheMem.map2dChapters.Count - 1] == CacheManager.SP.currentChapterId) {
										if (i == firstInstanceCode + 7) {
											task.SetActive (true);
										} else {
											InstanceVo tempInstanceVo = CacheManager.SP.instanceVos.Where (p => p.instancecode == i + 1).FirstOrDefault ();
											if (tempInstanceVo == null) {
												
												task.SetActive (true);
											}
										}
									} 
								
									continue;
									
								}
							}
							
							if (taskc.style != 1 && taskc.style != 11) {
								task.SetActive (true);
							} 
							
						}
					}
				}
				
				// The resource code picks the background sprite set through scenPic.setPic.
				instanceButtons [i - firstInstanceCode].GetComponent<scenPic> ().setPic (instanceItem.carbon_resource_code);
				
				
				if (instanceVo != null) {
					
					proTxt.gameObject.SetActive (true);
					lockui1.gameObject.SetActive (false);
					lockui2.gameObject.SetActive (false);
					// For status 1, the progress text is cleared and one star sprite is shown by
					// avgrating: 1 and 2 show "4", 3 shows "3", 4 shows "2", 5 shows "1", and 6
					// shows "0". Any other rating leaves all stars hidden from the reset.
					if (instanceVo.status == 1) {
						proTxt.text = string.Empty;
						switch (instanceVo.avgrating) {
							
						case  1:
							s_4.gameObject.SetActive (true);
							s_3.gameObject.SetActive (false);
							s_2.gameObject.SetActive (false);
							s_1.gameObject.SetActive (false);
							s_0.gameObject.SetActive (false);
							break;	
						case  2:
							s_4.gameObject.SetActive (true);
							s_3.gameObject.SetActive (false);
							s_2.gameObject.SetActive (false);
							s_1.gameObject.SetActive (false);
							s_0.gameObject.SetActive (false);
							break;	
						case  3:
							s_4.gameObject.SetActive (false);
							s_3.gameObject.SetActive (true);
							s_2.gameObject.SetActive (false);
							s_1.gameObject.SetActive (false);
							s_0.gameObject.SetActive (false);
							break;	
						case  4:
							s_4.gameObject.SetActive (false);
							s_3.gameObject.SetActive (false);
							s_2.gameObject.SetActive (true);
							s_1.gameObject.SetActive (false);
							s_0.gameObject.SetActive (false);
							break;		
						case  5:
							s_4.gameObject.SetActive (false);
							s_3.gameObject.SetActive (false);
							s_2.gameObject.SetActive (false);
							s_1.gameObject.SetActive (true);
							s_0.gameObject.SetActive (false);
							// Only ratings 5 and 6 enable this slot's sweep button, still subject
							// to the level-20 rule.
							SetBrushState (BrushBtns [i - firstInstanceCode], true);


							break;
						case  6:
							s_4.gameObject.SetActive (false);
							s_3.gameObject.SetActive (false);
							s_2.gameObject.SetActive (false);
							s_1.gameObject.SetActive (false);
 
							s_0.gameObject.SetActive (true);
							SetBrushState (BrushBtns [i - firstInstanceCode], true);
							break;
						default:
							break;
						}
							




					} else {

						s_0.gameObject.SetActive (false);
						s_1.gameObject.SetActive (false);
						s_2.gameObject.SetActive (false);
						s_3.gameObject.SetActive (false);
						s_4.gameObject.SetActive (false);
						// Progress is scaled by ten, so progress 7 shows "70%".
						proTxt.text = instanceVo.progress * 10 + "%";
					}
					
					judgetype [i - firstInstanceCode] = 0;
				} else {
					// With no record, the level backs are hidden and the lock icon depends on
					// level.
					levelBack1.gameObject.SetActive (false);
					levelBack2.gameObject.SetActive (false);
					levelBack3.gameObject.SetActive (false);
					if (CacheManager.SP.userVo.Battlelevel < minLevel) {
						
						lockui2.gameObject.SetActive (true);	
						lockui1.gameObject.SetActive (false);	
						
						judgetype [i - firstInstanceCode] = 1;
					} else {
						Debug.Log(CacheManager.SP.userVo.Battlelevel+".............."+minLevel);
						
						lockui1.gameObject.SetActive (true);	
						lockui2.gameObject.SetActive (false);	
						judgetype [i - firstInstanceCode] = 2;
					}

					proTxt.text = string.Empty;
					s_0.gameObject.SetActive (false);
					s_1.gameObject.SetActive (false);
					s_2.gameObject.SetActive (false);
					s_3.gameObject.SetActive (false);
					s_4.gameObject.SetActive (false);
				}
			}
		}
		
	}

	void SetDefault ()
	{
		proTxt.text = string.Empty;

		s_0.gameObject.SetActive (false);
		s_1.gameObject.SetActive (false);
		s_2.gameObject.SetActive (false);
		s_3.gameObject.SetActive (false);
		s_4.gameObject.SetActive (false);


	}


	/// <summary>
	/// Finds the clicked button's index and keeps it in selectindex for RecallSweep. A disabled
	/// button shows one of two messages, chosen by whether the level is below 20.
	/// </summary>
	void startBrush (GameObject obj)
	{
		for (int i = 0; i < 8; i++) {
			if (obj == BrushBtns [i]) {
				selectindex = i;
				
				if (!obj.GetComponent<BoxCollider> ().isTrigger) {
					//弹出开通的窗体
					string str = string.Empty;
					if (CacheManager.SP.userVo.Battlelevel < 20) {
						str = CacheManager.languageConfigMap ["50270"].Desc;
					} else {
						str = CacheManager.languageConfigMap ["50271"].Desc;
					}
					
					HttpSendManager.SP.SinglePop (str);
				} else {
					
					ShowPop ();
				}
				
				break;
			}
		}
		
	}

	/// <summary>
	/// Works on selectindex from the last startBrush, so slot k sweeps code firstInstanceCode + k.
	/// If Explorenum is below 10, it shows the purchase popup with the "chargeExplore" command and
	/// returns without sweeping. If no record matches, nothing is sent.
	/// </summary>
	public void RecallSweep ()
	{
		
		if (CacheManager.SP.userVo.Explorenum < 10) {
			TaskManager.SP.useProType=2;
			string localizeStr = GameAppCs.SP.GetLocalizeStr ();
			Debug.Log (CacheManager.languageConfigMap [localizeStr + "20049"].Desc);
			// Popup data list: "d", two nulls, the message, two button texts and a command string,
			// in that order.
			ArrayList al1 = new ArrayList ();
			al1.Add ("d");
			al1.Add (null);
			al1.Add (null);
			string Desc = CacheManager.languageConfigMap [localizeStr + "20049"].Desc;
			string des = CacheManager.languageConfigMap [localizeStr + "5458"].Desc;
			
			// The text is split on '$' and the count is inserted between the first two parts. For
			// example, "A$B" with ChargeExpCount 3 gives "A3B". At least one '$' is required.
			string[] strsour = des.Split ('$');
			string str = Desc + "\n" + strsour [0] + CacheManager.SP.userVo.ChargeExpCount + strsour [1];
			
			al1.Add (str);
			al1.Add (CacheManager.languageConfigMap [localizeStr + "5457"].Desc);
			al1.Add (CacheManager.languageConfigMap [localizeStr + "5445"].Desc);
			al1.Add ("chargeExplore");
			// An existing popup is reused by replacing its Data, calling Show and activating it;
			// otherwise one is created with the list.
			if(GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME) != null){
				((popForForma)GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME)).Data = al1;
				((popForForma)GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME)).Show ();
				GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME).gameObject.SetActive (true);
			}else{
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true, al1);
			}
			return;
		}
		GameAppCs.SP.Ui2dManager.HidenUIByName2 (popForForma.NAME);
		
		int instancecode = 0;
		instancecode = firstInstanceCode + selectindex;
		foreach (InstanceVo instanceVO in CacheManager.SP.instanceVos) {
			
			if (instanceVO.instancecode == instancecode) {
				// Both pages are opened with false before the mask appears and the sweep request
				// goes out.
				UI_2DManagerCs.SP.ShowUIByName2 (PageItemCs.NAME, false, 1, false, null);
				UI_2DManagerCs.SP.ShowUIByName2 (BttleOverCs.NAME, false, 1, false, null);
				NewbieGuideManager.Instance.ShowMask ();
				HttpSendManager.SP.SendSweepBattle (instanceVO.instancecode);
				break;
			}
		}
	}

	//提示扫荡
	private void ShowPop ()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
		
		ArrayList al1 = new ArrayList ();
		al1.Add ("d");
		al1.Add (null);
		al1.Add (null);
		string str = CacheManager.languageConfigMap [localizeStr + "5523"].Desc;
		al1.Add (str);
		al1.Add (CacheManager.languageConfigMap [localizeStr + "5181"].Desc);
		al1.Add (CacheManager.languageConfigMap [localizeStr + "5182"].Desc);
		al1.Add ("SweepBattle");
		if(GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME) != null){
			((popForForma)GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME)).Data = al1;
			((popForForma)GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME)).Show ();
			GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME).gameObject.SetActive (true);
		}else{
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true, al1);
		}
	}

	public void SweepAni ()
	{
		
		// Starts a poll that waits until the result page is registered.
		StartCoroutine (isUIload ());
	}
	
	IEnumerator isUIload ()
	{
		// Checks every 0.1 s. Once BttleOverCs is in uiMap, it takes the first queued reward as
		// fightGift, applies its exp and shows the page. SweepGifts must hold at least one reward.
		while (true) {
			
			if (GameAppCs.SP.Ui2dManager.uiMap.ContainsKey (BttleOverCs.NAME)) {
				
				FightManager.SP.fightGift = FightManager.SP.SweepGifts [0];
				FightManager.SP.SetGiftExp ();
				FightManager.SP.SweepGifts.RemoveAt (0);
				UI_2DManagerCs.SP.ShowUIByName2 (BttleOverCs.NAME, true, 10, true, null);
				
				break;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	//显示扫荡界面后续
	public void showBattleUIAnimation ()
	{
		// Nothing happens when no reward is queued.
		if (FightManager.SP.SweepGifts.Count <= 0) {
			return;
		}
		FightManager.SP.fightGift = FightManager.SP.SweepGifts [0];
		FightManager.SP.SetGiftExp ();
		FightManager.SP.SweepGifts.RemoveAt (0);
		StartCoroutine (showUI ());
		
		
	}
	
	IEnumerator showUI ()
	{
		
		
		yield return new WaitForSeconds (0.2f);
		
		// After a 0.2 s wait, if that reward was the last one, starLevel is set to 11 before the
		// page shows.
		if (FightManager.SP.SweepGifts.Count == 0) {
			FightManager.SP.starLevel = 11;
		}
		UI_2DManagerCs.SP.ShowUIByName2 (BttleOverCs.NAME, true, 10, true, null);
	}


	void startBattle (GameObject obj)
	{
		int tempindex = 0;

		foreach (GameObject item in instanceButtons) {
			if (obj == item) {
				// A locked slot shows the message for its judgetype and returns before any other
				// step.
				if (judgetype [tempindex] == 1||judgetype[tempindex] == 2) {
					string localizeStr = GameAppCs.SP.GetLocalizeStr ();
					string str1=CacheManager.languageConfigMap [localizeStr + "5515"].Desc;
					string str2=string.Empty;
					if(judgetype [tempindex] == 1){
						str2=CacheManager.languageConfigMap [localizeStr + "5513"].Desc;

					}else{
						str2=CacheManager.languageConfigMap [localizeStr + "5514"].Desc;

					}
					GameAppCs.SP.showInfo.ShowInfo (str1,str2);

					return;
				}
				break;
			}
			tempindex += 1;
		}
		NewbieGuideManager.Instance.HideLead ();

		// At zero or below, the popup is shown first with null data so getUICs can find it, and
		// then its Data and Show are set.
		if (CacheManager.SP.userVo.Explorenum <= 0) {
			//强制弹出购买
			TaskManager.SP.useProType=2;
			string localizeStr = GameAppCs.SP.GetLocalizeStr ();
			Debug.Log (CacheManager.languageConfigMap [localizeStr + "20049"].Desc);
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true, null);
			ArrayList al1 = new ArrayList ();
			al1.Add ("d");
			al1.Add (null);
			al1.Add (null);
			string Desc = CacheManager.languageConfigMap [localizeStr + "20049"].Desc;
			string des = CacheManager.languageConfigMap [localizeStr + "5458"].Desc;

			string[] strsour = des.Split ('$');
			string str = Desc + "\n" + strsour [0] + CacheManager.SP.userVo.ChargeExpCount + strsour [1];

			al1.Add (str);
			al1.Add (CacheManager.languageConfigMap [localizeStr + "5457"].Desc);
			al1.Add (CacheManager.languageConfigMap [localizeStr + "5445"].Desc);
			al1.Add ("chargeExplore");
			
			((popForForma)GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME)).Data = al1;
			((popForForma)GameAppCs.SP.Ui2dManager.getUICs (popForForma.NAME)).Show ();
			
			return;
		}

		int instancecode = 0;
		// Turns the slot index into an instance code. If no record matches it, no battle request
		// is sent.
		for (int i = 0; i < 8; i++) {
			
			if (obj == instanceButtons [i].gameObject) {
				instancecode = firstInstanceCode + i;
				
				break;
			}
			
		}
		foreach (InstanceVo instanceVO in CacheManager.SP.instanceVos) {
			
			if (instanceVO.instancecode == instancecode) {
				FightManager.SP.instancevo = instanceVO;
				CacheManager.SP.currenmtCarbonId = instanceVO.instanceid;
				// FightManager.instancevo and currenmtCarbonId are set before the request.
				HttpSendManager.SP.SendStartBattle (instanceVO.progress, instanceVO.instanceid, 1);
				break;
			}
		}
		
		return;
	}
	
	/// <summary>
	/// Position in allTasks of the next slot UnLockLevel touches; each call moves it forward by
	/// one.
	/// </summary>
	int unLockIndex;


	

	public void UnLockLevel (int process, int taskId)
	{
		
		proTxt = allTasks [unLockIndex].transform.FindChild ("ProTxt").GetComponent<UILabel> ();
		lockui1 = allTasks [unLockIndex].transform.FindChild ("Lock").GetComponent<UISprite> ();
		
		s_0 = allTasks [unLockIndex].transform.FindChild ("Score").transform.FindChild ("0").GetComponent<UISprite> ();
		s_1 = allTasks [unLockIndex].transform.FindChild ("Score").transform.FindChild ("1").GetComponent<UISprite> ();
		s_2 = allTasks [unLockIndex].transform.FindChild ("Score").transform.FindChild ("2").GetComponent<UISprite> ();
		s_3 = allTasks [unLockIndex].transform.FindChild ("Score").transform.FindChild ("3").GetComponent<UISprite> ();
		s_4 = allTasks [unLockIndex].transform.FindChild ("Score").transform.FindChild ("4").GetComponent<UISprite> ();
		// A process of 10 or more leaves the slot as it is. Below that, the slot shows its lock,
		// clears its text, hides its stars and disables its UIButton.
		if (process >= 10) {
			
		} else {
			lockui1.gameObject.SetActive (true);
			proTxt.text = string.Empty;
			s_0.gameObject.SetActive (false);
			s_1.gameObject.SetActive (false);
			s_2.gameObject.SetActive (false);
			s_3.gameObject.SetActive (false);
			s_4.gameObject.SetActive (false);
			( allTasks [unLockIndex].GetComponent ("UIButton") as UIButton).enabled = false;
			
			
		}
	
		unLockIndex++;
	}
	

	private int selectindex;
	
	/// <summary>
	/// Puts Lock1 back on and hides ProTxt for every slot under this transform, so the next
	/// IniUIConfig starts from the locked look.
	/// </summary>
	void OnDisable ()
	{
		for(int i=0;i<8;i++){
			this.transform.FindChild("Level"+(i+1)).transform.FindChild("Lock1").gameObject.SetActive(true);
			this.transform.FindChild("Level"+(i+1)).transform.FindChild("ProTxt").gameObject.SetActive(false);

		}
	}
	
	/// <summary>
	/// Undoes Ini's touch lock, sets isUIClose on the map and hides this screen by NAME.
	/// </summary>
	private void hideSelf (GameObject obj)
	{
		
		Map2dCs map2d = ((Map2dCs)GameObject.Find ("Map2dCs").GetComponent ("Map2dCs"));
		
		map2d.touchEnabled = true;
		map2d.isUIClose = true;

		GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
	}
}
