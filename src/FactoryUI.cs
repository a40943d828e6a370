/*
 * Shows the factory panel for the building held in FactoryManager.SP.vo. Each time the panel is
 * enabled, OnEnable copies the star level and building code, draws the star markers and the exp
 * bar, picks one of four product icon groups, lights the icons and item slots that the star level
 * unlocks, and fills the six item slots from rule config. ShowGoodsIcon stores a product offset in
 * tempI, and the icon click handler reads that offset later to show a product's name and
 * description. The close button hides the panel through the 2D UI manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FactoryUI : UIBaiscCs 
{
	public static string NAME = "FactoryUI";
	
	public GameObject BtnClose;
	public FactoryItem FactoryItem1;
	public FactoryItem FactoryItem2;
	public FactoryItem FactoryItem3;
	public FactoryItem FactoryItem4;
	public FactoryItem FactoryItem5;
	public FactoryItem FactoryItem6;
	public FactoryItem FactoryItem3Dis;
	public FactoryItem FactoryItem4Dis;
	public FactoryItem FactoryItem5Dis;
	public FactoryItem FactoryItem6Dis;
	public GameObject iconInsect;
	public GameObject iconSea;
	public GameObject iconStone;
	public GameObject iconTree;
	/// <summary>
	/// ShowStar turns on the first star entries, so the array needs at least three entries for the
	/// top star level.
	/// </summary>
	public GameObject[] LVStartItems;
	public UISprite progress;

	private int currBuildingCode;
	private int currBuildingId;
	private int currProductId;
	private int currBuildingKey;
	/// <summary>
	/// Star level copied in OnEnable, from 0 to 3; it sets how many markers, lit icons and unlocked
	/// slots show.
	/// </summary>
	private int star;
	/// <summary>
	/// Offset added to an icon number in BtnClick to form the productConfigMap key.
	/// </summary>
	private int tempI;

	void OnEnable()
	{
		currBuildingKey = FactoryManager.SP.resourceCode;
		currBuildingCode = FactoryManager.SP.vo.bulidingcode;
		currBuildingId = FactoryManager.SP.vo.bulidingid;
		Debug.Log (FactoryManager.SP.vo.star);
		// Only the values 0 to 3 are copied; any other value leaves star holding what it had on
		// the previous enable.
		switch(FactoryManager.SP.vo.star)
		{
		case 0:
			star = 0;
			break;
		case 1:
			star = 1;
			break;
		case 2:
			star = 2;
			break;
		case 3:
			star = 3;
			break;
		}
		// Order matters: star must be set before these calls read it, and tempI is set here before
		// any icon click uses it.
		ShowStar ();
		ShowGoodsIcon ();
		ShowGoodsItem ();
		updateItem (FactoryManager.SP.vo);
		if(NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 8)
		{
			StartCoroutine(WaitGuide());
		}
	}
	
	IEnumerator WaitGuide()
	{
		yield return new WaitForSeconds(0.1f);
		Transform ui = this.transform.FindChild("Goods/FactoryItem1/BtnProduction");
		if(NewbieGuideManager.Instance.newbieGuideID == 8)
		{
			NewbieGuideManager.Instance.nowGuide.clickNo = 4;//再点引导无效
		}
		// The touch area is centred on the first slot's production button, with a size of 284 by
		// 78.
		NewbieGuideManager.Instance.SetTouchArea(ui.position,new Vector2(284f ,  78f),NewbieGuideManager.PostionType.UIPosition,true);
	}

	void Start () 
	{
		// onClick is assigned rather than added to, so it replaces any earlier handler.
		UIEventListener listener = UIEventListener.Get(BtnClose.gameObject); 
		listener.onClick = OnClickSelectCard;
	}

	void ShowStar()
	{
		// Hides every marker first, so dropping to a lower level leaves no stale markers lit.
		for (int i = 0,len = LVStartItems.Length; i < len; i++) 
		{
			LVStartItems[i].gameObject.SetActive(false);
		}

		for(int j = 0;j < star;j ++)
		{
			LVStartItems[j].gameObject.SetActive(true);
		}
		ChangeExpProgress(FactoryManager.SP.vo.star, FactoryManager.SP.vo.exp);
	}

	/// <summary>
	/// Fills the bar with exp divided by the threshold for the current star; for example, star 1
	/// with exp 30 and One_exp 120 gives 0.25. Star 3 always shows a full bar, and any other value
	/// leaves the bar unchanged.
	/// </summary>
	private void ChangeExpProgress(int _i, int _exp)
	{
		switch(_i)
		{
		case 0:
			progress.fillAmount = (float)_exp / (float)CacheManager.buildConfigMap[FactoryManager.SP.vo.bulidingcode].Init_exp;
			break;
		case 1:
			progress.fillAmount = (float)_exp / (float)CacheManager.buildConfigMap[FactoryManager.SP.vo.bulidingcode].One_exp;
			break;
		case 2:
			progress.fillAmount = (float)_exp / (float)CacheManager.buildConfigMap[FactoryManager.SP.vo.bulidingcode].Two_exp;
			break;
		case 3:
			progress.fillAmount = 1f;
			break;
		}
	}

	void ShowGoodsIcon()
	{
		int i = FactoryManager.SP.vo.bulidingcode;

		// Each code picks a group and a product range: 13 gives keys 1 to 6, 14 gives 7 to 12, 15
		// gives 13 to 18, and 2 gives 19 to 24. Any other code leaves the groups and tempI as they
		// were.
		switch(i)
		{
		case 2:
			tempI = 18;
			iconInsect.SetActive(false);
			iconSea.SetActive(false);
			iconStone.SetActive(true);
			iconTree.SetActive(false);
			// The group is activated first because GameObject.Find only returns active objects.
			ShowGoodsIconFind(iconStone);
			break;
		case 13:
			tempI = 0;
			iconInsect.SetActive(true);
			iconSea.SetActive(false);
			iconStone.SetActive(false);
			iconTree.SetActive(false);
			ShowGoodsIconFind(iconInsect);
			break;
		case 14:
			tempI = 6;
			iconInsect.SetActive(false);
			iconSea.SetActive(true);
			iconStone.SetActive(false);
			iconTree.SetActive(false);
			ShowGoodsIconFind(iconSea);
			break;
		case 15:
			tempI = 12;
			iconInsect.SetActive(false);
			iconSea.SetActive(false);
			iconStone.SetActive(false);
			iconTree.SetActive(true);
			ShowGoodsIconFind(iconTree);
			break;
		} 
	}

	private void ShowGoodsIconFind(GameObject _temp)
	{
		// Each path must resolve to an active object with a UISprite, or the lookup ends in a
		// NullReferenceException.
		string objName = _temp.name + "/Icon";

		// Lit icons count from the left: star 0 lights 1, star 1 lights 2, star 2 lights 4 and
		// star 3 lights all 6. The rest are dimmed to a quarter of full brightness.
		switch(star)
		{
		case 0:
			for(int i = 1; i < 7;i ++)
			{
				if(i <= 1)
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(1f, 1f, 1f);//全亮
				}else
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(0.25f, 0.25f, 0.25f);//暗
				}
			}
			break;
		case 1:
			for(int i = 1; i < 7;i ++)
			{
				if(i <= 2)
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(1f, 1f, 1f);//全亮
				}else
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(0.25f, 0.25f, 0.25f);//暗
				}
			}
			break;
		case 2:
			for(int i = 1; i < 7;i ++)
			{
				if(i <= 4)
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(1f, 1f, 1f);//全亮
				}else
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(0.25f, 0.25f, 0.25f);//暗
				}
			}
			break;
		case 3:
			for(int i = 1; i < 7;i ++)
			{
				if(i <= 6)
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(1f, 1f, 1f);//全亮
				}else
				{
					((GameObject.Find(objName + i) as GameObject).GetComponent<UISprite>()).color  = new Color(0.25f, 0.25f, 0.25f);//暗
				}
			}
			break;
		}

		// Handlers are attached at every star level, so dimmed icons still show their tips.
		SetCollider(_temp);
	}

	void ShowGoodsItem()
	{
		// Slots 1 and 2 are never toggled here. For slots 3 to 6, each locked slot shows its Dis
		// counterpart instead: star 1 unlocks slot 3, star 2 unlocks slots 3 to 5, and star 3
		// unlocks all of them.
		switch(star)
		{
		case 0:
			FactoryItem3.gameObject.SetActive(false);
			FactoryItem4.gameObject.SetActive(false);
			FactoryItem5.gameObject.SetActive(false);
			FactoryItem6.gameObject.SetActive(false);
			FactoryItem3Dis.gameObject.SetActive(true);
			FactoryItem4Dis.gameObject.SetActive(true);
			FactoryItem5Dis.gameObject.SetActive(true);
			FactoryItem6Dis.gameObject.SetActive(true);
			break;
		case 1:
			FactoryItem3.gameObject.SetActive(true);
			FactoryItem4.gameObject.SetActive(false);
			FactoryItem5.gameObject.SetActive(false);
			FactoryItem6.gameObject.SetActive(false);
			FactoryItem3Dis.gameObject.SetActive(false);
			FactoryItem4Dis.gameObject.SetActive(true);
			FactoryItem5Dis.gameObject.SetActive(true);
			FactoryItem6Dis.gameObject.SetActive(true);
			break;
		case 2:
			FactoryItem3.gameObject.SetActive(true);
			FactoryItem4.gameObject.SetActive(true);
			FactoryItem5.gameObject.SetActive(true);
			FactoryItem6.gameObject.SetActive(false);
			FactoryItem3Dis.gameObject.SetActive(false);
			FactoryItem4Dis.gameObject.SetActive(false);
			FactoryItem5Dis.gameObject.SetActive(false);
			FactoryItem6Dis.gameObject.SetActive(true);
			break;
		case 3:
			FactoryItem3.gameObject.SetActive(true);
			FactoryItem4.gameObject.SetActive(true);
			FactoryItem5.gameObject.SetActive(true);
			FactoryItem6.gameObject.SetActive(true);
			FactoryItem3Dis.gameObject.SetActive(false);
			FactoryItem4Dis.gameObject.SetActive(false);
			FactoryItem5Dis.gameObject.SetActive(false);
			FactoryItem6Dis.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Reads rule keys 1 to Count, so the keys must run from 1 without gaps. Rule n fills slot n,
	/// rules past 6 reach no slot, and Product_cost is truncated to int.
	/// </summary>
	public void updateItem(BuildVo vo)
	{
		for (int i = 0,len = CacheManager.ruleConfigMap.Count; i < len; i++) 
		{
			RuleConfig config = CacheManager.ruleConfigMap[i + 1];

			if(i == 0)
			{
				FactoryItem1.updateInfo(vo,i + 1 ,config.Product_tm ,(int)config.Product_cost ,config.Product_yield,config.Star_limit);
			}else if(i == 1)
			{
				FactoryItem2.updateInfo(vo,i + 1 ,config.Product_tm ,(int)config.Product_cost ,config.Product_yield,config.Star_limit);
			}else if(i == 2)
			{
				FactoryItem3.updateInfo(vo,i + 1 ,config.Product_tm ,(int)config.Product_cost ,config.Product_yield,config.Star_limit);
			}else if(i == 3)
			{
				FactoryItem4.updateInfo(vo,i + 1 ,config.Product_tm ,(int)config.Product_cost ,config.Product_yield,config.Star_limit);
			}else if(i == 4)
			{
				FactoryItem5.updateInfo(vo,i + 1 ,config.Product_tm ,(int)config.Product_cost ,config.Product_yield,config.Star_limit);
			}else if(i == 5)
			{
				FactoryItem6.updateInfo(vo,i + 1 ,config.Product_tm ,(int)config.Product_cost ,config.Product_yield,config.Star_limit);
			}
		}
	}


	private void OnClickSelectCard(GameObject obj)
	{
		if(BtnClose.gameObject == obj)
		{
			UI_2DManagerCs.SP.HidenUIByName2(NAME);
		}
	}

	private void SetCollider(GameObject _obj)
	{
		// Looks up the direct children Icon1 to Icon6; the assignment replaces the handlers from a
		// previous enable, so they never stack.
		for (int i = 1; i < 7; i ++) 
		{
			GameObject go = _obj.transform.FindChild("Icon" + i as string).gameObject;
			UIEventListener.Get(go).onClick = BtnClick; 
		}
	}

	private void BtnClick(GameObject obj)
	{
		// The icons are named Icon1 to Icon6, so a match gives the key tempI + 1 to tempI + 6; for
		// example, the sea group (tempI 6) with Icon2 shows product 8.
		for (int i = 0; i < 7; i ++) 
		{
			if(obj.name == "Icon" + i as string)
			{
				int index =  tempI + i;
				string tipTitle = (string)CacheManager.productConfigMap[index].Name;	
				string tipContent = (string)CacheManager.productConfigMap[index].Desc;	
				GameAppCs.SP.showInfo.ShowInfo(tipTitle,tipContent);
			}
		}
		
	}
}
