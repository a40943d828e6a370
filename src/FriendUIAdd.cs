/*
 * Sets the text of the add panel's five labels once, when Unity calls Start, from localized
 * entries in CacheManager.languageConfigMap.
 */
using UnityEngine;

public class FriendUIAdd : MonoBehaviour
{
    public UILabel BtnAddToYesLab;
    public UILabel BtnAddToNoLab;
    public UILabel BtnRefreshLab;
    public UILabel InterNameLab;
    public UILabel RandomNameLab;
    // Use this for initialization
    void Start()
    {
        // Each lookup key is this language prefix followed by a numeric id, so the labels follow
        // the current language setting.
        string localize = GameAppCs.SP.GetLocalizeStr();
        // The Yes and No labels read the same entry and so always show identical text.
        BtnAddToYesLab.text = CacheManager.languageConfigMap[localize + "10073"].Desc;
        BtnAddToNoLab.text = CacheManager.languageConfigMap[localize + "10073"].Desc;
        BtnRefreshLab.text = CacheManager.languageConfigMap[localize + "10070"].Desc;
        InterNameLab.text = CacheManager.languageConfigMap[localize + "10071"].Desc;
        RandomNameLab.text = CacheManager.languageConfigMap[localize + "10072"].Desc;
    }
}
