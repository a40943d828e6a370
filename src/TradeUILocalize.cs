/*
 * Sets the trade panel's title, profit, cargo and two button labels on Start from
 * languageConfigMap, keyed by the locale prefix plus a text id, and also stores one localized
 * string in TraderManager.SP.itemEach.
 */
using UnityEngine;

public class TradeUILocalize : MonoBehaviour
{
		public UILabel TitleLab;
		public UILabel LabProfit;
		public UILabel LabCargo;
		public UILabel BtnDepartureLab;
		public UILabel BtnCancelLab;
	
		void Start ()
		{
				string localizeStr = GameAppCs.SP.GetLocalizeStr ();

				TitleLab.text = CacheManager.languageConfigMap [localizeStr + "10210"].Desc;
				LabProfit.text = CacheManager.languageConfigMap [localizeStr + "10211"].Desc;
				LabCargo.text = CacheManager.languageConfigMap [localizeStr + "10212"].Desc;
				BtnDepartureLab.text = CacheManager.languageConfigMap [localizeStr + "10213"].Desc;
				BtnCancelLab.text = CacheManager.languageConfigMap [localizeStr + "10214"].Desc;
				TraderManager.SP.itemEach = CacheManager.languageConfigMap [localizeStr + "10247"].Desc;
		}
}
