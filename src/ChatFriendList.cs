/*
 * Friend panel in the chat UI: a slide-in list with one ChatFriendItem per entry in
 * FriendManager's friendMap. Each enable destroys the old rows, clones the template for every
 * friend, sends one state check for all friends and subscribes BrushFriendsState, which marks rows
 * online and re-sorts them. The arrow button slides the panel in or out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ChatFriendList : MonoBehaviour {

	public Transform view;
	public Transform parentView;
	public GameObject ArrowBtn;
	public Transform itemGrid;
	public ChatFriendItem ItemOrg;
	List<ChatFriendItem> allFriends = new List<ChatFriendItem> ();
		
	void OnEnable(){
		setListn ();
		DeleteObjs ();
		showFriendItems ();
		ChatManager.SP.checkSubUI_UserStateCallbackEvent += new ChatManager.CheckUserSubUI_StateCallbackEventHandler (BrushFriendsState);
	}

	private void setListn(){
		UIEventListener.Get (ArrowBtn).onClick = OnClik;
	}

	private void OnClik(GameObject obj){
		if (view.gameObject.activeSelf) {
			setBtnState (true);
			StartCoroutine (AniCurve_Hide ());
		} else {
			setBtnState (false);
			StartCoroutine (AniCurve_Show ());
		}
	}

	/// <summary>
	/// Moves the panel 20 units right per frame from x = -425 and snaps it to 0 once it is within
	/// 25 units. After 21 steps it reaches -5, then it snaps.
	/// </summary>
	IEnumerator AniCurve_Show(){
				parentView.transform.localPosition = new Vector3 (-425, 0, 0);
				view.gameObject.SetActive (true);
				while (true) {
					if (Mathf.Abs (parentView.localPosition.x) < 25) {
						parentView.transform.localPosition = new Vector3 (0, 0, 0);
						break;
					} else {
						Vector3 pos = parentView.localPosition;
						pos.x += 20;
						parentView.localPosition = pos;
						yield return null;
					}
				}
		}
	/// <summary>
	/// Mirror of the show slide: 21 steps of -20 reach -420, which is within 25 of -425, so it
	/// snaps there and hides the view.
	/// </summary>
	IEnumerator AniCurve_Hide(){
		parentView.transform.localPosition = new Vector3 (0, 0, 0);
		while (true) {
			if (Mathf.Abs (parentView.localPosition.x + 425) < 25) {
				parentView.transform.localPosition = new Vector3 (-425, 0, 0);
				view.gameObject.SetActive (false);
				break;
			} else {
				Vector3 pos = parentView.localPosition;
				pos.x += -20;
				parentView.localPosition = pos;
				yield return null;
			}
		}
	}

	private void showFriendItems(){
		// The template is enabled while cloning so the copies start active, then disabled so it
		// does not show in the grid.
		ItemOrg.gameObject.SetActive (true);
		itemGrid.GetComponent<UIGrid> ().sorting = UIGrid.Sorting.Alphabetic;
		foreach( string key in FriendManager.SP.friendMap.Keys ){
			FriendVo tempVo = FriendManager.SP.friendMap[key] as FriendVo;
			ChatFriendItem item = Instantiate( ItemOrg ) as ChatFriendItem;
			item.transform.parent = itemGrid;
			item.transform.localScale = itemGrid.localScale;
			item.friend_Vo = tempVo;
			item.setFriendInfo();
			// Every row starts named friend_10000. BrushFriendsState renames online rows
			// friend_00000, so the alphabetic grid sort puts them first.
			item.name = "friend_10000";
			allFriends.Add (item);
		}
		itemGrid.GetComponent<UIGrid> ().Reposition ();
		ItemOrg.gameObject.SetActive (false);
		string ucodes = string.Empty;
		foreach (string key in FriendManager.SP.friendMap.Keys) {
			ucodes = ucodes + key + ",";
			}
		// Drops the trailing comma, so keys a and b give a,b. With no friends the string stays
		// empty but is still sent.
		if (ucodes.Length > 0)
			ucodes = ucodes.Substring (0, ucodes.Length - 1);
		NetDataSendManager.SP.CheckUserState (ucodes);
	}

	//获取好友状态
	public void BrushFriendsState(JsonData jsondate,int type){
				if (jsondate.IsArray) {
						for (int i=0; i<jsondate.Count; i++) {
				JsonData data = jsondate [i];
				foreach( ChatFriendItem item in allFriends ){
					// Each reply record is matched to rows by comparing ucode with rolecode. Rows
					// with no matching record are left unchanged.
					if(data["ucode"].ToString() == item.friend_Vo.rolecode){
						item.CheckOnLine(data,100);
						if(data["status"].ToString() == "1"){
							item.name = "friend_00000";
						}
					}
				}
						}
				}
		itemGrid.GetComponent<UIGrid> ().Reposition ();
		ChatManager.SP.checkSubUI_UserStateCallbackEvent -= new ChatManager.CheckUserSubUI_StateCallbackEventHandler (BrushFriendsState);
		ChatManager.SP.checkSubUI_UserStateCallbackEvent = null;
		}

	private void setBtnState(bool en){
		UISprite sprite = ArrowBtn.transform.Find ("Sprite").GetComponent<UISprite> ();
		if (en) {
			sprite.transform.localScale = Vector3 . one;
		} else {
			sprite.transform.localScale = new Vector3(1,-1,1);
		}
	}

	private void DeleteObjs(){
			for(int i=0;i<allFriends.Count;i++){
				Destroy(allFriends[i].gameObject);
			}
		allFriends.Clear ();
	}

	void Update () {
		
	}
}
