/*
 * Shows a battle dragon's stats and icon and lets the player sell it. A caller stores the
 * BattledragonVo with the static SetShowData before the panel opens. Awake resolves the child
 * widgets into two plain holder objects, OnEnable copies stats, skill names, the quality frame and
 * the icon into them, and OnDisable clears the static data. When isweave is nonzero, selling goes
 * to a popForForma notice or confirmation; otherwise it goes straight to the
 * PackagePopSellConfirmCs panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PackagePopDino_BattleCs : UIBaiscCs {

	public static string NAME = "PackagePopDino_BattleCs";
	
	public GameObject btn_Close;
	public GameObject btn_Sell;

	//显示相关对象
	public GameObject dino_Icon;
	public GameObject dino_Info;



	private Dino_Icon_Battle m_dino_icon;
	private Dino_Info_Battle m_dino_info;

	//数据
	static BattledragonVo dinoData;

	static Dictionary<string, int> tu;
	
	void Awake () {

		// The holders are plain classes, not components, so they are made with new and filled by
		// the path lookups below.
		m_dino_icon = new Dino_Icon_Battle();
		m_dino_info = new Dino_Info_Battle();



		// Paths must match the prefab hierarchy; for a missing child FindChild returns null and
		// the chained call throws, which stops Awake before the buttons are wired.
		m_dino_icon.dino_Level = dino_Icon.transform.FindChild("Dino_Level").gameObject;
		m_dino_icon.k_1 = dino_Icon.transform.FindChild("K_1").gameObject.GetComponent<UISprite>();
		m_dino_icon.k_2 = dino_Icon.transform.FindChild("K_2").gameObject.GetComponent<UISprite>();
		m_dino_icon.k_3 = dino_Icon.transform.FindChild("K_3").gameObject.GetComponent<UISprite>();
		m_dino_icon.k_4 = dino_Icon.transform.FindChild("K_4").gameObject.GetComponent<UISprite>();

		m_dino_info.dino_name = dino_Info.transform.FindChild("Label_Dino_Name").gameObject.GetComponent<UILabel>();

		m_dino_info.capicity = dino_Info.transform.FindChild("Label_Capicity/Label").GetComponent<UILabel>();
		m_dino_info.crit = dino_Info.transform.FindChild("Label_Crit/Label").GetComponent<UILabel>();
		m_dino_info.crit_DF = dino_Info.transform.FindChild("Label_Crit_DF/Label").GetComponent<UILabel>();
		m_dino_info.desc = dino_Info.transform.FindChild("Label_Desc/Label").GetComponent<UILabel>();
		m_dino_info.hp = dino_Info.transform.FindChild("Label_HP/Label").GetComponent<UILabel>();
		m_dino_info.kill_AT = dino_Info.transform.FindChild("Label_K_AT/Label").GetComponent<UILabel>();
		m_dino_info.kill_DF = dino_Info.transform.FindChild("Label_K_DF/Label").GetComponent<UILabel>();
		m_dino_info.or_AT = dino_Info.transform.FindChild("Label_O_AT/Label").GetComponent<UILabel>();
		m_dino_info.or_DF = dino_Info.transform.FindChild("Label_O_DF/Label").GetComponent<UILabel>();
		m_dino_info.speed = dino_Info.transform.FindChild("Label_Speed/Label").GetComponent<UILabel>();
		m_dino_info.telent1 = dino_Info.transform.FindChild("Label_Talent_1/Label").GetComponent<UILabel>();
		m_dino_info.telent2 = dino_Info.transform.FindChild("Label_Talent_2/Label").GetComponent<UILabel>();
		m_dino_info.pow_num = dino_Info.transform.FindChild("Pow_Icon/Label").GetComponent<UILabel>();


		UIEventListener.Get(btn_Close.gameObject).onClick = OnCloseClick;
		UIEventListener.Get(btn_Sell.gameObject).onClick = OnSellClick;
	}
	
	void OnEnable() {

		// Opening the panel without SetShowData, or after OnDisable cleared it, only logs and
		// leaves the labels as they were last set.
		if(dinoData == null) {
			Debug.Log("背包---战斗龙---无数据！");
			return;
		}
		m_dino_info.dino_name.text = dinoData.Config.dragon_name;

		m_dino_info.desc.text = dinoData.Config.desc;
		m_dino_info.crit.text = dinoData.TotalRoungAT.ToString ();
		m_dino_info.capicity.text = dinoData.TotalStoreEnerge.ToString ();
		m_dino_info.or_AT.text = dinoData.TotalCommonAT.ToString ();
		m_dino_info.crit_DF.text = dinoData.TotalRoungDF.ToString ();
		m_dino_info.or_DF.text = dinoData.TotalCommonDF.ToString ();
		// A skill id above zero indexes skillConfigMap directly, so an id with no entry throws;
		// zero or less leaves the talent text empty.
		if (dinoData.skill1 > 0) {
			m_dino_info.telent1.text = CacheManager.skillConfigMap [dinoData.skill1].Name;
		} else {
			m_dino_info.telent1.text = string.Empty;
		}
		if (dinoData.skill2 > 0) {
			m_dino_info.telent2.text = CacheManager.skillConfigMap [dinoData.skill2].Name;
		} else {
			m_dino_info.telent2.text = string.Empty;
		}
		m_dino_info.speed.text = dinoData.TotalSpeed.ToString ();
		m_dino_info.kill_AT.text = dinoData.TotalSpecAT.ToString ();
		m_dino_info.kill_DF.text = dinoData.TotalSpecDF.ToString ();
		m_dino_info.hp.text = dinoData.TotalHP.ToString ();



		m_dino_info.pow_num.text = dinoData.Strategy.ToString();
		
		// All four frames are hidden first because the switch turns on at most one; a quality
		// outside C, B, A and S shows none, and S, for example, shows k_4.
		m_dino_icon.InitIconShow();
		
		m_dino_icon.dino_Level.GetComponentInChildren<UILabel>().text = dinoData.Config.icon_superscript;
		switch(dinoData.Config.quality) {
		case "C":
			m_dino_icon.k_1.gameObject.SetActive(true);
			break;
		case "B":
			m_dino_icon.k_2.gameObject.SetActive(true);
			break;	
		case "A":
			m_dino_icon.k_3.gameObject.SetActive(true);
			break;
		case "S":
			m_dino_icon.k_4.gameObject.SetActive(true);
			break;
		default:
			break;
		}
		SourceConfig tempConfig = CacheManager.sourceConfigMap[dinoData.Config.Resource_code];


		// If the resource does not load as a UIAtlas, the sprite keeps whatever atlas and sprite
		// name it had.
		UIAtlas tempAtlas = LoadManager.SP.CreateSourceByName(tempConfig.IconName) as UIAtlas;
		if(tempAtlas != null) {
			m_dino_icon.dino_Level.GetComponent<UISprite>().atlas = tempAtlas;
			m_dino_icon.dino_Level.GetComponent<UISprite>().spriteName = tempConfig.Icon;
		}
	}
	
	void OnDisable() {
		dinoData = null;
	}

	private void OnCloseClick(GameObject go)
	{
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}

	private void OnSellClick(GameObject go)
	{
		if(dinoData.isweave != 0) {
			
			// The count covers every entry in dragonDataMap; with one or fewer, a single-button
			// notice blocks the sale, its message and options passed as positional list entries to
			// popForForma.
			if(CacheManager.SP.worldVo.dragonDataMap.Values.Count <= 1) {
				System.Collections.ArrayList list=new System.Collections.ArrayList();
				list.Add("s");
				list.Add(null);
				list.Add(null);
				list.Add("您不能卖出战斗队列中唯一的一条龙");
				list.Add("Yes");
				list.Add(null);
				list.Add(null);
				GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, GetEnumData.UiType.PageType_BottomPop, true, list);
			} else {
				
				// The confirmation gets the tag package_sell_bat_dino and the dragon data as
				// further list entries; no sale request is sent from this panel on this path.
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				list.Add("ss");
				list.Add(null);
				list.Add(null);
				list.Add("This Dragon is in the batttle list, are you sure to sell it？");
				list.Add("Yes");
				list.Add("No");
				list.Add("package_sell_bat_dino");
				list.Add(dinoData); //传入dino data
				GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, GetEnumData.UiType.PageType_BottomPop, true, list);
			}
			
		} else {
			
			SellDino();
		}
	}

	private void SellDino() {

		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		// The confirm panel gets the dragon and the text stored under the current locale prefix
		// plus 15042, then opens as a bottom pop.
		PackagePopSellConfirmCs.SetBattleDinoData(dinoData, CacheManager.languageConfigMap[localizeStr + "15042"].Desc);
		GameAppCs.SP.Ui2dManager.ShowUIByName2(PackagePopSellConfirmCs.NAME, true, GetEnumData.UiType.PageType_BottomPop, true, null);
	}

	public static void SetShowData(BattledragonVo data){
		dinoData = data;
	}
}

/// <summary>
/// Holds the level object and the four quality frame sprites, k_1 for C up to k_4 for S as mapped
/// in OnEnable.
/// </summary>
class Dino_Icon_Battle {

	public GameObject dino_Level;
	public UISprite k_1;
	public UISprite k_2;
	public UISprite k_3;
	public UISprite k_4;

	public void InitIconShow() {
		k_1.gameObject.SetActive(false);
		k_2.gameObject.SetActive(false);
		k_3.gameObject.SetActive(false);
		k_4.gameObject.SetActive(false);
	}

}

/// <summary>
/// Holds the stat labels resolved in Awake; OnEnable writes each from the matching Total value or
/// config field.
/// </summary>
class Dino_Info_Battle {

	public UILabel dino_name;

	public UILabel capicity;
	public UILabel crit;
	public UILabel crit_DF;
	public UILabel desc;
	public UILabel hp;
	public UILabel kill_AT;
	public UILabel kill_DF;
	public UILabel or_AT;
	public UILabel or_DF;
	public UILabel speed;
	public UILabel telent1;
	public UILabel telent2;
	public UILabel pow_num;

}
