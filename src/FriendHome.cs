/*
 * Shows a visited player's profile while their home loads, and sends the player back to their own
 * world. The profile covers level, name, ranking, two counts, a portrait and six medal slots. On
 * the first enable it hides the main UI and picks a data source from shared manager flags. That
 * source is ChatManager.SP.chatRoleInfo when isShowChat is set, otherwise the friendMap entry
 * matching a stored code, and setVO copies it into the labels. Loading starts at once if
 * TradeWorldManager.SP.isOK is already set; otherwise CheckLoad polls for it. ReturnHome shows the
 * main UI again and clears isInFriendHome before leaving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FriendHome : UIBaiscCs
{

	public static string NAME = "FriendHomeUI";
	
	public UnityEngine.GameObject returnBtn;
	 
	public UILabel friends_level;
	public UILabel friends_name;
	public UILabel friends_position;
	public UILabel friends_ranking;
	public UILabel friends_route;
	 

	/// <summary>
	/// Code of the player shown, taken from FriendVo.rolecode or ChatRoleInfo.ucode by whichever
	/// setVO ran last.
	/// </summary>
	public String friends_code;
	
	public UISprite friends_icons;

    public UISprite medalsM;
    public UISprite medalsE;
    public UISprite medalsD;
    public UISprite medalsA;
    public UISprite medalsL;
    public UISprite medalsS;

	/// <summary>
	/// Cached main UI object; OnEnable and CheckLoad look it up by path and keep it hidden while
	/// this view is open.
	/// </summary>
	private UnityEngine.GameObject temp;

	/// <summary>
	/// Guards OnEnable so setup runs only on the first enable of this component; ReturnHome also
	/// sets it, so a later enable does not redo setup.
	/// </summary>
	private bool isInitOver = false;

    private Transform Ranking;                               //排名
    private Transform Position;                              //职位
    private Transform Route;                                 //路线
    private Transform returnLab;                             //返回按钮

    /// <summary>
    /// Keeps CheckLoad polling; it is cleared once the load has started and never set back, so the
    /// poll loop can run only once per component.
    /// </summary>
    private bool tempBool = true;

	void Start ()
	{
        // Children are found by fixed paths; a missing child is skipped by the null checks below
        // instead of throwing.
        Ranking = transform.FindChild("TopRightAnchor/FriendHomeUI/Ranking");
        Position = transform.FindChild("TopRightAnchor/FriendHomeUI/Position");
        Route = transform.FindChild("TopRightAnchor/FriendHomeUI/Route");
        returnLab = transform.FindChild("TopLeftAnchor/ReturnBtn/Lab");

        if (Ranking != null)
		{
            Ranking.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10100"].Desc;
        }
        if (Position != null)
		{
            Position.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10101"].Desc;
        }
        if (Route != null)
		{
            Route.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10102"].Desc;
        }
        if (returnLab != null)
		{
            returnLab.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10143"].Desc;
        }
	}

    void OnEnable()
    {
		if (!isInitOver) {
			UIEventListener.Get (returnBtn).onClick = ReturnHome;
			CacheManager.SP.isInFriendHome = true;
			// If the main UI is not found here, CheckLoad keeps looking for it and hides it once
			// it appears.
			temp = UnityEngine.GameObject.Find ("GameApp/UIContainer/MainUI(Clone)");
			if (temp != null) {
				temp.SetActive (false);
			}
			// FriendInfo sets isShowChat when its popup opens, so a visit started there shows
			// chatRoleInfo; otherwise the friend is looked up in friendMap.
			if (!ChatManager.SP.isShowChat)
            {
                foreach (string key in FriendManager.SP.friendMap.Keys)
                {
                    // typeFrom == 1 matches the code FriendTradeUI stored in
                    // TraderManager.SP.friend_ucode; any other value matches
                    // FriendManager.SP.friendUConde. If no key matches, setVO is not called and
                    // the labels keep their previous text.
                    if (TradeWorldManager.SP.typeFrom == 1)
                    {
                        if (key == TraderManager.SP.friend_ucode)
                        {
							setVO(FriendManager.SP.friendMap[key]);
                            break;
                        }
                    }
                    else
                    {
                        if (key == FriendManager.SP.friendUConde)
                        {
							setVO(FriendManager.SP.friendMap[key]);
                            break;
						}
                    }
                }
                // Resetting typeFrom stops a later visit from reusing the trade path.
                TradeWorldManager.SP.typeFrom = 0;
            }
            else
            {
                setVO(ChatManager.SP.chatRoleInfo);
            }
            if (TradeWorldManager.SP.isOK)
            {
                TradeWorldManager.SP.LoadSource();
            }
            else
            {
                StartCoroutine(CheckLoad());
            }

            // Clearing the flag makes the next visit use friendMap unless FriendInfo sets it
            // again.
            ChatManager.SP.isShowChat = false;

            // Medals always come from ChatManager.SP.chatRoleInfo, whichever source filled the
            // labels.
            ChangeMedals(ChatManager.SP.chatRoleInfo.medal);
            isInitOver = true;
        }
    }
	/// <summary>
	/// Runs every 0.1 s and hides the main UI again each time, in case it appears late. Once isOK
	/// is set it calls LoadSource once and ends the loop. It also clears isOK so the same ready
	/// signal is not used twice.
	/// </summary>
	private IEnumerator CheckLoad(){
		while (tempBool) {
			if (temp == null) {
				temp = UnityEngine.GameObject.Find ("GameApp/UIContainer/MainUI(Clone)");
			}
			if (temp != null) {
				temp.SetActive (false);
			}
			if (TradeWorldManager.SP.isOK) {
				TradeWorldManager.SP.LoadSource ();
				tempBool = false;
				TradeWorldManager.SP.isOK = false;
			}
			yield return new  WaitForSeconds(0.1f);
		}
	}
    /// <summary>
    /// Each medal code picks one of six slots by its prefix (A1→M, A2→E, A3→D, B1→A, B2→L, B3→S)
    /// and a sprite by its grade. The 30D and Forever codes give the same sprite. An empty list
    /// resets all six slots to their default sprites. A non-empty list changes only matched slots
    /// and ignores unknown codes. When two codes hit one slot the later wins:
    /// ["A1_SILVER_30D","A1_GOLD_Forever"] leaves medalsM at "zc_01_013". A null list throws.
    /// </summary>
    void ChangeMedals(List<string> _medals)
    {
        if (_medals.Count == 0)
        {
            medalsM.spriteName = "zc_01_057";
            medalsE.spriteName = "zc_01_059";
            medalsD.spriteName = "zc_01_061";
            medalsA.spriteName = "zc_01_063";
            medalsL.spriteName = "zc_01_065";
            medalsS.spriteName = "zc_01_067";
        }
        else
        {
            for (int i = 0; i < _medals.Count; i++)
            {
                if (_medals[i] == "A1_GOLD_30D" || _medals[i] == "A1_GOLD_Forever")
                    medalsM.spriteName = "zc_01_013";
                else if (_medals[i] == "A1_SILVER_30D" || _medals[i] == "A1_SILVER_Forever")
                    medalsM.spriteName = "zc_01_010";
                else if (_medals[i] == "A1_COPPER_30D" || _medals[i] == "A1_COPPER_Forever")
                    medalsM.spriteName = "zc_01_023";

                else if (_medals[i] == "A2_GOLD_30D" || _medals[i] == "A2_GOLD_Forever")
                    medalsE.spriteName = "zc_01_012";
                else if (_medals[i] == "A2_SILVER_30D" || _medals[i] == "A2_SILVER_Forever")
                    medalsE.spriteName = "zc_01_011";
                else if (_medals[i] == "A2_COPPER_30D" || _medals[i] == "A2_COPPER_Forever")
                    medalsE.spriteName = "zc_01_022";

                else if (_medals[i] == "A3_GOLD_30D" || _medals[i] == "A3_GOLD_Forever")
                    medalsD.spriteName = "zc_01_014";
                else if (_medals[i] == "A3_SILVER_30D" || _medals[i] == "A3_SILVER_Forever")
                    medalsD.spriteName = "zc_01_009";
                else if (_medals[i] == "A3_COPPER_30D" || _medals[i] == "A3_COPPER_Forever")
                    medalsD.spriteName = "zc_01_021";

                else if (_medals[i] == "B1_GOLD_30D" || _medals[i] == "B1_GOLD_Forever")
                    medalsA.spriteName = "zc_01_015";
                else if (_medals[i] == "B1_SILVER_30D" || _medals[i] == "B1_SILVER_Forever")
                    medalsA.spriteName = "zc_01_008";
                else if (_medals[i] == "B1_COPPER_30D" || _medals[i] == "B1_COPPER_Forever")
                    medalsA.spriteName = "zc_01_020";

                else if (_medals[i] == "B2_GOLD_30D" || _medals[i] == "B2_GOLD_Forever")
                    medalsL.spriteName = "zc_01_016";
                else if (_medals[i] == "B2_SILVER_30D" || _medals[i] == "B2_SILVER_Forever")
                    medalsL.spriteName = "zc_01_007";
                else if (_medals[i] == "B2_COPPER_30D" || _medals[i] == "B2_COPPER_Forever")
                    medalsL.spriteName = "zc_01_019";

                else if (_medals[i] == "B3_GOLD_30D" || _medals[i] == "B3_GOLD_Forever")
                    medalsS.spriteName = "zc_01_017";
                else if (_medals[i] == "B3_SILVER_30D" || _medals[i] == "B3_SILVER_Forever")
                    medalsS.spriteName = "zc_01_006";
                else if (_medals[i] == "B3_COPPER_30D" || _medals[i] == "B3_COPPER_Forever")
                    medalsS.spriteName = "zc_01_018";
            }
        }
    }

    /// <summary>
    /// Shows the guide mask while the guide runs and removes every 2D object listed in tempPoint.
    /// It then clears isInFriendHome, reactivates the main UI under GameAppCs and travels to the
    /// current user's world by userVo.ucode.
    /// </summary>
    void ReturnHome(UnityEngine.GameObject btn)
    {
        if (NewbieGuideManager.Instance.isGuide)
        {
            NewbieGuideManager.Instance.ShowMask();
        }

        for (int i = 0; i < TradeWorldManager.SP.tempPoint.Count; i++)
        {
            CObjectManager.SP.RemoveObject2D(TradeWorldManager.SP.tempPoint[i]);
        }

        CacheManager.SP.isInFriendHome = false ;
        GameAppCs.SP.transform.FindChild("UIContainer/MainUI(Clone)").gameObject.SetActive(true);
		isInitOver = true;
		GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
	}
	/// <summary>
	/// friends_position shows restcount and friends_route shows parkingcount. A ranking of 0 or
	/// below reads "--": 0 → "--", 12 → "12".
	/// </summary>
	public void setVO(FriendVo vo){
		friends_level.text = "" + vo.level;
		friends_name.text = "" + vo.rolename;
		friends_position.text = "" + vo.restcount;
		friends_ranking.text = "" + vo.ranking;
		if (vo.ranking <= 0) {
			friends_ranking.text = "--";
		}
		friends_route.text = "" + vo.parkingcount;
		friends_code = vo.rolecode;
        ChangeIcon(vo.roletype, friends_icons);
		
    }	
	/// <summary>
	/// Same layout from a chat record, using its position and route fields; the ranking rule is the
	/// same as above.
	/// </summary>
	public void setVO(ChatRoleInfo vo){
		friends_level.text = "" + vo.level;
		friends_name.text = "" + vo.rolename;
		friends_position.text = "" + vo.position;
		friends_ranking.text =  ""+ vo.ranking;
		if (vo.ranking <= 0) {
			friends_ranking.text = "--";
		}
		friends_route.text = "" + vo.route;
		friends_code = vo.ucode;
        ChangeIcon(vo.Roletype, friends_icons);
    }
    /// <summary>
    /// Roletype 0, 1 and 2 each pick a sprite; any other value keeps the current one.
    /// MakePixelPerfect runs in every case and resizes the sprite to its native pixel size.
    /// </summary>
    void ChangeIcon(int _type, UISprite _icon)
    {
        if (_type == 0)
        {
            _icon.spriteName = "Public_01_033";
        }
        else if (_type == 1)
        {
            _icon.spriteName = "Public_01_031";
        }
        else if (_type == 2)
        {
            _icon.spriteName = "Public_01_078";
        }
        _icon.MakePixelPerfect();
    }
}
