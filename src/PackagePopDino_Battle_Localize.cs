/*
 * Two localizers fill the battle dragon panel's fixed labels once in Start, fetching each text
 * from CacheManager.languageConfigMap by the locale prefix from GetLocalizeStr plus a fixed id.
 */
using UnityEngine;
//15023
//15016   k_AT
//15017   k_DF
//15047   o_AT
//15048   o_DF
//15019   speed
//15012   talent_1
//15013   talent_2
//15018   life
//15020   vio
//15021   vio_range
//15022   capcity

public class PackagePopDino_BattleCs_Localize : MonoBehaviour {

	public UILabel btn_ok;
	public UILabel btn_cancle;

	/// <summary>
	/// Each field is a UILabel assigned in the scene; a null one throws in Start at its assignment.
	/// </summary>
	public UILabel info_Label_Capicity;
	public UILabel info_Label_Crit;
	public UILabel info_Label_Crit_DF;
	public UILabel info_Label_Desc;
	public UILabel info_Label_HP;
	public UILabel info_Label_K_AT;
	public UILabel info_Label_K_DF;
	public UILabel info_Label_O_AT;
	public UILabel info_Label_O_DF;
	public UILabel info_Label_Speed;
	public UILabel info_Label_Talent_1;
	public UILabel info_Label_Talent_2;

	// Use this for initialization
	void Start () {
		// Every lookup indexes the dictionary directly, so a missing key throws
		// KeyNotFoundException and the labels after it keep their prefab text.
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		// Keys follow the id list at the top of this file; btn_cancle and the description, which it
		// does not list, keep 10240.
		btn_ok.text = CacheManager.languageConfigMap[localizeStr + "15023"].Desc;
		btn_cancle.text = CacheManager.languageConfigMap[localizeStr + "10240"].Desc;

		info_Label_Capicity.text = CacheManager.languageConfigMap[localizeStr + "15022"].Desc;
		// The crit labels take 15020 and 15021, the ids the list above names vio and vio_range.
		info_Label_Crit.text = CacheManager.languageConfigMap[localizeStr + "15020"].Desc;
		info_Label_Crit_DF.text = CacheManager.languageConfigMap[localizeStr + "15021"].Desc;
		info_Label_Desc.text = CacheManager.languageConfigMap[localizeStr + "10240"].Desc;
		info_Label_HP.text = CacheManager.languageConfigMap[localizeStr + "15018"].Desc;
		info_Label_K_AT.text = CacheManager.languageConfigMap[localizeStr + "15016"].Desc;
		info_Label_K_DF.text = CacheManager.languageConfigMap[localizeStr + "15017"].Desc;
		info_Label_O_AT.text = CacheManager.languageConfigMap[localizeStr + "15047"].Desc;
		info_Label_O_DF.text = CacheManager.languageConfigMap[localizeStr + "15048"].Desc;
		info_Label_Speed.text = CacheManager.languageConfigMap[localizeStr + "15019"].Desc;
		info_Label_Talent_1.text = CacheManager.languageConfigMap[localizeStr + "15012"].Desc;
		info_Label_Talent_2.text = CacheManager.languageConfigMap[localizeStr + "15013"].Desc;
	}
}

/// <summary>
/// Same lookups for a layout whose label fields follow the names in the list above, with each
/// field's id noted beside it.
/// </summary>
public class PackagePopDino_BattleCs_Localize_New : MonoBehaviour {
	
	public UILabel btn_ok;
	public UILabel btn_cancle;
	
	
	public UILabel info_Label_O_AT;  //15047
	public UILabel info_Label_O_DF;  //15048
	public UILabel info_Label_K_AT;  //15016
	public UILabel info_Label_K_DF;  //15017
	public UILabel info_Label_Speed;  //15019
	public UILabel info_Label_Life;  //15018
	public UILabel info_Label_Vio;  //15020
	public UILabel info_Label_Vio_R;  //15021
	public UILabel info_Label_Talent_1;  //15012
	public UILabel info_Label_Talent_2;  //15013
	public UILabel info_Label_Capacity;  //15022
	
	// Use this for initialization
	void Start () {
		// Capacity, Vio and Vio_R here take the same ids that the first localizer gives to
		// Capicity, Crit and Crit_DF.
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		btn_ok.text = CacheManager.languageConfigMap[localizeStr + "15023"].Desc;
		info_Label_K_AT.text = CacheManager.languageConfigMap [localizeStr + "15016"].Desc;
		info_Label_K_DF.text = CacheManager.languageConfigMap [localizeStr + "15017"].Desc;
		info_Label_O_AT.text = CacheManager.languageConfigMap [localizeStr + "15047"].Desc;
		info_Label_O_DF.text = CacheManager.languageConfigMap [localizeStr + "15048"].Desc;
		info_Label_Speed.text = CacheManager.languageConfigMap [localizeStr + "15019"].Desc;
		info_Label_Talent_1.text = CacheManager.languageConfigMap [localizeStr + "15012"].Desc;
		info_Label_Talent_2.text = CacheManager.languageConfigMap [localizeStr + "15013"].Desc;
		info_Label_Life.text = CacheManager.languageConfigMap [localizeStr + "15018"].Desc;
		info_Label_Vio.text = CacheManager.languageConfigMap [localizeStr + "15020"].Desc;
		info_Label_Vio_R.text = CacheManager.languageConfigMap [localizeStr + "15021"].Desc;
		info_Label_Capacity.text = CacheManager.languageConfigMap [localizeStr + "15022"].Desc;
	}
}
