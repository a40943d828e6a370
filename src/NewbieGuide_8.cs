/*
 * Runs one block either at once or after waiting. If the manager's isOverCheck is already set, it
 * acts immediately; otherwise WaitGuide checks every 0.1 s until it is. In both cases, and only
 * while isOver is false, building 2 switches to X-ray, buildings 13 to 15 are hidden, and a touch
 * area is placed at a fixed world point.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class NewbieGuide_8 : BaseNewbieGuide {
	/// <summary>
	/// WaitGuide clears this flag once isOverCheck is seen, which ends its loop. Nothing resets it,
	/// so a later WaitGuide on the same instance would exit without checking.
	/// </summary>
	private bool tempBool = true;
	public static string NAME = Firstname+"8";
	
	
	public NewbieGuide_8 ()
	{
	}
	
	protected override void DoGuide ()
	{
		UnityEngine.Debug.Log(NAME);
		// RefreshState(3, true) runs before the isOverCheck test, so it runs even when isOver
		// turns out true.
		BubbleManager.SP.RefreshState (3, true);
		if (NewbieGuideManager.Instance.isOverCheck) {
			if (!NewbieGuideManager.Instance.isOver) {
				//联盟
				CGameObject2D temp=	BuildingManager.SP.GetBuildingGameObj2DByBuildCode(2);
				BuildingManager.SP.ChangeBuidingToXRay (2,null,null);
				
				BuildingManager.SP.HideBuilding (13, false);
				BuildingManager.SP.HideBuilding (14, false);
				BuildingManager.SP.HideBuilding (15, false);
				NewbieGuideManager.Instance.SetTouchArea (new Vector3(39.65f, +18.8f, 0) ,new Vector2(194,194),NewbieGuideManager.PostionType.WordPosition,true);
			
				NewbieGuideManager.Instance.HideMask ();
			}
		} else {
			StartCoroutine(WaitGuide());		
		}
		
	}
	private IEnumerator WaitGuide()
	{
		while(tempBool)
		{
			yield return new WaitForSeconds (.1f);
			if (NewbieGuideManager.Instance.isOverCheck) {
				tempBool =false;
				// The flag is cleared before the isOver test, so the wait ends even when isOver is
				// true and nothing is shown.
				if (!NewbieGuideManager.Instance.isOver) {
					//联盟
					CGameObject2D temp=	BuildingManager.SP.GetBuildingGameObj2DByBuildCode(2);
					BuildingManager.SP.ChangeBuidingToXRay (2,null,null);
					
					BuildingManager.SP.HideBuilding (13, false);
					BuildingManager.SP.HideBuilding (14, false);
					BuildingManager.SP.HideBuilding (15, false);
					NewbieGuideManager.Instance.SetTouchArea (new Vector3(39.65f, +18.8f, 0) ,new Vector2(194,194),NewbieGuideManager.PostionType.WordPosition,true);
					
					NewbieGuideManager.Instance.HideMask ();
				}
			}
		}

	}
}
