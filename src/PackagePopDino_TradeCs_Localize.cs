/*
 * Fills the trade dragon popup's fixed captions once in Start, looking each up in
 * languageConfigMap by the locale prefix plus a text id.
 */
using UnityEngine;

public class PackagePopDino_TradeCs_Localize : MonoBehaviour {
	public UILabel btn_ok;
	public UILabel btn_cancle;
	public UILabel Label_Load;
	public UILabel Label_Rest;
	public UILabel Label_Trade;
	public UILabel Label_Lv;
	public UILabel label_attr;

	// Use this for initialization
	void Start () {
		string local = GameAppCs.SP.GetLocalizeStr();
		btn_ok.text = CacheManager.languageConfigMap[local + "15023"].Desc;
		Label_Load.text = CacheManager.languageConfigMap[local + "15025"].Desc;
		Label_Rest.text = CacheManager.languageConfigMap[local + "15026"].Desc;
		Label_Trade.text = CacheManager.languageConfigMap[local + "15027"].Desc;
		// The level caption uses text id 5274, outside the 150xx range of the others.
		Label_Lv.text = CacheManager.languageConfigMap[local + "5274"].Desc;
		label_attr.text = CacheManager.languageConfigMap[local + "15116"].Desc;
	}
	
}
