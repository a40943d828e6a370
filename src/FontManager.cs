/*
 * Lazily created singleton that holds the language choice and a registry of loaded fonts.
 * GetNowType reads the saved language, or else picks 2 when the system language name starts with
 * Chinese and 3 otherwise. It also records the result as LastType so a later change can be
 * reverted. ChangeLanguage saves the new choice to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 语言和字库管理
/// </summary>
public class FontManager
{
    private static FontManager manager;
    public static FontManager SP
    {
        get
        {
            if (manager == null)
            {
                manager = new FontManager();
            }
            return manager;
        }
    }

    /// <summary>
    /// 当前语言：2中文 3英文
    /// </summary>
    public int nowLanguageType = 3;
    /// <summary>
    /// 切换前的语言（取消时还原）
    /// </summary>
    public int LastType;
    public Dictionary<int, FontVo> fontDic = new Dictionary<int, FontVo>();

    /// <summary>
    /// 读取当前语言：本地保存的，否则按系统语言
    /// </summary>
    public int GetNowType()
    {
        if (PlayerPrefs.HasKey("LanguageType"))
        {
            nowLanguageType = PlayerPrefs.GetInt("LanguageType");
        }
        else
        {
            nowLanguageType = Application.systemLanguage.ToString().StartsWith("Chinese") ? 2 : 3;
        }
        LastType = nowLanguageType;
        return nowLanguageType;
    }

    /// <summary>
    /// 切换语言并保存，重启后生效（语言表在启动时加载）
    /// </summary>
    public void ChangeLanguage(int type)
    {
        nowLanguageType = type;
        PlayerPrefs.SetInt("LanguageType", type);
    }

    public void SaveFont(string name, Font font)
    {
        foreach (FontVo vo in fontDic.Values)
        {
            if (vo.name == name)
            {
                vo.font = font;
                return;
            }
        }
        FontVo fv = new FontVo();
        fv.name = name;
        fv.font = font;
        // New fonts are keyed by the current count, so the keys are 0, 1, 2 in order. Names stay
        // unique because saving an existing name only replaces its font.
        fontDic[fontDic.Count] = fv;
    }
}
