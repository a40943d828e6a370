/*
 * Popup for a chat row that offers a player-info button and a private-chat button; the chat button
 * is enabled only when ChatManager reports the sender online. On each enable it reads the row's
 * ChatModel, highlights the parent label in the world channel, subscribes to
 * checkUserStateCallbackEvent and requests the sender's state. On disable it restores the label
 * color and unsubscribes, so one handler is attached per opening.
 */
using UnityEngine;
using LitJson;

public class ChatUIInfo : MonoBehaviour
{
    public GameObject btnInfo;
    public GameObject btnChat;
    public ChatUI chatUI;
    public GameObject chatItem;

    private ChatModel m_ChatModel;
    private Color myColor;
    void Start()
    {
        UIEventListener.Get(btnInfo).onClick = BtnClick;
        UIEventListener.Get(btnChat).onClick = BtnClick;

        string ln_ = GameAppCs.SP.GetLocalizeStr();
        btnInfo.GetComponentInChildren<UILabel>().text = CacheManager.languageConfigMap[ln_ + "10248"].Desc;
        btnChat.GetComponentInChildren<UILabel>().text = CacheManager.languageConfigMap[ln_ + "10249"].Desc;
    }
    void OnEnable()
    {
        //关闭聊天按钮
        DisableChatButton();

        // The original color is saved before tinting, so OnDisable can restore it.
        myColor = transform.parent.GetComponent<UILabel>().color;
        if (ChatManager.SP.nowBtn == ChatUIOptionBtn.BtnWorld)
        {
            transform.parent.GetComponent<UILabel>().color = ChatManager.SP.clickColor;
        }

        m_ChatModel = chatItem.GetComponent<ChatItems>().GetValueSocket();
        ChatManager.SP.checkUserStateCallbackEvent += OnCheckPlayerStateCallback;
        ChatManager.SP.CheckPlayerState(m_ChatModel.fromUcode);
    }

    void OnDisable()
    {
        DisableChatButton();
        transform.parent.GetComponent<UILabel>().color = myColor;

        ChatManager.SP.checkUserStateCallbackEvent -= OnCheckPlayerStateCallback;
    }

    private void BtnClick(GameObject btn)
    {
        if (btn == btnInfo)
        {
            ChatManager.SP.SendGetRoleMessage(0, false);
        }

        else if (btn == btnChat)
        {
            ChatManager.SP.nowTalkingInfo = m_ChatModel;
            chatUI.ShowWin(ChatUIOptionBtn.BtnPerson);

            // Prefilled after ShowWin, which clears the input, in the "/name:" form that
            // ChatUI.BtnClick parses for private sends.
            chatUI.inputContent.value = "/" + ChatManager.SP.nowTalkingInfo.fromRoleName + ":";
        }
        // The popup closes after either button is clicked.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 检查对方玩家是否在线
    /// </summary>
    /// <param name="data"></param>
    void OnCheckPlayerStateCallback(JsonData data)
    {
        // Only an array entry whose ucode matches the sender and whose status is "1" enables
        // chatting. A non-array reply or no match leaves the button disabled.
        if (data.IsArray)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i]["ucode"].ToString() == m_ChatModel.fromUcode && data[i]["status"].ToString() == "1")
                {
                    //设置聊天按钮可用
                    EnableChatButton();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 关闭聊天按钮
    /// </summary>
    private void DisableChatButton()
    {
        btnChat.GetComponent<BoxCollider>().enabled = false;
        btnChat.transform.FindChild("Disable").gameObject.SetActive(true);
        btnChat.transform.FindChild("Enable").gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开聊天按钮
    /// </summary>
    private void EnableChatButton()
    {
        btnChat.GetComponent<BoxCollider>().enabled = true;
        btnChat.transform.FindChild("Disable").gameObject.SetActive(false);
        btnChat.transform.FindChild("Enable").gameObject.SetActive(true);
    }

}
