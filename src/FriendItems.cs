/*
 * Shows one row of the friend list. setVO copies a FriendVo into the labels and keeps the friend's
 * code. Clicking the row highlights it, hands the code and this row to FriendUI and FriendManager,
 * and during the guide moves the touch area to the add button. Start localizes the optional header
 * labels, attaches the click handler and removes the row's UIPanel component.
 */
using UnityEngine;

public class FriendItems : MonoBehaviour {

	public static string NAME = "FriendItems";

	public UILabel friends_level;
	public UILabel friends_name;
	public UILabel friends_position;
	public UILabel friends_ranking;
	public UILabel friends_route;
	public string friends_code;
	public int friends_fight;
	public UISprite back;
	public UISprite friends_icons;
	public int friendType;

	private Transform Ranking;
	private Transform Position;
	private Transform Route;
	
	/// <summary>
	/// A ranking of 0 shows as "--". Roletypes 0, 1 and 2 pick an icon sprite; any other value
	/// leaves the sprite from the previous vo.
	/// </summary>
	public void setVO(FriendVo vo){
		friends_level.text = "" + vo.level;
		friends_name.text = "" + vo.rolename;
		friends_position.text = "" + vo.restcount;
		friendType = vo.roletype;
		if (vo.ranking == 0) {
			friends_ranking.text = "--";		
		} else {
			friends_ranking.text = "" + vo.ranking;		
		}
		friends_route.text = "" + vo.parkingcount;
		friends_code = vo.rolecode;
		friends_fight = vo.strategy;

		if (vo.roletype == 0)
		{
			friends_icons.spriteName = "Public_01_033";
		}
		else if (vo.roletype == 1)
		{
			friends_icons.spriteName = "Public_01_031";
		}
		else if(vo.roletype == 2)
		{
			friends_icons.spriteName = "Public_01_078";
		}
	}
	
	void Start () 
	{
		Ranking = this.transform.FindChild("Ranking");
		Position = this.transform.FindChild("Position");
		Route = this.transform.FindChild("Route");

		// The header children are optional; each label is localized only when it is found.
		if(Ranking != null)
		{
			Ranking.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10100"].Desc;
		}

		if(Position != null)
		{
			Position.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10101"].Desc;
		}

		if(Route != null)
		{
			Route.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10102"].Desc;
		}

		UIEventListener listener = UIEventListener.Get(this.gameObject); 
		listener.onClick = OnClickSelectCard;
		UIPanel p = this.GetComponent<UIPanel>();
		Destroy(p);
	}	

	public void OnClickSelectCard(GameObject obj)
	{
		if(obj == this.gameObject)
		{
			Debug.Log("dbg:点中icon了      " + friends_name.text);
			ShowHighLight();
			FriendUI temp = (GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME)) as FriendUI;
			// The screen comes from the 2D UI manager through an as cast; if it is not a FriendUI,
			// temp is null and this call throws.
			temp.setPushBTN(friends_code, this);
			FriendManager.SP.friendUConde = friends_code;
			if(NewbieGuideManager.Instance.isGuide)
			{
				GameObject addGO = GameAppCs.SP.Ui2dManager.getUICs(FriendUI.NAME).gameObject;
				Transform addBTN = addGO.transform.FindChild("WinAdd/BtnAddTo");
				// Only guide step 7 marks repeat clicks as ignored, but the touch area moves for
				// any active guide step.
				if(NewbieGuideManager.Instance.newbieGuideID == 7)
				{
					NewbieGuideManager.Instance.nowGuide.clickNo = 4;//再点引导无效
				}
				NewbieGuideManager.Instance.SetTouchArea(addBTN.transform.position,new Vector2(248,82),NewbieGuideManager.PostionType.UIPosition,true);
			}

		}
	}

	/// <summary>
	/// The default true shows the highlight, and false clears it.
	/// </summary>
	public void ShowHighLight(bool _show = true)
	{
		back.gameObject.SetActive(_show);
	}
}
