/*
 * Builds the client's requests to the game server and hands each one to GameAppCs.SP.SendHttpMsg
 * with a command name. Each method writes a small JSON object with LitJson's JsonWriter into a
 * StringBuilder, most often keyed by the current player's ucode from CacheManager. Most requests
 * go to registerHttpServicePath. Login, registration, server-list, version and download-path
 * requests go to routes under serverBeginPath, and store receipts go to routes under
 * serverPathIAP. Many methods first write client-side flags or values into other singletons
 * (FightManager, FriendManager, DnaCache, CacheManager, SevenDayManager), so those values are
 * stored before the request leaves. The buy-explore and single-button methods put their request
 * text and localized strings into a fixed-order ArrayList for the popForForma dialog instead of
 * sending anything.
 */
using System.Collections;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Has no instance fields: every method reads or writes state held by other singletons, and the one
/// shared instance is reached through SP.
/// </summary>
public class HttpSendManager
{
	//消费
	public void SendBuyPlane(int currencytype = 0)
	{
		// Every request body is built the same way: open an object, write name/value pairs, close
		// it, then take sb.ToString(). The string is read only after WriteObjectEnd so that the
		// closing brace is already in the buffer.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();

		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WritePropertyName("currencytype");
		// currencytype is turned into a string, so the default call sends "currencytype":"0"
		// rather than the number 0.
		writer.Write(""+currencytype);

		writer.WriteObjectEnd();
		string json = sb.ToString();

		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.buyPlane", json, true, false, string.Empty);
	}
	public void SendStartBulid(int id,int code)
	{
		// With id 3 and code 12 the body is {"bulidingid":"3","ucode":…,"bulidingcode":"12"}; both
		// ints are sent as JSON strings by appending "".
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("bulidingid");
		writer.Write(id+"");
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("bulidingcode");
		writer.Write(code+"");
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.startBulid", json, true, false, string.Empty);
	}
	//钻石改变建筑状态
	public void SendQucickDoBuliding(int id ,int diamond)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("bulidingid");
		writer.Write(id+"");
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("diamond");
		// diamond is written as an int, so it goes out as a JSON number while bulidingid is a
		// string; e.g. id 5, diamond 20 gives {"bulidingid":"5","ucode":…,"diamond":20}.
		writer.Write(diamond);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.qucickDoBuliding",json,true,false,string.Empty);
	}
	//刷新装备
	public void SendRefleshequip()
	{
		// A getCurrentSec request with an empty body is sent first, so it goes out ahead of the
		// equipment refresh built below.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty, true, false, string.Empty);

		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WritePropertyName("buyType");
		// buyType and newGuide are fixed string values on this path; the caller cannot change
		// them.
		writer.Write("-1");
		
		writer.WritePropertyName("newGuide");
		writer.Write("0");
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.refleshequip", json, true, false, string.Empty);	
	}
	//结束稻草
	public void SendEndBulid(int id)
	{
		// SendEndBulid, SendDestoryBulid and SendCollectCoin build the same two-field body
		// {"bulidingid":"<id>","ucode":…} and differ only in the command name they send.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("bulidingid");
		writer.Write(id+"");
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.endBulid",json,true,false,string.Empty);
	}
	//销毁建筑
	public void SendDestoryBulid(int id)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("bulidingid");
		writer.Write(id+"");
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.destoryBulid",json,true,false,string.Empty);
	}
	//收集钱
	public void SendCollectCoin(int id)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("bulidingid");
		writer.Write(id+"");
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.collectCoin",json,true,false,string.Empty);
	}
	//进入探索
	public void SendGoExpore()
	{
		// The body holds only ucode; which chapter comes back is left entirely to the
		// getChaptercodeByUcode command.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ExploreAction.getChaptercodeByUcode",json,true,false,string.Empty);
	}
	//开始战斗FightAction.discoverInfo
	public void SendStartBattle(int progress,int instanceid,int carbonopen)
	{
		// This older overload stores progress, instanceid and carbonopen in
		// FightManager.SP.httpCmd before sending and leaves PvpBattleValue untouched, unlike the
		// guancode overload below.
		FightManager.SP.httpCmd["progress"] = progress;
		FightManager.SP.httpCmd["instanceid"] = instanceid;
		FightManager.SP.httpCmd["carbonopen"] = carbonopen;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("progress");
		writer.Write(""+progress);
		
		writer.WritePropertyName("instanceid");
		writer.Write(""+instanceid);
		writer.WritePropertyName("carbonopen");
		writer.Write(""+carbonopen);
        writer.WriteObjectEnd();
		string json = sb.ToString();
		
		// This overload sends FightAction.discoverInfo, whereas the four-argument overload sends
		// FightAction.discoverBattle with the extra guancode field.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.discoverInfo",json,true,false,string.Empty);
	}
	//新版开始战斗 guancode为发起战斗的副本选择界面传过来的关卡Code
	public void SendStartBattle(int progress, int instanceid, int carbonopen, int guancode)
	{
		// Only the x component of PvpBattleValue is reset to 0 here; y keeps whatever value it
		// already had.
		FightManager.SP.PvpBattleValue.x = 0;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();

		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WritePropertyName("progress");
		writer.Write("" + progress);

		writer.WritePropertyName("instanceid");
		writer.Write("" + instanceid);
		writer.WritePropertyName("carbonopen");
		writer.Write("" + carbonopen);
		// guancode is sent as a string here, while SendGuideBattle writes its guancode as a JSON
		// number.
		writer.WritePropertyName("guancode");
		writer.Write("" + guancode);
		writer.WriteObjectEnd();
		string json = sb.ToString();

		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.discoverBattle", json, true, false, string.Empty);
	}
	//pvp战斗
	public void SendPvpBattle(string enemyucode,int _i)
	{
		// The caller's _i becomes PvpBattleValue.x and the opponent's ucode is kept in
		// FightManager.enemyucode; both are stored before the request is sent.
		FightManager.SP.PvpBattleValue.x = _i;
		FightManager.SP.enemyucode = enemyucode;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("enemyucode");
		writer.Write(enemyucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.pvpBattle",json,true,false,string.Empty);
	}
	
	//引导战斗
	public void SendGuideBattle(int _guanCode)
	{
		// Sets PvpBattleValue.x to 0, the same value the discoverBattle overload uses.
		FightManager.SP.PvpBattleValue.x = 0;
        StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("guancode");
		// _guanCode is written as an int, so it goes out as a JSON number.
		writer.Write(_guanCode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.guideBattle",json,true,false,string.Empty);
	}
	
	public void SendPvpUser(string enemyucode)//与用户战斗
	{
		// Sets PvpBattleValue.x to 2; the other battle senders set 0, the caller's _i, or -1
		// (SendsurviveFight).
		FightManager.SP.PvpBattleValue.x = 2;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("enemyucode");
		writer.Write(enemyucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.pvpWithUser", json, true, false, string.Empty);
	}

	//扫荡战斗
	public void SendSweepBattle(int instancecode)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("instancecode");
		// instancecode is written as a JSON number; the body carries no count or other options.
		writer.Write(instancecode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.sweepFight",json,true,false,string.Empty);
	}
	//查询跳过次数
	public void SkipBattleTime()
	{
		// SkipBattleTime and reduceOneSkipTimes send the same one-field body {"ucode":…} and
		// differ only in their command strings.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		string json = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "  RoleAction.getSkipTimes",json,true,false,string.Empty);
	}
	public void reduceOneSkipTimes()
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		string json = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "  RoleAction.reduceOneSkipTimes ",json,true,false,string.Empty);
	}


	/// <summary>
	/// Created once by the static initializer; SP always returns this same object. The class still
	/// has a public default constructor, but since it holds no state of its own, any other instance
	/// behaves the same way.
	/// </summary>
	private static HttpSendManager manager = new HttpSendManager();
	public static HttpSendManager SP
	{
		get
		{
			return manager; 
		}
	}

	/// <summary>
	/// With en false, only ucode is sent, to queryTaskActive. With en true, a "type" field holding
	/// idx as a string is added and the request goes to addTaskActive, e.g. activeTaskInfo(true)
	/// sends {"ucode":…,"type":"1"}.
	/// </summary>
	public void activeTaskInfo(bool en,int idx = 1)//增加活跃度
	{
		UnityEngine.Debug.Log("查询或增加活跃度");
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		if(en)
		{
			writer.WritePropertyName("type");
			writer.Write(""+idx);
		}

		writer.WriteObjectEnd();
		string json = sb.ToString();
		// The same en flag decides both the body shape above and the command here, so the two
		// always match.
		if(en)
		{
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.addTaskActive", json, true, false, string.Empty);
		}
		else
		{
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.queryTaskActive", json, true, false, string.Empty);
		}

	}
	


	public void addTaskProcess(int taskcode,string num)
	{
		// taskcode is turned into a string, and num is passed through as given, so "process"
		// carries whatever text the caller formatted.
		UnityEngine.Debug.Log("增加任务进度....");
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("taskcode");
		writer.Write(""+taskcode);
		
		writer.WritePropertyName("process");
		writer.Write(num);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.addTaskProcess", json, true, false, string.Empty);
	}

	public void randomTask(int _isAll)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WritePropertyName("isAll");
		// _isAll is sent as a string, e.g. 1 becomes "isAll":"1".
		writer.Write(""+_isAll);

		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.randomTask", json, true, false, string.Empty);
	}

	public void getExploreNum(bool isClick = true)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		// The caller's isClick goes into the fourth SendHttpMsg argument, where most methods here
		// pass true.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getExploreNum", json, isClick, false, string.Empty);
	}

	public void GetCurrentDate(bool isClick = true)
	{
		// Sends no body; isClick is forwarded to the same argument slot as in getExploreNum.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentDate", string.Empty, isClick, false, string.Empty);
	}

	public void getCurrentSec(bool isClick = true)
	{
		// Same request as the fixed getCurrentSec calls used elsewhere, but here the fourth
		// argument comes from the caller.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty, isClick, false, string.Empty);
	}

	//{"cmd":"RoleAction.getRoleExp","ucode":"地址"}
	public void getRoleExp()
	{
		UnityEngine.Debug.Log("获取玩家等级和经验");
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		// Passes false in the fourth argument slot, unlike most requests built on ucode in this
		// class.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getRoleExp", json, false, false, string.Empty);
	}

	public void getDragonCode(int type)
	{
		// ToworldOrFriend.x is set to type before any check, so it changes even when no request is
		// sent (any type other than 1 or 2, or when there is no occupier).
		FriendManager.SP.ToworldOrFriend.x = type;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		if(type == 1)
		{
			// For type 1 the body carries the occupier's ucode from userVo.occupyucode, not the
			// player's own ucode, and is sent only when Isoccupy is non-zero.
			if(CacheManager.SP.userVo.Isoccupy != 0)
			{
				writer.WriteObjectStart();
				
				writer.WritePropertyName("ucode");
				writer.Write(CacheManager.SP.userVo.occupyucode);
				
				writer.WriteObjectEnd();
				string json = sb.ToString();
				
				GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.getDragonCode", json, true, false, string.Empty);
			}
		}
		else if(type == 2)
		{
			// For type 2 the occupier comes from TradeWorldManager's occupyVo instead, with the
			// same non-zero check before anything is written.
			if(TradeWorldManager.SP.occupyVo.isoccupy != 0)
			{
				writer.WriteObjectStart();
				
				writer.WritePropertyName("ucode");
				writer.Write(TradeWorldManager.SP.occupyVo.occupyucode);
				
				writer.WriteObjectEnd();
				string json = sb.ToString();
				
				GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.getDragonCode", json, true, false, string.Empty);
			}
		}
	}


	public void sendBuyExpore()
	{
		// The popForForma dialog reads this list by position, and both branches fill exactly seven
		// entries: a mode letter, command, request body, message, first button, second button and
		// a tag.
		ArrayList list = new ArrayList();

		string localP = GameAppCs.SP.GetLocalizeStr();
		// A positive ChargeExpCount gives the two-button "d" dialog that carries a ready
		// buyExplorenum request; zero or a negative count gives the one-button "s" notice.
		if(CacheManager.SP.userVo.ChargeExpCount > 0)
		{
			list.Add("d");
			list.Add("RoleAction.buyExplorenum");
			string buystr = string.Empty;
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter(sb);
			// The buy request is only built and stored in the list, not sent here; it holds ucode
			// and the fixed type "2".
			writer.WriteObjectStart();
			
			writer.WritePropertyName("ucode");
			writer.Write(CacheManager.SP.userVo.ucode);

			writer.WritePropertyName("type");
			writer.Write("2");

			writer.WriteObjectEnd();
			buystr = sb.ToString();
			list.Add(buystr);

			
			
			// Each text is looked up by joining the locale prefix from GetLocalizeStr with a
			// numeric key, so each key must exist for the current locale.
			string str = CacheManager.languageConfigMap[localP + "5280"].Desc;
			string yes = CacheManager.languageConfigMap[localP + "5278"].Desc;
			string no = CacheManager.languageConfigMap[localP +  "5279"].Desc;
			list.Add(str);
			list.Add(yes);
			list.Add(no);
			// The tag "chargeExplore" fills the seventh slot; BuyExporeDirect puts "powerNone"
			// there.
			list.Add("chargeExplore");
		}
		else
		{
			// Command, body, second button and tag are null so that the "s" layout still has seven
			// positions.
			list.Add("s");
			list.Add(null);
			list.Add(null);
			string str = CacheManager.languageConfigMap[localP + "5281"].Desc;
			list.Add(str);
			string no = CacheManager.languageConfigMap[localP + "5181"].Desc;
			list.Add(no);
			list.Add(null);
			list.Add(null);
		}
		
		// Always goes through ShowUIByName2, even if a popForForma is already loaded;
		// BuyExporeDirect and SinglePop reuse an existing one instead.
		GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, (int)popForForma.popFormaType.POFT_Cir, true, list);
	}

	public void BuyExporeDirect()
	{

		
		// Builds the same seven-entry list as sendBuyExpore, apart from the "powerNone" tag, and
		// then reuses an open dialog when there is one.
		ArrayList list = new ArrayList();
		
		string localP = GameAppCs.SP.GetLocalizeStr();
		if(CacheManager.SP.userVo.ChargeExpCount > 0)
		{
			list.Add("d");
			list.Add("RoleAction.buyExplorenum");
			string buystr = string.Empty;
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteObjectStart();
			
			writer.WritePropertyName("ucode");
			writer.Write(CacheManager.SP.userVo.ucode);
			
			writer.WritePropertyName("type");
			writer.Write("2");
			
			writer.WriteObjectEnd();
			buystr = sb.ToString();
			list.Add(buystr);
			
			
			
			string str = CacheManager.languageConfigMap[localP + "5280"].Desc;
			string yes = CacheManager.languageConfigMap[localP + "5278"].Desc;
			string no = CacheManager.languageConfigMap[localP +  "5279"].Desc;
			list.Add(str);
			list.Add(yes);
			list.Add(no);
			list.Add("powerNone");
		}
		else
		{
			list.Add("s");
			list.Add(null);
			list.Add(null);
			string str = CacheManager.languageConfigMap[localP + "5281"].Desc;
			list.Add(str);
			string no = CacheManager.languageConfigMap[localP + "5181"].Desc;
			list.Add(no);
			list.Add(null);
			list.Add(null);
		}
		// When the dialog component already exists, its Data is replaced, Show() is called and its
		// GameObject is activated. Otherwise it is opened through ShowUIByName2 with the same
		// list.
		if(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) !=null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) as popForForma).Data = list;
			(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) as popForForma).Show();
			GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME).gameObject.SetActive(true);

		}
		else
		{
			GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, (int)popForForma.popFormaType.POFT_Cir, true, list);
		}
	
	}
	/// <summary>
	/// 显示单个按钮的提示框
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void SinglePop(string param)
	{
		// Same one-button "s" layout as the zero-count branch of sendBuyExpore, but the message is
		// the caller's param rather than a localized lookup.
		ArrayList list = new ArrayList();
		
		string localP = GameAppCs.SP.GetLocalizeStr();
		
		
		list.Add("s");
		list.Add(null);
		list.Add(null);
		list.Add(param);
		string no = CacheManager.languageConfigMap[localP + "5181"].Desc;
		list.Add(no);
		list.Add(null);
		list.Add(null);
	
		// On the reuse path this method sets Data and calls Show() but does not call
		// SetActive(true) itself, whereas BuyExporeDirect does.
		if(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) !=null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) as popForForma).Data = list;
			(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) as popForForma).Show();
		}
		else
		{
			GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, (int)popForForma.popFormaType.POFT_Cir, true, list);
		}
	}
	//IOS提交服务器
	public void SendIOSShoping(string amount,int areaid,string productname,string productId,string receipt,string recodId)
	{
		// isChargingOrFirstLoading is set and protocolBack is made active before the receipt is
		// sent; the activeSelf check avoids calling SetActive when it is already on.
		GameAppCs.SP.isChargingOrFirstLoading = true;
		if(!GameAppCs.SP.protocolBack.activeSelf)
		{
			GameAppCs.SP.protocolBack.SetActive(true);
		}
		
		// This route is joined to serverPathIAP below, not to registerHttpServicePath.
		string str = "/ios_order/post";
		
		string json;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("roleName");
		writer.Write(CacheManager.SP.userVo.Rolename);

		writer.WritePropertyName("amount");
		writer.Write(amount);

		writer.WritePropertyName("areaId");
		// areaid is sent as a string through ToString(), e.g. 7 becomes "7".
		writer.Write(areaid.ToString());


		writer.WritePropertyName("productName");
		writer.Write(productname);

		writer.WritePropertyName("productId");
		writer.Write(productId);

		writer.WritePropertyName("receipt");
		writer.Write(receipt);

		writer.WritePropertyName("recordID");
		writer.Write(recodId);


		writer.WriteObjectEnd();
		json = sb.ToString();
		
		string localP = GameAppCs.SP.GetLocalizeStr();
		// Unlike the game requests, this passes false then true for the two flag arguments and a
		// localized message as the last argument.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverPathIAP + str, "ios_order", json, false, true, CacheManager.languageConfigMap[localP + "15133"].Desc);
	}

	//提交服务器
	public void SendAndroidShoping(string recodId,string amount, int areaID, string productID, string token, string packageName, string googleOrderId)
	{
		// Sets the same charging flag and protocolBack object as SendIOSShoping before the order
		// is posted.
		GameAppCs.SP.isChargingOrFirstLoading = true;
		if(!GameAppCs.SP.protocolBack.activeSelf)
		{
			GameAppCs.SP.protocolBack.SetActive(true);
		}
		
		string str = "/android_order/post";

		
		string json;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);


		writer.WritePropertyName("amount");
		writer.Write(amount);
		
		writer.WritePropertyName("areaId");
		writer.Write(areaID.ToString());

		writer.WritePropertyName("roleName");

		writer.Write(CacheManager.SP.userVo.Rolename);
		
		writer.WritePropertyName("googleToken");
		writer.Write(token);
		
		writer.WritePropertyName("packageName");
		writer.Write(packageName);
		
		writer.WritePropertyName("productId");
		writer.Write(productID);
		
		writer.WritePropertyName("googleOrderId");
		writer.Write(googleOrderId);

		writer.WritePropertyName("recordID");
		writer.Write(recodId);
		
		writer.WritePropertyName("channel");
		// The pay channel becomes a fixed string: NDB sends "channel1", and LianHe or any other
		// value sends "channel0".
		switch(GameAppCs.SP.PAY_CHANNEL)
		{
		case PayChannel.LianHe:
			writer.Write("channel0");
			break;
		case PayChannel.NDB:
			writer.Write("channel1");
			break;
		default:
			writer.Write("channel0");
			break;
		}
	
		
		writer.WriteObjectEnd();
		json = sb.ToString();
		
		string localP = GameAppCs.SP.GetLocalizeStr();
		// Posted to serverPathIAP plus the Android route, with the same flags and localized
		// message as the iOS order.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverPathIAP + str, "android_order", json, false, true, CacheManager.languageConfigMap[localP + "15133"].Desc);
	}





	//请求基因

	public void SendGoDna(bool en = true)
	{
		// As in SendRefleshequip, a getCurrentSec request with an empty body goes out first.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty, true, false, string.Empty);	

		// isGoDirect is stored on DnaCache before the DNA data request is sent; it defaults to
		// true.
		DnaCache.SP.isGoDirect = en;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ProduceAction.getDnaandbookData", json, true, false, string.Empty);
	}

	public void sendLotteryDnabook(int type,int dnaType1,int dnaType2,int dnaType3)
	{
		string str = "ProduceAction.lotteryDnaBook";
		
		string json;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("type");
		// type and the three dnaType values are written as ints, so all four go out as JSON
		// numbers.
		writer.Write(type);

		writer.WritePropertyName("dnaType1");
		writer.Write(dnaType1);

		writer.WritePropertyName("dnaType2");
		writer.Write(dnaType2);

		writer.WritePropertyName("dnaType3");
		writer.Write(dnaType3);

		writer.WriteObjectEnd();
		json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, str, json, true, false, string.Empty);

	}

	//去好友
	public void GotoFriend(string curr_code)
	{
		// The blur effect on the 3D camera is turned off before the visit starts;
		// GetComponent<BlurEffect>() must find the component for this line to work.
		if(GameAppCs.SP != null)
		{
			GameAppCs.SP.CameraFor3D.gameObject.GetComponent<BlurEffect>().enabled = false;
		}
		// The friend's code is stored on FriendManager before the request, and nowVisitFriend is
		// taken from friendMap below.
		FriendManager.SP.friendUConde = curr_code;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("friendcode");
		writer.Write(curr_code);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		// friendMap is indexed with curr_code here and again in the last line, so the code must
		// already be a key in that map.
		FriendManager.SP.nowVisitFriend = FriendManager.SP.friendMap[curr_code];
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.refreshGame", json, true, false, string.Empty);
		
		
		
		// The move to the friend's home is started right after the refreshGame request is sent,
		// using the rolename from the friend's map entry.
		GameAppCs.SP.GotoFriendHome(curr_code,FriendManager.SP.friendMap[curr_code].rolename);
	}

	//取得服务器列表
	public void GetServerList()
	{
		// "IOS" is sent only when running on IPhonePlayer; every other runtime, the editor
		// included, reports "ANDROID".
		string platform = "ANDROID";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "IOS";
		}
		
		// Platform and APP_VERSION go into the query string, and the body is empty.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/area/areaGet?platform=" + platform + "&&version="+GameAppCs.APP_VERSION, "loginService.areaget",string.Empty, true,false, string.Empty);
	}

	//取得下载地址
	public void GetServerDownLoadPath()
	{
		
		// Only APP_VERSION goes into the query; there is no body and no platform.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/user/urls?version=" + GameAppCs.APP_VERSION, "urls.urls",string.Empty, true,false, string.Empty);
	}



	//注册
	public void Regist(string name, string pwd,string email,string phyId)
	{
		string platform = "ANDROID";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "IOS";
		}
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		// Registration sends name, pwd, email and phyId under the field names below, along with
		// the detected platform string.
		writer.WritePropertyName("loginName");
		writer.Write(name);
		
		writer.WritePropertyName("password");
		writer.Write(pwd);

		writer.WritePropertyName("platform");
		writer.Write(platform);

		writer.WritePropertyName("mail");
		writer.Write(email);

		writer.WritePropertyName("phyI");
		writer.Write(phyId);
		
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		// Registration goes to serverBeginPath plus "/login/register", like the other
		// login-service routes.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/register", "loginService.register",json, true, false, string.Empty);
	}


	//创建角色
	public void CreateRole(string userId, string areaId, string roleName, string roleType,string language)
	{
		
		// Every field is passed through as the caller's string, including areaId and roletype;
		// nothing here reads userVo.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("userId");
		writer.Write(userId);
		
		writer.WritePropertyName("areaId");
		writer.Write(areaId);
		
		writer.WritePropertyName("rolename");
		writer.Write(roleName);
		
		
		writer.WritePropertyName("roletype");
		writer.Write(roleType);
		
		writer.WritePropertyName("language");
		writer.Write(language);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();

		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.createRole", json,true, false, string.Empty);
	}

	//登陆
	public void UserLogin(string userName, string pwd)
	{		
		string platform = "ANDROID";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "IOS";
		}
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("loginName");
		writer.Write(userName);
		// The login name is copied into userVo.Count at the moment the request is built, before
		// any answer from the server.
		CacheManager.SP.userVo.Count = userName;
		writer.WritePropertyName("password");
		writer.Write(pwd);
		
		writer.WritePropertyName("platform");
		writer.Write(platform);
		
		writer.WritePropertyName("areaId");
		// areaId comes from the server chosen earlier in GameAppCs.SP.myServer, so that must be
		// set before logging in.
		writer.Write(GameAppCs.SP.myServer.code);

		writer.WritePropertyName("isSpecial");
		// ForceLogin becomes the string "1" when true and "0" when false.
		writer.Write((GameAppCs.SP.ForceLogin ? 1 : 0).ToString());

		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/user/userLogin", "loginService.userLogin",json, true, false, string.Empty);
	}

	//当用户发生其他地方登陆时,检测轮询的时候
	public void SendCheckUcode()
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("userId");
		// Uses userVo.id and the selected server's code rather than ucode.
		writer.Write(CacheManager.SP.userVo.id);
		
		writer.WritePropertyName("areaId");
		writer.Write(GameAppCs.SP.myServer.code);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.checkUcode", json,true, false, string.Empty);
	}

	//发送快速登陆
	public void QuickUserLogin(string phyId)
	{		
		// Same platform, areaId and isSpecial fields as UserLogin, but phyId takes the place of
		// the name and password.
		string platform = "ANDROID";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "IOS";
		}
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("phyId");
		writer.Write(phyId);
		
		writer.WritePropertyName("platform");
		writer.Write(platform);
		
		writer.WritePropertyName("areaId");
		writer.Write(GameAppCs.SP.myServer.code);
		
		writer.WritePropertyName("isSpecial");
		writer.Write((GameAppCs.SP.ForceLogin ? 1 : 0).ToString());
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/user/quickLogin", "loginService.quickLogin",json, true, false, string.Empty);
	}

	public void GetNowAppVersion()
	{
		string platform = "ANDROID";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "IOS";
		}

		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		// Platform and APP_VERSION go in the JSON body here, not in the query string as in
		// GetServerList.
		writer.WritePropertyName("platform");
		writer.Write(platform);
		
		
		writer.WritePropertyName("version");
		writer.Write(GameAppCs.APP_VERSION);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/version/getVersion", "loginService.getVersion",json,true,false,string.Empty);
	}

	/// <summary>
	/// 抢夺
	/// </summary>
	public void robTarget(string tarUcode)
	{

		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		// The body pairs the player's own ucode with the target's code under "tarUcode".
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		
		writer.WritePropertyName("tarUcode");
		writer.Write(tarUcode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TerritoryAction.rodTarget",json,true,false,string.Empty);
	}
	//PVP 获取领地列表
	public void getPvpList()
	{
		string cmd = "FightAction.getPVPList";
		
		string json ;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		
		writer.WriteObjectEnd();
		json = sb.ToString();
		
		// Three requests go out in order: the PVP list, a fixed getCurrentSec, and then a date
		// request.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmd, json, true, false, string.Empty);
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty, true, false, string.Empty);
		// Goes through SP with isClick false, so the date request uses false in the slot where the
		// two requests above pass true.
		SP.GetCurrentDate(false);
	}

	//PVP 复仇
	public void Revenge(string userCode,string logCode)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		// The ucode field is filled from the userCode argument rather than from userVo, so the
		// caller chooses whose code is sent.
		writer.Write(userCode);
		
		writer.WritePropertyName("logCode");
		writer.Write(logCode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TerritoryAction.revenge", json, true, false, string.Empty);
	}
	//PVP 获取租金
	public void TerrGetMoney(string userCode)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		// Also takes ucode from the argument; TerrGetMoneyHelpOccupy builds the same body and
		// differs only in its command.
		writer.WritePropertyName("ucode");
		writer.Write(userCode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();

		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TerritoryAction.subagentSelfmoney", json, true, false, string.Empty);
	}

	public void TerrGetMoneyHelpOccupy(string userCode)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(userCode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TerritoryAction.subagentmoney", json, true, false, string.Empty);
	}

	
	//公告
	public void GetNotice()
	{
		string platform = "ANDROID";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "IOS";
		}

		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("platform");
		writer.Write(platform);

		writer.WritePropertyName("language");
		// The language field is the string form of FontManager.SP.nowLanguageType, and the body
		// holds no ucode.
		writer.Write(""+FontManager.SP.nowLanguageType);
		writer.WriteObjectEnd();
		string json = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "DRegisterAction.getNotice", json,true,false,string.Empty);
	}

	//轮询在线礼包
	public void GetOnlineRewardMessage()
	{
		
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getOnlineMessage",msg,true,false,string.Empty);
	}
	
	public void SendAddEvaluate()
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.addEvaluate", msg, true,false,string.Empty);
	}
	public void SendGetEvaluate()
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getEvaluate", msg, true,false,string.Empty);
	}
	

	public void SendOfficialactive()		//获得比赛相关信息
	{			
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		writer.WritePropertyName("rankingid");
		// rankingid is the fixed string "4", and together with the language it forms the whole
		// body; no ucode is sent.
		writer.Write("4");
		writer.WritePropertyName("language");
		writer.Write(""+FontManager.SP.nowLanguageType);
		writer.WriteObjectEnd();
		string msg = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.showofficialactive", msg, true, false,string.Empty);
	}

	//请求广告轮播
	public void SendGetAdsWards()
	{
		
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getAdsWards", msg, true,false,string.Empty);
	}

	public void SendUpdateProp(int id)
	{
		
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();

		// propid is the only field, written as a JSON number, with no ucode.
		writer.WritePropertyName("propid");
		writer.Write(id);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.updatePropFresh",json,true,false,string.Empty);

	}

	public void SendsetTeamOrder(int battledragonid, int order)
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("battledragonid");
		// battledragonid goes out as a JSON number and battleorder as a string, e.g. (10, 2) gives
		// {"ucode":…,"battledragonid":10,"battleorder":"2"}.
		writer.Write(battledragonid);
		
		writer.WritePropertyName("battleorder");
		writer.Write(""+order);

		writer.WriteObjectEnd();
		string json = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.setteam",json,true,false,string.Empty);
	}

		/// <summary>
		///发送两个巨龙阵列的交换
		/// </summary>
		/// <param name="battledragonid">Battledragonid.</param>
		/// <param name="order">Order.</param>
	public void SendsetTeamOrder_At_Pos(int battledragonid, int order,int battledragonid1 , int battleorder1)
	{
				
				StringBuilder sb = new StringBuilder();
				JsonWriter writer = new JsonWriter(sb);
				writer.WriteObjectStart();
				
				writer.WritePropertyName("ucode");
				writer.Write(CacheManager.SP.userVo.ucode);
				
				// Suffix 0 and 1 mark the two dragons being swapped. battleorder0 is written as a
				// string and battleorder1 as a number, so (10,2,11,3) gives
				// …"battleorder0":"2",…"battleorder1":3.
				writer.WritePropertyName("battledragonid0");
				writer.Write(battledragonid);
				
				writer.WritePropertyName("battleorder0");
				writer.Write(""+order);

				writer.WritePropertyName("battledragonid1");
				writer.Write(battledragonid1);
				
				writer.WritePropertyName("battleorder1");
				writer.Write(battleorder1);
				
				writer.WriteObjectEnd();
				string json = sb.ToString();
				GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.setteamEx",json,true,false,string.Empty);
	}

	public void SendSetCaptain(int battledragonid)
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("battledragonid");
		writer.Write(battledragonid);
		
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "FightAction.setcaptain",json,true,false,string.Empty);

	}

	//获取生存战场
	public void SendGetSurvive()
	{
		// Replaces the whole PvpBattleValue with (0,0), clearing y as well, whereas the other
		// battle senders change only x.
		FightManager.SP.PvpBattleValue = new Vector2(0, 0);
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.getSurvive", msg, true,false,string.Empty);
	}
	//增加生存战场的出战龙
	public void SendaddSurviveDragons(string dragonIds_All)
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WritePropertyName("dragonIds");
		// dragonIds_All is sent as one string exactly as given; the caller must join the ids into
		// whatever form the command expects.
		writer.Write(dragonIds_All);

		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.addSurviveDragons", msg, true,false,string.Empty);
	}

