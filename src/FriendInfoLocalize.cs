/*
 * Sets the popup's fixed captions once in Start, reading each text under the current language
 * prefix plus a numeric id.
 */
using UnityEngine;

public class FriendInfoLocalize : MonoBehaviour
{
    public UILabel TitleLab;
    public UILabel RankingLab;
    public UILabel PositionLab;
    public UILabel RouteLab;
    public UILabel BtnBase;
    public UILabel BtnShild;
    // Use this for initialization
    void Start()
    {
        // The prefix is read once, so captions do not follow a language change made while this
        // object lives.
        string languageType = GameAppCs.SP.GetLocalizeStr();
        TitleLab.text = CacheManager.languageConfigMap[languageType + "10230"].Desc;
        RankingLab.text = CacheManager.languageConfigMap[languageType + "10231"].Desc;
        PositionLab.text = CacheManager.languageConfigMap[languageType + "10232"].Desc;
        RouteLab.text = CacheManager.languageConfigMap[languageType + "10233"].Desc;
        BtnBase.text = CacheManager.languageConfigMap[languageType + "10234"].Desc;
        BtnShild.text = CacheManager.languageConfigMap[languageType + "10237"].Desc; 
    }	
}
