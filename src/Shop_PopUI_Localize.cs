/*
 * Sets the pop-up's fixed captions, namely the buy button, the time and quantity limit texts and
 * the day label, once on Start, looking up the locale prefix plus a fixed key in the language
 * table for each label.
 */
using UnityEngine;

public class Shop_PopUI_Localize : MonoBehaviour 
{
	public UILabel btn_buy ;
	public UILabel time_limit ;
	public UILabel quantity_limit ;
	public UILabel quantity_limit_2 ;
	public UILabel time_limit_day ;

	// Use this for initialization
	void Start () 
	{
		string localStr = GameAppCs.SP.GetLocalizeStr () ;
		btn_buy.text = CacheManager.languageConfigMap[ localStr + "15000" ].Desc ;
		time_limit.text = CacheManager.languageConfigMap[ localStr + "15300" ].Desc ;
		quantity_limit.text = CacheManager.languageConfigMap[ localStr + "15298" ].Desc ;
		quantity_limit_2.text = CacheManager.languageConfigMap[ localStr + "15299" ].Desc ;
		time_limit_day.text = CacheManager.languageConfigMap[ localStr + "15294" ].Desc ;
	}
}
