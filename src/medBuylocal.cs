/*
 * Sets both labels from CacheManager.languageConfigMap, using the GameAppCs language prefix joined
 * to each key.
 */
using UnityEngine;

/// <summary>
/// 勋章购买界面每组节点的本地化：标题和提示文字按语言表设置
/// </summary>
public class medBuylocal : MonoBehaviour
{
    public UILabel title;
    public UILabel tip;
    //语言表编号（不含语言前缀）
    public string titleKey;
    public string tipKey;

    public void setLocal()
    {
        string lang = GameAppCs.SP.GetLocalizeStr();
        title.text = CacheManager.languageConfigMap[lang + titleKey].Desc;
        // A missing key throws KeyNotFoundException. The two characters backslash and n in the
        // text become a real line break.
        tip.text = CacheManager.languageConfigMap[lang + tipKey].Desc.Replace("\\n", "\n");
    }
}
