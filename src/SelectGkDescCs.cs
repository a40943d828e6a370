/*
 * Runs the pre-battle stage dialog: a description and three buttons whose texts and actions depend
 * on the battle mode held by FightManager. In PVE, where PvpBattleValue.x is -1, the texts come
 * from the language table and clickSubEvent maps each button to a fixed action. Otherwise OnEnable
 * loads the stage's GuanConfig by the guancode in FightManager.SP.httpCmd, and each click passes
 * that button's configured type to ClickEvent. Send_GetGift and Send_AddFriendDragon post small
 * JSON bodies to the registered HTTP service.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;
public class SelectGkDescCs : UIBaiscCs {
	public static string NAME = "SelectGkDescCs";
	//主描述
	private UILabel descTxt;
	//邀请好友
	private GameObject aButton;
	//进入战斗
	private GameObject bButton;
	//撤退
	private GameObject cButton;
	//按钮描述
	private UILabel aButtonLabel;
	private UILabel bButtonLabel;
	private UILabel cButtonLabel;
	//数据配置
	private GuanConfig config;
	/// <summary>
	/// Awake this instance.
	/// NGUI布局存在问题，所以先暂时为Awake()状态
	/// </summary>
	void Awake(){
		// Opens the popForForma UI whenever this dialog is created.
		GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME,false,1,false,null);
	}
	void Start () {
	}

	void OnEnable () {
		// Widgets are found by global object name and cached, so later enables skip the lookups
		// and the handler wiring.
		if (descTxt == null) {
			descTxt = GameObject.Find ("descTxt").GetComponent<UILabel> ();
		}

		if (aButton == null) {
			aButtonLabel = GameObject.Find ("aButton/Label").GetComponent<UILabel> ();
			aButton = GameObject.Find ("aButton");
			UIEventListener.Get (aButton).onClick = clickToDoFunction_1;
		}

		if (bButton == null) {
			bButtonLabel = GameObject.Find ("bButton/Label").GetComponent<UILabel> ();
			bButton = GameObject.Find ("bButton");
			UIEventListener.Get (bButton).onClick = clickToDoFunction_2;
		}

		if (cButton == null) {
			cButtonLabel = GameObject.Find ("cButton/Label").GetComponent<UILabel> ();
			cButton = GameObject.Find ("cButton");
			UIEventListener.Get (cButton).onClick = clickToDoFunction_3;
		}

		//当前状态为PVE
		if(FightManager.SP.fromState == 1){
			// This branch runs only when fromState is 1; other states leave the labels as they
			// were. PvpBattleValue.x of -1 then selects the fixed PVE texts.
			if(FightManager.SP.PvpBattleValue.x == -1){
				//pve 版本
				descTxt.text = CacheManager.languageConfigMap["5538"].Desc;
				aButtonLabel.text = CacheManager.languageConfigMap["5540"].Desc;
				bButtonLabel.text = CacheManager.languageConfigMap["5541"].Desc;
				cButtonLabel.text = CacheManager.languageConfigMap["5539"].Desc;
			}else{
				//pvp 版本
				int progress = (int)FightManager.SP.httpCmd["progress"];
				int instanceId = (int)FightManager.SP.httpCmd["instanceid"]; 
				int carbonOpen = (int)FightManager.SP.httpCmd["carbonopen"]; 
				int guanCode = (int)FightManager.SP.httpCmd["guancode"]; 
				// An unknown guancode leaves config and all labels as they were.
				if(CacheManager.guanConfigMap.ContainsKey(guanCode)){
					config = CacheManager.guanConfigMap[guanCode];	
					if(config.type == 4){
						//如果该关卡是通过好友请求来到这里，那么发送添加好友请求
						Send_AddFriendDragon();
					}
					//赋值包括：主描述、3个按钮描述、3个按钮事件
					descTxt.text = config.guan_desc;
					aButtonLabel.text = string.Empty + config.button1_text;
					bButtonLabel.text = string.Empty + config.button2_text;
					cButtonLabel.text = string.Empty + config.button3_text;
					if(config.button1_type == -1){
						aButton.SetActive(false);
					}else{
						aButton.SetActive(true);
					}
					if(config.button2_type == -1){
					}else{
						bButton.SetActive(true);
					}
					if(config.button3_type == -1){
						cButton.SetActive(false);
					}else{
						cButton.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// 按钮1 点击效果
	/// </summary>
	void clickToDoFunction_1(GameObject obj){
		// The same mode test as in OnEnable decides whether the sender or the configured type
		// picks the action, so config is read only outside PVE.
		if(FightManager.SP.PvpBattleValue.x == -1){
			clickSubEvent(obj);
			return;
		}
		Debug.Log(config.button1_type+".................btn1");
		ClickEvent(config.button1_type);
	}

	void clickToDoFunction_2(GameObject obj){
		if(FightManager.SP.PvpBattleValue.x == -1){
			clickSubEvent(obj);
			return;
		}
		Debug.Log(config.button2_type+".................btn2");
		ClickEvent(config.button2_type);
	}
	void clickToDoFunction_3(GameObject obj){
		if(FightManager.SP.PvpBattleValue.x == -1){
			clickSubEvent(obj);
			return;
		}
		Debug.Log(config.button3_type+".................btn3");
		ClickEvent(config.button3_type);
	}
	/// <summary>
	/// PVE模式下的效果
	/// </summary>
	/// <param name="obj">Object.</param>
	void clickSubEvent(GameObject obj){
		// Buttons are told apart by reference against the cached GameObjects.
		if(obj == aButton){
			SurviveManager.SP.showView=2;
			HttpSendManager.SP.SendGetSurvive();
		}else if(obj == bButton){
			// survive2Formation is set before the formation scene loads, with the 3D camera on and
			// the loading bar started.
			SurviveManager.SP.survive2Formation=true;
			GameAppCs.SP.CameraFor3D.transform.gameObject.SetActive(true);//3D Scene
			FightManager.SP.inBattle =true;
			GameAppCs.SP.NextScene(SceneManager.FORMATION_SCENE);
			UI_2DManagerCs.SP.loadLoginProgress.StartLoad(true, 1);
		}else if(obj == cButton){
			// Button c closes this dialog and returns to the battle view's tile effect.
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
			FightManager.SP.battleCs.ShowTileEffect();
		}
	}
	/// <summary>
	/// //0战斗 1阵型界面 2撤退 //3人工智能 //4 出现关卡跳转找好友 //5 用我的龙代打 //6查看战报  //-1 固定生命
	/// </summary>
	/// <param name="type">Type.</param>
	void ClickEvent(int type){
		// When the newbie guide is running, any click first hides its description.
		if (NewbieGuideManager.Instance.isGuide) {
			NewbieGuideDescriptionManager.SP.HideDesc();
		}
		//0战斗 1阵型界面 2撤退 
		switch (type) {
		case 0:
			// Starting a battle reuses the progress, instance, carbon and stage values the server
			// put in httpCmd, then opens both battle UIs.
			int progress = (int)FightManager.SP.httpCmd["progress"];
			int instanceId = (int)FightManager.SP.httpCmd["instanceid"]; 
			int carbonOpen = (int)FightManager.SP.httpCmd["carbonopen"]; 
			int guanCode = (int)FightManager.SP.httpCmd["guancode"]; 
			HttpSendManager.SP.SendStartBattle(progress,instanceId,carbonOpen,guanCode);
			UI_2DManagerCs.SP.ShowUIByName2(BattleControlUICs.NAME,false,4);
			UI_2DManagerCs.SP.ShowUIByName2(BattleUICs.NAME,false,4);
			NewbieGuideManager.Instance.HideLead();
			break;
		case 1:
			// Setting fromState to 2 moves off the state that OnEnable fills texts for.
			FightManager.SP.fromState = 2;
			GameAppCs.SP.CameraFor3D.transform.gameObject.SetActive(true);//3D Scene
			FightManager.SP.inBattle =true;
			GameAppCs.SP.NextScene(SceneManager.FORMATION_SCENE);
			UI_2DManagerCs.SP.loadLoginProgress.StartLoad(true, 1);
			break;
		case 2:
			// Retreat removes the friend's battle dragon from the cached dragon map, if present,
			// before loading the map scene.
			if(CacheManager.SP.worldVo.dragonDataMap.ContainsKey(CacheManager.SP.worldVo.friendBattledragonID)){
				CacheManager.SP.worldVo.dragonDataMap.Remove(CacheManager.SP.worldVo.friendBattledragonID);
			}
			GameAppCs.SP.NextScene(SceneManager.MAP_SCENE);
			UI_2DManagerCs.SP.loadLoginProgress.StartLoad(true, 1);
			GameAppCs.SP.CameraFor3D.transform.gameObject.SetActive(true);//3D Scene
			break;
		case 3:
			// Type 3 also sends a friend request for requestFriendCode; types 4–6 only claim the
			// gift.
			FriendManager.SP.requestFriend(FightManager.SP.requestFriendCode);
			Send_GetGift();
			break;
		case 4:
		case 5:
		case 6:
			Send_GetGift();
			break;
		// -1, and any type not listed, does nothing.
		case -1:
			break;
		}
	}
	/// <summary>
	/// 点击前往需要领取卡牌码
	/// </summary>
	private void Send_GetGift(){
		// The body is {"ucode": user code, "code": the stage code as a string}.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WritePropertyName("code");
		writer.Write(config.code+string.Empty);
		writer.WriteObjectEnd();
		string jsonstr = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,"BehaviorAction.getGift",jsonstr,true);
	}

	/// <summary>
	/// 添加帮助龙
	/// </summary>
	private void Send_AddFriendDragon(){
		// The body is {"ucode": user code, "friendUcode": FightManager.SP.requestFriendCode}.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WritePropertyName("friendUcode");
		writer.Write(FightManager.SP.requestFriendCode);
		writer.WriteObjectEnd();
		string jsonstr = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,"FightAction.addFriendDragon",jsonstr,true);
	}
}
