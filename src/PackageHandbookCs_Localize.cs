/*
 * On Start, sets the ok button, combine button and combine label text from
 * CacheManager.languageConfigMap, keying each lookup by the current locale prefix plus a fixed id.
 */
using UnityEngine;
using LitJson;

public class PackageHandbookCs_Localize : MonoBehaviour {

	public UILabel btn_ok;
	public UILabel btn_cancle;
	//15033
	//15034

	public UILabel btn_combine;

	public UILabel label_combine;
	//15036

	public PackageHandbookCs_Localize()
	{

	}
	
	// Use this for initialization
	void Start () {
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		btn_ok.text = CacheManager.languageConfigMap[localizeStr + "15033"].Desc;
		btn_combine.text = CacheManager.languageConfigMap[localizeStr + "15034"].Desc;
		label_combine.text = CacheManager.languageConfigMap[localizeStr + "15036"].Desc;
	}
	
	
}
