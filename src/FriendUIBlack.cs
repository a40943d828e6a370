/*
 * Sets the text of the block panel's four labels once, in Start, from localized entries keyed by
 * language prefix plus id.
 */
using UnityEngine;

public class FriendUIBlack : MonoBehaviour
{
    public UILabel InputNameLab;
    public UILabel BtnShieldLab;
    public UILabel BtnUnShieldYesLab;
    public UILabel BtnUnShieldNoLab;

    // Use this for initialization
    void Start()
    {
        // Every label field must be set before Start runs, since each is dereferenced below.
        string localize = GameAppCs.SP.GetLocalizeStr();

        InputNameLab.text = CacheManager.languageConfigMap[localize + "10090"].Desc;
        BtnShieldLab.text = CacheManager.languageConfigMap[localize + "10091"].Desc;
        // Both unshield labels share one entry.
        BtnUnShieldYesLab.text = CacheManager.languageConfigMap[localize + "10092"].Desc;
        BtnUnShieldNoLab.text = CacheManager.languageConfigMap[localize + "10092"].Desc;
    }
}
