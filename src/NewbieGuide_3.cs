/*
 * Guides the player through arranging a formation with a chain of coroutines. Each one checks
 * every 0.1 s without a timeout and starts the next once its condition holds. If a dragon with
 * code 231 is already in dragonDataMap, the step completes at once and opens TaskUI. Otherwise the
 * touch area moves in order: Button7, the Army panel's arrange button, FormationCs's first bag
 * object, its guideTargetObj with a hand shown, and finally RefreshBtn. clickNo is set from 2 to 5
 * along the way.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class NewbieGuide_3 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"3";
	
	
	public NewbieGuide_3 ()
	{
	}
	
	protected override void DoGuide ()
	{
				UnityEngine.Debug.Log(NAME);
		// Only dragonDataMap is searched here, while step 2 also searches pkgdragonDataMap.
		BattledragonVo tempBattledragonVo= CacheManager.SP.worldVo.dragonDataMap.Values.Where(o=>o.battledragoncode ==231).FirstOrDefault();


		if (tempBattledragonVo != null) {
			TaskManager.SP.NowGuidComplete=true;
			NewbieGuideManager.Instance.HideMask ();
			UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME,true,2);
			return;
		}
		//军队
		PlayerFuncManager.SP.ShowBtn (PlayerFuncManager.BtnName.Army);
		UnityEngine.GameObject tempArmy = GameObject.Find("Button7").gameObject;
		NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);

		NewbieGuideManager.Instance.HideMask ();
		StartCoroutine (DetectionArmy());
	}

	private IEnumerator DetectionArmy()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	
			// It waits for both the Army clone and the end of LoginProgress loading before reading
			// the arrange button's position.
			if(GameObject.Find("Army(Clone)") != null &&! LoginProgress.isLoading)
			{
				NewbieGuideManager.Instance.HideMask ();
				UnityEngine.GameObject tempArmy = GameObject.Find("Army(Clone)/Dragon/Btns/arrangeBtn/Lable").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =2;
				NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(350,200),NewbieGuideManager.PostionType.UIPosition,true);
				StartCoroutine (DetectionFormation());
				break;
			}
		}
	}

	private IEnumerator DetectionFormation()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);
			// This stage needs both a live FormationCs instance and a non-null first bag object,
			// since that object's position becomes the touch point.
			if(FormationCs.Instance != null&&FormationCs.Instance.GetBagFirstObj()!=null)
			{
				NewbieGuideManager.Instance.HideMask ();
				UnityEngine.Debug.Log(FormationCs.Instance.GetBagFirstObj().name +".........."+ FormationCs.Instance.GetBagFirstObj().transform.position);
				NewbieGuideManager.Instance.nowGuide.clickNo =3;
				// The last argument is false here, while the button stages pass true.
				NewbieGuideManager.Instance.SetTouchArea(FormationCs.Instance.GetBagFirstObj().transform.position,new Vector2(300,300),NewbieGuideManager.PostionType.WordPosition,false);
				
				StartCoroutine (DetectionFormationByChooseObj());
				break;
				
			}
		}
	}

	private IEnumerator DetectionFormationByChooseObj()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);
			// The FormationCs flag isChooseObjByGuide, not a UI lookup, moves the guide to its
			// next stage.
			if(FormationCs.Instance.isChooseObjByGuide== true )
			{
				NewbieGuideManager.Instance.nowGuide.clickNo =4;
				NewbieGuideManager.Instance.SetTouchArea(FormationCs.Instance.guideTargetObj.transform.position,new Vector2(300,300),NewbieGuideManager.PostionType.WordPosition,false);
				// The hand is drawn at the bag object while the touch area sits on guideTargetObj.
				NewbieGuideManager.Instance.ShowHand(FormationCs.Instance.GetBagFirstObj().transform.position);
				
				StartCoroutine (DetectionFormationBySetTeam());
				break;
			}
		}

	}

	private IEnumerator DetectionFormationBySetTeam()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);
			// isSetTeamByGuide ends the chain; after RefreshBtn is targeted, no further coroutine
			// is started.
			if(FormationCs.Instance.isSetTeamByGuide== true )
			{
				NewbieGuideManager.Instance.HideHand();
				UnityEngine.GameObject tempArmy = GameObject.Find("FormationUI(Clone)/TopLeftArea/Area/RefreshBtn").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =5;
				NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
				break;
			}
		}
		
	}
}
