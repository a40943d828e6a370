/*
 * Shows the Combat button and guides the player to Button6 on the main UI's bottom bar. If the
 * bar's "down" panel is hidden, the touch area first goes on arrowButton2. WaitBottomShow then
 * checks every 0.1 s until the panel shows, and WaitBottomShow1 waits 1.5 s more before moving the
 * touch area to Button6. Visibility comes from the panel's activeSelf when its path resolves, and
 * otherwise from the manager's isMainUIBottomShow flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Newbie guide_16.
/// </summary>
public class NewbieGuide_16 : BaseNewbieGuide {

	public static string NAME = Firstname + "16";
	
	public NewbieGuide_16 ()
	{
	}
	
	protected override void DoGuide()
	{

		// The whole step is skipped unless the manager's isGuide flag is set.
		if(NewbieGuideManager.Instance.isGuide) { 
			NewbieGuideManager.Instance.HideMask ();
			PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Combat);

			bool tempbool = true;
			Transform tempT = 	 GameAppCs.SP.transform.FindChild ("UIContainer/MainUI(Clone)/BottomRightAnchor/downBtns/down");
			if(tempT  != null)
			{
				tempbool = tempT.gameObject.activeSelf;
			}else{
				tempbool = NewbieGuideManager.Instance.isMainUIBottomShow;
			}
			if(tempbool)
			{
				UnityEngine.GameObject tempArmy = GameObject.Find("Button6").gameObject;
				NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
			}else{
				UnityEngine.GameObject tempshowhideBtn=  (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).arrowButton2;

				NewbieGuideManager.Instance.SetTouchArea( tempshowhideBtn.transform.position,new UnityEngine.Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
				StartCoroutine(WaitBottomShow());

			}
		}
	}

	private System.Collections.IEnumerator WaitBottomShow()
	{
		// This loop has no limit and ends only once the bottom panel reads as visible.
		while(true)
		{
			yield return new WaitForSeconds (.1f);
			bool tempbool = true;
			Transform tempT = 	 GameAppCs.SP.transform.FindChild ("UIContainer/MainUI(Clone)/BottomRightAnchor/downBtns/down");
			if(tempT  != null)
			{
				tempbool = tempT.gameObject.activeSelf;
			}else{
				tempbool = NewbieGuideManager.Instance.isMainUIBottomShow;
			}
			if(tempbool)
			{
				StartCoroutine(WaitBottomShow1());
				break;
			}
		}
	}

	private System.Collections.IEnumerator WaitBottomShow1()
	{
		// Button6's position is read after this 1.5 s wait, not at the moment the panel first
		// appears.
		yield return new WaitForSeconds(1.5f);
		NewbieGuideManager.Instance.HideMask ();
		UnityEngine.GameObject tempArmy = GameObject.Find("Button6").gameObject;
		NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
	}
}
