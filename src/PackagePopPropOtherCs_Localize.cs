/*
 * Sets the OK and Use button labels of the item popup to localized text, looked up under the
 * current locale prefix when the object starts.
 */
using UnityEngine;

/// <summary>
/// 背包--道具
/// </summary>
public class PackagePopPropOtherCs_Localize : MonoBehaviour {

    public UILabel btn_ok;
    public UILabel btn_cancle;
    public UILabel btn_use;

	// Use this for initialization
	void Start () {
        string localizeStr = GameAppCs.SP.GetLocalizeStr();
        btn_ok.text = CacheManager.languageConfigMap[localizeStr + "15037"].Desc;
        btn_use.text = CacheManager.languageConfigMap[localizeStr + "15039"].Desc;
	}

}
