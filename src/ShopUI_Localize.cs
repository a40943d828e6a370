/*
 * Sets the dino and items tab labels from the language config, keyed by the localize prefix plus a
 * fixed id.
 */
using UnityEngine;

public class ShopUI_Localize : MonoBehaviour {

    public UILabel label_shop;
    public UILabel label_dino;
    public UILabel label_items;
    public UILabel label_charge;

    void Start() {
        string str = GameAppCs.SP.GetLocalizeStr();

        label_dino.text = CacheManager.languageConfigMap[str + "15002"].Desc;
        label_items.text = CacheManager.languageConfigMap[str + "15003"].Desc;
    }
}
