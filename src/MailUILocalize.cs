/*
 * Fills the mail screen's fixed labels with localized text once, in Start. Each text comes from
 * CacheManager.languageConfigMap, keyed by the current locale string with a numeric id appended,
 * so the map must already be loaded before this component starts. Most labels come in pairs, such
 * as a normal and a disabled variant or a yes and a no variant, and both members of a pair get the
 * same entry. The two empty-list notices are found by child path and are set only if that path
 * exists.
 */
using UnityEngine;

public class MailUILocalize : MonoBehaviour
{
    public UILabel UIMailDefYesLab;
    public UILabel UIMailDefNoLab;

    public UILabel UIMailStarYesLab;
    public UILabel UIMailStarNoLab;

    public UILabel UIMailWriteYesLab;
    public UILabel UIMailWriteNoLab;

    public UILabel defBtnDeleteLab;
    public UILabel defBtnDeleteDisLab;

    public UILabel defBtnSaveLab;
    public UILabel defBtnSavelDisLab;


    public UILabel defBtnSelectAllLab;
    public UILabel defBtnSelectAllDisLab;


    public UILabel starBtnDeleteLab;
    public UILabel starBtnDeleteDisLab;

    public UILabel starBtnSelectAllLab;
    public UILabel starBtnSelectAllDisLab;


    public UILabel readBtnDeleteLab;
    public UILabel readBtnReturnLab;
    public UILabel readBtnReplyLab;

    public UILabel readFromLab;
    public UILabel readTitleLab;
    public UILabel readInfoLab;

    public UILabel writeBtnFriendsLab;
    public UILabel writeBtnSendLab;
    public UILabel writeBtnSendDisLab;


    public UILabel writeTextLab;

    public UILabel writeTitleLab;
    public UILabel writeTitleTextLab;

    public UILabel writeToLab;
    public UILabel writeToTextLab;

	// Use this for initialization
	void Start ()
	{
	    // Locale prefix: each key below is this string followed by the digits of the id, so the
	    // key for 10110 is s followed by the text "10110".
	    string s = GameAppCs.SP.GetLocalizeStr();

        // Each tab's yes and no labels share one entry (10110, 10111 and 10112), so both states
        // show the same text.
        UIMailDefYesLab.text = CacheManager.languageConfigMap[s + 10110].Desc;
        Debug.Log(CacheManager.languageConfigMap[s + 10110].Desc);

        UIMailDefNoLab.text = CacheManager.languageConfigMap[s + 10110].Desc;

        UIMailStarYesLab.text = CacheManager.languageConfigMap[s + 10111].Desc;
        UIMailStarNoLab.text = CacheManager.languageConfigMap[s + 10111].Desc;

        UIMailWriteYesLab.text = CacheManager.languageConfigMap[s + 10112].Desc;
        UIMailWriteNoLab.text = CacheManager.languageConfigMap[s + 10112].Desc;


        // Each enabled button and its disabled twin read the same id, so switching between them
        // does not change the wording.
        defBtnDeleteLab.text = CacheManager.languageConfigMap[s + 10120].Desc;
        defBtnDeleteDisLab.text = CacheManager.languageConfigMap[s + 10120].Desc;

        defBtnSaveLab.text = CacheManager.languageConfigMap[s + 10121].Desc;
        defBtnSavelDisLab.text = CacheManager.languageConfigMap[s + 10121].Desc;

        defBtnSelectAllLab.text = CacheManager.languageConfigMap[s + 10122].Desc;
        defBtnSelectAllDisLab.text = CacheManager.languageConfigMap[s + 10122].Desc;

        starBtnDeleteLab.text = CacheManager.languageConfigMap[s + 10130].Desc;
        starBtnDeleteDisLab.text = CacheManager.languageConfigMap[s + 10130].Desc;

        starBtnSelectAllLab.text = CacheManager.languageConfigMap[s + 10131].Desc;
        starBtnSelectAllDisLab.text = CacheManager.languageConfigMap[s + 10131].Desc;


        // The read-view ids are not consecutive (10142, 10143, 10283), so each label is mapped to
        // its own id.
        readBtnDeleteLab.text = CacheManager.languageConfigMap[s + 10142].Desc;
        readBtnReturnLab.text = CacheManager.languageConfigMap[s + 10143].Desc;
        readBtnReplyLab.text = CacheManager.languageConfigMap[s + 10283].Desc;

        readFromLab.text = CacheManager.languageConfigMap[s + 10141].Desc;
        readTitleLab.text = CacheManager.languageConfigMap[s + 10140].Desc;
        readInfoLab.text = CacheManager.languageConfigMap[s + 10248].Desc;

        writeBtnFriendsLab.text = CacheManager.languageConfigMap[s + 10155].Desc;
        writeBtnSendLab.text = CacheManager.languageConfigMap[s + 10156].Desc;
        writeBtnSendDisLab.text = CacheManager.languageConfigMap[s + 10156].Desc;

        writeTextLab.text = CacheManager.languageConfigMap[s + 10154].Desc;

        writeTitleLab.text = CacheManager.languageConfigMap[s + 10150].Desc;
        writeTitleTextLab.text = CacheManager.languageConfigMap[s + 10151].Desc;

        writeToLab.text = CacheManager.languageConfigMap[s + 10152].Desc;
        writeToTextLab.text = CacheManager.languageConfigMap[s + 10153].Desc;



        // FindChild returns null when the path is absent, so each notice is checked on its own and
        // the other can still be set.
        Transform MailNodef = transform.FindChild("UIShowMailListDef/ScrollView/mail_UIGrid/NoMailLab");
        Transform MailNostar = transform.FindChild("UIShowMailListStar/ScrollView/mail_UIGrid/NoMailLab");
        if (MailNodef != null)
        {
            MailNodef.GetComponent<UILabel>().text = CacheManager.languageConfigMap[s + 10280].Desc;
        }
        if (MailNostar != null)
        {
            // Appending the string "10280" builds the same key as the int 10280 above, so both
            // empty-list notices show one entry.
            MailNostar.GetComponent<UILabel>().text = CacheManager.languageConfigMap[s + "10280"].Desc;
        }
        }
}
