/*
 * Renders one chat line and decides whether tapping it opens the info menu. SetValue handles plain
 * messages and always disables the popup. SetValueSocket keeps the message model and enables the
 * popup only for world or private messages from someone else. A tap stores the sender name in
 * ChatManager and toggles the menu.
 */
using System;
using UnityEngine;

/// <summary>
/// 聊天界面的一条消息，点击别人发的消息弹出信息/私聊菜单
/// </summary>
public class ChatItems : MonoBehaviour
{
    public UILabel content;
    public UILabel timeLabel;
    //点击弹出的菜单（ChatUIInfo）
    public GameObject infoPop;

    private ChatModel m_ChatModel;
    private string m_Name = string.Empty;
    private bool m_CanPop;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetValue(string _name, string _content, DateTime _time, bool _isMySend)
    {
        m_Name = _name;
        //菜单需要消息数据，只有socket消息可弹出
        m_ChatModel = null;
        m_CanPop = false;
        // NGUI colour codes: own messages get a magenta "To" prefix and others are green. [-] ends
        // the colour before the text.
        content.text = (_isMySend ? "[ff00ff]To " : "[00ff00]") + _name + ":[-] " + _content;
        if (timeLabel != null)
        {
            timeLabel.text = _time.ToString("HH:mm");
        }
    }

    /// <summary>
    /// _type："0"世界，"1"私聊，"2"系统
    /// </summary>
    public void SetValueSocket(ChatModel _chatModel, string _type)
    {
        m_ChatModel = _chatModel;
        m_Name = _chatModel.fromRoleName;
        bool mySend = _chatModel.fromRoleName == CacheManager.SP.userVo.Rolename;
        m_CanPop = _type != "2" && !mySend;
        string nameStr;
        if (_type == "0")
        {
            nameStr = "[00ff00]" + _chatModel.fromRoleName + ":[-] ";
        }
        else if (_type == "1")
        {
            // In private chat, own messages name the recipient and other messages name the sender.
            nameStr = mySend ? "[ff00ff]To " + _chatModel.toRoleName + ":[-] " : "[ff00ff]" + _chatModel.fromRoleName + ":[-] ";
        }
        else
        {
            nameStr = "[ff8900]" + _chatModel.fromRoleName + ":[-] ";
        }
        content.text = nameStr + _chatModel.message;
    }

    public ChatModel GetValueSocket()
    {
        return m_ChatModel;
    }

    private void OnItemClick(GameObject go)
    {
        if (!m_CanPop || infoPop == null)
        {
            return;
        }
        ChatManager.SP.talkName = m_Name;
        if (infoPop.activeSelf) infoPop.SetActive(false);
        else ChatManager.SP.ShowLastInfo(infoPop);
    }
}
