/*
 * Fills six labels with localized text once on Start, looking each up in languageConfigMap by the
 * locale prefix from GetLocalizeStr joined to a numeric text id.
 */
using UnityEngine;

public class TradeKnapsackUIlLocalize : MonoBehaviour 
{
	public UILabel LoadNum;
	public UILabel TimeNum;
	public UILabel PlusNum;
	public UILabel Info;
	public UILabel BtnYes;
	public UILabel BtnNO;
	
	private void Start()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		LoadNum.text = CacheManager.languageConfigMap [localizeStr + "10223"].Desc;
		TimeNum.text = CacheManager.languageConfigMap [localizeStr + "10224"].Desc;
		PlusNum.text = CacheManager.languageConfigMap [localizeStr + "10225"].Desc;
		Info.text = CacheManager.languageConfigMap [localizeStr + "10226"].Desc;
		BtnYes.text = CacheManager.languageConfigMap [localizeStr + "10180"].Desc;
		BtnNO.text = CacheManager.languageConfigMap [localizeStr + "10222"].Desc;
	}
}
