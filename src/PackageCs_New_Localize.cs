/*
 * Fills the four package tab labels once in Start with localized text, looking each up in
 * CacheManager.languageConfigMap under the locale prefix from GetLocalizeStr joined to a fixed id.
 */
using UnityEngine;
using LitJson;

public class PackageCs_New_Localize : MonoBehaviour {

	public UILabel tabs_dino;
	public UILabel tabs_equip;
	public UILabel tabs_handbook;
	public UILabel tabs_other;

    public PackageCs_New_Localize()
    {
        
    }

	// Use this for initialization
	void Start () {
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		//15008
		//15006
		//15005
		//15007
		tabs_dino.text = CacheManager.languageConfigMap[localizeStr + "15008"].Desc;
		tabs_equip.text = CacheManager.languageConfigMap[localizeStr + "15006"].Desc;
		tabs_handbook.text = CacheManager.languageConfigMap[localizeStr + "15005"].Desc;
		tabs_other.text = CacheManager.languageConfigMap[localizeStr + "15007"].Desc;
	}


}
