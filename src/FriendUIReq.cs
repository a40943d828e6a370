/*
 * Sets the text of the request panel's ten labels, five Yes/No pairs, once when Unity calls Start,
 * using localized entries looked up by language prefix plus numeric id.
 */
using UnityEngine;

public class FriendUIReq : MonoBehaviour
{
    public UILabel BtnAgreeYesLab;
    public UILabel BtnAgreeNoLab;
    public UILabel BtnAllAgreeYesLab;
    public UILabel BtnAllAgreeNoLab;
    public UILabel BtnAllRefuseYesLab;
    public UILabel BtnAllRefuseNoLab;
    public UILabel BtnRefuseYesLab;
    public UILabel BtnRefuseNoLab;
    public UILabel BtnShieldYesLab;
    public UILabel BtnShieldNoLab;
    // Use this for initialization
    void Start()
    {
        // Each label field must be set before Start runs, since each is dereferenced below.
        string localize = GameAppCs.SP.GetLocalizeStr();
        // Both labels in a pair read the same entry and show identical text.
        BtnAgreeYesLab.text = CacheManager.languageConfigMap[localize + "10080"].Desc;
        BtnAgreeNoLab.text = CacheManager.languageConfigMap[localize + "10080"].Desc;
        // Ids do not follow assignment order: the all-agree pair uses 10082, while the
        // single-refuse pair further down uses 10081.
        BtnAllAgreeYesLab.text = CacheManager.languageConfigMap[localize + "10082"].Desc;
        BtnAllAgreeNoLab.text = CacheManager.languageConfigMap[localize + "10082"].Desc;
        BtnAllRefuseYesLab.text = CacheManager.languageConfigMap[localize + "10083"].Desc;
        BtnAllRefuseNoLab.text = CacheManager.languageConfigMap[localize + "10083"].Desc;
        BtnRefuseYesLab.text = CacheManager.languageConfigMap[localize + "10081"].Desc;
        BtnRefuseNoLab.text = CacheManager.languageConfigMap[localize + "10081"].Desc;
        BtnShieldYesLab.text = CacheManager.languageConfigMap[localize + "10084"].Desc;
        BtnShieldNoLab.text = CacheManager.languageConfigMap[localize + "10084"].Desc;
    }
}
