/*
 * Fills the factory panel's fixed labels with localized text each time it is enabled. Each key is
 * the locale prefix from GameAppCs.SP.GetLocalizeStr joined to a numeric id in
 * CacheManager.languageConfigMap. The enabled and Dis labels of slots 3 to 6 share the same time
 * strings, so a slot reads alike locked or unlocked. All six production buttons share one string,
 * and the four Dis buttons share another. The cost labels come from rule config instead of
 * language text.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactoryUILocalize : MonoBehaviour {

	public UILabel TitleLab;
	public UILabel Item1TimeNumLab;
	public UILabel Item2TimeNumLab;
	public UILabel Item3TimeNumLab;
	public UILabel Item4TimeNumLab;
	public UILabel Item5TimeNumLab;
	public UILabel Item6TimeNumLab;
	public UILabel Item3TimeNumDisLab;
	public UILabel Item4TimeNumDisLab;
	public UILabel Item5TimeNumDisLab;
	public UILabel Item6TimeNumDisLab; 
	public UILabel Item1BtnLab;
	public UILabel Item2BtnLab;
	public UILabel Item3BtnLab;
	public UILabel Item4BtnLab;
	public UILabel Item5BtnLab;
	public UILabel Item6BtnLab;
	public UILabel Item3BtnDisLab;
	public UILabel Item4BtnDisLab;
	public UILabel Item5BtnDisLab;
	public UILabel Item6BtnDisLab;
	/// <summary>
	/// Every unit label gets the same string, however many are assigned.
	/// </summary>
	public List<UILabel> unitLable;
	/// <summary>
	/// Cost labels exist only for slots 3 to 6.
	/// </summary>
	public UILabel labMoneyNum3;
	public UILabel labMoneyNum4;
	public UILabel labMoneyNum5;
	public UILabel labMoneyNum6;

	void OnEnable()
	{
		string _init = GameAppCs.SP.GetLocalizeStr();
		this.TitleLab.text =  CacheManager.languageConfigMap[_init + "10160"].Desc;
		this.Item1TimeNumLab.text =  CacheManager.languageConfigMap[_init + "10171"].Desc;
		this.Item2TimeNumLab.text =  CacheManager.languageConfigMap[_init + "10172"].Desc;
		this.Item3TimeNumLab.text =  CacheManager.languageConfigMap[_init + "10173"].Desc;
		this.Item4TimeNumLab.text =  CacheManager.languageConfigMap[_init + "10174"].Desc;
		this.Item5TimeNumLab.text =  CacheManager.languageConfigMap[_init + "10175"].Desc;
		this.Item6TimeNumLab.text =  CacheManager.languageConfigMap[_init + "10176"].Desc;
		this.Item3TimeNumDisLab.text =  CacheManager.languageConfigMap[_init + "10173"].Desc;
		this.Item4TimeNumDisLab.text =  CacheManager.languageConfigMap[_init + "10174"].Desc;
		this.Item5TimeNumDisLab.text =  CacheManager.languageConfigMap[_init + "10175"].Desc;
		this.Item6TimeNumDisLab.text =  CacheManager.languageConfigMap[_init + "10176"].Desc;
		this.Item1BtnLab.text =  CacheManager.languageConfigMap[_init + "10170"].Desc;
		this.Item2BtnLab.text =  CacheManager.languageConfigMap[_init + "10170"].Desc;
		this.Item3BtnLab.text =  CacheManager.languageConfigMap[_init + "10170"].Desc;
		this.Item4BtnLab.text =  CacheManager.languageConfigMap[_init + "10170"].Desc;
		this.Item5BtnLab.text =  CacheManager.languageConfigMap[_init + "10170"].Desc;
		this.Item6BtnLab.text =  CacheManager.languageConfigMap[_init + "10170"].Desc;
		this.Item3BtnDisLab.text =  CacheManager.languageConfigMap[_init + "10177"].Desc;
		this.Item4BtnDisLab.text =  CacheManager.languageConfigMap[_init + "10177"].Desc;
		this.Item5BtnDisLab.text =  CacheManager.languageConfigMap[_init + "10177"].Desc;
		this.Item6BtnDisLab.text =  CacheManager.languageConfigMap[_init + "10177"].Desc;

		for (int a = 0; a < this.unitLable.Count; a++) {
			this.unitLable[a].text = CacheManager.languageConfigMap[_init + "10267"].Desc;  
		}

		// Reads rule keys 1 to Count. Loop indexes 2 to 5 map to rules 3 to 6; for example, index
		// 3 writes rule 4's cost into labMoneyNum4. Rules 1, 2 and any past 6 are skipped.
		for (int i = 0,len = CacheManager.ruleConfigMap.Count; i < len; i++) 
		{
			RuleConfig config = CacheManager.ruleConfigMap[i + 1];

			switch(i)
			{
			case 2:
				// The cost is written with its own ToString, not cast to int as
				// FactoryUI.updateItem does before passing it to the slots.
				this.labMoneyNum3.text = "" + config.Product_cost;
				break;
			case 3:
				this.labMoneyNum4.text = "" + config.Product_cost;
				break;
			case 4:
				this.labMoneyNum5.text = "" + config.Product_cost;
				break;
			case 5:
				this.labMoneyNum6.text = "" + config.Product_cost;
				break;
			}
		}
	}
}
