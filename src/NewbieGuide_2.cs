/*
 * Picks one of three guide paths from cached state. It checks whether a battle dragon with code
 * 231 exists in pkgdragonDataMap or, failing that, dragonDataMap, and whether a prop with config
 * code 9 exists. After showing the Activity and Task buttons and buildings 7 and 10, it either
 * places a world-position touch area offset from building 7 or building 10, or marks the guided
 * task complete and opens TaskUI.
 */
using System.Linq;
using UnityEngine;


public class NewbieGuide_2 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"2";
	
	
	public NewbieGuide_2 ()
	{
	}
	
	protected override void DoGuide ()
	{
		UnityEngine.Debug.Log("新手引导任务2--------------------------------------------");
		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Activity);
		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Task);

		
		BuildingManager.SP.ShowBuilding (7, false, false,null);
		BuildingManager.SP.ShowBuilding (10, false, false,null);
		BattledragonVo tempBattledragonVo = CacheManager.SP.worldVo.pkgdragonDataMap.Values.Where(o=>o.battledragoncode ==231).FirstOrDefault();
		if (tempBattledragonVo == null) {
			tempBattledragonVo= CacheManager.SP.worldVo.dragonDataMap.Values.Where(o=>o.battledragoncode ==231).FirstOrDefault();
		}
		PropVo tempPropVo = CacheManager.SP.worldVo.PropMap.Values.Where(o=>o.Config.Code ==9).FirstOrDefault();
		// The mapping runs as follows: a dragon found gives 2 and the prop is ignored; no dragon
		// and no prop gives 1; no dragon but a prop gives 0.
		int tempInter = 0;
		if( tempBattledragonVo == null) {
			if(tempPropVo == null){
				tempInter = 1;
			}else{
				tempInter = 0;
			}
		}else{
			tempInter = 2;
		}
		switch(tempInter)
		{
			case 0:
				//兵营
				Vector3 tempPosition = BuildingManager.SP.GetBuildingFatherPositionByCode (7);
				// The offset is added to the building's parent position and passed as
				// WordPosition, unlike the UI-button steps elsewhere.
				tempPosition = tempPosition + new Vector3(-0.04999924f,+3.52f,0);
				NewbieGuideManager.Instance.SetTouchArea (tempPosition,new Vector2(280,280),NewbieGuideManager.PostionType.WordPosition,true);

				NewbieGuideManager.Instance.HideMask ();
				break;
			case 1:
				// Only this path sets clickNo, to 6, before placing its touch area; case 0 leaves
				// clickNo unchanged.
				NewbieGuideManager.Instance.nowGuide.clickNo =6;
				//巫师塔
				Vector3 tempPosition1 = BuildingManager.SP.GetBuildingFatherPositionByCode (10);
				tempPosition1 = tempPosition1 + new Vector3(-0.45f,+1.85f,0);
				NewbieGuideManager.Instance.SetTouchArea (tempPosition1,new Vector2(180,180),NewbieGuideManager.PostionType.WordPosition,true);
				
				NewbieGuideManager.Instance.HideMask ();
				break;
			case 2:
				TaskManager.SP.NowGuidComplete=true;
				NewbieGuideManager.Instance.HideMask ();
				UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME,true,2);
				break;
		}
	}
}
