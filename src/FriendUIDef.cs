/*
 * Sets the text of ten labels, five Yes/No pairs, once when Unity calls Start, from localized
 * entries in CacheManager.languageConfigMap. The key for each is the current language prefix
 * followed by a numeric id.
 */
using UnityEngine;

public class FriendUIDef : MonoBehaviour
{
	public UILabel BtnBattleYesLab;
	public UILabel BtnBattleNoLab;
	public UILabel BtnDeleteYesLab;
	public UILabel BtnDeleteNoLab;
	public UILabel BtnMailYesLab;
	public UILabel BtnMailNoLab;
	public UILabel BtnShieldYesLab;
	public UILabel BtnShieldNoLab;
	public UILabel BtnVisitYesLab;
	public UILabel BtnVisitNoLab;

	void Start ()
	{
        // All ten label fields must be set before Start runs, since each one is dereferenced
        // below.
        string localize = GameAppCs.SP.GetLocalizeStr();
        // These three calls only write entries to the Unity console and change no label.
        Debug.Log(CacheManager.languageConfigMap[localize + "10063"].Desc);
        Debug.Log(CacheManager.languageConfigMap[localize + "10061"].Desc);
        Debug.Log(CacheManager.languageConfigMap[localize + "10062"].Desc);


        // Each Yes/No pair reads one shared entry, so both labels in a pair always show the same
        // text.
        BtnBattleYesLab.text = CacheManager.languageConfigMap[localize + "10061"].Desc;
        BtnBattleNoLab.text = CacheManager.languageConfigMap[localize + "10061"].Desc;

        BtnDeleteYesLab.text = CacheManager.languageConfigMap[localize + "10063"].Desc;
        BtnDeleteNoLab.text = CacheManager.languageConfigMap[localize + "10063"].Desc;

        // Each assignment sets a separate label, so the order of these pairs has no effect on the
        // result.
        BtnMailYesLab.text = CacheManager.languageConfigMap[localize + "10060"].Desc;
        BtnMailNoLab.text = CacheManager.languageConfigMap[localize + "10060"].Desc;

        BtnShieldYesLab.text = CacheManager.languageConfigMap[localize + "10064"].Desc;
        BtnShieldNoLab.text = CacheManager.languageConfigMap[localize + "10064"].Desc;

        BtnVisitYesLab.text = CacheManager.languageConfigMap[localize + "10062"].Desc;
        BtnVisitNoLab.text = CacheManager.languageConfigMap[localize + "10062"].Desc;
	}
	
}
