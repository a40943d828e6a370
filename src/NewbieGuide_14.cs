/*
 * Guide step 14 reveals the DNA button, waits 0.1 s, then, if the main UI is registered,
 * highlights a 200x200 touch area. The area sits on the DNA button when the bottom button row is
 * visible, or on an arrow button otherwise. In that second case it polls until the row appears,
 * waits 1.5 s, then moves the area to the DNA button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class NewbieGuide_14 : BaseNewbieGuide
{
	public NewbieGuide_14()
	{
	}
	
	public static string NAME = Firstname + 14;
	protected override void DoGuide()
	{			
		Debug.Log(NAME + "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
		PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Dna);
        StartCoroutine(GuidDNACollect());
	}
	
	IEnumerator GuidDNACollect()
	{
		yield return new WaitForSeconds(0.1f);
		// If the main UI is not registered after the delay, this step shows no touch area.
		if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) != null) 
		{
		    NewbieGuideManager.Instance.HideMask();
			bool tempBool = true;
			var tempT = GameAppCs.SP.transform.FindChild("UIContainer/MainUI(Clone)/BottomRightAnchor/downBtns/down");
			// The child object's active state wins; the manager's flag is used only when that path
			// is not found.
			if(tempT != null)
			{
			  tempBool = tempT.gameObject.activeSelf;	
			}
			else
			{
			  tempBool = NewbieGuideManager.Instance.isMainUIBottomShow;
			}
			if(tempBool)
			{
                GameObject DnaBtn = (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).DnaBtn;
                NewbieGuideManager.Instance.SetTouchArea(DnaBtn.transform.position, new Vector2(200, 200), NewbieGuideManager.PostionType.UIPosition, true); 		
			}
			else
			{
				GameObject arrowBtn = (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).arrowButton2;			
                NewbieGuideManager.Instance.SetTouchArea(arrowBtn.transform.position, new Vector2(200, 200), NewbieGuideManager.PostionType.UIPosition, true); 
				StartCoroutine(WaitBottomShow());
			}
		}
	}

	IEnumerator WaitBottomShow()
	{
		// The only exit is the row becoming visible, checked every 0.1 s.
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			bool tempBool = true;
			var tempT = GameAppCs.SP.transform.FindChild("UIContainer/MainUI(Clone)/BottomRightAnchor/downBtns/down");
			if(tempT != null)
			{
			  tempBool = tempT.gameObject.activeSelf;	
			}
			else
			{
			  tempBool = NewbieGuideManager.Instance.isMainUIBottomShow;
			}
			if(tempBool)
			{
				StartCoroutine(WaitBottomShow1());
				break;
			}
		}
	}

	IEnumerator WaitBottomShow1()
	{
		yield return new WaitForSeconds(1.5f);
		NewbieGuideManager.Instance.HideMask();
	    GameObject DnaBtn = (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).DnaBtn;
    	NewbieGuideManager.Instance.SetTouchArea(DnaBtn.transform.position, new Vector2(200, 200), NewbieGuideManager.PostionType.UIPosition, true); 		 

	}
}
