/*
 * Completes the step at once and opens TaskUI when ecDragonDataMap is not empty. Otherwise it
 * looks for a prop whose Config.Type is 1. With none, clickNo becomes 6 and a 200x200 touch area
 * goes on one fixed world point. With one, WaitGuide waits 0.2 s and then places a 300x300 area on
 * a different fixed point, leaving clickNo unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;


public class NewbieGuide_9 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"9";
	
	
	public NewbieGuide_9 ()
	{
	}
	
	protected override void DoGuide ()
	{
		UnityEngine.Debug.Log(NAME);
		if (CacheManager.SP.worldVo.ecDragonDataMap.Count != 0) {
			TaskManager.SP.NowGuidComplete=true;
			UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME,true,2);
		} else {
			PropVo tempPropVo = CacheManager.SP.worldVo.PropMap.Values.Where(p=>p.Config.Type ==1).FirstOrDefault();
			if(tempPropVo == null)
			{
				NewbieGuideManager.Instance.nowGuide.clickNo =6;
				NewbieGuideManager.Instance.SetTouchArea (new Vector3(23.7f, +19.1f, 0) ,new Vector2(200,200),NewbieGuideManager.PostionType.WordPosition,true);			
				NewbieGuideManager.Instance.HideMask ();
			}else{
				StartCoroutine(WaitGuide());
			}


		}
	}
	private IEnumerator WaitGuide()
	{
		yield return new WaitForSeconds(.2f);
		NewbieGuideManager.Instance.SetTouchArea (new Vector3(28.5f, +25.8f, 0) ,new Vector2(300,300),NewbieGuideManager.PostionType.WordPosition,true);			
		NewbieGuideManager.Instance.HideMask ();
	}
}
