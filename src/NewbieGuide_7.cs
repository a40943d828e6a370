/*
 * Shows the Ally and Email buttons, then scans friendMap for a friend whose lower-cased rolename
 * equals a fixed name. On a match, the guided task is marked complete and TaskUI opens. Otherwise
 * a touch area goes on the bottom bar's Button3 and the mask is hidden.
 */
using System;
using UnityEngine;

public class NewbieGuide_7 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"7";
	
	
	public NewbieGuide_7 ()
	{
	}
	
	protected override void DoGuide ()
	{
		
		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Ally);
		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Email);
		
		foreach(string info in FriendManager.SP.friendMap.Keys)
		{
			if(FriendManager.SP.friendMap[info].rolename.ToLower() =="adam")
			{
				TaskManager.SP.NowGuidComplete =true;
				UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME,true,2);
				return;
			}
		}
		UnityEngine.GameObject tempClone = GameObject.Find("BottomRightAnchor/downBtns/down/Button3");
		NewbieGuideManager.Instance.SetTouchArea(tempClone.transform.position,new Vector2(194,194),NewbieGuideManager.PostionType.UIPosition,true);
		
		NewbieGuideManager.Instance.HideMask ();
	}
}
