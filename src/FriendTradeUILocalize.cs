/*
 * Sets the trade list captions once in Start from the language table under the current language
 * prefix.
 */
using UnityEngine;

public class FriendTradeUILocalize : MonoBehaviour {
    public UILabel TitleLab;
    public UILabel BtnLab;
    public UILabel BtnDisLab;
	public UILabel infoLable;
	// Use this for initialization
	void Start () {
        string languageType = GameAppCs.SP.GetLocalizeStr();
        TitleLab.text = CacheManager.languageConfigMap[languageType + "10220"].Desc;
        // The enabled and disabled trade buttons share key 10221, so both show the same caption.
        BtnLab.text = CacheManager.languageConfigMap[languageType + "10221"].Desc;
        BtnDisLab.text = CacheManager.languageConfigMap[languageType + "10221"].Desc;
		infoLable.text = CacheManager.languageConfigMap[languageType + "10284"].Desc;	
	}	
}
