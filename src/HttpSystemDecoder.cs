using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HttpSystemDecoder : HttpBaseDecoder {
	private int challengeIndex = 1;
	
	//
	// 首先接收测试回传
	//
	public void test (LitJson.JsonData jsonData) {
				Debug.Log ("接收到服务器信息,内容是：" + jsonData [0].ToString ());
				GameAppCs.SP.NextScene (SceneManager.WORLD_SCENE);
	}
	//
	// 角色重命名(创建角色)
	//
	public void rNameList (LitJson.JsonData jsonData)
	{
		LocalData.Clone (jsonData, CacheManager.SP.localData);
	}
	
	public HttpSystemDecoder () {
	}
	
	//
	//角色登陆
	//
	public void loginGame (LitJson.JsonData jsonData) 
	{
		GameAppCs.SP.isLoginGame=true;
		UI_2DManagerCs.SP.HidenUIByName(LoginCs.NAME);
		#region 角色信息
		Debug.Log ("人物信息");
		UserVo.Clone(jsonData, CacheManager.SP.userVo);
		#endregion

		#region 建筑信息
		Debug.Log ("加载建筑信息");
		CacheManager.SP.worldVo.CreateBuildVo(jsonData[2]);
		#endregion
		#region  贸易龙尚
		Debug.Log ("加载贸易龙信息");
		CacheManager.SP.worldVo.CreateEondragonVo(jsonData[3]);
		#endregion


		#region 产品信息
		Debug.Log ("加载产品信息");
		CacheManager.SP.worldVo.CreateProductVo(jsonData[4]);
		#endregion

		#region  市场好友
		Debug.Log("加载好友信息");
		if(jsonData[5]!=null&&jsonData[5].IsArray){
				Debug.Log ("解析好友信息");
				FriendManager.SP.loadFriend(jsonData[5]);
		}else{
				Debug.Log ("未解析好友信息");
		}

		
		#endregion
		
		#region 内贸点龙
		Debug.Log("dev:创建内贸点");
		CacheManager.SP.worldVo.CreateInparkingVo(jsonData[6]);
		#endregion
		
		#region 外贸点龙
		Debug.Log("dev:创建外贸点");
		CacheManager.SP.worldVo.CreateOutparkingVo(jsonData[7]);
		#endregion
		
		#region 战斗龙信息
		Debug.Log("加载战斗龙信息");
		CacheManager.SP.worldVo.CreateDragonVo(jsonData[8]);
		#endregion
		#region 内部从战斗龙信息抽取出拘内贸点龙信息
		Debug.Log("dev:     加载内贸点龙code信息");

		CacheManager.SP.worldVo.CreateInputDragonVo(jsonData[10]);
		
		#endregion
		TaskManager.SP.requestTask(false,true);
		CacheManager.SP.worldVo.GetTalentInfo (jsonData [13]);
		UI_2DManagerCs.SP.loadLoginRegOrLoginUI.OnLoginGame ();
		TaskManager.SP.CreateRandomTask (false);
		HttpSendManager.SP.getExploreNum (false);
		GameAppCs.SP.BeginUpdatePowerTime ();
		HttpSendManager.SP.GetNotice ();
		PackageCs_New.RefreshProp("94",true);
		HttpSendManager.SP.SendGotoArmy (false);
		HttpSendManager.SP.SendGoDna(false);
		HttpSendManager.SP.activeTaskInfo (false,1);
			
		CountNum.world_time++;
		
		TalentTreePro talentpro = new TalentTreePro ();
		TaskManager.SP.isFirstRequest = true;
		HttpSendManager.SP.SkipBattleTime();
		
		HttpSendManager.SP.SendGetEvaluate();
		if (!PlayerPrefs.HasKey (CacheManager.SP.userVo.ucode + "quest_arrow")) {
						PlayerPrefs.SetString (CacheManager.SP.userVo.ucode + "quest_arrow", "show");
				}
		GameAppCs.SP.NetManager.ConnectServer ();
		HttpSendManager.SP.SendOfficialactive ();
		HttpSendManager.SP.SendGetSevenDayActivity (false);
		if (CacheManager.SP.userVo.Battlelevel <= 1)
						Umeng.GA.SetUserLevel (1);
				Umeng.GA.ProfileSignIn (CacheManager.SP.userVo.ucode);
	}
	
	public void login(LitJson.JsonData jsonData) {
		string ucode=jsonData.ToString ();
		CacheManager.SP.userVo.id=ucode;
		HttpSendManager.SP.SendCheckUcode ();
	}
	
	public void quickLogin(LitJson.JsonData jsonData) {
		string ucode=jsonData["result"].ToString ();
		CacheManager.SP.userVo.id=ucode;
		CacheManager.SP.userVo.psd=ucode;
		CacheManager.SP.localData.PutUcodeAndPsd (ucode,ucode, "0");
		CacheManager.SP.localData.SaveLocalData ();
		HttpSendManager.SP.SendCheckUcode ();
	}
	
	//
	//	BaseInfo
	//
	
	
	public void checkUcode (LitJson.JsonData jsonData) {
				UI_2DManagerCs.SP.loadLoginRegOrLoginUI.OnCheckUcode (jsonData);
	}
	
	public void checkRegister (LitJson.JsonData jsonData) {
	}
	
	public void createRole (LitJson.JsonData jsonData) {
				loginGame (jsonData);
	}
	
	public void checkMail (LitJson.JsonData jsonData) {
	}
	
	public void bindRegister (LitJson.JsonData jsonData) {
	}

	public void checkVersion (LitJson.JsonData jsonData) {
		GameAppCs.SP.OnCheckFileAndVersion (jsonData);
	}

	public void showofficialactive (LitJson.JsonData jsonData) {
		Debug.Log ("showofficialactive");
		if (jsonData.ToString() != "null") {
			CacheManager.SP.ActivityVo_Cache.Clear();
			ActiveConfig activityConfig = null;

			for (int i = 0; i < jsonData.Count; i++) {
				LitJson.JsonData js = jsonData[i];
				ActiveConfig activeConfig =  new ActiveConfig(js);
				activityConfig = activeConfig;
				CacheManager.SP.ActivityVo_Cache.Add(activeConfig);
			}
			
			string path = activityConfig.ImgURL;
			GameAppCs.SP.ImageServerDownPath = path.Substring(0, activityConfig.ImgURL.LastIndexOf ('/')+1);


			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, false, 1);

			if(CountNum.world_time==1){
				CountNum.world_time=2;
				return ;
			}
			if(GameAppCs.SP.Ui2dManager.getUICs(RewardUI.NAME)!=null){
				(GameAppCs.SP.Ui2dManager.getUICs(RewardUI.NAME) as RewardUI).GetServerTimeAndIniActivity();
			}


		}
	}
	
	public void getNotice (LitJson.JsonData jsonData) {
		if(jsonData.ToString()!=string.Empty&&jsonData.ToString()!="null"){
			GameAppCs.SP.isHaveNotice=true;
			GameAppCs.SP.noticeTitle=jsonData["title"].ToString();
			GameAppCs.SP.noticeContent=jsonData["content"].ToString();
		}
	}
	//签到
	public void signin (LitJson.JsonData jsonData) {
		Debug.Log ("sign");
		RewardUI.Instance.Signin_Succeed (int.Parse (jsonData.ToString ()));
	}
	//签到领取
	public void downsigningift (LitJson.JsonData jsonData) {
		Debug.Log ("downsigningift");
		RewardUI.Instance.Downsigningift_Succeed (int.Parse (jsonData ["daytype"].ToString ()));
	}

	//
	//升级
	//
	public void storeUpgrade(LitJson.JsonData jsonData) {
				Debug.Log ("storeUpgrade:" + jsonData [0].ToString ());
				UserVo.Clone (jsonData, CacheManager.SP.userVo);
		HttpSendManager.SP.activeTaskInfo (true,4);
	}
	
	public void radomProductPrice(LitJson.JsonData jsonData) {
				TraderManager.SP.OnRequestProductPrice (jsonData);
	}
	
	//
	//购买内贸飞机
	//
	public void buyPlane (LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [0];
		if (js != null) {
			CacheManager.SP.userVo.Gold = int.Parse (js ["gold"].ToString ());
			CacheManager.SP.userVo.Diamond = int.Parse (js ["diamond"].ToString ());
			CacheManager.SP.userVo.Bulidmapexpandcode = int.Parse (js ["bulidmapexpandcode"].ToString ());
			if (CacheManager.mapexpandConfigMap.ContainsKey (CacheManager.SP.userVo.Bulidmapexpandcode)) {
				MapExpandConfig mapExpandConfig = CacheManager.mapexpandConfigMap [CacheManager.SP.userVo.Bulidmapexpandcode];
				for (int i = 0; i < mapExpandConfig.Pos.Length; i++) {
					Vector2 pos = mapExpandConfig.Pos [i];
					int x = Mathf.FloorToInt (pos.x);
					int y = Mathf.FloorToInt (pos.y);
					int key = MapEidterInfo.GetKeyByPoint (x, y);

					if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
						BuildVo buildVo = CacheManager.SP.worldVo.buildDataMap [key];
						buildVo.bulidingcode = 5;
						BuildConfig config = CacheManager.buildConfigMap [buildVo.bulidingcode];
						buildVo.Config = config;
						CGameObject2D o = CObjectManager.SP.GetObject2D (buildVo.bulidingid);
						SourceConfig sc = CacheManager.sourceConfigMap [config.Resource_code [buildVo.bulidstate]];
						Vector2 boardpiex = CacheManager.SP.worldVo.GirdToPix (buildVo.xy.x, buildVo.xy.y);
						o.ReBuildRender (sc.ModelCode, new Vector3 (boardpiex.x, boardpiex.y, 0), new Vector3 (1, 1, 1));
					
					}
				}
			
			}

			CacheManager.SP.userVo.Parkingmapexpandcode = int.Parse (js ["parkingmapexpandcode"].ToString ());
		
		
		}
		js = jsonData [1];
		if (js.IsArray) {
			for (int i = 0; i < js.Count; i++) {
				LitJson.JsonData item = js [i];
				int bulidingid = int.Parse (item ["bulidingid"].ToString ());
				string[] xys = item ["xy"].ToString ().Split (",".ToCharArray ());
				int x = int.Parse (xys [0]);
				int y = int.Parse (xys [1]);
				
				int key = MapEidterInfo.GetKeyByPoint (x, y);
				if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
					BuildVo buildVo = CacheManager.SP.worldVo.buildDataMap [key];
					buildVo.bulidingcode = 6;
					BuildConfig config = CacheManager.buildConfigMap [buildVo.bulidingcode];
					buildVo.Config = config;
					CGameObject2D o = CObjectManager.SP.GetObject2D (buildVo.bulidingid);
					if(buildVo.bulidingid<0){
	                     int key2=buildVo.bulidingid;
						buildVo.bulidingid=bulidingid;
						o.ID=bulidingid;
						CObjectManager.SP.ReSaveCGameObject2D(key2,o);
					}
                    SourceConfig sc = CacheManager.sourceConfigMap [config.Resource_code [buildVo.bulidstate]];
					Vector2 boardpiex = CacheManager.SP.worldVo.GirdToPix (buildVo.xy.x, buildVo.xy.y);
					o.ReBuildRender (sc.ModelCode, new Vector3 (boardpiex.x, boardpiex.y, 0), new Vector3 (1, 1, 1));
				}
			
			}
			
		
		
		}
	}
	
	public void startBulid (LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [0];
		if (js != null) {
			CacheManager.SP.userVo.Gold = int.Parse (js ["gold"].ToString ());
			CacheManager.SP.userVo.Diamond = int.Parse (js ["diamond"].ToString ());
			CacheManager.SP.userVo.Bulidmapexpandcode = int.Parse (js ["bulidmapexpandcode"].ToString ());
		
		
		}
		js = jsonData [1];
		BuildVo buildVo = null;
		if (js != null) {
			string[] xys = js ["xy"].ToString ().Split (",".ToCharArray ());
			int x = int.Parse (xys [0]);
			int y = int.Parse (xys [1]);
			
			int key = MapEidterInfo.GetKeyByPoint (x, y);
			if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
				buildVo = CacheManager.SP.worldVo.buildDataMap [key];
				BuildVo.Clone (js, buildVo);
			}
		
		
		
		
		}
		if (buildVo != null && buildVo.bulidingcode == 3 && jsonData.Count > 2) {
			js = jsonData [2];
			if (js.IsArray) {
				ProductVo productVo = null;
				int productid = 0;
				int buildid = 0;
				int code = 0;
				for (int i = 0; i < js.Count; i++) {
					productid = int.Parse (js [i] ["productid"].ToString ());
					if (CacheManager.SP.worldVo.productMap.ContainsKey (productid)) {
                        productVo = CacheManager.SP.worldVo.productMap[productid];
                    }else{
						productVo = ProductVo.Clone (js [i],null);
						CacheManager.SP.worldVo.productMap [productid] = productVo;
                    }
						
					if (buildVo != null) {
						buildVo.code2idMap[productVo.Code]=productVo.Id;
					}
				}
						
						
			}
					
					
		}
		if (buildVo != null) {

			Vector2 vector2f = buildVo.xy;
			int x = Mathf.FloorToInt (vector2f.x);
			int y = Mathf.FloorToInt (vector2f.y);
			int key = MapEidterInfo.GetKeyByPoint (x, y);
			
			BuildConfig config = CacheManager.buildConfigMap [buildVo.bulidingcode];
			buildVo.Config = config;
			CGameObject2D o = CObjectManager.SP.GetObject2D (buildVo.bulidingid);
			SourceConfig sc = CacheManager.sourceConfigMap [config.Resource_code [buildVo.bulidstate]];
			Vector2 boardpiex = CacheManager.SP.worldVo.GirdToPix (buildVo.xy.x, buildVo.xy.y);
			o.ReBuildRender (sc.ModelCode, new Vector3 (boardpiex.x, boardpiex.y, 0), new Vector3 (1, 1, 1));
		}
	
	}
	
	//
	//立即完成
	//
	public void qucickDoBuliding (LitJson.JsonData jsonData) {
		FactoryManager.SP.QucickDoBuliding (jsonData);
	}
	
	//
	//工厂点完成,星级
	//
	public void endBulid (LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [1];
		string[] xys = js ["xy"].ToString ().Split (",".ToCharArray ());
		int x = int.Parse (xys [0]);
		int y = int.Parse (xys [1]);
		
		int key = MapEidterInfo.GetKeyByPoint (x, y);
		if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
			BuildVo buildVo = CacheManager.SP.worldVo.buildDataMap [key];
			buildVo.bulidstate = int.Parse (js ["bulidstate"].ToString ());
			HttpSendManager.SP.activeTaskInfo (true,4);
		}
	
	}
	
	//
	//拆除
	//
	public void destoryBulid (LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [0];
		CacheManager.SP.userVo.Gold = int.Parse (js ["gold"].ToString ());
		
		js = jsonData [1];
		string[] xys = js ["xy"].ToString ().Split (",".ToCharArray ());
		int x = int.Parse (xys [0]);
		int y = int.Parse (xys [1]);
		
		int key = MapEidterInfo.GetKeyByPoint (x, y);
		if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
			BuildVo buildVo = CacheManager.SP.worldVo.buildDataMap [key];
			buildVo.bulidingcode = 6;
			BuildConfig config = CacheManager.buildConfigMap [buildVo.bulidingcode];
			buildVo.Config = config;
			CGameObject2D o = CObjectManager.SP.GetObject2D (buildVo.bulidingid);
			SourceConfig sc = CacheManager.sourceConfigMap [config.Resource_code [buildVo.bulidstate]];
			Vector2 boardpiex = CacheManager.SP.worldVo.GirdToPix (buildVo.xy.x, buildVo.xy.y);
			o.ReBuildRender (sc.ModelCode, new Vector3 (boardpiex.x, boardpiex.y, 0), new Vector3 (1, 1, 1));
		
		}
	}
	
	//
	//购买挑战电量
	//
	public void buyExplorenum (LitJson.JsonData jsonData) {
		if (jsonData != null) {
			int value = int.Parse (jsonData.ToString ());
			if (value > 4) {
				if(CacheManager.SP.userVo.Diamond_Ustable-200>0){
					CacheManager.SP.userVo.Diamond_Ustable-=200;
				}else{
					CacheManager.SP.userVo.Diamond-=(200-CacheManager.SP.userVo.Diamond_Ustable);
					CacheManager.SP.userVo.Diamond_Ustable=0;
				}
				CacheManager.SP.userVo.ChargeExpCount--;
				CacheManager.SP.userVo.Explorenum = value;
				if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs!=null)
				{
					(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setMoneyLabels();
					(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setExploreValue ();
					(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).powerTime.text = CacheManager.languageConfigMap["5453"].Desc+"00:00:00";
				}
				if(GameAppCs.SP.Ui2dManager.getUICs(MapUICs.NAME) as MapUICs!=null)
				{
					(GameAppCs.SP.Ui2dManager.getUICs(MapUICs.NAME) as MapUICs).setValue();
				}
				HttpSendManager.SP.activeTaskInfo (true,7);
			} else {
				string tishi = string.Empty;
				switch(value){
				case 0:
					tishi=CacheManager.languageConfigMap[(GameAppCs.SP.GetLocalizeStr())+"5360"].Desc;
					break;
				case 1:
					tishi=CacheManager.languageConfigMap[(GameAppCs.SP.GetLocalizeStr())+"5361"].Desc;
					break;
				case 2:
					tishi=CacheManager.languageConfigMap[(GameAppCs.SP.GetLocalizeStr())+"5367"].Desc;
					break;
				}
				HttpSendManager.SP.SinglePop(tishi);
			}
			
		}
	
	
	}
	
	//
	//领取金钱
	//
	public void collectCoin (LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [0];
		
		CacheManager.SP.userVo.Gold = int.Parse (js ["gold"].ToString ());
		js = jsonData [1];
		string[] xys = js ["xy"].ToString ().Split (",".ToCharArray ());
		int x = int.Parse (xys [0]);
		int y = int.Parse (xys [1]);
		
		int key = MapEidterInfo.GetKeyByPoint (x, y);
		if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
			BuildVo buildVo = CacheManager.SP.worldVo.buildDataMap [key];
			buildVo.bulidstate=int.Parse(js["bulidstate"].ToString ());
			HttpSendManager.SP.activeTaskInfo (true,5);
		}
	}
	
	//
	//显示厂房
	//
	public void showBulid (LitJson.JsonData jsonData) {
		Debug.Log ("dev:收到显示工厂的回调，然后有的话就修改工厂BuildVo状态");
		BuildVo buildVo = BuildVo.Clone (jsonData, null);
		
		int key = MapEidterInfo.GetKeyByPoint ((int)buildVo.xy.x, (int)buildVo.xy.y);
		if (CacheManager.SP.worldVo.buildDataMap.ContainsKey (key)) {
			BuildVo buildVo2 = CacheManager.SP.worldVo.buildDataMap [key];
			if (buildVo2.bulidingid == buildVo.bulidingid) {
				CacheManager.SP.worldVo.buildDataMap [key].star = buildVo.star;
				CacheManager.SP.worldVo.buildDataMap [key].exp = buildVo.exp;
			}
		} else {
			Debug.Log ("dev:buildDataMap中无此建筑");
		}
		
		FactoryManager.SP.vo = buildVo;
		FactoryManager.SP.ShowBulidBack ();
	
	}
	
	//
	//随机货物
	//
	public void radomProduct (LitJson.JsonData jsonData) {
		int code = int.Parse (jsonData.ToString ());
		Debug.Log ("dev:随机到的货物ID是            " + code);
		FactoryManager.SP.goodCode = code;
		FactoryManager.SP.RadomProduct ();
	}
	
	//
	//开始货物生产
	//
	public void startProduct (LitJson.JsonData jsonData) {
		FactoryManager.SP.StartProduct (jsonData);
		BubbleManager.SP.RefreshState (3, true);
	
	}
	
	//
	//判断货物生产是否完成
	//
	public void isProduct (LitJson.JsonData jsonData) {
		FactoryManager.SP.IsProduct (jsonData);
	}
	
	//
	//立即完成获得立即完成钻石数
	//
	public void getCostDiamond (LitJson.JsonData jsonData) {
		FactoryManager.SP.GetCostDiamond (jsonData);
	}
	
	//
	//完成生产
	//
	public void endProduct (LitJson.JsonData jsonData) {
		FactoryManager.SP.EndProduct (jsonData);
	}
	
	//
	//复选框状态控制
	//
	public void refreshState (LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [0];
		int type = int.Parse (js ["type"].ToString());

		switch (type) {
			case 0:
				break;
			case 1:
				js = jsonData [1] [0];
				BubbleManager.SP.GetMailData (js);
				break;
			case 2:
				js = jsonData [1] [0];
				BubbleManager.SP.GetFriendData (js);
				break;
			case 3:
				js = jsonData [1];
				BubbleManager.SP.GetFactoryData (js);
				break;
			case 4:
				js = jsonData [1];
				BubbleManager.SP.GetTradeData (js);
				if(NewbieGuideManager.Instance.newbieGuideID==10){
					LoginProgress.extraCanHide=true;}
				break;
			case 5:
			break;
		}
        MainCs mc = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
		if(mc!=null){mc.setActiveShould();}
	}
	//
	//随机名称
	//
	public void randomname (LitJson.JsonData jsonData) {
		UI_2DManagerCs.SP.loadCreateRoleUI.nametex.value= jsonData.ToString();
	}
	//删除好友
	public void deletefriend (LitJson.JsonData jsonData) {
		FriendManager.SP.OnDeletefriend (jsonData);
	}
	
	public void deleterubbish (LitJson.JsonData jsonData) {
		FriendManager.SP.ondelrubbishFriend (jsonData);
	}
	//添加好友
	public void addfriend (LitJson.JsonData jsonData) {
		FriendManager.SP.OnAddfriend (jsonData);
	}
	
	public void applyFriend (LitJson.JsonData jsonData) {
		FriendManager.SP.OnApplyFriend (jsonData);
	}
	//查询好友
	public void searchFriendByRoleName (LitJson.JsonData jsonData) {
		FriendManager.SP.OnSearchRadomRole (jsonData);
	}
	
	//随机刷新玩家
	public void searchRadomRole (LitJson.JsonData jsonData) {
		FriendManager.SP.OnSearchRadomRole (jsonData);
	}

	public void addrubbishFriend (LitJson.JsonData jsonData) {
		FriendManager.SP.onaddrubbishFriend (jsonData [0]);
	}

	public void addaccuraterubbishFriend (LitJson.JsonData jsonData) {
		FriendManager.SP.addaccuraterubbishFriend (jsonData);
	}

	public void refreshFrindState (LitJson.JsonData jsonData) {
		FriendManager.SP.RefreshFrindState (jsonData);
	}

	
	//显示好友
	public void showFriend (LitJson.JsonData jsonData) {
		FriendManager.SP.ShowFriend (jsonData);
	}
	
	public void refleshEconDragon (LitJson.JsonData jsonData) {
				TraderManager.SP.OnRefleshEconDragon (jsonData);
	}
	
	public void buyEconDragon (LitJson.JsonData jsonData) {
		string econdragonid = jsonData ["econdragonid"].ToString ();
		string econdragoncode = jsonData ["econdragoncode"].ToString ();
		TraderManager.SP.onAddTrader (econdragonid, econdragoncode);
	}
	
	public void destoryEconDragon (LitJson.JsonData jsonData) {
		string econdragonid = jsonData ["econdragonid"].ToString ();
		TraderManager.SP.onDelTrader (econdragonid);
	}
	
	//绑定贸易龙
	public void bindEconLine (LitJson.JsonData jsonData) {
		FriendManager.SP.SendShowFriend(0,true);
		string econdragonid = jsonData [3] ["econdragonid"].ToString ();
		string inparkingid = jsonData [2] ["inparkingid"].ToString ();
		string outparkingid = jsonData [1] ["outparkingid"].ToString ();
		string occupyRoleName = jsonData [1] ["ucode"].ToString ();
		string friendname = jsonData [0] ["friendname"].ToString ();
		string friendtype = jsonData [0] ["friendtype"].ToString ();
		TraderManager.SP.onBindTrade (econdragonid, inparkingid, outparkingid, occupyRoleName, friendname, friendtype, jsonData);
	}
	
	//解除绑定
	public void removeEconLine (LitJson.JsonData jsonData) {
		FriendManager.SP.SendShowFriend(0,true);
		string econdragonid = jsonData [0] ["econdragonid"].ToString ();
		TraderManager.SP.onUnbindTrade (econdragonid, jsonData);
	}
	//
	//喂龙
	//
	public void dragonEat (LitJson.JsonData jsonData) {
		string econdragonid = jsonData ["econdragonid"].ToString ();
		int duesec = int.Parse (jsonData ["duesec"].ToString ());
		TraderManager.SP.onFeedTrade (econdragonid, duesec, 0);
	}
	
	//购买外贸线路
	public void buyOutParking (LitJson.JsonData jsonData) {
		TraderManager.SP.onExtTradePath (jsonData);
	}
	
	//派遣
	public void dragonLoadAndSend (LitJson.JsonData jsonData) {
		TraderManager.SP.OnDragonLoadAndSend (jsonData);
	}
	
	//领取
	public void dragonCollectCoin (LitJson.JsonData jsonData) {
		GameAppCs.SP.PlayAudio("Sound_05");
		string econdragoncode = jsonData [1] ["econdragoncode"].ToString ();
		int load = CacheManager.tradeDragonConfigMap [int.Parse (econdragoncode)].Load_num;
		int resetm = CacheManager.tradeDragonConfigMap [int.Parse (econdragoncode)].Rest_tm;
		
		if (load >= 12000) {
			
			if(PlayerPrefs.HasKey("LastDragonTime")){
				DateTime storedDateTime=Convert.ToDateTime(PlayerPrefs.GetString("LastDragonTime"));
				if(DateTime.Compare(DateTime.Now.AddSeconds(resetm),storedDateTime)>0){
					PlayerPrefs.SetString("LastDragonTime",DateTime.Now.AddSeconds(resetm).ToString());
					PlayerPrefs.SetString("LastDragonId",jsonData[1]["econdragonid"].ToString());
				}
			}else{
				PlayerPrefs.SetString("LastDragonTime",DateTime.Now.AddSeconds(resetm).ToString());
				PlayerPrefs.SetString("LastDragonId",jsonData[1]["econdragonid"].ToString());
			}
				
		}
		
		string econdragonid = jsonData [1] ["econdragonid"].ToString ();
		int money = int.Parse (jsonData [0] ["gold"].ToString ());
		int exp = int.Parse (jsonData [0] ["pveexp"].ToString ());
		int getmoney=int.Parse (jsonData [1] ["gain"].ToString ());
		if(!NewbieGuideManager.Instance.isGuide){
			string tishi = CacheManager.languageConfigMap["10265"].Desc;
			string tishi2 = CacheManager.languageConfigMap["10266"].Desc;
			string value2 = string.Format(tishi2, getmoney); 
			GameAppCs.SP.showInfo.ShowInfo (tishi, value2);

		}
		TraderManager.SP.onCllectCoin (econdragonid, money, exp);
		HttpSendManager.SP.activeTaskInfo (true,3);
		TaskManager.SP.addTaskProcess (4, string.Empty, string.Empty, string.Empty);
		TaskManager.SP.addTaskProcess (5, string.Empty + getmoney, string.Empty, string.Empty);

	}


	public void dragonQuickEndRest (LitJson.JsonData jsonData) {
		string Diamond = jsonData [0] ["diamond"].ToString ();
		string econdragonid = jsonData [1] ["econdragonid"].ToString ();
		TraderManager.SP.onEndRest (econdragonid, 10);
	}

	public void refreshGame (LitJson.JsonData jsonData) {
		TradeWorldManager.SP.ClearMap();
		TradeWorldManager.SP.CreateOccupyVo(jsonData [0]);

		#region 建筑信息
		Debug.Log ("加载建筑信息");
		TradeWorldManager.SP.CreateBuildVo(jsonData[1]);
		#endregion

		#region  贸易龙尚
		Debug.Log ("加载贸易龙信息");
		TradeWorldManager.SP.CreateEondragonVo(jsonData[2]);
		#endregion

		#region 内贸点龙
		Debug.Log("dev:创建内贸点");
		TradeWorldManager.SP.CreateInparkingVo(jsonData[3]);
		#endregion
		
		#region 外贸点龙
		Debug.Log("dev:创建外贸点");
		TradeWorldManager.SP.CreateOutparkingVo(jsonData[4]);
		#endregion
		
		#region 战斗龙信息
		Debug.Log("加载战斗龙信息");
		TradeWorldManager.SP.CreateDragonVo(jsonData[5]);
		#endregion
		TradeWorldManager.SP.GetTalentInfo(jsonData[6]);
		TradeWorldManager.SP.isOK = true;
		Debug.Log("dev:初始化完成");
	}
	//
	//战斗
	//
	public void discoverBattle (LitJson.JsonData jsonData) {
		GameAppCs.SP.isAllCreate=false;
		FightManager.SP.isSkip=false;
		FightManager.SP.setDefault();
		Debug.Log(FightManager.SP.fromState+".......................战斗开始");
		if(FightManager.SP.fromState==2){
			FightManager.SP.ParseCmds(jsonData);
			FightManager.SP.InitBattle();
			GameAppCs.SP.NextScene(SceneManager.FIGHT_SCENE);
			UI_2DManagerCs.SP.loadLoginProgress.StartLoad(true,1);
			UI_2DManagerCs.SP.ShowUIByName2(BattleControlUICs.NAME,false,4);
			UI_2DManagerCs.SP.ShowUIByName2(BattleUICs.NAME,false,4);
		}else if(FightManager.SP.fromState==3){
			FightManager.SP.ParseCmds(jsonData);
		}else{
			FightManager.SP.ParseCmds(jsonData);
			FightManager.SP.battleCs.ShowTileEffect();
		}
		
		HttpSendManager.SP.activeTaskInfo (true, 1);
	}
	//
	// 升品
	//
	public void isUpgrade (LitJson.JsonData jsonData) {
		Debug.Log(jsonData[0].ToString()+"..............isupgrade");
		Debug.Log(jsonData[1].ToString()+"..............isupgrade");
		Debug.Log(jsonData[2].ToString()+"..............isupgrade");
		ArmyCs.Instance.IsUpgradeDragon_Succeed(int.Parse(jsonData[0].ToString()),int.Parse(jsonData[1].ToString()),int.Parse(jsonData[2].ToString()));
	}
	
	public void Upgrade (LitJson.JsonData jsonData) {
		Debug.Log(jsonData.ToString()+"..............upgrade");
		ArmyCs.Instance.UpgradeDragon_Succeed(jsonData);
	}
	//
	//聊天
	//
	public void addWorldTalk (LitJson.JsonData jsonData) {
		ChatManager.SP.AddTalk (jsonData);
	}
	
	public void showWorldTalk (LitJson.JsonData jsonData) {
		ChatManager.SP.ShowTalk (jsonData);
	}
	
	public void addPrivateTalk (LitJson.JsonData jsonData) {
		ChatManager.SP.AddTalkTo (jsonData);
	}
	
	public void showPrivateTalk (LitJson.JsonData jsonData) {
		ChatManager.SP.GetTalkTo (jsonData);
	}
	
	public void getRoleMessage (LitJson.JsonData jsonData) {
		ChatManager.SP.GetRoleMessage (jsonData);
		if(BubbleTerr.extraControl==1){
			BubbleTerr.extraControl=0;
			string localStr=GameAppCs.SP.GetLocalizeStr();
			long timeSpan=86400-ChatManager.SP.chatRoleInfo.remainOccupySecs;
			int hour=(int)(timeSpan/(3600));
			int min=(int)((timeSpan%(3600))/60);
			int sec=(int)(timeSpan%(60));
			string txt=string.Format(CacheManager.languageConfigMap[localStr+5365].Desc,hour+CacheManager.languageConfigMap[localStr+15295].Desc+min+CacheManager.languageConfigMap[localStr+15296].Desc+sec+CacheManager.languageConfigMap[localStr+15297].Desc);
			HttpSendManager.SP.SinglePop(txt);
		}
            
	}
	//
	// 获取龙信息
	//
	public void pvpBattle (LitJson.JsonData jsonData) {
		//获取战斗信息
		FightManager.SP.ParseCmdsPvpBattle(jsonData);

	}

	public void guideBattle (LitJson.JsonData jsonData) {
		//获取战斗信息
		FightManager.SP.ParseCmdsGuideBattle (jsonData);
	
	}
	//
	// 请求好友阵型
	//
	public void pvpWithUser (LitJson.JsonData jsonData) {
		FightManager.SP.ParseCmdsPvpBattle(jsonData);
	
	
	}
	//
	// 请求邀请好友列表
	//
	public void getDragonCode(LitJson.JsonData jsonData)
	{
		if(jsonData.ToString ()!="-1"&&jsonData.IsArray&&jsonData.Count>0){
			CacheManager.SP.worldVo.BullymeDragonCodes.Clear();
			for(int i=0;i<jsonData.Count;++i){
				CacheManager.SP.worldVo.BullymeDragonCodes.Add(int.Parse(jsonData[i].ToString()));
			}
		}
		FriendManager.SP.ToworldOrFriend.y = 1.0f;
	}
	
	
	public void discoverInfo (LitJson.JsonData jsonData) {
		UI_2DManagerCs.SP.Clear_UIATLAS();
		Debug.Log (jsonData [0].ToString () + "......开始战斗....." +FightManager.SP.isRefight);
		FightManager.SP.setDefault();
		if (CacheManager.guanConfigMap.ContainsKey (int.Parse (jsonData [0].ToString ()))) {
			if(FightManager.SP.fromState == 2){
				switch (CacheManager.guanConfigMap[int.Parse (jsonData [0].ToString ())].type) {
				case 0:
					FightManager.SP.isFightWithFriend = true;
					break;
				case 1:
					FightManager.SP.isFightWithFriend = false;
					break;
				case 2:
					FightManager.SP.isFightWithFriend = false;
					break;
				case 3:
					FightManager.SP.isFightWithFriend = false;
					break;
				case 4:
					FightManager.SP.isFightWithFriend = true;
					break;
				default:
					FightManager.SP.isFightWithFriend = false;
					break;
				}
				FightManager.SP.ParseCmds3(jsonData);
				FightManager.SP.InitBattle();
				GameAppCs.SP.GotoBattle();
			}else{
			Debug.Log (CacheManager.guanConfigMap [int.Parse (jsonData [0].ToString ())].type + ".....关卡类型");
			switch (CacheManager.guanConfigMap[int.Parse (jsonData [0].ToString ())].type) {
				case 0:
					FightManager.SP.nowFightCode = 0;
					FightManager.SP.isFightWithFriend = true;
					FightManager.SP.ParseCmds2(jsonData);
					FightManager.SP.InitBattle();
					GameAppCs.SP.GotoBattle();
				break;
				case 1:
					FightManager.SP.nowFightCode = 1;
					FightManager.SP.isFightWithFriend = false;
					FightManager.SP.ParseCmds2(jsonData);
					FightManager.SP.InitBattle();
					GameAppCs.SP.GotoBattle();
				break;
				case 2:
					FightManager.SP.nowFightCode = 2;
					FightManager.SP.isFightWithFriend = false;
					FightManager.SP.ParseCmds2(jsonData);
					FightManager.SP.InitBattle();
					GameAppCs.SP.GotoBattle();
				break;
				case 3:
					FightManager.SP.nowFightCode = 3;
					FightManager.SP.isFightWithFriend = false;
					FightManager.SP.ParseCmds2(jsonData);
					FightManager.SP.InitBattle();
					GameAppCs.SP.GotoBattle();
					break;
				case 4:
					FightManager.SP.nowFightCode = 4;
					FightManager.SP.isFightWithFriend = true;
					FightManager.SP.ParseCmds2(jsonData);
					FightManager.SP.InitBattle();
					GameAppCs.SP.GotoBattle();
				break;
				default:
					FightManager.SP.nowFightCode = 0;
					FightManager.SP.isFightWithFriend = false;
					UI_2DManagerCs.SP.MsgBox(jsonData [1].ToString (), false, false);
					break;
				}
			}
		}
		
	}
	
	public void sweepFight (LitJson.JsonData jsonData) {
		
		CacheManager.SP.userVo.Explorenum -= 10;
        (GameAppCs.SP.Ui2dManager.getUICs(MapUICs.NAME) as MapUICs).setValue ();
		FightManager.SP.SweepGifts.Clear ();
		if (jsonData.ToString () != "none") {
			for (int i = 0; i < jsonData.Count; ++i) {
				//解析副本战斗星级说点内容
				
				GiftCo gift = GiftCo.Clone (jsonData [i]);
				FightManager.SP.SweepGifts.Add (gift);
			}
		}
		
		
		
		FightManager.SP.starLevel = 10;
		(GameAppCs.SP.Ui2dManager.getUICs(SelectGkCs.NAME) as SelectGkCs).SweepAni ();
	}
	
	public void getGift(LitJson.JsonData jsonData)
	{
		FightManager.SP.starLevel = int.Parse(jsonData[0].ToString());
		FightManager.SP.fightGift = GiftCo.Clone(jsonData[1]);
		FightManager.SP.SetGiftExp();
		FightManager.SP.EndBattle();
	}
	
	public void addFriendDragon(LitJson.JsonData jsonData)
	{
		Debug.Log ("邀请好友帮助............");
		if(CacheManager.SP.worldVo.dragonDataMap.ContainsKey(CacheManager.SP.worldVo.friendBattledragonID)){
			CacheManager.SP.worldVo.dragonDataMap.Remove(CacheManager.SP.worldVo.friendBattledragonID);
		}
		
		BattledragonVo battledragonVo = BattledragonVo.Clone (jsonData);

		if(battledragonVo.battleorder==0){
			return ;
		}
		CacheManager.SP.worldVo.friendBattledragonID = battledragonVo.battledragonid;
		CacheManager.SP.worldVo.dragonDataMap.Add (battledragonVo.battledragonid, battledragonVo);
	}
	//根据角色编号查询章节编号
	public void getChaptercodeByUcode(LitJson.JsonData jsonData)
	{
		if(jsonData.ToString()=="null"){
			return ;}
		cacheMem.map2dChapters.Clear ();
		for (int i = 0; i < jsonData.Count; ++i) {
			LitJson.JsonData data = jsonData [i];
			cacheMem.map2dChapters.Add (int.Parse (data.ToString ()));
		}
		if (Map2dCs.Instance != null) {
						Map2dCs.Instance.makePop ();
				}
	} 
	 //根据章节编号获取副本信息
	public void getInstancesOfChapter(LitJson.JsonData jsonData)
	{
		Debug.Log ("初始化该章节的副本信息");
		
		if (jsonData.IsArray && jsonData.Count > 0) {
			CacheManager.SP.instanceFlags.Clear();
			CacheManager.SP.instanceVos.Clear();
			for (int i = 0; i < jsonData.Count; ++i) {
				
				LitJson.JsonData item = jsonData [i];
				InstanceVo vo = new InstanceVo ();
				
				vo.instanceid = int.Parse (item ["instanceid"].ToString ());
				vo.chaptercode = int.Parse (item ["chaptercode"].ToString ());
				vo.instancecode = int.Parse (item ["instancecode"].ToString ());
				Debug.Log(vo.instancecode+"..................getlevelcode....."+jsonData.Count);
				vo.status = int.Parse (item ["status"].ToString ());
				
				vo.progress = int.Parse (item ["progress"].ToString ());
				
				vo.avgrating = int.Parse (item ["avgrating"].ToString ());
				//for task
				TaskManager.SP.addTaskProcess(10,string.Empty,string.Empty+vo.instancecode,string.Empty+vo.avgrating);	
				
				CacheManager.SP.instanceVos.Add (vo);
			}
		
		}
		//如果当前面板是地图面板就刷新副本选择
		if (Application.loadedLevel == SceneManager.MAP_SCENE) {
			UI_2DManagerCs.SP.ShowUIByName2(SelectGkCs.NAME,true,3,true);
		}
	}
	//基因与图鉴数据
	public void getDnaandbookData(LitJson.JsonData jsonData)
	{
		CacheManager.SP.bottleTypes.Clear ();
		string ui;
		string[] bottleType= jsonData[0].ToString().Split(new char[]{','});
		for(int i=0;i<bottleType.Length;i++){
			
			if(!bottleType[i].Equals(string.Empty)){
				
				CacheManager.SP.bottleTypes.Add(int.Parse(bottleType[i]));
			}
		}
		CacheManager.SP.bottleNums.Clear ();
		string[] bottleNum= jsonData[1].ToString().Split(new char[]{','});
		for(int j=0;j<bottleNum.Length;j++){
			if(!bottleNum[j].Equals(string.Empty)){
				CacheManager.SP.bottleNums.Add(int.Parse(bottleNum[j]));
			}
		}
		CacheManager.SP.dnaNums.Clear ();
		string[] dnaNum= jsonData[2].ToString().Split(new char[]{','});
		for(int k=0;k<dnaNum.Length;k++){
			if(!dnaNum[k].Equals(string.Empty)){
				CacheManager.SP.dnaNums.Add(int.Parse(dnaNum[k]));
			}
		}
		CacheManager.SP.bookStates.Clear ();
		string[] bookStates= jsonData[3].ToString().Split(new char[]{','});
		for(int f=0;f<bookStates.Length;f++){
			if(!bookStates[f].Equals(string.Empty)){
				CacheManager.SP.bookStates.Add(int.Parse(bookStates[f]));
			}
		}
		if(PackagePopPropOtherCs.isUseHandbook){
			return;
		}
		if(NewbieGuide_13.Instance!=null&&NewbieGuide_13.Instance.isGetData){
			NewbieGuide_13.Instance.isGetData=false;
			return;
		}
		DnaCache.SP.MaxToday=int.Parse(jsonData[4].ToString());
		if(DnaCache.SP.isGoDirect){
			GameAppCs.SP.GotoDNA();
		}
	
	
	}
	//充值瓶子
	public void charge(LitJson.JsonData jsonData){
		int resultFlag = int.Parse (jsonData [0].ToString ());
		if (resultFlag == 0) {
			//充值失败
			string localStr=GameAppCs.SP.GetLocalizeStr();
			string tishi=CacheManager.languageConfigMap[localStr+5193].Desc;
			HttpSendManager.SP.SinglePop(tishi);
		} else {
			CacheManager.SP.bottleTypes.Clear ();
			for (int i = 1; i < 13; ++i) {
				CacheManager.SP.bottleTypes.Add (int.Parse (jsonData [i].ToString ()));
			}
			
			CacheManager.SP.bottleNums.Clear ();
			for (int i = 13; i < 25; ++i) {
				CacheManager.SP.bottleNums.Add (int.Parse (jsonData [i].ToString ()));
			}
			CacheManager.SP.userVo.Gold += int.Parse (jsonData [25].ToString ());
		}
		//刷新界面
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.ini();
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.setPeronInfo();
		
	}
	//填充
	public void fillin(LitJson.JsonData jsonData){
		string localStr=GameAppCs.SP.GetLocalizeStr();
		string tishi=String.Empty;
		int resultFlag = int.Parse (jsonData [0].ToString ());
		if (resultFlag == 0) {
			
			string tishi2=CacheManager.languageConfigMap[localStr+5367].Desc;
			HttpSendManager.SP.SinglePop(tishi2);
		} else{
			if(resultFlag==10086 ){
				tishi=CacheManager.languageConfigMap[localStr+5245].Desc;
				HttpSendManager.SP.SinglePop(tishi);
				
			}else{
				CacheManager.SP.bottleTypes.Clear ();
				for (int i = 1; i < 13; ++i) {
					CacheManager.SP.bottleTypes.Add (int.Parse (jsonData [i].ToString ()));
				}
				
				CacheManager.SP.bottleNums.Clear ();
				for (int i = 13; i < 25; ++i) {
					CacheManager.SP.bottleNums.Add (int.Parse (jsonData [i].ToString ()));
				}
				
				if(CacheManager.SP.userVo.Diamond_Ustable+int.Parse (jsonData [25].ToString ())>0){
					CacheManager.SP.userVo.Diamond_Ustable += int.Parse (jsonData [25].ToString ());
				}else{
					CacheManager.SP.userVo.Diamond += int.Parse (jsonData [25].ToString ())+CacheManager.SP.userVo.Diamond_Ustable;
					CacheManager.SP.userVo.Diamond_Ustable = 0;
				}
				
				(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.ini();
				(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.setPeronInfo();
				if(DnaCache.SP.MaxToday<0){
					return ;
				}
				if(DnaCache.SP.ismax==1){
					string tishi2=CacheManager.languageConfigMap[localStr+5250].Desc;
					string tishi3=CacheManager.languageConfigMap[localStr+5251].Desc;
					 tishi=tishi2+" "+DnaCache.SP.MaxToday+" "+tishi3;
					HttpSendManager.SP.SinglePop(tishi);
					DnaCache.SP.ismax=0;
				}
			}
		}
	}
	//恐龙蛋收集
	public void collect(LitJson.JsonData jsonData){
		for (int i = 0; i < 3; ++i) {
			CacheManager.SP.dnaNums [i] = int.Parse (jsonData [i].ToString ());
		}
		CacheManager.SP.bottleTypes.Clear ();
		for (int i = 0; i < 12; ++i) {
			CacheManager.SP.bottleTypes.Add (-1);
		}
		CacheManager.SP.bottleNums.Clear ();
		for (int i = 12; i < 24; ++i) {
			CacheManager.SP.bottleNums.Add (0);
		}
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.ini();
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.setPeronInfo();
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.showTIp();
	}
	//基因提取或关闭弹窗
	public void convert(LitJson.JsonData jsonData){
		int resultFlag = int.Parse (jsonData [0].ToString ());

		int type = 0;
		if(jsonData.Count>=2){
			type=int.Parse(jsonData[1].ToString());
		}
		int price=0;
		int level=-1;
		if(jsonData.Count>=3){
			price=int.Parse(jsonData[2].ToString());
			level=int.Parse(jsonData[3].ToString());
		}
		if (resultFlag == -1) {
		} else if(resultFlag==-2) {
			(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaTransformCs.recall(0,0,0);
			
		}else if(resultFlag>=0){
			CacheManager.SP.dnaNums[type]-=1000;
			CacheManager.SP.dnaNums[type+1]+=resultFlag;
			CacheManager.SP.userVo.Gold+=price;
			//刷新界面
			
		}
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaTransformCs.recall(2-level,type,resultFlag);
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaTransformCs.setDnaValue();
		(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaTransformCs.setPeronInfo();
	}
	//孵出恐龙
	public void hatchDino(LitJson.JsonData jsonData){
	int resultFlag = int.Parse (jsonData [0].ToString ());
		
		if (resultFlag == 0) {
		} else {
			
			CacheManager.SP.dnaNums.Clear ();
			string[] dnaNum = jsonData [1].ToString ().Split (new char[]{ ',' });
			for (int i = 0; i < dnaNum.Length; i++) {
                if (!dnaNum[i].Equals(string.Empty))
                {
                    CacheManager.SP.dnaNums.Add(int.Parse(dnaNum[i]));
                }
			}
			int roleID=int.Parse(jsonData[2].ToString());
			int type=int.Parse(jsonData[3].ToString());
			(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.setDnaNumLabel();
			(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.setPeronInfo();
			UnityEngine.Debug.Log("???:"+roleID+"-"+type);
			 PackageCs_New.RefreshDataForOtherPage(1);
				
				
				//刷新界面
		}
		
	}
	public void lotteryDnaBook(LitJson.JsonData jsonData){
		if(jsonData.ToString()!="6018"&&jsonData.ToString()!="8000"&&jsonData.ToString()!="null"&&jsonData.IsArray){
			cacheMem.handinfo.Clear();
			for(int i=0;i<jsonData.Count;++i){
				LitJson.JsonData item = jsonData [i];
				HandVo handVo=new HandVo ();
				handVo.handcode=int.Parse(item[0].ToString());
				handVo.quality=item[1].ToString();
				cacheMem.handinfo.Add(handVo);
				Debug.Log(handVo.handcode);
			}
			(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).dinoextract.showMainIcon();
			
		}else if(jsonData.ToString()=="null"){
			string tishi=CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr()+5442].Desc;

			HttpSendManager.SP.SinglePop(tishi);

		}else if(jsonData.ToString()=="6018"){
			string tishi=CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr()+5446].Desc;
			HttpSendManager.SP.SinglePop(tishi);

			(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).dinoextract.selectExt.recallreset();
			return ;
		}else if(jsonData.ToString()=="8000"){
			string tishi=CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr()+5193].Desc;
			HttpSendManager.SP.SinglePop(tishi);

			(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).dinoextract.selectExt.recallreset();
			return ;
		}
	}

	//收件箱
	public void receiveMail(LitJson.JsonData jsonData){
		MailManager.SP.onreceiveMail(jsonData);
	}
	
	//发送邮件
	public void sendMail(LitJson.JsonData jsonData){
		
		MailManager.SP.onsendMail(jsonData);
	}
	//保存邮件
	public void saveMail(LitJson.JsonData jsonData){
		
		MailManager.SP.onsaveMail(jsonData);
	}
	
	//删除邮件
	public void delMail(LitJson.JsonData jsonData){
		
		MailManager.SP.ondelMail(jsonData);
	}

	//阵型操作
	//设定队长
	public void setcaptain(LitJson.JsonData jsonData)
	{
		foreach(int dragonId in CacheManager.SP.worldVo.dragonDataMap.Keys)
		{
			BattledragonVo battledragonVo=CacheManager.SP.worldVo.dragonDataMap[dragonId];
            if(battledragonVo.leader==1)
			{
				battledragonVo.leader=0;
				break;
			}
		}
		if(CacheManager.SP.worldVo.dragonDataMap.ContainsKey(int.Parse(jsonData[0].ToString()))){
			Debug.Log(jsonData[0].ToString()+"..............");
			CacheManager.SP.worldVo.dragonDataMap[int.Parse(jsonData[0].ToString())].leader = 1;
		}
	}
	//设定单个龙
	public void setteam(LitJson.JsonData jsonData)
	{
		CacheManager.SP.worldVo.CreateDragonVo1(jsonData);
		FormationCs.Instance.UpdateBag();
	}
	//设置满阵型
	public void setteamEx(LitJson.JsonData jsonData)
	{
		CacheManager.SP.worldVo.CreateDragonVo2(jsonData);
		FormationCs.Instance.SetCap();
	}
	//绑定装备
	public void bindequip(LitJson.JsonData jsonData)
	{
		BattledragonVo dragonVo = BattledragonVo.Clone (jsonData);

		//武器之窗处理

		ArmyCs.Instance.Eqp_Succeed(dragonVo);
	}
	
	//弹出升法预计属性
	public void showFelement(LitJson.JsonData jsonData)
	{
		List<BattledragonVo> dragonVo= new List<BattledragonVo>();

		for(int i=0;i<jsonData.Count;i++)
		{
			LitJson.JsonData item = jsonData [i];
			BattledragonVo dragon = BattledragonVo.Clone (item);
			dragonVo.Add(dragon);
		}
		if(ArmyCs.Instance!=null)
		{
			ArmyCs.Instance.GetDragonProperty_Succeed(dragonVo);
		}
	}

	//出售装备
	public void saleequip(LitJson.JsonData jsonData) {

		Debug.Log("saleequip..."+Application.loadedLevelName);
		if(Application.loadedLevelName.Equals("Army")){
			EquipVo equipVo = EquipVo.Clone (jsonData[1]);
			ArmyCs.Instance.SellEquip_Succeed(equipVo);
		}
		else
		{
			PackageManager.SP.SellEqup (jsonData);
		}
	}

	//出售装备通过id
	public void saleEquipByIds(LitJson.JsonData jsonData)
	{
		PackageManager.SP.SellEqupAllOne (jsonData);
	}

	//直接购买装备
	public void buyequip(LitJson.JsonData jsonData) {
		if (jsonData.IsArray && jsonData.Count > 0) {
			LitJson.JsonData js = jsonData [0];
			CacheManager.SP.userVo.Gold = int.Parse (js ["gold"].ToString ());

			//装备之窗处理
			LitJson.JsonData item = jsonData [1];
			EquipVo equipVo = new EquipVo ();
			equipVo.equipid = int.Parse (item ["equipid"].ToString ());
			equipVo.equipcode = int.Parse (item ["equipcode"].ToString ());
			equipVo.groupcode = int.Parse (item ["groupcode"].ToString ());
			equipVo.ucode = item ["ucode"].ToString ();
			equipVo.battledragonid = int.Parse (item ["battledragonid"].ToString ());
			equipVo.isbind = int.Parse (item ["isbind"].ToString ());
			equipVo.Config = CacheManager.equipConfigMap [equipVo.equipcode];
			
			CacheManager.SP.worldVo.weaponsGet.Add (equipVo);
			
			(GameAppCs.SP.Ui2dManager.getUICs(EquipBuy.NAME) as EquipBuy).RecallBuyEquip();
		}
	}
	
	//刷新装备装备
	//装备铺
	public void refleshequip(LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData [0];

		if (js != null && js.IsArray && js.Count > 2) {
			EquipData.SP.refreshHit.Clear();
			for (int i = 0; i < js.Count; ++i) {
				EquipData.SP.refreshHit.Add(js[i].ToString());
				Debug.Log(i+"?"+js[i].ToString());
			}
            if (GameAppCs.SP != null && GameAppCs.SP.Ui2dManager != null && GameAppCs.SP.Ui2dManager.getUICs(EquipBuy.NAME) != null)
            {
                (GameAppCs.SP.Ui2dManager.getUICs(EquipBuy.NAME) as EquipBuy).ChangePageType();
            }
            if (jsonData.Count > 1)
            {
                LitJson.JsonData countJs = jsonData[1];
                CacheManager.SP.equCount=int.Parse(countJs["equipcount"].ToString());
                CacheManager.SP.equpFreshDiamondCost =int.Parse(jsonData[2].ToString());														  
            }

			if(EquipData.pay&&EquipData.open){
				if(CacheManager.SP.userVo.Diamond_Ustable>0){
					if(CacheManager.SP.userVo.Diamond_Ustable-CacheManager.SP.equpFreshDiamondCost>0){
						CacheManager.SP.userVo.Diamond_Ustable-=CacheManager.SP.equpFreshDiamondCost;
					}else{
						CacheManager.SP.userVo.Diamond-=(CacheManager.SP.equpFreshDiamondCost-CacheManager.SP.userVo.Diamond_Ustable);
						CacheManager.SP.userVo.Diamond_Ustable=0;
					}
				}else{
					CacheManager.SP.userVo.Diamond-=CacheManager.SP.equpFreshDiamondCost;
				}
			}
			
			if (EquipData.SP.refreshHit.Count == js.Count) {
				if(!EquipData.open){
					GameAppCs.SP.GotoEquip();
                    EquipData.open=true;
				}else{
					//刷新
					(GameAppCs.SP.Ui2dManager.getUICs(EquipBuy.NAME) as EquipBuy).RecallRefresh();
				}
			}
		}else{
			string localStr=GameAppCs.SP.GetLocalizeStr();
			string tishi=CacheManager.languageConfigMap[localStr+5256].Desc;
			HttpSendManager.SP.SinglePop(tishi);

		}
	}
	
	//玩家挑战
	//请求挑战次数
	public void getExploreNum(LitJson.JsonData jsonData) {
		LitJson.JsonData js = jsonData;
		if (js.ToString () != "null" && js != null) {
			string[] strs = js.ToString ().Split (new char[]{ '/' });
			string[] strs2 = strs [1].ToString ().Split (new char[]{ ',' });
			CacheManager.SP.userVo.Explorenum = int.Parse (strs [0]);
			CacheManager.SP.userVo.MaxExploreNum=int.Parse (strs2 [0]);
			CacheManager.SP.userVo.PowerRegain=int.Parse (strs2 [1]);
		
		}
        if (GameAppCs.SP != null && GameAppCs.SP.Ui2dManager != null && GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) != null)
        {
            (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setExploreValue();
        }
        if ((GameAppCs.SP.Ui2dManager.getUICs(MapUICs.NAME) as MapUICs) != null)
        {
            (GameAppCs.SP.Ui2dManager.getUICs(MapUICs.NAME) as MapUICs).setValue();
        }
	}
	
	//
	//勋章相关
	//
	//获取勋章列表
	public void getmedallist(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;
		CacheManager.SP.userVo.medals.Clear ();
		for (int i = 0; i < item.Count; ++i) {
			LitJson.JsonData js = item [i];
			MedalVo medalVo = new MedalVo ();
			
			medalVo.dueSec = int.Parse (js ["duesec"].ToString ());
			medalVo.price = int.Parse (js ["price"].ToString ());
			medalVo.state = int.Parse (js ["state"].ToString ());
			medalVo.medal = js ["medal"].ToString ();
			medalVo.startsec = long.Parse (js ["startsec"].ToString ());	
			CacheManager.SP.userVo.medals.Add (medalVo);
		}
		if(CacheManager.SP.userVo.medals.Count==item.Count){
			if(!CacheManager.SP.needShowMedal){
				return ;}	
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (MedalBuyUI.NAME,false,1);
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (MedalUI.NAME,true,2,true);
			
		}
		
	}
	//购买勋章
	public void buyVip(LitJson.JsonData jsonData) {
		if(CacheManager.SP.isNeedShowTap){
			
			CacheManager.SP.isNeedShowTap=false;
			PlayerPrefs.SetInt("NeedShowTap",1);
		}

		HttpSendManager.SP.getExploreNum (true);
		LitJson.JsonData item = jsonData;
		
		Debug.Log(item.Count);
		CacheManager.SP.userVo.medals.Clear ();
		for (int i = 0; i < item.Count; ++i) {
			LitJson.JsonData js = item [i];
			MedalVo medalVo = new MedalVo ();
			
			medalVo.dueSec = int.Parse (js ["duesec"].ToString ());
			medalVo.price = int.Parse (js ["price"].ToString ());
			medalVo.state = int.Parse (js ["state"].ToString ());
			medalVo.medal = js ["medal"].ToString ();
			medalVo.startsec = long.Parse (js ["startsec"].ToString ());	
			MedalData.SP.getbuy.Add(medalVo);
			CacheManager.SP.userVo.medals.Add (medalVo);
		}
		
		string localStr=GameAppCs.SP.GetLocalizeStr();
		string tishi=CacheManager.languageConfigMap[localStr+5397].Desc;
		ArrayList data=new ArrayList();
		data.Add("s");
		data.Add(null);
		data.Add(null);
		data.Add(tishi);
		string btnstr1=CacheManager.languageConfigMap[localStr+5181].Desc;
		data.Add(btnstr1);
		data.Add(null);
		data.Add(null);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true,8,true,data);

		if(GameAppCs.SP.Ui2dManager.getUICs(MedalBuyUI.NAME)!=null){
			(GameAppCs.SP.Ui2dManager.getUICs(MedalBuyUI.NAME) as MedalBuyUI).judgeBtn();
			(GameAppCs.SP.Ui2dManager.getUICs(MedalBuyUI.NAME) as MedalBuyUI).UserInfoset();
		}

	}

	//
	//ntpserver获取当前服务器时间
	//

	public void getCurrentSec(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;
		TimeIni.SP.currentTime=long.Parse (item.ToString ());
		TimeIni.SP.isRequestOver=true;
		if(FightManager.SP.PvpBattleValue.x==2){
			CacheManager.SP.userVo.CDpvpTime=TimeIni.SP.currentTime;
		}
			TimeIni.SP.DoTimeEvent ();
	}

	public void getCurrentDate(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;
		TimeIni.SP.currentDate =item.ToString ();
	}

	public void getPvpGift(LitJson.JsonData jsonData) {
		//解析天梯礼包数据
		(GameAppCs.SP.Ui2dManager.getUICs(reward.NAME) as reward).setShow ();
	}
	//
	//（破釜沉舟）购买挑战次数
	public void buyChallgeCount(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;

		if (item.ToString () != "null") {
			string content=jsonData.ToString();
			string[] strs=content.Split(new char[]{'/'});
			CacheManager.SP.userVo.ChallgeCount = int.Parse (strs[0]);
			if(CacheManager.SP.userVo.Diamond_Ustable>100){
				CacheManager.SP.userVo.Diamond_Ustable-=100;
			}else{
				CacheManager.SP.userVo.Diamond-=(100-CacheManager.SP.userVo.Diamond_Ustable);
				CacheManager.SP.userVo.Diamond_Ustable=0;
			}
			(GameAppCs.SP.Ui2dManager.getUICs(warMessage.NAME) as warMessage).MainCompetition.recall ();
		} else {
			string localStr=GameAppCs.SP.GetLocalizeStr();
			string tishi=CacheManager.languageConfigMap[localStr+5284].Desc;
			HttpSendManager.SP.SinglePop(tishi);
		}
		HttpSendManager.SP.activeTaskInfo (true,8);

	}
	//
	// 获得天梯竞技场战报
	public void getPvpLog(LitJson.JsonData jsonData) {
		cacheMem.dackbackcount++;
		LitJson.JsonData item = jsonData;
		warReportData.SP.reports.Clear ();
		if (item.ToString() != "null"&& item.IsArray && item.Count > 0) {
			for (int i = 0; i < item.Count; ++i) {
				LitJson.JsonData js = item [i];
				EnemyVo enemyVo = new EnemyVo ();
				enemyVo.date=js["startdate"].ToString();
				enemyVo.enemyucode=js["enemyucode"].ToString();
				enemyVo.enemyname=js["enemyrname"].ToString();
				enemyVo.result=int.Parse(js["result"].ToString());
				enemyVo.active=int.Parse(js["active"].ToString());
				enemyVo.rank=int.Parse(js["rank"].ToString());
				warReportData.SP.reports.Add(enemyVo);
			}
			if(warReportData.SP.reports.Count==item.Count){
				warReportData.SP.reportF_A="ok";
				addprocess();
			}
		}else{
			addprocess();
		}
	}

	public void getPvpCdTime(LitJson.JsonData jsonData) {
		if(jsonData.ToString()!="null"){
			warReportData.SP.downcount = int.Parse (jsonData.ToString());
			GameAppCs.SP.recallTime();
		}
	}
	#region 天梯监听逻辑
	private void addprocess(){
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForIcons.NAME, false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (reward.NAME, false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (equipDino.NAME, false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (everyRoles.NAME, false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (RtopItem.NAME, false, 1);

		GameAppCs.SP.Ui2dManager.ShowUIByName2 (RdownItem.NAME, false, 1);

		GameAppCs.SP.Ui2dManager.ShowUIByName2 (record.NAME, false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (TerrRecord.NAME, false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (rolesele.NAME,false,1);
		if (cacheMem.dackbackcount==4&&Application.loadedLevelName=="World2DScene") {
			cacheMem.dackbackcount=0;
			NewbieGuideManager.Instance.HideMask();
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (warMessage.NAME, true, 2, true);
		}

	}
	#endregion
	//请求领地详情
	public void getFieldLog(LitJson.JsonData jsonData) {
		cacheMem.dackbackcount++;
		LitJson.JsonData item = jsonData;
		warReportData.SP.Terrs.Clear ();
		if (item.ToString() != "null"&& item.IsArray && item.Count > 0) {
			for (int i = 0; i < item.Count; ++i) {
				LitJson.JsonData js = item [i];
				TerrMessVo terMessVo=TerrMessVo.Clone (js);
				warReportData.SP.Terrs.Add(terMessVo);
			}
			if(warReportData.SP.Terrs.Count==item.Count){
				warReportData.SP.reportF_B="ok";
				addprocess();
			}
			
		}else{
			addprocess();
		}
	}

	//获取排行
	public void rank(LitJson.JsonData jsonData) {
		cacheMem.dackbackcount++;
		LitJson.JsonData item = jsonData;
		

		if (item.ToString() != "null" && item.IsArray && item.Count > 0) {
			warReportData.SP.rankroles.Clear ();
			for (int i = 0; i < item.Count; ++i) {
				LitJson.JsonData js = item [i];
				RoleRankVo rank = new RoleRankVo();
				rank.ucode=js["ucode"].ToString();
				rank.rame=js["rame"].ToString();
				rank.rank=int.Parse(js["rank"].ToString());
				rank.level=int.Parse(js["level"].ToString());
				rank.strategy=long.Parse(js["strategy"].ToString());
				rank.refleshtime=js["refleshtime"].ToString();
				rank.roletype=int.Parse(js["roletype"].ToString());
				warReportData.SP.rankroles.Add(rank);
			}
			if(warReportData.SP.rankroles.Count==item.Count){
				addprocess();
			}
		}else{
			addprocess();
			
		}
	}

	public void strategy(LitJson.JsonData jsonData) {
		cacheMem.dackbackcount++;
		LitJson.JsonData item = jsonData;
		Debug.Log("strategy");
		if (item.ToString() != "null"&& item.IsArray && item.Count > 0) {
			warReportData.SP.warRankroles.Clear ();
			for (int i = 0; i < item.Count; ++i) {
				LitJson.JsonData js = item [i];
				RoleRankVo rank = new RoleRankVo();
				rank.ucode=js["ucode"].ToString();
				rank.rame=js["rame"].ToString();
				rank.rank=int.Parse(js["rank"].ToString());
				rank.level=int.Parse(js["level"].ToString());
				rank.strategy=long.Parse(js["strategy"].ToString());
				rank.refleshtime=js["refleshtime"].ToString();
				rank.roletype=int.Parse(js["roletype"].ToString());
				warReportData.SP.warRankroles.Add(rank);
			}
			if(warReportData.SP.warRankroles.Count==item.Count){
				addprocess();
			}
		}else{
			addprocess();
			
		}
	}

	//玩家列表请求
	public void getPVPList(LitJson.JsonData jsonData) {
		warProtocal wp=new warProtocal();
		LitJson.JsonData item = jsonData;
		List<RoleRankVo> listRoles=new List<RoleRankVo>();
		if (item.ToString() != "null" && item.IsArray && item.Count > 0) {
			for (int i = 0; i < item.Count; ++i) {
				LitJson.JsonData js = item [i];
				RoleRankVo rank = new RoleRankVo ();
				rank.ucode=js["ucode"].ToString();
				rank.rame=js["rame"].ToString();
				rank.rank=int.Parse(js["rank"].ToString());
				rank.level=int.Parse(js["level"].ToString());
				rank.refleshtime=js["refleshtime"].ToString();
				rank.roletype=int.Parse(js["roletype"].ToString());
				rank.strategy=int.Parse(js["strategy"].ToString());
				LitJson.JsonData jlist=js["battledragoncodelist"];
				for(int j=0;j<jlist.Count;j++){
					rank.list.Add(int.Parse(jlist[j].ToString()));
				}
				listRoles.Add(rank);
			}
			warReportData.SP.challengeRoles.Clear();
			warReportData.SP.challengeRoles=listRoles;
			if(warReportData.SP.challengeRoles.Count==item.Count){
			addprocess();
			}
		}else{
			addprocess();
		}
	}

	public void getNeedChallRoles(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;
		if (item.ToString() != "null"&& item.IsArray && item.Count > 0) {
			warReportData.SP.targetRoles.Clear ();
			for (int i = 0; i < item.Count; ++i) {
				LitJson.JsonData js = item [i];
				RoleRankVo rank = new RoleRankVo();
				rank.ucode=js["enemyucode"].ToString();
				rank.rame=js["rolename"].ToString();
				rank.level=int.Parse(js["level"].ToString());
				rank.strategy=long.Parse(js["power"].ToString());
				rank.roletype=int.Parse(js["roletype"].ToString());
				rank.maxget=long.Parse(js["maxget"].ToString());
				warReportData.SP.targetRoles.Add(rank);
			}
			if(warReportData.SP.targetRoles.Count==item.Count){
				(UI_2DManagerCs.SP.getUICs(warMessage.NAME) as warMessage).MainTerritory.SetAct(1);
				sceneTwo.aa=1;
				sceneTwo.ab=challengeIndex;
				challengeIndex++;
			}
		}else{
			string tishi = string.Empty;
			ArrayList data=new ArrayList();
			
			string localelizeStr=GameAppCs.SP.GetLocalizeStr();
			data.Add("s");
			data.Add(null);
			data.Add(null);
			tishi=CacheManager.languageConfigMap[localelizeStr+5252].Desc;
			data.Add(tishi);
			string btnstr1=CacheManager.languageConfigMap[localelizeStr+5181].Desc;
			data.Add(btnstr1);
			data.Add(null);
			data.Add(null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME,true,8,true,data);
		}
	}

	//occupy
	public void occupyUser(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;
		if (item.ToString() != "null") {
			
			warReportData.SP.result=item[0].ToString();
			FightManager.SP.ParseCmdsPvpBattle(jsonData);
			
		}
	}

	public void rescind(LitJson.JsonData jsonData) {
		LitJson.JsonData item = jsonData;
		if (item.ToString() != "null") {
			ResindVo resindVo=new ResindVo();
			resindVo.occupygain=int.Parse(item["occupygain"].ToString());
			resindVo.controlsec=long.Parse(item["controlsec"].ToString());
			resindVo.occupysec=long.Parse(item["occupysec"].ToString());
			resindVo.occupyucode=item["occupyucode"].ToString();
			warReportData.SP.dataRescind=resindVo;
		}
	}

	public void rodTarget(LitJson.JsonData jsonData) {
		//player refresh
		LitJson.JsonData item = jsonData [0];
		if (item.ToString() != "null") {
			string localStr=GameAppCs.SP.GetLocalizeStr();
			string tishi=String.Empty;
			int globolCode=int.Parse(item.ToString());
			if(globolCode>-1){
				warReportData.SP.RobRewardMoney=globolCode;
				CacheManager.SP.userVo.Gold+=globolCode;
				if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs!=null)
				{
					(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setMoneyLabels();
				}
				FightManager.SP.PvpBattleValue.x=4;
				FightManager.SP.ParseCmdsPvpBattle(jsonData[1]);
				
			}else{
				tishi=CacheManager.languageConfigMap[localStr+5366].Desc;
				HttpSendManager.SP.SinglePop(tishi);
				
			}
		}
	}

	//
	//天赋相关
	//
	public void talenttree(LitJson.JsonData jsonData) {
		if(jsonData.ToString()!="null"){
			CacheManager.SP.userVo.usepoint=int.Parse(jsonData["usepoint"].ToString());
			LitJson.JsonData item = jsonData["items"];
			if (item != null && item.IsArray && item.Count > 0) {
				CacheManager.SP.userVo.talents.Clear();
				for (int i = 0; i < item.Count; ++i) {
					LitJson.JsonData js = item [i];
					TalentVo talentVo = new TalentVo ();
					talentVo.num=js["num"].ToString();
					talentVo.talentname= js["talentname"].ToString();
					if(!CacheManager.SP.userVo.talents.Contains(talentVo)){
						CacheManager.SP.userVo.talents.Add(talentVo);
					}
				}
			}
			if(TaskManager.SP.isFirstRequest){
				TaskManager.SP.isFirstRequest=false;
			}else{
				GameAppCs.SP.GotoTalent();
			}
		}else{
			if(TaskManager.SP.isFirstRequest){
				TaskManager.SP.isFirstRequest=false;
			}else{
				GameAppCs.SP.GotoTalent();
			}
		
		}
		FactoryManager.SP.GetLVFromTree();
	}
	//升级点技能
	public void updatetalenttree(LitJson.JsonData jsonData) {
		if(jsonData.ToString()!="null"){
			CacheManager.SP.userVo.usepoint=int.Parse(jsonData["usepoint"].ToString());
			LitJson.JsonData item = jsonData["items"];
			if (item != null && item.IsArray && item.Count > 0) {
				CacheManager.SP.userVo.talents.Clear();
				for (int i = 0; i < item.Count; ++i) {
					LitJson.JsonData js = item [i];
					TalentVo talentVo = new TalentVo ();
					talentVo.num=js["num"].ToString();
					talentVo.talentname= js["talentname"].ToString();
					if(!CacheManager.SP.userVo.talents.Contains(talentVo)){
						CacheManager.SP.userVo.talents.Add(talentVo);
					}
				}
				if(CacheManager.SP.userVo.talents.Count==item.Count){
					(GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME) as geniusTree).setOrgState();
				}
			}
		}
		FactoryManager.SP.GetLVFromTree();
	}
	//重置天赋树
	public void resettalenttree(LitJson.JsonData jsonData) {
		if(jsonData.ToString()!="null"){
			CacheManager.SP.userVo.talents.Clear();
			CacheManager.SP.userVo.usepoint=int.Parse(jsonData["usepoint"].ToString());
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (geniusTree.NAME, true, 1, true);
		}
	}

	//
	//背包
	//
	//刷新,显示
	public void getPackage(LitJson.JsonData jsonData) {

		int reqType = int.Parse (jsonData [0] ["from"].ToString ());
		switch(reqType) {
		case 0://合成后确保数据一致性
			break;
		case 1://外界需求
			break;
		case 2://武器之窗
			LitJson.JsonData js = jsonData [1];
			if (js.IsArray && js.Count > 0) {
				CacheManager.SP.worldVo.weaponsGet.Clear ();
				for (int i = 0; i < js.Count; ++i) {
					LitJson.JsonData item = js [i];
					//武器之窗
					EquipVo equipVo =  new EquipVo();
					equipVo=EquipVo.Clone(item);
					CacheManager.SP.worldVo.weaponsGet.Add(equipVo);
				}
				PackageCs_New.RefreshProp("95",true);
			}else{
				PackageCs_New.RefreshProp("95",true);
			}
			break;
		case 91:
			try{
				LitJson.JsonData josn = jsonData [1];
				if (josn.IsArray && josn.Count > 0) {
					
					for (int i = 0; i < josn.Count; ++i) {
						LitJson.JsonData item = josn [i];
						
						Debug.Log("--------战斗龙"+i+"------:"+item.ToJson());
						
						BattledragonVo battledragonVo = BattledragonVo.Clone (item);
						if(battledragonVo.isweave==0){
							if(CacheManager.SP.worldVo.pkgdragonDataMap.Keys.Contains(battledragonVo.battledragonid)){
								CacheManager.SP.worldVo.pkgdragonDataMap.Remove(battledragonVo.battledragonid);
								CacheManager.SP.worldVo.pkgdragonDataMap.Add (battledragonVo.battledragonid, battledragonVo);
								
							}else{
								CacheManager.SP.worldVo.pkgdragonDataMap.Add (battledragonVo.battledragonid, battledragonVo);
							}
						}else{
							if(CacheManager.SP.worldVo.dragonDataMap.Keys.Contains(battledragonVo.battledragonid)){
								CacheManager.SP.worldVo.dragonDataMap.Remove(battledragonVo.battledragonid);
								CacheManager.SP.worldVo.dragonDataMap.Add (battledragonVo.battledragonid, battledragonVo);
								
							}else{
								CacheManager.SP.worldVo.dragonDataMap.Add (battledragonVo.battledragonid, battledragonVo);
							}
						}
					}
				}
				josn = jsonData [2];
				if (josn.IsArray && josn.Count > 0) {
					
					for (int i = 0; i < josn.Count; ++i) {
						LitJson.JsonData item = josn [i];
						
						Debug.Log("--------所有贸易龙"+i+"------:"+item.ToJson());
						
						EcondragonVo econdragonVo = EcondragonVo.Clone (item);
						if(CacheManager.SP.worldVo.ecDragonDataMap.Keys.Contains(econdragonVo.econdragonid)){
							CacheManager.SP.worldVo.ecDragonDataMap.Remove(econdragonVo.econdragonid);
							CacheManager.SP.worldVo.ecDragonDataMap.Add (econdragonVo.econdragonid, econdragonVo);
							
						}else{
							CacheManager.SP.worldVo.ecDragonDataMap.Add (econdragonVo.econdragonid, econdragonVo);
						}
					}
				}
			}catch(Exception e){}finally{
				if (!PackageCs_New.isFreshOtherPage) {
					GameAppCs.SP.GotoPackage ();
				} else {
					PackageCs_New.freshForOtherPageNum--;
					if(NewbieGuideManager.Instance.isGuide&&PackageCs_New.freshForOtherPageNum<=0&&PackageCs_New.freshForOtherType==0)
					{
						NewbieGuideManager.Instance.ShowMask();
						NewbieGuideManager.Instance.GuideNext();
					}
				}
			}
			break;
		case 92:
			try{
				LitJson.JsonData josn = jsonData [1];
				if (josn.IsArray && josn.Count > 0) {
					CacheManager.SP.worldVo.weaponsGet.Clear ();
					for (int i = 0; i < josn.Count; ++i) {
						LitJson.JsonData item = josn [i];
						
						EquipVo equipVo= new EquipVo();
						equipVo=EquipVo.Clone(item);
						CacheManager.SP.worldVo.weaponsGet.Add (equipVo);
					}
				}
			}catch(Exception e){}finally{
				if (!PackageCs_New.isFreshOtherPage) {
					PackageCs_New.PrepareData(2);
				} else {
					PackageCs_New.freshForOtherPageNum--;
					if(NewbieGuideManager.Instance.isGuide&&PackageCs_New.freshForOtherPageNum<=0&&PackageCs_New.freshForOtherType==0)
					{
						NewbieGuideManager.Instance.ShowMask();
						NewbieGuideManager.Instance.GuideNext();
					}
				}
			}
			break;
		case 93:
			try{
				CacheManager.SP.dnaNums.Clear ();
				string[] dnaNum = jsonData [1].ToString ().Split (new char[]{ ',' });
				for (int i = 0; i < dnaNum.Length; i++) {
					if(!dnaNum[i].Equals(string.Empty)){
                        CacheManager.SP.dnaNums.Add(int.Parse(dnaNum[i]));
                    }
                }
			}catch(Exception e){}finally{
				if (!PackageCs_New.isFreshOtherPage) {
					PackageCs_New.requestingNum--;
					if(PackageCs_New.IsRequestingEnd()){
						GameAppCs.SP.GotoPackage ();
					}
				} else {
					PackageCs_New.freshForOtherPageNum--;
					if(NewbieGuideManager.Instance.isGuide&&PackageCs_New.freshForOtherPageNum<=0&&PackageCs_New.freshForOtherType==0)
					{
						NewbieGuideManager.Instance.ShowMask();
						NewbieGuideManager.Instance.GuideNext();
					}
				}
			}
			break;
		case 94:
			try{
				LitJson.JsonData josn = jsonData [1];
				if (josn.IsArray && josn.Count > 0) {
					CacheManager.SP.worldVo.PropMap.Clear();
					for (int i = 0; i < josn.Count; ++i) {
						LitJson.JsonData item = josn [i];
						PropVo propVo =  new PropVo();
						propVo=PropVo.Clone(item);
						CacheManager.SP.worldVo.PropMap.Add(propVo.id,propVo);
					}
				}
			}catch(Exception e){}finally{
				if (!PackageCs_New.isFreshOtherPage) {
					PackageCs_New.PrepareData(3);
				} else {
					PackageCs_New.freshForOtherPageNum--;
					if(NewbieGuideManager.Instance.isGuide&&PackageCs_New.freshForOtherPageNum<=0&&PackageCs_New.freshForOtherType==0)
					{
						NewbieGuideManager.Instance.ShowMask();
						NewbieGuideManager.Instance.GuideNext();
					}
				}
			}
			break;
		case 95:
			LitJson.JsonData js1 = jsonData [1];
				if (js1.IsArray && js1.Count > 0) {
					CacheManager.SP.worldVo.PropMap.Clear();
					for (int i = 0; i < js1.Count; ++i) {
						LitJson.JsonData item = js1 [i];
						PropVo propVo =  new PropVo();
						propVo=PropVo.Clone(item);
						CacheManager.SP.worldVo.PropMap.Add(propVo.id,propVo);
					}
					if(!CacheManager.SP.showOpenArmy){
						CacheManager.SP.showOpenArmy=true;
						return;}
					GameAppCs.SP.GotoArmy();
				}else{
					if(!CacheManager.SP.showOpenArmy){
						CacheManager.SP.showOpenArmy=true;
						return;}
					GameAppCs.SP.GotoArmy();
				}
			break;
		}
	}

	//更新物品使用时间
	public void updatePropFresh(LitJson.JsonData jsonData) {
		Debug.Log("不需解析");

	}

	//合并制作
	public void compoundMap(LitJson.JsonData jsonData) {
		PackageManager.SP.CombineHandbook (jsonData);
	}

	//出售物品
	public void sellProp(LitJson.JsonData jsonData) {
		PackageManager.SP.SellProp (jsonData);
	}

	//出售物品通过id列表
	public void sellPropByIds(LitJson.JsonData jsonData) {
		PackageManager.SP.SellHandbookAllOne (jsonData);
	}

	//使用物品
	public void useProp(LitJson.JsonData jsonData) {
		
		PackageManager.SP.UseProp (jsonData);
		if((GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs)!=null){
			(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setExploreValue();
		}
	}

	//销毁战斗类型的龙
	public void destoryDragon(LitJson.JsonData jsonData) {
		PackageManager.SP.SellDragon (jsonData);
	}
	//
	//任务
	//
	//任务添加进度
	public void addTaskProcess(LitJson.JsonData jsonData) {
		if (jsonData != null && jsonData.ToString() != "null") {
			int code=int.Parse(jsonData["taskcode"].ToString());
			if(CacheManager.SP.taskVo.mainTask.taskcode==code){
				CacheManager.SP.taskVo.mainTask.process = jsonData ["process"].ToString ();
				CacheManager.SP.taskVo.mainTask.isOver = int.Parse (jsonData ["status"].ToString ());
				if(CacheManager.SP.taskVo.mainTask.isOver==1){
					if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs!=null)
					{
						(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(3,true);
					}
				}
			}else{
				for(int i=0;i<CacheManager.SP.taskVo.rndTask.Count;++i){
					if(code==CacheManager.SP.taskVo.rndTask[i].taskcode){
						
						CacheManager.SP.taskVo.rndTask[i].process = jsonData ["process"].ToString ();
						CacheManager.SP.taskVo.rndTask[i].isOver = int.Parse (jsonData ["status"].ToString ());
						if(CacheManager.SP.taskVo.rndTask[i].isOver==1){
							if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs!=null)
							{
								(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(3,true);
							}
						}
					}
				}
			}
		}
		
	}

	public void getRoleExp(LitJson.JsonData jsonData) {
		int lastlevel=CacheManager.SP.userVo.Battlelevel;
		int lastExp = CacheManager.SP.userVo.Pveexp;
		if (jsonData.ToString() != "null" && jsonData.IsArray) {
			
			//解析
			LitJson.JsonData js = jsonData [0];
			CacheManager.SP.userVo.Battlelevel = int.Parse (js ["level"].ToString ());
			CacheManager.SP.userVo.Pvpexp = int.Parse (js ["exp"].ToString ());
			CacheManager.SP.userVo.Diamond = int.Parse (js ["diamond"].ToString ());
			CacheManager.SP.userVo.Diamond_Ustable = int.Parse (js ["undiamond"].ToString ());
			CacheManager.SP.userVo.Explorenum = int.Parse(js["explorenum"].ToString ());
			CacheManager.SP.userVo.Gold = int.Parse (js ["gold"].ToString ());
			
			//for task
			TaskManager.SP.addTaskProcess(11,string.Empty,string.Empty+CacheManager.SP.userVo.Battlelevel,string.Empty);
			//通用经验消息
			if (lastlevel < CacheManager.SP.userVo.Battlelevel) {
				Umeng.GA.SetUserLevel(CacheManager.SP.userVo.Battlelevel);
				//等级升级
				GameAppCs.SP.isLevelUp = true;
				//当主界面显示的时候，播放升级动画
				if (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs != null&&
					(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).gameObject.activeSelf)
				{
					(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).ShowLevelUpFun();

				}
				TaskManager.SP.CreateRandomTask(false);
				if(!NewbieGuideManager.Instance.isGuide){
					Debug.Log("是否在新手引导状态"+NewbieGuideManager.Instance.isGuide);
					if(Application.loadedLevelName!="World2DScene"){
						if(CacheManager.SP.userVo.Battlelevel>=5&&CacheManager.SP.taskVo.mainTask.taskcode-12==12){
							Debug.Log("                                                                         "+5);
							TaskManager.SP.Guidstate=5;
						}else if(CacheManager.SP.userVo.Battlelevel>=7&&CacheManager.SP.taskVo.mainTask.taskcode-12==13){
							Debug.Log("                                                                         "+7);
							TaskManager.SP.Guidstate=7;
						}else if(CacheManager.SP.userVo.Battlelevel>=10&&CacheManager.SP.taskVo.mainTask.taskcode-12==14){
							Debug.Log("                                                                         "+10);
							TaskManager.SP.Guidstate=10;
						}else if(CacheManager.SP.userVo.Battlelevel>=20&&CacheManager.SP.taskVo.mainTask.taskcode-12==16){
							Debug.Log("                                                                         "+20);
							TaskManager.SP.Guidstate=20;
						}
						
						TaskManager.SP.isFromLevelOnTask=false;
						Debug.Log("接收等级经验，您此时经验升级，等级升级      "+"TaskManager.SP.Guidstate"+TaskManager.SP.Guidstate+" "+"TaskManager.SP.isFromLevelOnTask  "+TaskManager.SP.isFromLevelOnTask);
					}else{
						Debug.Log("主场景状态");
						if((GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).gameObject.activeSelf==false){
							if((GameAppCs.SP.Ui2dManager.getUICs(TaskUI.NAME) as TaskUI).gameObject.activeSelf){
								Debug.Log("有任务界面状态");
								TaskManager.SP.isFromLevelOnTask=true;
								if(CacheManager.SP.userVo.Battlelevel>=5&&CacheManager.SP.taskVo.mainTask.taskcode-12==12){
									Debug.Log("                                                                         "+5);
									TaskManager.SP.Guidstate=5;
								}else if(CacheManager.SP.userVo.Battlelevel>=7&&CacheManager.SP.taskVo.mainTask.taskcode-12==13){
									Debug.Log("                                                                         "+7);
									TaskManager.SP.Guidstate=7;
								}else if(CacheManager.SP.userVo.Battlelevel>=10&&CacheManager.SP.taskVo.mainTask.taskcode-12==14){
									Debug.Log("                                                                         "+10);
									TaskManager.SP.Guidstate=10;
								}else if(CacheManager.SP.userVo.Battlelevel>=20&&CacheManager.SP.taskVo.mainTask.taskcode-12==16){
									Debug.Log("                                                                         "+20);
									TaskManager.SP.Guidstate=20;
								}
							}else{
								Debug.Log("有其他界面状态");
							}
						}else{
							if(CacheManager.SP.userVo.Battlelevel>=5&&CacheManager.SP.taskVo.mainTask.taskcode-12==12){
								NewbieGuideManager.Instance.ShowMask();
								NewbieGuideManager.Instance.GuideBegin(12);
							}else if(CacheManager.SP.userVo.Battlelevel>=7&&CacheManager.SP.taskVo.mainTask.taskcode-12==13){
								NewbieGuideManager.Instance.ShowMask();
								NewbieGuideManager.Instance.GuideBegin(13);
							}else if(CacheManager.SP.userVo.Battlelevel==10&&CacheManager.SP.taskVo.mainTask.taskcode-12==14){
								NewbieGuideManager.Instance.ShowMask();
								NewbieGuideManager.Instance.GuideBegin(14);
							}else if(CacheManager.SP.userVo.Battlelevel==20&&CacheManager.SP.taskVo.mainTask.taskcode-12==16){
								NewbieGuideManager.Instance.ShowMask();
								NewbieGuideManager.Instance.GuideBegin(16);
							}
						}
					}
				}
			} else {
				
				//查看任务刷新
				RoleConfig roleConfig = null;
				CacheManager.roleConfigMap.TryGetValue (CacheManager.SP.userVo.Rolecode, out roleConfig);
				
				int maxExp = 0;
				if (roleConfig != null) {
					maxExp = roleConfig.Battle_lvl_exp [CacheManager.SP.userVo.Battlelevel - 1];
				} else {
					maxExp = 600;
				}
				int value1 = (int)((float)lastExp / (float)maxExp * 10);
				int value2 = (int)((float)CacheManager.SP.userVo.Pvpexp / (float)maxExp * 10);
				
				if ((value1 == 4 && value2 == 5)) {
					TaskManager.SP.CreateRandomTask(false);
				} else if (value1 == 7 && value2 == 8) {
					TaskManager.SP.CreateRandomTask(true);
				}
				
			}
			
			//刷新数据
			if (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs != null){
				(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setMoneyLabels();
				(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setLevelValue();	
				(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setExploreValue();
			}
			
		}
	}

	public void queryTaskByType(LitJson.JsonData jsonData) {
		TaskManager.SP.onRequestTask (jsonData);
	}
	
	public void taskComplete(LitJson.JsonData jsonData) {
		TaskManager.SP.onTaskComplate (jsonData);
	}

	public void addTaskActive(LitJson.JsonData jsonData) {
		TaskManager.SP.onAddTaskActive(jsonData);
		if((GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs)!=null){
            (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setActiveShould();
		}
	}

	public void queryTaskActive(LitJson.JsonData jsonData) {
		TaskManager.SP.onQueryTaskActive (jsonData);
	}

	public void receiveBox(LitJson.JsonData jsonData) {
		TaskManager.SP.onReceiveBox (jsonData);
	}

	//任务退出记录
	public void tasktouchOff(LitJson.JsonData jsonData) {
		TaskManager.SP.onTasktouchOff (jsonData);
	}

	public void checkTaskAdd(LitJson.JsonData jsonData) {
		TaskManager.SP.CheckTaskAdd (jsonData);
	}
	
	public void randomTask(LitJson.JsonData jsonData) {
		TaskManager.SP.RandomTask (jsonData);
	}
	//
	//商城
	//
	public void buyGoods(LitJson.JsonData jsonData) {
		ShopManager.SP.OnBuyGoods (jsonData);
	}

	//商店
	public void getLimitNum(LitJson.JsonData jsonData) {
		ShopManager.SP.OnGetGoodsNowNumByGoodsID (jsonData);
	}

	public void recharge(LitJson.JsonData jsonData) {
		Debug.Log ("recharge................");

		LitJson.JsonData js = jsonData [0];
		if(int.Parse(js["diamond"].ToString()) >= 0){
			CacheManager.SP.userVo.Diamond = int.Parse (js ["diamond"].ToString ());	
		}
		LocalDataManager.DeleteRechargeRecord(js["recordid"].ToString());
	}

	//充值回调 IOS
	public void ios_order(LitJson.JsonData jsonData) {
		
		if(GameAppCs.SP.protocolBack.activeSelf)
		{
			GameAppCs.SP.protocolBack.SetActive(false);
		}
		
		//loading界面中恢复出充值记录时，不反馈信息
		GameAppCs.SP.isChargingOrFirstLoading = false;
		
		Debug.Log("IOS verify Over:"+jsonData.ToString ());
		
		if (jsonData != null)
		{
			LitJson.JsonData js = jsonData ["failCode"];
			string fullOrderId = jsonData["result"].ToString();   //返回的orderid 自己生成的
			string orderId= fullOrderId.Split(new char[]{','})[0];
			string rechargeId = fullOrderId.Split(new char[]{','})[1];
			
			string failCode = js.ToString ();
			
			string localStr=GameAppCs.SP.GetLocalizeStr();
			switch(failCode)
			{
			case "ok":          //充值成功
				
				//非loading界面上失败，提示客户充值结果
				if(GameAppCs.SP.State != EGameState.LoginGame)
				{
					UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[localStr+15134].Desc, false, false);
				}
				
				LocalDataManager.DeleteRechargeRecord(orderId);
				
				RechargeConfig rCfg = CacheManager.rechargeConfigMap[rechargeId];
				CacheManager.SP.userVo.Diamond += System.Convert.ToInt32(rCfg.Ratio);
				RefreshDiamondShow();
				
				break;
			case "fail":        //充值失败
				
				//非loading界面上失败，提示客户充值结果
				if(GameAppCs.SP.State != EGameState.LoginGame)
				{
					UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[localStr+15135].Desc, false, false);
				}
				
				break;
			case "sendFail":    //充值信息发送失败
				
				//非loading界面上失败，提示客户充值结果
				if(GameAppCs.SP.State != EGameState.LoginGame)
				{
					UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[localStr+15136].Desc, false, false);
				}
				
				break;
			}
		}
	}
	
	//充值回调 andorid
	public void android_order(LitJson.JsonData jsonData) {
		
		if(GameAppCs.SP.protocolBack.activeSelf)
		{
			GameAppCs.SP.protocolBack.SetActive(false);
		}
		
		//loading界面中恢复出充值记录时，不反馈信息
		GameAppCs.SP.isChargingOrFirstLoading = false;
		
		Debug.Log("android verify Over:"+jsonData.ToString ());
		
		if (jsonData != null)
		{
			LitJson.JsonData js = jsonData ["failCode"];
			string fullOrderId = jsonData["result"].ToString();
			string orderId= fullOrderId.Split(new char[]{','})[0];
			string rechargeId = fullOrderId.Split(new char[]{','})[1];
			
			string failCode = js.ToString ();
			
			string localStr=GameAppCs.SP.GetLocalizeStr();
			switch(failCode)
			{
			case "ok":         //充值成功
				
				if(GameAppCs.SP.State != EGameState.LoginGame)
				{
					UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[localStr+15134].Desc, false, false);
				}
				
				LocalDataManager.DeleteRechargeRecord(orderId);
				
				RechargeConfig rCfg = CacheManager.rechargeConfigMap[rechargeId];
				CacheManager.SP.userVo.Diamond += System.Convert.ToInt32(rCfg.Ratio);
				RefreshDiamondShow();
				
				break;
			case "fail":       //充值失败
				
				if(GameAppCs.SP.State != EGameState.LoginGame)
				{
					UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[localStr+15135].Desc, false, false);
				}
				
				break;
			case "sendFail":   //充值信息发送失败
				
				if(GameAppCs.SP.State != EGameState.LoginGame)
				{
					UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[localStr+15136].Desc, false, false);
				}
				
				break;
			}
		}
	}

	//钻石充值刷新
	private void RefreshDiamondShow()
	{
		MainCs mainCs = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
		if (mainCs != null) {
			mainCs.tokenLabel.text = string.Format ("{0:N0}", CacheManager.SP.userVo.Diamond);
		}
		
		ChargeUI chargeUi = GameAppCs.SP.Ui2dManager.getUICs(ChargeUI.NAME) as ChargeUI;
		if (chargeUi != null) {
			chargeUi.label_diamond.text = string.Format ("{0:N0}", CacheManager.SP.userVo.Diamond);
		}
		
		ShopUI shopUI = GameAppCs.SP.Ui2dManager.getUICs(ShopUI.NAME) as ShopUI;
		if (shopUI != null) {
			shopUI.money_2_num.text = string.Format ("{0:N0}", CacheManager.SP.userVo.Diamond);
		}
	}

	//在线奖励领取倒计时
	public void getOnlineMessage(LitJson.JsonData jsonData){
		
		CacheManager.SP.userVo.OnlineRewardRemainSec=new TimeSpan(0,0 , int.Parse(jsonData[0]["time"].ToString()));
		CacheManager.SP.userVo.OnlineRewardStep=int.Parse ( jsonData[0]["step"].ToString()) ;
		if(Application.loadedLevel==SceneManager.WORLD_SCENE){
			
			RewardOnlineReward view=GameAppCs.SP.Ui2dManager.getUICs(RewardOnlineReward.NAME) as RewardOnlineReward;
			if(view==null) 
			{
				if(RewardOnlineReward.NeedShow)
				{
					RewardOnlineReward.NeedShow = false;
					GameAppCs.SP.Ui2dManager.ShowUIByName2(RewardOnlineReward.NAME,true ,2,true);
				}
			}
			else if(!view.gameObject.activeSelf)
			{
				if(RewardOnlineReward.NeedShow)
				{
					RewardOnlineReward.NeedShow = false;
					GameAppCs.SP.Ui2dManager.ShowUIByName2(RewardOnlineReward.NAME,true ,2,true);
				}
			}			
			
		}
	}
	
	public void completeOnline(LitJson.JsonData jsonData){
		RewardOnlineReward view=GameAppCs.SP.Ui2dManager.getUICs(RewardOnlineReward.NAME) as RewardOnlineReward;
		if(view!=null)
			view.OnGetReward(jsonData);
	}
	
	
	//根据用户编号查询活动信息
	public void getActivityByUcode(LitJson.JsonData jsonData){
		(GameAppCs.SP.Ui2dManager.getUICs(RewardPop.NAME) as RewardPop).SetButtonState(jsonData);
	}
	
	//领取活动礼包
	public void recevieActivityGift(LitJson.JsonData jsonData){
		(GameAppCs.SP.Ui2dManager.getUICs(RewardPop.NAME) as RewardPop).GetReward(jsonData);
	}
	
	#region 加载登陆和注册界面 发协议
	
	public void areaGet(LitJson.JsonData jsonData)
	{
		UI_2DManagerCs.SP.mainLoginServer.OnGetServerList(jsonData);
	}
	
	#endregion
	#region Loading界面，根据请求号获取游戏资源更新接口和充值服务器地址
	public void urls(LitJson.JsonData jsonData)
	{
		string resourceUrl = jsonData["result"]["resourceUrl"].ToString();
		string payUrl = jsonData["result"]["payUrl"].ToString();
		
		#if UNITY_IPHONE || UNITY_ANDROID
		string sysType = "/android/";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sysType = "/ios/";
		}
		
		GameAppCs.SP.gameSourceDownePath = resourceUrl + sysType;
		#else
		GameAppCs.SP.gameSourceDownePath = "file://" + defineCS.Asset_Path;
		#endif
		GameAppCs.SP.serverPathIAP = payUrl;
		
		Debug.Log (GameAppCs.SP.gameSourceDownePath);
		
		GameAppCs.SP.CheckFileAndVersion();
	}
	#endregion
	
	#region 注册
	public void register(LitJson.JsonData jsonData)
	{
		UI_2DManagerCs.SP.loadLoginRegOrLoginUI.OnRegist(jsonData);
	}
	#endregion
	#region 登陆
	public void userLogin(LitJson.JsonData jsonData)
	{
		UI_2DManagerCs.SP.loadLoginRegOrLoginUI.OnUserLogin(jsonData);
	}
	#endregion
	
	#region
	public void getVersion(LitJson.JsonData jsonData)
	{
		GameAppCs.SP.OnGetVersion(jsonData);
	}
	#endregion
	
	//解锁装备格子
	public void unlockSlot(LitJson.JsonData jsonData)
	{
		ArmyCs.Instance.OnUnlockSlotSucced(jsonData);
	}
	
	//报仇受害者战斗
	public void revenge(LitJson.JsonData jsonData)
	{
		FightManager.SP.PvpBattleValue.x=5;
		FightManager.SP.ParseCmdsPvpBattle(jsonData);
	}

	//分配代理奖励
	public void subagentSelfmoney(LitJson.JsonData jsonData)
	{
		string tishi = string.Empty;
		string localStr=GameAppCs.SP.GetLocalizeStr();
		int megsvalue=int.Parse(jsonData.ToString());
		if(megsvalue>0){
			CacheManager.SP.userVo.Gold+=megsvalue;
			tishi = string.Format(CacheManager.languageConfigMap[localStr+15325].Desc, jsonData.ToString()); 
		}else{
			tishi =string.Format(CacheManager.languageConfigMap[localStr+15325].Desc, "0"); 
		}
		HttpSendManager.SP.SinglePop(tishi);
	}
	
	//获取提点
	public void subagentmoney(LitJson.JsonData jsonData)
	{
		string tishi = string.Empty;
		string localStr=GameAppCs.SP.GetLocalizeStr();
		int buyvalue=int.Parse(jsonData.ToString());
		if(buyvalue>0){
			CacheManager.SP.userVo.Gold+=buyvalue;
			if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs!=null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setMoneyLabels();
			}
			tishi=string.Format(CacheManager.languageConfigMap[localStr+15324].Desc,TradeWorldManager.SP.occupyVo.occupyRoleName ,buyvalue.ToString());
			CacheManager.SP.userVo.isreceive=1;
		}else{
			if (CacheManager.SP.userVo.occupyucode != "none") {
					
					BubbleTerr.extraControl=1;
					ChatManager.SP.talkName = CacheManager.SP.userVo.Rolename;
					ChatManager.SP.SendGetRoleMessage (1, false);
					return;
			}
			tishi=CacheManager.languageConfigMap[localStr+15326].Desc;
		}
		HttpSendManager.SP.SinglePop(tishi);
	}
	
	public void getSkipTimes(LitJson.JsonData jsonData)
	{
		if (jsonData == null)
		{
			return ;
		}
		int times = int.Parse(jsonData.ToString());
		CacheManager.SP.userVo.Skiptime = times;
		if (GameAppCs.SP.Ui2dManager.getUICs(BattleControlUICs.NAME) != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(BattleControlUICs.NAME) as BattleControlUICs).setSkipBtnState();
		}
	}
	public void reduceOneSkipTimes (LitJson.JsonData jsonData)
	{
		if (jsonData == null)
		{
			return ;
		}
		int times = int.Parse(jsonData.ToString());
		CacheManager.SP.userVo.Skiptime = times;
		if (GameAppCs.SP.Ui2dManager.getUICs(BattleControlUICs.NAME) != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(BattleControlUICs.NAME) as BattleControlUICs).setSkipBtnState();
		}
			
	}

	//更新装备熟练度
	public void updateEquipFresh(LitJson.JsonData jsonData) {
		int id = int.Parse(jsonData.ToString ());
		EquipVo ev= CacheManager.SP.worldVo.weaponsGet.Where (o => o.equipid == id).FirstOrDefault ();
		if(ev!=null){
			ev.fresh=1;
		}
	}
	
	//绑定
	public void bind(LitJson.JsonData jsonData)
	{
		if(jsonData.ToString()!="none"){
			string tishi=jsonData["result"].ToString();
			if(tishi=="1"){
				PlayerPrefs.SetString("PlayerUName", cacheMem.uname);
				PlayerPrefs.SetString("PlayerPwd", cacheMem.pwd);
				CacheManager.SP.userVo.Count=cacheMem.uname;
				string localStr=GameAppCs.SP.GetLocalizeStr();
				string tishi2=CacheManager.languageConfigMap[localStr+5413].Desc;
				ArrayList data=new ArrayList();
				data.Add("d");
				data.Add(null);
				data.Add(null);
				data.Add(tishi2);
				string btnstr1=CacheManager.languageConfigMap[localStr+5181].Desc;
				string btnstr2=CacheManager.languageConfigMap[localStr+5182].Desc;
				data.Add(btnstr1);
				data.Add(btnstr2);
				data.Add("bind");
				GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME,true,7,true,data);
			}
		}
	}
	
	//添加游戏评价
	public void addEvaluate(LitJson.JsonData jsonData){
		
		if(jsonData.ToString()!="none"){
			HttpSendManager.SP.getRoleExp();
			Debug.Log("这个不用管");
		}
	}
	
	//获取游戏评价
	public void getEvaluate(LitJson.JsonData jsonData) {
		if(jsonData.ToString()!="none"){
			CacheManager.SP.userVo.HasEvalued=int.Parse(jsonData.ToString());
		}
	}
	
	////////////////////////////////////生化危机
	//取得生化危机信息
	public void getSurvive(LitJson.JsonData jsonData) {
		SurviveManager.SP.getSurvive(jsonData);
	}
	
	//添加生化危机战斗龙
	public void addSurviveDragons(LitJson.JsonData jsonData) {
		SurviveManager.SP.addSurviveDragons(jsonData);
	}
	
	//设置生化危机战斗龙次序
	public void setTeamOrder(LitJson.JsonData jsonData) {
		SurviveManager.SP.setTeamOrder(jsonData);
	}
	
	//战斗
	public void surviveFight(LitJson.JsonData jsonData) {
		SurviveManager.SP.surviveFight(jsonData);
	}
	
	//战斗领奖
	public void getSurviveFightGift(LitJson.JsonData jsonData) {
		SurviveManager.SP.getSurviveFightGift(jsonData);
	}
	
	//生化危机失败清算
	public void fightFailBalance(LitJson.JsonData jsonData) {
		SurviveManager.SP.fightFailBalance(jsonData);
	}
	
	//查看副本奖励详情
	public void giftCodes(LitJson.JsonData jsonData) {
		SurviveManager.SP.giftCodes(jsonData);
	}
	
	public void getAdsWards(LitJson.JsonData jsonData) {
		int value = int.Parse (jsonData.ToString ());
		CacheManager.SP.userVo.Diamond_Ustable += value;
		PageItemCs pageItem = new PageItemCs ();
		pageItem.Type = 8;
		pageItem.SetItemNum (value);
		List<PageItemCs> pageItems = new List<PageItemCs> ();
		pageItems.Add (pageItem);
		ShowGoodsManager.SP.SetShowItems (pageItems);
	}
	
	/////////////////////////////////////7天登陆
	public void getActivitySevenByUcode(LitJson.JsonData jsonData) {
		SevenDayManager.SP.getActivitySevenByUcode (jsonData);
	}
	
	//七天目标领取
	public void getActivityTargetGift(LitJson.JsonData jsonData) {
		SevenDayManager.SP.getActivityTargetGift (jsonData);
		
	}
		
	//七天登陆领取
	public void getLoginGift(LitJson.JsonData jsonData) {
		SevenDayManager.SP.getLoginGift (jsonData);
	}
	public void getChargeGift(LitJson.JsonData jsonData) {
		SevenDayManager.SP.getChargeGift (jsonData);
	}
	
	//七天目标领取――通过编号
	public void getActivitySevenTarget(LitJson.JsonData jsonData) {
		SevenDayManager.SP.getActivitySevenTarget (jsonData);
	}
	

}
