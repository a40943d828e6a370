/*
 * Guides the player through equipping an item from the Army panel. Chained coroutines each check
 * every 0.1 s without a timeout and start the next stage once a UI path appears or a panel changes
 * state. The touch area goes from Button7 to slot epq_1, then to the first grid item and its
 * Btn_Equip button, and finally to eqpCloseBtn and armyCloseBtn. When no unbound type-1 equipment
 * exists, it skips straight to eqpCloseBtn. clickNo runs from 2 to 6, and the no-equipment branch
 * jumps from 2 to 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;


public class NewbieGuide_5 : BaseNewbieGuide {
	
	public static string NAME = Firstname+"5";
	
	
	public NewbieGuide_5 ()
	{
		
	}
	
	protected override void DoGuide ()
	{
		UnityEngine.Debug.Log(NAME);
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
			// It waits for slot epq_1 itself and for LoginProgress loading to end before reading
			// the slot's position.
			if(GameObject.Find("Army(Clone)/Dragon/bottomContainer/epq_1") != null &&! LoginProgress.isLoading)
			{				
				UnityEngine.GameObject tempArmy = GameObject.Find("Army(Clone)/Dragon/bottomContainer/epq_1").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =2;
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
				// This collects weaponsGet entries with isbind 0 and Config.type 1; only the count
				// of the list is used.
				for(int i=0;i<CacheManager.SP.worldVo.weaponsGet.Count;i++){
					EquipVo eqp=CacheManager.SP.worldVo.weaponsGet[i];
					if(eqp.isbind==0&&eqp.Config.type==1){
						eqpList.Add(eqp);
					}
				}
				if(eqpList.Count>0){
					//有无装备   点击第一个装备
					GameObject.Find("Army(Clone)/Equip/Scroll View").GetComponent<UIScrollView>().enabled=false;
					// The touch area targets item_0, whichever weaponsGet entries passed the
					// filter.
					UnityEngine.GameObject equip1 =  GameObject.Find("Army(Clone)/Equip/Scroll View/UIGrid/item_0").gameObject;
					NewbieGuideManager.Instance.nowGuide.clickNo =3;
					NewbieGuideManager.Instance.SetTouchArea(equip1.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
					StartCoroutine (DetectionEquipPop());
				}else{
					//无正确装备，返回情报军队界面
					UnityEngine.GameObject returnObj =  GameObject.Find("Army(Clone)/Equip/eqpCloseBtn").gameObject;
					NewbieGuideManager.Instance.nowGuide.clickNo =5;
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
			// RightEqp must be found and active; GameObject.Find returns only active objects
			// anyway.
			if(m_root != null &&m_root.activeSelf)
			{
				UnityEngine.GameObject equipgo =  GameObject.Find("Army(Clone)/Equip/RightEqp/Equip_Info/Btn_Equip").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =4;
				NewbieGuideManager.Instance.SetTouchArea(equipgo.transform.position,new Vector2(320,100),NewbieGuideManager.PostionType.UIPosition,true);
				// The same RightEqp object is passed on, so the next stage can see it become
				// inactive, which Find could no longer locate.
				StartCoroutine (DetectionEquipPopClose(m_root));
				break;
			}
		}
	}
	
	private IEnumerator DetectionEquipPopClose(GameObject obj)
	{
		while (true) {
			yield return new WaitForSeconds (.1f);	

			// Once the pop-up hides, this path sets clickNo 5, the same value the no-equipment
			// branch sets, and both paths then meet in DetectionCloseEquip.
			if(!obj.activeSelf)
			{
				//返回军队界面
				UnityEngine.GameObject returnObj =  GameObject.Find("Army(Clone)/Equip/eqpCloseBtn").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =5;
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
			// Both branches wait here until the Dragon panel is found active again before pointing
			// at armyCloseBtn with clickNo 6.
			if(GameObject.Find("Army(Clone)/Dragon") != null )
			{
				UnityEngine.GameObject returnObj =  GameObject.Find("Army(Clone)/Dragon/Btns/armyCloseBtn").gameObject;
				NewbieGuideManager.Instance.nowGuide.clickNo =6;
				NewbieGuideManager.Instance.SetTouchArea(returnObj.transform.position,new Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
				break;
			}
		}
	}
}
