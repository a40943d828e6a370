/*
 * Fills the sell-confirm popup's OK, cancel and description labels once, at Start. Each text is
 * looked up in CacheManager.languageConfigMap by the language prefix plus a key.
 */
using UnityEngine;

public class PackagePopSellConfirmCs_Localize : MonoBehaviour 
{
	public UILabel btn_ok;
	public UILabel btn_cancle;
	public UILabel desc;

	// Use this for initialization
	void Start () 
	{
		string localizationStr = GameAppCs.SP.GetLocalizeStr ();
		btn_ok.text = CacheManager.languageConfigMap[localizationStr + "15009"].Desc;
		btn_cancle.text = CacheManager.languageConfigMap[localizationStr + "15010"].Desc;
		desc.text = CacheManager.languageConfigMap[localizationStr + "15011"].Desc;
	}
}
