/*
 * Keeps the client's mail cache in two dictionaries keyed by mail id, one for ordinary mail and
 * one for starred mail, and builds the JSON requests that fetch, send, read, delete or star mail
 * through GameAppCs.SP.SendHttpMsg. The on* handlers take the server's JSON replies, parse them,
 * then add, move or remove entries in the two maps and ask MailUI to redraw through
 * updateMailItems. Several request builders read selection state straight from the open MailUI,
 * such as checked rows and click_type, so they assume that panel exists. One shared instance is
 * reached through SP.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;//引入LitJson命名空间
using System.Text;
using System.IO;//引入IO命名空间
using System;

public class MailManager{

	/// <summary>
	/// Read and set by requestMail. The first request of each kind sends type "1" and later ones
	/// send "0". The starred branch uses getAllMail and the ordinary branch uses getAllMailTag.
	/// </summary>
	bool getAllMail = false;
	bool getAllMailTag = false;
	public bool isSendMail = false;
	public string friendName;

	/// <summary>
	/// Created by the static initializer, so SP never returns null.
	/// </summary>
	private static MailManager manager = new MailManager();
	public static MailManager SP {
		get {
			return manager;
		}
	}

	/// <summary>
	/// Ordinary mail keyed by mailid. An entry is added only when its id is not already present, so
	/// a repeated id keeps the first MailVo and later data for it is ignored.
	/// </summary>
	public Dictionary<long, MailVo> mailMap = new Dictionary<long, MailVo> ();
	/// <summary>
	/// Starred mail, with the same keying and first-wins rule; onsaveMail moves entries here from
	/// mailMap.
	/// </summary>
	public Dictionary<long, MailVo> mailtagMap = new Dictionary<long, MailVo> ();

	/// <summary>
	/// Clears both first-request flags, so the next requestMail of either kind sends type "1"
	/// again.
	/// </summary>
	void Start(){

		getAllMail = false;
		getAllMailTag = false;
	}


	/// <summary>
	/// Builds a MailVo from fields that are already decoded. It stores the MailVo in mailtagMap
	/// when en is true and in mailMap otherwise; an id already in the chosen map is left as it was,
	/// so its stored title and text are not refreshed.
	/// </summary>
	private void _addMail(bool en, string f_code,string title,string text,string readable,long mailid,string date){
		
		MailVo vo = new MailVo ();
		vo.friendcode = f_code;
		vo.title = title;
		vo.text = text;
		vo.readable = readable;
		vo.mailid = mailid;
		vo.time = date;

		if (en) {
			UnityEngine.Debug.Log("torsavel:获取到一封星标邮件");
			if(!mailtagMap.ContainsKey(mailid))
				mailtagMap.Add(mailid , vo);
		}
		else{
			UnityEngine.Debug.Log("torsavel:获取到一封普通邮件");
			if(!mailMap.ContainsKey(mailid))
				mailMap.Add(mailid , vo);
		}

	}

	/// <summary>
	/// Bulk-loads ordinary mail from a JSON array through MailVo.Clone and skips ids already
	/// cached; no MailUI redraw follows.
	/// </summary>
	public void loadMail(JsonData jsonData){

		int count = jsonData.Count;

		for (int i = 0; i < count; i++) 
		{
			MailVo vo = MailVo.Clone (jsonData [i]);

			if(!mailMap.ContainsKey(vo.mailid))
				mailMap.Add (	vo.mailid,vo);

		}
		UnityEngine.Debug.Log("torsavel:读取邮件列表   暂时没用？");
	}

	/// <summary>
	/// Same as loadMail, but fills mailtagMap.
	/// </summary>
	public void loadMailTag(JsonData jsonData){

		int count = jsonData.Count;
		
		for (int i = 0; i < count; i++) 
		{
			MailVo vo = MailVo.Clone (jsonData [i]);

			if(!mailtagMap.ContainsKey(vo.mailid))
				mailtagMap.Add (	vo.mailid,vo);
		}
		UnityEngine.Debug.Log("torsavel:读取星标邮件列表     暂时没用？");
	}

	/// <summary>
	/// Removes mailid from mailtagMap when en is true and from mailMap otherwise; an id that is not
	/// present is ignored.
	/// </summary>
	void _delMail(bool en , long mailid){
		if (!en) {
			if(mailMap.ContainsKey(mailid))
				mailMap.Remove(mailid);
		}
		else{
			if(mailtagMap.ContainsKey(mailid))
				mailtagMap.Remove(mailid);
		}
	}


	/// <summary>
	/// Handles the send reply. If element 0 is "1", the compose fields are cleared; any other value
	/// shows a localized message box. The mail list is redrawn in both cases, so MailUI must be
	/// open.
	/// </summary>
	public void onsendMail(JsonData jsonData){
		UnityEngine.Debug.Log("torsavel:收到发送邮件成功的返回    " +jsonData.ToString());

		MailUI ui = GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI;

		UnityEngine.Debug.Log (jsonData [0]);

		if (jsonData[0].ToString()=="1") {
			//发送成功重置邮件发送那里
				ui.writeIptName.value = string.Empty;
				ui.writeIptTitle.value = string.Empty;
				ui.wirteText.value = string.Empty;

		}
		else{

			// The localization key is the locale string with a fixed suffix appended, so the
			// message follows the current language.
			string _locType = GameAppCs.SP.GetLocalizeStr();
			string _currentDesc = CacheManager.languageConfigMap[_locType + 10557].Desc;
			UI_2DManagerCs.SP.MsgBox(_currentDesc,true,false);
		}

		ui.updateMailItems();
	}




	/// <summary>
	/// A string reply means there is no new mail; the screen is only redrawn. Either way it is redrawn
	/// only if MailUI is open.
	/// </summary>
	public void onreceiveMail(JsonData jsonData){
		UnityEngine.Debug.Log("torsavel:收到接收邮件的返回    " +jsonData.ToString());

		if (jsonData.IsString) { //有可能返回字符串no  即没有新邮件


			//会自动刷新一次……
			if(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME)!=null)
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).updateMailItems();

			return;
		}

		// Each element needs roleid, title, text, readable, date, mailid and istag. If mailid does
		// not parse as a long, the handler throws and the remaining elements are not added.
		int count = jsonData.Count;
		for (int i = 0; i < count; i++) {
			
			JsonData js = jsonData[i];
			string f_code =  js["roleid"].ToString();
			
			string title = js["title"].ToString();
			string new_title = string.Empty;
			// Title and text may arrive as Base64-encoded UTF-8, and the raw string is kept if
			// decoding fails. For example, a plain "Hi" is rejected because its length is not a
			// multiple of four, so it is stored as is.
			try {
				byte[] bytes1 = Convert.FromBase64String(title);
				new_title = System.Text.Encoding.UTF8.GetString(bytes1);
			}
			catch(Exception ){
				new_title = title;
			}


			string text = js["text"].ToString();
			string new_text = string.Empty;
			try {
				byte[] bytes2 = Convert.FromBase64String(text);
				new_text = System.Text.Encoding.UTF8.GetString(bytes2);
			}
			catch(Exception ){
				new_text = text;
			}



			string readable = js["readable"].ToString();

			string date = js["date"].ToString();

			long mailid = long.Parse( js["mailid"].ToString() );

			// Only the exact string "1" files the mail as starred and any other value files it as
			// ordinary, whereas ondelMail treats any positive number as starred.
			string tag = js["istag"].ToString();
			bool en_tag = false;
			if (tag == "1") {
				en_tag = true;
			}

			this._addMail(en_tag,f_code,new_title,new_text,readable,mailid,date);
		}

		if(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME)!=null)
			(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).updateMailItems();
	}

	/// <summary>
	/// Handles the delete reply, an array of {mailid, istag} entries naming the removed mails. A
	/// reply that is "null", not an array or empty changes nothing.
	/// </summary>
	public void ondelMail(JsonData jd){
		UnityEngine.Debug.Log("torsavel:收到删除邮件的返回    " +jd.ToString());

		if (jd.ToString()=="null"||!jd.IsArray||jd.Count<=0) {//删除不成功
			return ;
		}



		int count = jd.Count;
		
		for (int i = 0; i < count; i++) 
		{
			
			long _mailid = long.Parse( jd[i]["mailid"].ToString() );
			// istag must be an integer string here, and any value above zero picks the starred
			// map; e.g. "1" removes from mailtagMap and "0" removes from mailMap.
			int tag = int.Parse(jd[i]["istag"].ToString());
			bool _tag= false;
			if (tag>0) {	_tag =true;}
			this._delMail(_tag,_mailid);
		}

		(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).updateMailItems();
	}

	/// <summary>
	/// Handles the star reply. Each listed mailid found in mailMap is copied into mailtagMap
	/// through _addMail with en true and then removed from mailMap, so the mail moves between
	/// lists. Ids not in mailMap are skipped, and a string reply means there is nothing to do.
	/// </summary>
	public void onsaveMail(JsonData jd){
		UnityEngine.Debug.Log("torsavel:收到保存邮件的返回    " +jd.ToString());

		if (jd.IsString) {
			return;
		}


		int count = jd.Count;
		
		for (int i = 0; i < count; i++) 
		{
			
			long _mailid = long.Parse( jd[i]["mailid"].ToString() );

			if(mailMap.ContainsKey(_mailid)){
				MailVo vo = mailMap[_mailid];
				
				this._addMail(true,vo.friendcode,vo.title,vo.text,vo.readable,vo.mailid,vo.time);

				mailMap.Remove(_mailid);
			}
			
		}

		// The redraw runs whenever the reply listed any ids, even if none of them were in mailMap.
		if (count>0) {        	
			(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).updateMailItems();
		}
	}

	/// <summary>
	/// Asks the server for mail, with istag "1" when en is true and "0" when it is false. type is
	/// "1" on the first call of each kind since the flags were last cleared and "0" after that;
	/// e.g. two starred requests in a row send type "1" and then "0".
	/// </summary>
	public void requestMail(bool en){
		StringBuilder sb = new StringBuilder ();
		JsonWriter jw = new JsonWriter (sb);
		jw.WriteObjectStart ();
		jw.WritePropertyName ("ucode");
		jw.Write(CacheManager.SP.userVo.ucode);


		if (en) {
			UnityEngine.Debug.Log("torsavel:请求一次星标邮件");
			
			jw.WritePropertyName ("istag");
			jw.Write("1");
			
			jw.WritePropertyName ("type");
			if(getAllMail){
				jw.Write("0");
				
			}
			else {
				jw.Write("1");			
				
			}
			getAllMail = true;
			
		}
		else{
			UnityEngine.Debug.Log("torsavel:请求一次普通邮件");
			jw.WritePropertyName ("istag");
			jw.Write("0");
			
			jw.WritePropertyName ("type");
			if(getAllMailTag){
				jw.Write("0");
				
			}
			else {
				jw.Write("1");			
				
			}
			getAllMailTag = true;

		}
		jw.WriteObjectEnd ();

		string send = sb.ToString ();


		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.receiveMail",send,true,false,string.Empty);
	}

	/// <summary>
	/// Sends {ucode, friend_ucode, title, text}, with addr as the recipient code; title and body
	/// are written as given.
	/// </summary>
	public void sendMail(string addr,string title,string body){

		UnityEngine.Debug.Log("torsavel:发起寄信请求");

		StringBuilder sb = new StringBuilder ();
		JsonWriter jw = new JsonWriter (sb);
		jw.WriteObjectStart ();

		jw.WritePropertyName ("ucode");
		jw.Write (CacheManager.SP.userVo.ucode);//自己的code

		Debug.Log("torsavel:自身ucode:         "+ CacheManager.SP.userVo.ucode);

		jw.WritePropertyName ("friend_ucode");
		jw.Write (addr);

		Debug.Log("torsavel:发送到玩家的名字:         "+ addr);

		jw.WritePropertyName ("title");
		jw.Write (title);

		jw.WritePropertyName ("text");
		jw.Write (body);

		jw.WriteObjectEnd ();

		string send = sb.ToString ();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.sendMail",send,true,false,string.Empty);
	}

	/// <summary>
	/// Reports mailid as read, with mailid written as a string. istag comes from the open MailUI,
	/// not from the map that holds the id: click_type 1 sends "0" and any other value sends "1".
	/// </summary>
	public void readMail(long mailid){
		UnityEngine.Debug.Log("torsavel:告知服务器邮件已读取");
		
		StringBuilder sb = new StringBuilder ();
		JsonWriter jw = new JsonWriter (sb);
		jw.WriteObjectStart ();

		jw.WritePropertyName ("ucode");
		jw.Write (CacheManager.SP.userVo.ucode);//自己的code
		
		jw.WritePropertyName ("mailid");
		jw.Write (""+mailid);
		
		jw.WritePropertyName ("istag");
		if ( (GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).click_type == 1) {
			jw.Write("0");	}

		else{
			jw.Write("1");
		}
		
		
		jw.WriteObjectEnd ();
		
		string send = sb.ToString ();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.readMail",send,true,false,string.Empty);
	}

	/// <summary>
	/// Sends an idset of {mailid, istag} objects, one for each checked row. _idx 1 walks
	/// MailUI.mail_DefItems against mailMap, _idx 2 walks mail_StarItems against mailtagMap, and
	/// any other _idx sends an empty idset. The loop bound is the dictionary's Count, so the item
	/// list needs at least that many entries, and each checked mailid must still be in the
	/// dictionary or the lookup throws. istag follows the same click_type rule as readMail.
	/// </summary>
	public void deleteMail(int _idx)
	{

		UnityEngine.Debug.Log("torsavel:发起删信请求");
	
		Dictionary<long, MailVo> _alldic = SP.mailMap;
		Dictionary<long, MailVo> _staralldic = SP.mailtagMap;
		
		StringBuilder sb = new StringBuilder ();
		JsonWriter jw = new JsonWriter (sb);
		jw.WriteObjectStart ();

		jw.WritePropertyName ("ucode");
		jw.Write (CacheManager.SP.userVo.ucode);//自己的code

		jw.WritePropertyName ("idset");
		jw.WriteArrayStart();

		if(_idx==1){
			for(int i =0; i < _alldic.Count; i++){
				if((GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_DefItems[i].ischeck){
					
					MailVo vo = _alldic[(GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_DefItems[i].mailid];
					
					jw.WriteObjectStart ();
				    jw.WritePropertyName ("mailid");
				    jw.Write (""+(GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_DefItems[i].mailid);//mailid
					
					
				    jw.WritePropertyName ("istag");
					if ( (GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).click_type == 1) {
						jw.Write("0");	}
					else{
						jw.Write("1");
					}
					jw.WriteObjectEnd ();
					
				}
			}
		}
		else if(_idx==2){

			for(int i =0; i < _staralldic.Count; i++){

				if((GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_StarItems[i].ischeck){
					
					MailVo vo = _staralldic[(GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_StarItems[i].mailid];
					
					jw.WriteObjectStart ();
					jw.WritePropertyName ("mailid");
					jw.Write (""+(GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_StarItems[i].mailid);//mailid
					
					
					jw.WritePropertyName ("istag");
					if ( (GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).click_type == 1) {
						jw.Write("0");	}
					
					else{
						jw.Write("1");
					}
					jw.WriteObjectEnd ();
					
				}
			}
		}


		jw.WriteArrayEnd();
		
		jw.WriteObjectEnd ();
		
		string send = sb.ToString ();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.delMail",send,true,false,string.Empty);
	}

	/// <summary>
	/// Sends the mailid of each checked row among the first mailMap.Count entries of mail_DefItems;
	/// an empty idset goes out when nothing is checked. Every checked id must still be in mailMap,
	/// or the lookup throws.
	/// </summary>
	public void saveMail(){
		
		UnityEngine.Debug.Log("将邮件保存为星标邮件");

		Dictionary<long, MailVo> _alldic = SP.mailMap;
		int count = _alldic.Count;
		
		StringBuilder sb = new StringBuilder ();
		JsonWriter jw = new JsonWriter (sb);
		jw.WriteObjectStart ();
		
		jw.WritePropertyName ("ucode");
		jw.Write (CacheManager.SP.userVo.ucode);//自己的code

		jw.WritePropertyName ("idset");
		jw.WriteArrayStart();
		
		for(int i =0; i < count; i++){
            Debug.Log("torsavel:第几个邮件元素" +i);
			if((GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_DefItems[i].ischeck){
				
				MailVo vo = _alldic[(GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_DefItems[i].mailid];
				
				jw.WriteObjectStart ();
				jw.WritePropertyName ("mailid");
				jw.Write (""+(GameAppCs.SP.Ui2dManager.getUICs (MailUI.NAME) as MailUI).mail_DefItems[i].mailid);//mailid				
				jw.WriteObjectEnd ();
				
			}
		}
		
		jw.WriteArrayEnd();
		
		jw.WriteObjectEnd ();
		
		string send = sb.ToString ();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.saveMail",send,true,false,string.Empty);
	}

}
