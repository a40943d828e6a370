/*
 * Keeps the logged-in user's friend state on the client and trades it with the server over HTTP.
 * Each request method builds a small JSON object with LitJson and passes it to
 * GameAppCs.SP.SendHttpMsg under an action name; all of them except findFriends include the user's
 * ucode from CacheManager. The handler methods take the server's JsonData replies and move entries
 * between four dictionaries: friends, search results, incoming requests and the blacklist. Most
 * handlers then ask the FriendUI window to redraw if it exists. All of this state is shared
 * through the one instance returned by SP, and three helpers at the end open the popForForma
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class FriendManager
{

	//数据
	public Dictionary<string,FriendVo> friendMap=new Dictionary<string, FriendVo>();//玩家好友
	/// <summary>
	/// Holds search results keyed by frienducode. OnSearchRadomRole clears it whenever an array
	/// reply arrives, so it only ever holds the latest page.
	/// </summary>
	public Dictionary<string,FriendVo> friendAddMap=new Dictionary<string, FriendVo>();//搜索 按默认或名字搜索
	/// <summary>
	/// Pending requests, mostly keyed by rolecode. rejetUsers answers every entry and then empties
	/// it.
	/// </summary>
	public Dictionary<string,FriendVo> friendRequestMap=new Dictionary<string, FriendVo>();//请求玩家
	/// <summary>
	/// Entries whose invade is "2" in loadFriend or ShowFriend, plus players added by the rubbish
	/// handlers.
	/// </summary>
	public Dictionary<string,FriendVo> blackMap=new Dictionary<string, FriendVo>();//黑名单玩家

	public FriendVo nowVisitFriend;

	/// <summary>
	/// OnAddfriend sets this to false once BubbleManager's friendCount reaches zero.
	/// </summary>
	public bool isHaveRequest=false;
	public string friendUConde;
	public Vector2 ToworldOrFriend=new Vector2(0,0);

	/// <summary>
	/// The name search sends this as a string. OnSearchRadomRole increments it after a full reply
	/// and resets it to 1 otherwise.
	/// </summary>
	public int page=1;

	/// <summary>
	/// Created once when the class is first used. SP returns this same instance, so every caller
	/// shares the same maps.
	/// </summary>
	private static FriendManager manager=new FriendManager();
	
	public static FriendManager SP{
		get{
			return manager;
		}
	}
	
	/// <summary>
	/// Builds a FriendVo from the four strings and stores it under ucode. When en is true it goes
	/// into friendMap, otherwise into friendRequestMap, and an entry with the same key is replaced.
	/// </summary>
	private void _addFriend(bool en,string names,string id,string code,string ucode){
		FriendVo vo = new FriendVo();
		vo.rolecode = code;
		vo.roleid = id;	
		vo.rolename = names;
		vo.ucode = ucode;
		if(en){
			if(!friendMap.ContainsKey(ucode)){
				friendMap.Add(ucode,vo);
			}else{
				friendMap[ucode]=vo;
			}
		}else{

			if(!friendRequestMap.ContainsKey(ucode)){
				friendRequestMap.Add(ucode,vo);
			}else{
				friendRequestMap[ucode]=vo;
			}
		}
	}
	/// <summary>
	/// Same as the overload above but stores an existing vo keyed by its rolecode. OnAddfriend uses
	/// this one.
	/// </summary>
	private void _addFriend(bool en,FriendVo _vo){
		if(en){
			if(!friendMap.ContainsKey(_vo.rolecode)){
				friendMap.Add(_vo.rolecode,_vo);
			}else{
				friendMap[_vo.rolecode]=_vo;
			}
		}else{
			
			if(!friendRequestMap.ContainsKey(_vo.rolecode)){
				friendRequestMap.Add(_vo.rolecode,_vo);
			}else{
				friendRequestMap[_vo.rolecode]=_vo;
			}
		}
	}
	/// <summary>
	/// Stores one search result in friendAddMap keyed by code, replacing any earlier entry with
	/// that code. OnSearchRadomRole passes the current user's own ucode as ucode.
	/// </summary>
	private void _addFriend(string names,string id,string code,string ucode, int parkingcount, int restcount, int level, int ranking, int roletype){
		FriendVo vo = new FriendVo();
		vo.rolecode = code;
		vo.roleid = id;	
		vo.rolename = names;
		vo.ucode = ucode;
		vo.parkingcount = parkingcount;
		vo.restcount = restcount;
		vo.level = level;
		vo.ranking = ranking;
		vo.roletype = roletype;
			if(!friendAddMap.ContainsKey(code)){
				friendAddMap.Add(code,vo);
			}else{
				friendAddMap[code]=vo;
			}
	}
	/// <summary>
	/// Removes by key from friendMap when en is true, otherwise from friendRequestMap. A missing
	/// key does nothing.
	/// </summary>
	private void _delFriend(bool en,string ucode){
		if(en){
			if(friendMap.ContainsKey(ucode)){
				friendMap.Remove(ucode);
			}
		}else{
			if(friendRequestMap.ContainsKey(ucode)){
				friendRequestMap.Remove(ucode);
			}
		}
	}
	/// <summary>
	/// idx picks the map: 1 friends, 2 search results, 3 requests, 4 blacklist. Any other value
	/// removes nothing.
	/// </summary>
	private void _delFriend(int idx,string ucode){

		switch (idx) {
		case 1:
			if (friendMap.ContainsKey (ucode)) {
				friendMap.Remove (ucode);
			}
			break;
		case 2:
			if (friendAddMap.ContainsKey (ucode)) {
				friendAddMap.Remove (ucode);
			}
			break;
		case 3:
			if (friendRequestMap.ContainsKey (ucode)) {
				friendRequestMap.Remove (ucode);
			}
			break;
		case 4:
			if(blackMap.ContainsKey(ucode)){
				blackMap.Remove(ucode);
			}
			break;
		}
	}
		
	
	/// <summary>
	/// With en true only ucode goes to searchRadomRole. With en false it sends rolename, ucode and
	/// the current page as text (page 2 is sent as "2") to searchFriendByRoleName.
	/// </summary>
	public void requestFriends(bool en,string names){
		Debug.Log("torsavel:请求随机玩家列表，随机或模糊查询");
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		
		if(en){
			writer.WritePropertyName ("ucode"); 
			writer.Write (CacheManager.SP.userVo.ucode);
			writer.WriteObjectEnd ();
			string json = sb.ToString();			
			GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,"EconAction.searchRadomRole",json,true);
		}else{
			writer.WritePropertyName ("rolename");
			writer.Write (names);
			writer.WritePropertyName ("ucode");
			writer.Write (CacheManager.SP.userVo.ucode);
			writer.WritePropertyName ("page");
			writer.Write (""+page);
			writer.WriteObjectEnd ();
			string json = sb.ToString();	
			GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,"EconAction.searchFriendByRoleName",json,true);
		}
		
	}

	//好友申请
	public void requestFriend(string _ucode){
		// Sends an apply request for the given ucode. invade is always "1" here, whereas the
		// accept/decline overload below varies it.
		Debug.Log("torsavel:申请加好友");
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("ucode"); 
		writer.Write (CacheManager.SP.userVo.ucode);
		writer.WritePropertyName ("frienducode");
		writer.Write (_ucode);
		writer.WritePropertyName ("invade");
		writer.Write ("1");
		writer.WriteObjectEnd ();

		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,"EconAction.applyFriend",json,true);
	}
	//好友申请返回
	public void requestFriend(string ucode,bool bConfirm){
		// Answers a request through addfriend, writing invade "1" when bConfirm is true and "0"
		// when it is false. OnAddfriend applies the reply to the local maps.
		Debug.Log("同意好友请求");
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("ucode"); 
		writer.Write (CacheManager.SP.userVo.ucode);
		writer.WritePropertyName ("frienducode");
		writer.Write (ucode);
		writer.WritePropertyName ("invade");
		writer.Write (bConfirm?"1":"0");
		writer.WriteObjectEnd ();
		
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,"EconAction.addfriend",json,true);

	}

	/// <summary>
	/// Only sends the request. friendMap changes in OnDeletefriend, not here.
	/// </summary>
	public void delFriend(string ucode){
		Debug.Log("删除好友");
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("ucode"); 
		writer.Write (CacheManager.SP.userVo.ucode);
		writer.WritePropertyName ("frienducode");
		writer.Write (ucode);
		writer.WriteObjectEnd ();
		
		string json = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,"EconAction.deletefriend",json,true);
		
	}

	//获取所有好友
	public void SendShowFriend(int UIType=0,bool isClick=true)
	{
		// Stored before sending so that ShowFriend can later decide what to refresh; only type 0
		// triggers a refresh there. isClick is passed through as the last SendHttpMsg argument,
		// where the other senders pass true.
		ShowUI_Type = UIType;
		Debug.Log ("torsavel:获取所有好友");
		StringBuilder sb = new StringBuilder ();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("ucode"); 
		writer.Write (CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd ();
		string json = sb.ToString ();
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath, "EconAction.showFriend", json, isClick);
	}

	/// <summary>
	/// The blacklist request sends the target as rubbishFrienducode. blackMap is only updated once
	/// onaddrubbishFriend receives the reply.
	/// </summary>
	public void SendAddrubbishFriend(string _ucode)
	{
		Debug.Log ("torsavel:好友加入黑名单");
		StringBuilder sb = new StringBuilder ();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("ucode"); 
		writer.Write (CacheManager.SP.userVo.ucode);
		writer.WritePropertyName ("rubbishFrienducode");
		writer.Write (_ucode);
		writer.WriteObjectEnd ();
		string json = sb.ToString ();
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath, "EconAction.addrubbishFriend", json, true);
	}

	//按角色名查找好友
	public void findFriends(string rolename){
		
		// Sends only rolename, with no ucode or page, to the same action that requestFriends uses
		// for its name search.
		Debug.Log("按角色名查找好友");
		StringBuilder sb = new StringBuilder ();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("rolename"); 
		writer.Write (rolename);
		writer.WriteObjectEnd ();
		string json = sb.ToString ();
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath, "EconAction.searchFriendByRoleName", json, true);
	}

	//拒绝玩家
	public void rejetUsers(bool en){
		
		// The loop only reads the map. Clearing happens after it ends, because changing a
		// Dictionary during foreach throws InvalidOperationException.
		foreach(string code in friendRequestMap.Keys){
			FriendVo vo=friendRequestMap[code];
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter (sb);
			writer.WriteObjectStart ();
			writer.WritePropertyName ("ucode");
			writer.Write (CacheManager.SP.userVo.ucode);
			writer.WritePropertyName ("frienducode");
			// The request's rolecode is sent as frienducode. en chooses invade "1" or "0" for
			// every pending request alike.
			writer.Write (vo.rolecode);
			writer.WritePropertyName ("invade");
			if(en){
				writer.Write ("1");
			}else{
				writer.Write ("0");
			}
			writer.WriteObjectEnd ();
			
			string json = sb.ToString();
			
			GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,"EconAction.addfriend",json,true);
		}
		int count=friendRequestMap.Count;
		// The map is emptied locally at once, without waiting for the server replies.
		friendRequestMap.Clear();
		
		// getUICs returns null when the window has not been created, so the redraw is skipped in
		// that case.
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}
	}

	public void SendRefreshFrindState()
	{
		// Sends only ucode to the RoleAction refreshFrindState action.
		Debug.Log ("torsavel:获取好友申请");
		StringBuilder sb = new StringBuilder ();
		JsonWriter writer = new JsonWriter (sb);
		writer.WriteObjectStart ();
		writer.WritePropertyName ("ucode"); 
		writer.Write (CacheManager.SP.userVo.ucode);
		writer.WriteObjectEnd ();
		string json = sb.ToString ();
		GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath, "RoleAction.refreshFrindState", json, true);
	}
	/// <summary>
	/// When set before a ShowFriend reply, ShowFriend replaces each known friend with a full
	/// FriendVo.Clone and refreshes an active FriendTradeUI. ShowFriend always resets this flag at
	/// its end.
	/// </summary>
	public bool isShowFriend=false;
	/// <summary>
	/// Set by ShowFriend when it counted entries but FriendUI did not exist, so the redraw can
	/// happen later.
	/// </summary>
	public bool isNeedUpdateFriend=false;
	public int ShowUI_Type=0;

	/// <summary>
	/// Sorts each entry by invade: "1" goes to friends, "0" to requests, "2" to the blacklist, and
	/// any other value is ignored. Existing keys are kept rather than overwritten.
	/// </summary>
	public void loadFriend(JsonData jsonData){
		for(int i=0;i<jsonData.Count;i++){
			FriendVo _vo=FriendVo.Clone(jsonData[i]);
			string invade=jsonData[i]["invade"].ToString();
			if(invade=="1"){
				if(!friendMap.ContainsKey(_vo.rolecode)){
					friendMap.Add(_vo.rolecode, _vo);
				}
			}else if(invade=="0"){
				if(!friendRequestMap.ContainsKey(_vo.rolecode)){
					friendRequestMap.Add(_vo.rolecode, _vo);
				}
			}else if(invade=="2"){
				if(!blackMap.ContainsKey(_vo.rolecode)){
					blackMap.Add(_vo.rolecode, _vo);
				}
			}
		}
		
	}


	/// <summary>
	/// Accepts either an array, where only the first element's id, code and name are read, or a
	/// single object, where the numeric fields are also parsed. int.Parse throws FormatException on
	/// non-numeric text. Only rolecode is used to remove the player from blackMap.
	/// </summary>
	public void ondelrubbishFriend(JsonData jsonData)
	{
		
		FriendVo _vo = new FriendVo ();
		if(jsonData.IsArray){
			
			JsonData json = jsonData [0];
			Debug.Log ("黑名单返回是数组");
			_vo.roleid = json ["friendid"].ToString ();
			_vo.rolecode = json ["frienducode"].ToString ();
			_vo.rolename = json ["rolename"].ToString ();

		}else{
			Debug.Log ("黑名单返回是一般jsonData");
			_vo.roleid = jsonData ["friendid"].ToString ();
			_vo.rolecode = jsonData ["frienducode"].ToString ();
			_vo.rolename = jsonData ["rolename"].ToString ();
			_vo.parkingcount = int.Parse (jsonData ["outparking_bind"].ToString());
			_vo.restcount = int.Parse (jsonData ["intparking_rest"].ToString());
			_vo.level = int.Parse (jsonData ["battlelevel"].ToString());
			_vo.ranking = int.Parse (jsonData ["ranking"].ToString());
			_vo.roletype = int.Parse (jsonData ["roletype"].ToString());
			
		}
		
		if (blackMap.ContainsKey (_vo.rolecode)) {
			blackMap.Remove (_vo.rolecode);
		}
		
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}
	}
	
	/// <summary>
	/// The else-if chain removes the player from the first map that holds it, checked in the order
	/// friends, search results, requests, so at most one map loses it. The player is then added to
	/// blackMap if absent, FriendUI is redrawn, and an open FriendInfo window is hidden.
	/// </summary>
	public void onaddrubbishFriend(JsonData jsonData)
	{
		FriendVo _vo = FriendVo.Clone_back (jsonData);
		if (friendMap.ContainsKey (_vo.rolecode)) {
			friendMap.Remove(_vo.rolecode);
		}else if (friendAddMap.ContainsKey (_vo.rolecode)) {
			friendAddMap.Remove(_vo.rolecode);
		} else if(friendRequestMap.ContainsKey (_vo.rolecode)) {
			friendRequestMap.Remove(_vo.rolecode);
		}
		
		if (!blackMap.ContainsKey (_vo.rolecode)) {
			blackMap.Add (_vo.rolecode, _vo);
		}
		
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}

		if(GameAppCs.SP.Ui2dManager.getUICs(FriendInfo.NAME)!=null && GameAppCs.SP.Ui2dManager.getUICs(FriendInfo.NAME).gameObject.activeSelf)
		{
			GameAppCs.SP.Ui2dManager.HidenUIByName2(FriendInfo.NAME);
		}
	}

	/// <summary>
	/// Does the same as onaddrubbishFriend but reads fields from array element 0 by hand. It does
	/// not hide FriendInfo.
	/// </summary>
	public void addaccuraterubbishFriend(JsonData jsonData)
	{
		FriendVo _vo = new FriendVo ();
		
		_vo.roleid = jsonData [0]["friendid"].ToString ();
		_vo.rolecode = jsonData [0]["frienducode"].ToString ();
		_vo.rolename = jsonData [0]["rolename"].ToString ();
		_vo.roletype = int.Parse (jsonData [0]["roletype"].ToString ());
		_vo.ranking = int.Parse (jsonData [0]["ranking"].ToString ());
		_vo.parkingcount = int.Parse (jsonData [0]["outparking_bind"].ToString ());
		_vo.restcount = int.Parse (jsonData [0]["intparking_rest"].ToString ());
		_vo.level = int.Parse (jsonData [0]["battlelevel"].ToString ());
		
		if(friendMap.ContainsKey(_vo.rolecode)){
			friendMap.Remove(_vo.rolecode);
		}else if (friendAddMap.ContainsKey (_vo.rolecode)) {
			friendAddMap.Remove(_vo.rolecode);
		} else if(friendRequestMap.ContainsKey (_vo.rolecode)) {
			friendRequestMap.Remove(_vo.rolecode);
		}
		
		if(!blackMap.ContainsKey(_vo.rolecode))
		{
			blackMap.Add(_vo.rolecode,_vo);
		}
		
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}	
	}
	
	
	public void OnSearchFriendByRoleName(JsonData jsonData)
	{
		for(int i=0;i<jsonData.Count;i++)
		{
			JsonData json = jsonData [i];
			
			string friendid = json ["friendid"].ToString ();
			string frienducode = json ["frienducode"].ToString ();
			string ucode = CacheManager.SP.userVo.ucode;
			string rolename = json ["rolename"].ToString ();
		}
	}
	
	
	/// <summary>
	/// Reads element 0 only. With invade "1" it removes frienducode from friendMap, redraws
	/// FriendUI and hides an open FriendInfo; any other value only logs.
	/// </summary>
	public void OnDeletefriend(JsonData jsonData)
	{
		JsonData json = jsonData [0];
		string invade = json ["invade"].ToString ();
		string frienducode = json ["frienducode"].ToString ();
		if (invade == "1") {
			string friendid = json ["friendid"].ToString ();
			string ucode = json ["frienducode"].ToString ();
			_delFriend(true,frienducode);
			Debug.Log ("好友" + frienducode + "已删除");
			
			if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
				((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
			}
			if(GameAppCs.SP.Ui2dManager.getUICs(FriendInfo.NAME)!=null && GameAppCs.SP.Ui2dManager.getUICs(FriendInfo.NAME).gameObject.activeSelf)
			{
				GameAppCs.SP.Ui2dManager.HidenUIByName2(FriendInfo.NAME);
			}
		} else {
			Debug.Log ("好友" + frienducode + "未找到");
		}
	}

	//好友申请处理返回
	public void OnAddfriend(JsonData jsonData)
	{

		// The counter is decremented but never goes below zero, and the flag clears whenever the
		// count is zero after that step. Example: 1 becomes 0 and clears the flag; 0 stays 0 and
		// still clears it.
		if (BubbleManager.SP.friendCount > 0) {
			BubbleManager.SP.friendCount -= 1;
		}
		if (BubbleManager.SP.friendCount == 0) {
			isHaveRequest=false;
		}
		
		// An accepted reply (invade 1) is added to friendMap. The request entry is removed
		// whatever invade is, so declined requests also disappear.
		FriendVo _vo = FriendVo.Clone (jsonData);
		
		if (_vo.invade==1) {//如果是已经添加
			_addFriend(true,_vo);
		}

		_delFriend(false,_vo.rolecode);
		
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}
	}

	public void OnApplyFriend(JsonData jsonData)
	{
		// The whole reply is taken as a single code string and removed from the search results.
		string _code = jsonData.ToString ();

		_delFriend (2, _code);



		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendInfo.NAME)!=null && GameAppCs.SP.Ui2dManager.getUICs(FriendInfo.NAME).gameObject.activeSelf)
		{
			GameAppCs.SP.Ui2dManager.HidenUIByName2(FriendInfo.NAME);
		}
		
		// Re-requests the full friend list with UI type 0, passing false as isClick.
		SP.SendShowFriend(0,false);
	}
	
	public void OnSearchRadomRole(JsonData jsonData)
	{
		// A reply that is not an array is ignored entirely, and friendAddMap keeps its old
		// contents.
		if(jsonData.IsArray){
			friendAddMap.Clear();
			int count=jsonData.Count;
			// Exactly 19 rows advances page and stores only the first 18. Example: page 1 with 19
			// rows gives page 2 and 18 entries. Any other count resets page to 1 and stores every
			// row.
			if(count==19){
				page++;
				for(int i=0;i<18;i++)
				{
					JsonData json = jsonData [i];
					
					string friendid = json ["friendid"].ToString ();
					string frienducode = json ["frienducode"].ToString ();
					string rolename = json ["rolename"].ToString ();
					int parkingcount = int.Parse (json ["outparking_bind"].ToString());
					int restcount = int.Parse (json ["intparking_rest"].ToString());
					int level = int.Parse (json ["battlelevel"].ToString());
					int ranking = int.Parse (json ["ranking"].ToString());
					int roletype = int.Parse (json ["roletype"].ToString());
					
					// The ucode stored on each result is the current user's own ucode, not the
					// found player's.
					_addFriend(rolename,friendid,frienducode,CacheManager.SP.userVo.ucode, parkingcount, restcount, level, ranking, roletype);
					
				}
			}else{
				page=1;
				for(int i=0;i<count;i++)
				{
					JsonData json = jsonData [i];
					
					string friendid = json ["friendid"].ToString ();
					string frienducode = json ["frienducode"].ToString ();
					string rolename = json ["rolename"].ToString ();
					int parkingcount = int.Parse (json ["outparking_bind"].ToString());
					int restcount = int.Parse (json ["intparking_rest"].ToString());
					int level = int.Parse (json ["battlelevel"].ToString());
					int ranking = int.Parse (json ["ranking"].ToString());
					int roletype = int.Parse (json ["roletype"].ToString());
					
					_addFriend(rolename,friendid,frienducode,CacheManager.SP.userVo.ucode, parkingcount, restcount, level, ranking, roletype);
					
				}
			} 
		
			//刷新窗口
			if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
				((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(true);
			}
		}
	}


	/// <summary>
	/// Each row replaces or adds a request keyed by frienducode. Earlier requests that the reply
	/// does not mention stay in the map.
	/// </summary>
	public void RefreshFrindState(JsonData jsonData)
	{
		for(int i=0;i<jsonData.Count;i++)
		{
			JsonData data=jsonData[i];
			FriendVo _vo=new FriendVo();
			_vo.roleid= data["friendid"].ToString();
			_vo.rolecode=data["frienducode"].ToString();
			_vo.rolename=data["rolename"].ToString();
			_vo.roletype=int.Parse(data["roletype"].ToString());
			_vo.parkingcount=int.Parse(data["outparking_bind"].ToString());
			_vo.restcount=int.Parse( data["intparking_rest"].ToString());
			_vo.level=int.Parse( data["battlelevel"].ToString());
			_vo.ranking=int.Parse( data["ranking"].ToString());
			
			if(!friendRequestMap.ContainsKey(_vo.rolecode)){
				friendRequestMap.Add(_vo.rolecode, _vo);
			}else{
				friendRequestMap[_vo.rolecode]=_vo;
			}
		}
		
		if(GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)!=null){
			((FriendUI)GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)).updateFriendItems(false);
		}
	}


	public void ShowFriend(JsonData jsonData)
	{
		// A reply that is not an array returns at once. isShowFriend then stays set for the next
		// reply.
		if (jsonData.IsArray)
		{
		}else
			return;
	
		// Counts friend rows plus blacklist rows that were newly added; rows already in blackMap
		// are not counted. Example: 3 friend rows and 1 known black row gives 3.
		int tempTotalCount = 0;
		for (int i=0; i<jsonData.Count; i++)
		{
			JsonData json = jsonData [i];
			FriendVo _vo = new FriendVo ();
			_vo.rolecode = json ["frienducode"].ToString ();

			string invade=json ["invade"].ToString();
			// Friend rows always overwrite the stored entry, so their fields are refreshed on
			// every reply.
			if(invade=="1"){
				_vo.roleid= json["friendid"].ToString();
				_vo.rolename=json["rolename"].ToString();
				_vo.roletype=int.Parse(json["roletype"].ToString());
				_vo.parkingcount=int.Parse(json["outparking_bind"].ToString());
				_vo.restcount=int.Parse( json["intparking_rest"].ToString());
				_vo.level=int.Parse( json["battlelevel"].ToString());
				_vo.ranking=int.Parse( json["ranking"].ToString());


				if(!friendMap.ContainsKey(_vo.rolecode)){
					friendMap.Add(_vo.rolecode, _vo);
				}else{
					friendMap[_vo.rolecode]=_vo;
				}	

				tempTotalCount+= 1;

			}else if(invade=="2"){

				// A blacklist row is only filled in and counted when the player is not already in
				// blackMap.
				if(!blackMap.ContainsKey(_vo.rolecode)){
					_vo.roleid= json["friendid"].ToString();
					_vo.rolename=json["rolename"].ToString();
					_vo.roletype=int.Parse(json["roletype"].ToString());
					_vo.parkingcount=int.Parse(json["outparking_bind"].ToString());
					_vo.restcount=int.Parse( json["intparking_rest"].ToString());
					_vo.level=int.Parse( json["battlelevel"].ToString());
					_vo.ranking=int.Parse( json["ranking"].ToString());

					blackMap.Add(_vo.rolecode,_vo);
					tempTotalCount+= 1;
				}
			}


			// Runs for every row whatever its invade value, and overwrites any matching friendMap
			// entry with a full Clone of that row.
			if(isShowFriend){
				if(friendMap.ContainsKey(_vo.rolecode)){
					friendMap[_vo.rolecode]=FriendVo.Clone(json);
				}
			}

		}
		
		// FriendUI is redrawn only for type 0 with at least one counted row. When the window is
		// absent, isNeedUpdateFriend is set instead.
		if (ShowUI_Type == 0) {
			if (tempTotalCount > 0) {
				if (GameAppCs.SP.Ui2dManager.getUICs (FriendUI.NAME) != null) {
					((FriendUI)GameAppCs.SP.Ui2dManager.getUICs (FriendUI.NAME)).updateFriendItems (false);
				} else {
					isNeedUpdateFriend = true;
				}
			}
			if(isShowFriend){
				FriendTradeUI friendTradeUI = (FriendTradeUI)GameAppCs.SP.Ui2dManager.getUICs(FriendTradeUI.NAME);
				if(friendTradeUI != null && friendTradeUI.gameObject.activeSelf){
					friendTradeUI.updateFriendItems();
				}
			}
		} else if (ShowUI_Type == 1) {
		}
		isShowFriend = false;
		
	}

	public Vector2 FriendTypeVec = new Vector2 (0, 0);
	//显示一个弹出
	public	void ShowPop(string _content)
	{
		
		Debug.Log ("torsavel:显示一个pop");
		// The button label's lookup key is the localize prefix joined with the number. "OK" is
		// used when the key is missing.
		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
		string _btn_determine = string.Empty;
		if (CacheManager.languageConfigMap.ContainsKey (localizeStr + 5152)) {
			_btn_determine = CacheManager.languageConfigMap [localizeStr + 5152].Desc.ToString ();	
		} else {
			
			_btn_determine = "OK";
		}
		// The popup reads a seven-slot list: type "s" in slot 1, the text in slot 4 and the button
		// label in slot 5. Unlike ShowPop2 and ShowPop3, slot 7 stays null here.
		ArrayList arrayList = new ArrayList ();
		arrayList.Add ("s"); // 1
		arrayList.Add (null);//2 
		arrayList.Add (null);//3
		arrayList.Add (_content);// 4
		arrayList.Add (_btn_determine);// 5
		arrayList.Add (null);
		arrayList.Add (null);
		GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true, arrayList);
	}

	//显示一个弹出
	public void ShowPop2(string _content,bool isStay=false)
	{

		// Returns without showing anything while loadLoginProgress is active. ShowPop does not
		// make this check.
		if(GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf)
		{
			return;
		}

		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
		string _btn_determine = string.Empty;
		if (CacheManager.languageConfigMap.ContainsKey (localizeStr + 5152)) {
			_btn_determine = CacheManager.languageConfigMap [localizeStr + 5152].Desc.ToString ();	
		} else {
			_btn_determine = "OK";
		}
		string _btn_cancle = string.Empty;
		if (CacheManager.languageConfigMap.ContainsKey (localizeStr + 5178)) {
			_btn_cancle = CacheManager.languageConfigMap [localizeStr + 5178].Desc.ToString ();	
		} else {
			_btn_cancle = "Close";
		}
		ArrayList arrayList = new ArrayList ();
		// Type "d" adds a second label in slot 6 and "quitGame" in slot 7.
		arrayList.Add ("d"); // 1
		arrayList.Add (null);//2 
		arrayList.Add (null);//3
		arrayList.Add (_content);// 4
		arrayList.Add (_btn_determine);// 5
		arrayList.Add (_btn_cancle);// 6
		arrayList.Add ("quitGame");// 7
		// isStay only changes the third ShowUIByName2 argument from 7 to 13.
		if (!isStay) {
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true, arrayList);
		} else {
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 13, true, arrayList);
		}
	}

	/// <summary>
	/// Works like ShowPop but adds the login-progress check, "quitGame" in slot 7 and the isStay
	/// choice of 7 or 13.
	/// </summary>
	public	void ShowPop3(string _content,bool isStay = false)//_content:显示的字符串
	{
		
		if(GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf)
		{
			return;
		}
		
		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
		string _btn_determine = string.Empty;
		if (CacheManager.languageConfigMap.ContainsKey (localizeStr + 5152)) {
			_btn_determine = CacheManager.languageConfigMap [localizeStr + 5152].Desc.ToString ();	
		} else {
			_btn_determine = "OK";
		}
		ArrayList arrayList = new ArrayList ();
		arrayList.Add ("s"); // 1
		arrayList.Add (null);//2 
		arrayList.Add (null);//3
		arrayList.Add (_content);// 4
		arrayList.Add (_btn_determine);// 5
		arrayList.Add (null);// 6
		arrayList.Add ("quitGame");// 7
		if (!isStay) {
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true, arrayList);
		} else {
			GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 13, true, arrayList);
		}
	}
	
}
