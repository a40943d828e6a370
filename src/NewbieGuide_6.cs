/*
 * Guides the player through equipping a type-2 item from the Army panel. It follows the same
 * staged flow as step 5 but uses slot epq_0 and clickNo values 7 to 12. If weaponsGet already
 * holds any type-2 entry, StartArmy begins the chain at once. Otherwise GuidSelectEquip waits 0.1
 * s and, only when build_005_run_action exists, places a touch area at a fixed world point; that
 * branch does not call StartArmy itself. Each later stage checks every 0.1 s without a timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class NewbieGuide_6 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"6";
	
	
	public NewbieGuide_6 ()
	{
	}
	
	protected override void DoGuide ()
	{
		//是否已经有坐骑

		EquipVo eqp =CacheManager.SP.worldVo.weaponsGet.Where(o=>o.Config.type==2).FirstOrDefault();
		if (eqp != null) {
			StartArmy();
		} else {
			StartCoroutine(GuidSelectEquip());
		}


	}

	private IEnumerator GuidSelectEquip()
	{
		yield return new WaitForSeconds(.1f);
		// If build_005_run_action is absent after the delay, nothing is shown and no retry is
		// made; the touch area uses a fixed world coordinate.
		if (GameObject.Find("build_005_run_action") != null) {
			UnityEngine.GameObject  equip = GameObject.Find ("build_005_run_action");	
			NewbieGuideManager.Instance.SetTouchArea (	new Vector3(28.240002f, 17.885f, 0),new Vector2(200,200),NewbieGuideManager.PostionType.WordPosition,true);
			NewbieGuideManager.Instance.HideMask ();		
		}
		
	}
	public void StartArmy()
	{
		//军队
		UnityEngine.GameObject tempArmy = GameObject.Find("Button7").gameObject;
		// StartArmy sets clickNo to 7 before the first touch area, so this step's clicks run from
		// 7 to 12.
		NewbieGuideManager.Instance.nowGuide.clickNo =7;
		NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
		
		NewbieGuideManager.Instance.HideMask ();
		StartCoroutine (DetectionArmy());
	}
	
	private IEnumerator DetectionArmy()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	
			// It waits for slot epq_0 and for LoginProgress loading to end before reading the
			// slot's position.
			if(GameObject.Find("Army(Clone)/Dragon/bottomContainer/epq_0") != null &&! LoginProgress.isLoading)
			{				
				UnityEngine.GameObject tempArmy = GameObject.Find("Army(Clone)/Dragon/bottomContainer/epq_0").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =8;
				NewbieGuideManager.Instance.SetTouchArea(tempArmy.transform.position,new Vector2(190,190),NewbieGuideManager.PostionType.UIPosition,true);
				NewbieGuideManager.Instance.HideMask ();
				StartCoroutine (DetectionOpenEquip());
				break;
			}
		}
	}
	
	
	
	private IEnumerator DetectionOpenEquip()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	
			if(GameObject.Find("Army(Clone)/Equip") != null )
			{
				NewbieGuideManager.Instance.HideMask ();
				
				UnityEngine.Debug.Log(CacheManager.SP.worldVo.weaponsGet.Count);
				List<EquipVo> eqpList =new List<EquipVo>() ;
				for(int i=0;i<CacheManager.SP.worldVo.weaponsGet.Count;i++){
					EquipVo eqp=CacheManager.SP.worldVo.weaponsGet[i];

					// Only unbound entries with Config.type 2 count here; the list is used only
					// for its count.
					if(eqp.isbind==0&&eqp.Config.type==2){
						eqpList.Add(eqp);
					}
				}
				if(eqpList.Count>0){
					//有无坐骑   点击第一个坐骑
					GameObject.Find("Army(Clone)/Equip/Scroll View").GetComponent<UIScrollView>().enabled=false;

					UnityEngine.GameObject equip1 =  GameObject.Find("Army(Clone)/Equip/Scroll View/UIGrid/item_0").gameObject;
					NewbieGuideManager.Instance.nowGuide.clickNo =9;
					NewbieGuideManager.Instance.SetTouchArea(equip1.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
					StartCoroutine (DetectionEquipPop());
				}else{
					//无正确装备，返回情报军队界面
					UnityEngine.GameObject returnObj =  GameObject.Find("Army(Clone)/Equip/eqpCloseBtn").gameObject;
					// The empty branch jumps clickNo from 8 to 11, the same value the pop-up-close
					// path sets, so both paths meet in DetectionCloseEquip.
					NewbieGuideManager.Instance.nowGuide.clickNo =11;
					NewbieGuideManager.Instance.SetTouchArea(returnObj.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
					StartCoroutine (DetectionCloseEquip());
				}
				break;
			}
		}
	}
	
	
	
	private IEnumerator DetectionEquipPop()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	


			UnityEngine.GameObject m_root = GameObject.Find("Army(Clone)/Equip/RightEqp");
			// RightEqp must be found and active before its Btn_Equip child is targeted with a
			// 320x100 area.
			if(m_root != null &&m_root.activeSelf)
			{
				UnityEngine.GameObject equipgo =  GameObject.Find("Army(Clone)/Equip/RightEqp/Equip_Info/Btn_Equip").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =10;
				NewbieGuideManager.Instance.SetTouchArea(equipgo.transform.position,new Vector2(320,100),NewbieGuideManager.PostionType.UIPosition,true);
				// The RightEqp reference is passed on because Find cannot locate it once it turns
				// inactive.
				StartCoroutine (DetectionEquipPopClose(m_root));
				break;
			}
		}
	}
	
	private IEnumerator DetectionEquipPopClose(GameObject obj)
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	
			
			if(!obj.activeSelf)
			{
				//返回军队界面
				UnityEngine.GameObject returnObj =  GameObject.Find("Army(Clone)/Equip/eqpCloseBtn").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =11;
				NewbieGuideManager.Instance.SetTouchArea(returnObj.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
				
				StartCoroutine (DetectionCloseEquip());
				break;
			}
		}
	}
	
	
	private IEnumerator DetectionCloseEquip()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	
			// Both paths end here once the Dragon panel is found, pointing at armyCloseBtn with
			// clickNo 12; no further stage follows.
			if(GameObject.Find("Army(Clone)/Dragon") != null )
			{
				UnityEngine.GameObject returnObj =  GameObject.Find("Army(Clone)/Dragon/Btns/armyCloseBtn").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =12;
				NewbieGuideManager.Instance.SetTouchArea(returnObj.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
				break;
			}
		}
	}
}
