/*
 * Fills the main screen's button labels with text for the current language, once, at Start.
 */
using UnityEngine;

/// <summary>
/// 本地化主界面
/// </summary>
public class Mainlocal : MonoBehaviour 
{
	public UILabel liveness;//活力
	public UILabel shop;//商城
	public UILabel skill;//技能
	public UILabel army;//军队
	public UILabel combat;//作战
	public UILabel ally;//联盟
	public UILabel events;//活动
	public UILabel task;//任务
	public UILabel quest;//问卷
	public UILabel talk;//聊天
	public UILabel mail;//邮件

	void Start()
	{
		localset();
	}
	/// <summary>
	/// Each key is the locale prefix from GetLocalizeStr followed by an id from 5423 to 5433, one
	/// id per label. The entry is cast with as, so an entry of another type leaves null and reading
	/// Desc throws. Labels set here are not refreshed if the language changes after Start.
	/// </summary>
	void localset()
	{
		string str=GameAppCs.SP.GetLocalizeStr();
		liveness.text=(CacheManager.languageConfigMap[str+"5423"] as LanguageConfigVo).Desc;
		shop.text=(CacheManager.languageConfigMap[str+"5424"] as LanguageConfigVo).Desc;
		skill.text=(CacheManager.languageConfigMap[str+"5425"] as LanguageConfigVo).Desc;
		army.text=(CacheManager.languageConfigMap[str+"5426"] as LanguageConfigVo).Desc;
		combat.text=(CacheManager.languageConfigMap[str+"5427"] as LanguageConfigVo).Desc;
		ally.text=(CacheManager.languageConfigMap[str+"5428"] as LanguageConfigVo).Desc;
		events.text=(CacheManager.languageConfigMap[str+"5429"] as LanguageConfigVo).Desc;
		task.text=(CacheManager.languageConfigMap[str+"5430"] as LanguageConfigVo).Desc;
		quest.text=(CacheManager.languageConfigMap[str+"5431"] as LanguageConfigVo).Desc;
		talk.text=(CacheManager.languageConfigMap[str+"5432"] as LanguageConfigVo).Desc;
		mail.text=(CacheManager.languageConfigMap[str+"5433"] as LanguageConfigVo).Desc;

	}
	void Update() 
	{
	
	}
}
