/*
 * Shows the Activity and Task buttons and buildings 7 and 10, and switches building 12 to its
 * X-ray view. It then places a 200x200 world-position touch area offset from building 12's parent
 * position and hides the mask. It runs in one pass, with no checks on cached state.
 */
using UnityEngine;


public class NewbieGuide_4 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"4";
	
	
	public NewbieGuide_4 ()
	{
	}
	
	protected override void DoGuide ()
	{
		UnityEngine.Debug.Log("新手引导任务4--------------------------------------------");

		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Activity);
		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Task);
		
		
		BuildingManager.SP.ShowBuilding (7, false, false,null);
		BuildingManager.SP.ShowBuilding (10, false, false,null);

		BuildingManager.SP.ChangeBuidingToXRay (12,null,null);

		
		//公会
		Vector3 tempPosition = BuildingManager.SP.GetBuildingFatherPositionByCode (12);
		tempPosition = tempPosition + new Vector3(-0.3999996f,+2.6f,0);
		NewbieGuideManager.Instance.SetTouchArea (tempPosition,new Vector2(200,200),NewbieGuideManager.PostionType.WordPosition,true);
		
		NewbieGuideManager.Instance.HideMask ();
	}
}
