/*
 * Fills the warehouse panel's title, level, capacity and button labels with localized text when
 * the object starts, and also stores the "each" text in TraderManager for other trade UI to use.
 */
using UnityEngine;

public class StorageUILocalize : MonoBehaviour {

    public UILabel TitleLab;
    public UILabel LVLab;
    public UILabel UpperLab;
    public UILabel BtnleLab;
	// Use this for initialization
	void Start () {
        // Every key is formed by joining the locale prefix from GameAppCs with a fixed numeric id,
        // so each language has its own set of entries.
        string local = GameAppCs.SP.GetLocalizeStr();
        TitleLab.text = CacheManager.languageConfigMap[local + "10200"].Desc;
        LVLab.text = CacheManager.languageConfigMap[local + "10201"].Desc;
        UpperLab.text = CacheManager.languageConfigMap[local + "10202"].Desc;
        BtnleLab.text = CacheManager.languageConfigMap[local + "10203"].Desc;
        // Writes to shared TraderManager state rather than to a label on this object.
        TraderManager.SP.itemEach = CacheManager.languageConfigMap[local + "10247"].Desc;
	}
}
