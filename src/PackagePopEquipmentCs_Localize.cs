/*
 * Fills the equipment popup's fixed labels with localized text once, at Start, looking each key up
 * under the current locale prefix. Optional labels are set only when assigned. An object whose
 * name starts with "EquipPop" gets a different text on the sell label.
 */
using UnityEngine;

/// <summary>
/// 背包--装备
/// </summary>
public class PackagePopEquipmentCs_Localize : MonoBehaviour {

    public UILabel btn_cancle;
    public UILabel label_sell;

    public UILabel label_lv;
    public UILabel label_skill;

    public UILabel label_eqp_lv;
    public UILabel label_un_all;

    public UILabel label_eqp;


	// Use this for initialization
	void Start () {
        string localizeStr = GameAppCs.SP.GetLocalizeStr();

        if (label_sell != null)
        {
            label_sell.text = CacheManager.languageConfigMap[localizeStr + "15023"].Desc;


            // Overrides the text set just above, so the sell label shows the second key on objects
            // with this name prefix.
            if (this.name.StartsWith("EquipPop"))
            {
                label_sell.text = CacheManager.languageConfigMap[localizeStr + "5101"].Desc;
            }
        }

        // label_lv and label_skill are not null-checked, so every object using this component must
        // assign them.
        label_lv.text = CacheManager.languageConfigMap[localizeStr + "15031"].Desc;
        label_skill.text = CacheManager.languageConfigMap[localizeStr + "15032"].Desc;

        if (label_eqp_lv != null)
        {
            label_eqp_lv.text = CacheManager.languageConfigMap[localizeStr + "5396"].Desc;
        }

        if (label_un_all != null)
        {
            label_un_all.text = CacheManager.languageConfigMap[localizeStr + "15129"].Desc;
        }

        if (label_eqp != null)
        {
            label_eqp.text = CacheManager.languageConfigMap[localizeStr + "15006"].Desc;
        }
	}
}
