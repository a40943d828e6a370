/*
 * One row of the chat friend list: it shows a friend's name and level. On click it sends a
 * user-state check for that friend and recolors the row from the reply.
 */
using UnityEngine;
using LitJson;

public class ChatFriendItem : MonoBehaviour {
	public UISprite Icon;
	public UILabel friendName;
	public UILabel friendLv;
	public FriendVo friend_Vo;
	
	private bool AddEvent = false;

	// Use this for initialization
	void Start () {
		setListen ();
	}

	private void setListen(){
				UIEventListener.Get (gameObject).onClick = OnClik;
		}

	public void setFriendInfo(){
		friendName.text = friend_Vo.rolename;
		friendLv.text = CacheManager.languageConfigMap["5116"].Desc+ " : " + friend_Vo.level;
	}

	//显示好友是否在线
	public void CheckOnLine(JsonData jsondata,int type){
		// Type 100 means the caller has already passed one friend's record; any other type takes
		// the first element of the reply array.
		JsonData data = null;
		if (type == 100) {
				data = jsondata;
		} else {
			 data = jsondata[0];
		}
		if(data["status"].ToString() == "1"){
			Icon.alpha = 1;
			Icon.transform.localScale = Vector3.one;
			Icon.color = new Color(0,1,0);
			friendName.color = new Color(0,1,0);
			// Only a row the user clicked fills the chat input with a slash, the friend's name and
			// a colon.
			if (AddEvent) {
				(GameAppCs.SP.Ui2dManager.getUICs(  ChatUI.NAME) as ChatUI).inputContent.value = "/" +  friend_Vo.rolename + ":";
			}
		}else{
			Icon.transform.localScale = new Vector3(-1,1,1);
			Icon.color = new Color(37.0F/255,75.0F/255,25.0F/255);
			friendName.color = new Color(137.0F/255,137.0F/255,137.0F/255);
		}
		// After its own request it unsubscribes and then clears the whole event, which also drops
		// any other handler still attached.
		if (AddEvent) {
				ChatManager.SP.checkSubUI_UserStateCallbackEvent-=new ChatManager.CheckUserSubUI_StateCallbackEventHandler (CheckOnLine);
				ChatManager.SP.checkSubUI_UserStateCallbackEvent = null;
				AddEvent = false;
		}
	}

	private void OnClik(GameObject obj){
		AddEvent = true;
		ChatManager.SP.checkSubUI_UserStateCallbackEvent += new ChatManager.CheckUserSubUI_StateCallbackEventHandler (CheckOnLine);
		NetDataSendManager.SP.CheckUserState( friend_Vo.rolecode );
	}
	

	
	// Update is called once per frame
	void Update () {
		
	}

}
