/*
 * Shows one row of the trade friend list, filled by setVO and clicked to select that friend in
 * FriendTradeUI. Start localizes the optional header labels and attaches the click handler. The
 * click passes FriendTradeUI a flag taken from the row's position count. During the guide it also
 * moves the touch area to the trade button.
 */
using UnityEngine;

public class FriendTradeItems : MonoBehaviour {
	
	public static string NAME = "FriendTradeItems";

	public UILabel friends_level;
	public UILabel friends_name;
	public UILabel friends_position;
	public UILabel friends_ranking;
	public UILabel friends_route;
	public string friends_code;
	public UISprite friends_icons;
	public UISprite back;

	private Transform Ranking;
	private Transform Position;
	private Transform Route;

	void Start () 
	{
		Ranking = this.transform.FindChild("Ranking");
		Position = this.transform.FindChild("Position");
		Route = this.transform.FindChild("Route");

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
	}

	public void setVO(FriendVo vo){
		friends_level.text = "" + vo.level;
		friends_name.text = "" + vo.rolename;
		friends_position.text = "" + vo.restcount;
		// Unlike FriendItems, a ranking of 0 shows as 0.
		friends_ranking.text = "" + vo.ranking;
		friends_route.text = "" + vo.parkingcount;
		friends_code = vo.rolecode;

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

	public void OnClickSelectCard(GameObject obj)
	{
		if(obj == this.gameObject)
		{
			Debug.Log("dbg:点中icon了      " + friends_name.text);
			ShowHighLight();
			FriendTradeUI temp = (GameAppCs.SP.Ui2dManager.getUICs(FriendTradeUI.NAME)) as FriendTradeUI;
			// The count is read back from the label that setVO wrote, so it must hold an integer
			// or int.Parse throws a FormatException. A count above 0 passes false, and 0 or less
			// passes true; for example, restcount 3 gives false.
			if(int.Parse(friends_position.text) > 0)
			{
				temp.setPushBTN(friends_code, this, false);
			}else
			{
				temp.setPushBTN(friends_code, this, true);
			}
			if(NewbieGuideManager.Instance.isGuide)
			{
				GameObject go = GameAppCs.SP.Ui2dManager.getUICs(FriendTradeUI.NAME).gameObject;
				Transform tradeBTN = go.transform.FindChild("WinDef/BtnTrade");
				// Only guide step 10 marks repeat clicks as ignored; the touch area moves for any
				// active guide step.
				if(NewbieGuideManager.Instance.newbieGuideID == 10)
				{
					NewbieGuideManager.Instance.nowGuide.clickNo = 4;//再点引导无效
				}

				NewbieGuideManager.Instance.SetTouchArea(tradeBTN.transform.position,new Vector2(248,82),NewbieGuideManager.PostionType.UIPosition,true);
			}
		}
	}

	/// <summary>
	/// The default true shows the highlight, and false hides it.
	/// </summary>
	public void ShowHighLight(bool _show = true)
	{
		back.gameObject.SetActive(_show);

	}
}
