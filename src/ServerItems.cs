/*
 * Shows one entry of the login server list as either a highlighted or a normal variant of the same
 * item. Clicking the normal variant highlights it, asks the shared login-server screen for its
 * current entry, switches that entry back to normal, and then registers this entry as the current
 * one. The order matters: the previous entry is fetched before `setCurrentItems(this)` replaces
 * it.
 */
using UnityEngine;
public class ServerItems : MonoBehaviour {

	public GameObject active_items;
	public GameObject normal_items;
	public GameObject dis_items;
	
	public UILabel normal_text;
	
	public UISprite player_icon;
	public UISprite intenetStateDef;
	public UISprite intenetStateFull;
	public UISprite intenetStateDis;
	[HideInInspector]
	public string name;
	public object Data { get; set; }
	[HideInInspector]
	public string url;
	[HideInInspector]
	public string code;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(active_items.gameObject).onClick=OnClickSelectCard;
		UIEventListener.Get(normal_items.gameObject).onClick=OnClickSelectCard;
	}
	
	/// <summary>
	/// Exactly one of the two variants is visible: true shows the highlighted one and hides the
	/// normal one.
	/// </summary>
	private void active(bool en)
	{
		active_items.gameObject.SetActive(en);
		normal_items.gameObject.SetActive(!en);
	}
	
	private void OnClickSelectCard( GameObject obj)
	{
		// A click on the already highlighted variant only logs, so the selection changes only from
		// the normal variant.
		if(active_items.gameObject == obj)
		{
			//选择服务器
			Debug.Log("选择服务器");
		}
		else if(normal_items.gameObject == obj){
			Debug.Log("确认选服");
	
			active(true);
			ServerItems CurrentItems =  UI_2DManagerCs.SP.mainLoginServer.getCurrentItems();
			if (CurrentItems != null) 
			{
				CurrentItems.active(false);

			}
			UI_2DManagerCs.SP.mainLoginServer.setCurrentItems(this);
		}
	}
	
	private void Update()
	{
		
	}
}
