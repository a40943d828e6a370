/*
 * Fills the chat window's tab, title and send-button labels from CacheManager.languageConfigMap,
 * using keys prefixed with the locale string from GameAppCs.SP.GetLocalizeStr.
 */
using UnityEngine;

/// <summary>
/// 聊天界面内各个文本的本地化
/// </summary>
public class ChatUILocalize : MonoBehaviour
{
    //选项按钮的文字
    public UILabel WorldYesLab;
    public UILabel WorldNoLab;
    public UILabel SystemYesLab;
    public UILabel SystemNoLab;
    public UILabel PersonYesLab;
    public UILabel PersonNoLab;

    //输入框的文字
    public UILabel InputLab;

    //3个标题的文字
    public UILabel WroldLab;
    public UILabel SystemLab;
    public UILabel PersonLab;

    //发送按钮
    public UILabel ChatSend;

    void Start()
    {
        string ln_ = GameAppCs.SP.GetLocalizeStr();
        // The Yes and No labels of each tab read the same key, so the selected and unselected
        // states show identical text.
        WorldYesLab.text = CacheManager.languageConfigMap[ln_ + "10240"].Desc;
        WorldNoLab.text = CacheManager.languageConfigMap[ln_ + "10240"].Desc;
        SystemYesLab.text = CacheManager.languageConfigMap[ln_ + "10242"].Desc;
        SystemNoLab.text = CacheManager.languageConfigMap[ln_ + "10242"].Desc;
        PersonYesLab.text = CacheManager.languageConfigMap[ln_ + "10241"].Desc;
        PersonNoLab.text = CacheManager.languageConfigMap[ln_ + "10241"].Desc;
        WroldLab.text = CacheManager.languageConfigMap[ln_ + "10244"].Desc;
        SystemLab.text = CacheManager.languageConfigMap[ln_ + "10245"].Desc;
        PersonLab.text = CacheManager.languageConfigMap[ln_ + "10246"].Desc;
        ChatSend.text = CacheManager.languageConfigMap[ln_ + "10156"].Desc;
    }

    void OnEnable()
    {
        // Unity runs this on every enable, and before Start on the first one, so the input hint is
        // set each time the window opens.
        InputLab.text = CacheManager.languageConfigMap["10243"].Desc;
    }
}