/// <summary>
	/// 生存战场出战分配位置
	/// </summary>
	/// <param name="surviveBattleId">Survive battle id.</param>
	/// <param name="order">Order.</param>
	public void SendSurvivesetTeamOrder(string surviveBattleId,int order)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("id");
		// The survive battle id goes out as a string and order as a JSON number.
		writer.Write(surviveBattleId);

		writer.WritePropertyName("order");
		writer.Write(order);
		
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.setTeamOrder", msg, true,false,string.Empty);

	}
	//开始生存战场的战斗
	public void SendsurviveFight()
	{
		// Sets PvpBattleValue.x to -1, a value no other sender in this class uses.
		FightManager.SP.PvpBattleValue.x = -1;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.surviveFight", msg, true,false,string.Empty);
	}

	public void SendgetSurviveFightGift()
	{
		
		// SendgetSurviveFightGift and SendSurviveFightMark each send only ucode, to
		// getSurviveFightGift and fightFailBalance respectively.
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.getSurviveFightGift", msg, true,false,string.Empty);
	}

	public void SendSurviveFightMark()
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.fightFailBalance", msg, true,false,string.Empty);
		
	}

	
	public void SendSurviveGetRewardCodes()
	{
		
		// Sends an empty body, so the giftCodes request carries no ucode.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "SurviveAction.giftCodes", string.Empty, true,false,string.Empty);
		
	}


	//快捷使用
	public void SendIsUpdateDragon(BattledragonVo vo)
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("battledragonid");
		// battledragonid is read from vo and sent as a string, so vo must not be null;
		// SendUpdateDragon builds the identical body for the Upgrade command.
		writer.Write(vo.battledragonid.ToString());
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.isUpgrade",json,true,false,string.Empty);
	}
	public void SendUpdateDragon(BattledragonVo vo)
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("battledragonid");
		writer.Write(vo.battledragonid.ToString());
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.Upgrade",json,true,false,string.Empty);
	}
	public void SendBindEquip(int battledragonid,EquipVo selectVo,int Configtype)
	{
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("battledragonid");
		writer.Write(""+battledragonid);
		
		
		
		writer.WritePropertyName("equiparr");
		// equiparr is an array that always holds exactly one object, e.g. equipid 8 and Configtype
		// 2 give "equiparr":[{"isbind":"0","equipid":"8","slot_order":"2"}].
		writer.WriteArrayStart();
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("isbind");
		writer.Write("0");

		writer.WritePropertyName("equipid");
		writer.Write(""+selectVo.equipid);

		writer.WritePropertyName("slot_order");
		writer.Write(""+Configtype);

		writer.WriteObjectEnd();
		writer.WriteArrayEnd();
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.bindequip",json,true,false,string.Empty);
	}


	//前往军团
	public void SendGotoArmy(bool en = true)
	{

		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("type");
		// type and from are both the fixed string "2"; en does not change the body.
		writer.Write("2");

		writer.WritePropertyName("from");
		writer.Write("2");
		
		writer.WriteObjectEnd();
		string json = sb.ToString();

		// showOpenArmy is stored after the body is built but before the getPackage request is
		// sent.
		CacheManager.SP.showOpenArmy = en;
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage",json,true,false,string.Empty);
	}


	public void SendGetSevenDayActivity(bool en)
	{
		// shouldShow is stored on SevenDayManager before the seven-day request goes out.
		SevenDayManager.SP.shouldShow = en;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivitySevenAction.getActivitySevenByUcode", msg, true,false,string.Empty);
	}
	/// <summary>
	/// 领取任务七天活动目标基金奖励
	/// </summary>
	/// <param name="dayIndex">Day index.</param>
	/// <param name="taskOrder">Task order.</param>
	public void SendGetSeven_XDayGift(int  dayIndex,int taskOrder)
	{

		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);

		writer.WritePropertyName("dayNum");
		// dayNum and orderNum are written as ints, so both go out as JSON numbers.
		writer.Write(dayIndex);

		writer.WritePropertyName("orderNum");
		writer.Write(taskOrder);
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivitySevenAction.getActivityTargetGift", msg, true,false,string.Empty);
	}


	//领取一天的登录礼包
	public void SendgetLoginGift(int dayIndex)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		// The login-gift, charge-gift and day-target requests each send ucode plus dayNum as a
		// number and differ only in command.
		writer.WritePropertyName("dayNum");
		writer.Write(dayIndex);
		
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivitySevenAction.getLoginGift", msg, true,false,string.Empty);

	}

	//领取一天的充值礼包
	public void SendgetChargeGift(int dayIndex)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("dayNum");
		writer.Write(dayIndex);
		
		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivitySevenAction.getChargeGift", msg, true,false,string.Empty);
	}


	//更新这一天的用户信息结构
	public void SendGetSeven_XDayTaskState(int dayIndex)
	{

		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string msg = string.Empty;
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WritePropertyName("dayNum");
		writer.Write(dayIndex);

		writer.WriteObjectEnd();
		msg = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivitySevenAction.getActivitySevenTarget", msg, true,false,string.Empty);
	}

	/// <summary>
	/// 获取勋章信息
	/// </summary>
	/// <param name="en">If set to <c>true</c>.</param>
	public void SendGetMedalList(bool en)
	{
		// needShowMedal is stored before either request is sent.
		CacheManager.SP.needShowMedal = en;
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		
		writer.WriteObjectEnd();
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getmedallist", json, true,false,string.Empty);
		// The getCurrentSec request here follows the medal request, whereas SendRefleshequip and
		// SendGoDna send it first.
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty, true,false,string.Empty);	
	}
	
}
