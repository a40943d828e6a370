/*
 * Drives the chat window with world, private and system channels: it shows one channel panel at a
 * time, rebuilds each channel's message rows from lists held by ChatManager.SP, and sends typed
 * text as Base64 of its UTF-8 bytes. The selected channel lives in ChatManager.SP.nowBtn, which
 * ChatUIOption and ChatUIOptionMain also use, and ShowWin is where the panel, the tab icons and
 * the option buttons are switched together. On enable the window restores that channel, measures
 * row spacing from two world templates and redraws all three lists. Clicks from six buttons all
 * route through BtnClick. A send can start a cooldown through CanNotChat, and CanChat restores the
 * send button when ChatManager.SP.canCaht is set.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 聊天界面
/// </summary>
public class ChatUI : UIBaiscCs
{
    /// <summary>
    /// Key passed to UI_2DManagerCs.SP.HidenUIByName2 when the close button hides this window.
    /// </summary>
    public static string NAME = "ChatUI";

    /// <summary>
    /// 按钮UI
    /// </summary>
    public GameObject btnWorld;
    public GameObject btnPerson;
    public GameObject btnSystem;
    public GameObject btnSend;
    public GameObject btnClose;
    public GameObject btnInput;
    public UIInput inputContent;

    /// <summary>
    /// 窗口UI，开启当前窗口，隐藏其他
    /// </summary>
    public GameObject winWorld;
    public GameObject winPerson;
    public GameObject winSystem;

    /// <summary>
    /// 3个按钮的联动效果
    /// </summary>
    public ChatUIOption chatUIOption;

    /// <summary>
    /// 聊天条目模板
    /// </summary>
    public GameObject worldItem1;
    public GameObject worldItem2;
    public GameObject personItem1;
    public GameObject systemItem1;

    /// <summary>
    /// Only y is used: the vertical offset between two successive rows. OnEnable measures it as
    /// worldItem2's local y minus worldItem1's local y, and it is then applied to all three
    /// channels, not only the world channel.
    /// </summary>
    private Vector2 itemDistance = new Vector2(0, 0);

    /// <summary>
    /// 3个按钮图标的打开效果
    /// </summary>
    public GameObject worldNo;
    public GameObject worldYes;
    public GameObject personNo;
    public GameObject personYes;
    public GameObject systemNo;
    public GameObject systemYes;

    /// <summary>
    /// 各个聊天界面ScrollView内的item父节点
    /// </summary>
    public Transform worldView;
    public Transform personView;
    public Transform systemView;

    /// <summary>
    /// 每个聊天界面的Item数组
    /// </summary>
    private ArrayList worldList = new ArrayList();
    private ArrayList personList = new ArrayList();
    private ArrayList systemList = new ArrayList();

    private void OnEnable()
    {
        //打开Chat界面默认显示的界面
        ShowWin(ChatManager.SP.nowBtn);

        //隐藏选项按钮
        chatUIOption.ChangeBtn(ChatManager.SP.nowBtn);

        //初始化图标
        ShowIcon(ChatManager.SP.nowBtn);

        //item间距
        itemDistance.y = worldItem2.transform.localPosition.y - worldItem1.transform.localPosition.y;

        //初始化聊天界面
        UpdateChatItemsSocket(ChatUIOptionBtn.BtnWorld);
        // The world list is rebuilt on the line above; these two calls redraw the private and
        // system lists as well, so every panel is current and not only the visible one.
        UpdateChatItemsSocket(ChatUIOptionBtn.BtnPerson);
        UpdateChatItemsSocket(ChatUIOptionBtn.BtnSystem);

        // The send button is re-enabled only when no cooldown is pending; otherwise it keeps the
        // disabled look that CanNotChat gave it.
        if (ChatManager.SP.canCaht)
        {
            CanChat();
        }
    }

    private void Start()
    {
        // All six buttons share BtnClick, which tells them apart by comparing the clicked
        // GameObject.
        UIEventListener.Get(btnWorld).onClick = BtnClick;
        UIEventListener.Get(btnPerson).onClick = BtnClick;
        UIEventListener.Get(btnSystem).onClick = BtnClick;
        UIEventListener.Get(btnSend).onClick = BtnClick;
        UIEventListener.Get(btnClose).onClick = BtnClick;
        UIEventListener.Get(btnInput).onClick = BtnClick;
    }

    /// <summary>
    /// 删除子窗口内子物体
    /// 
    /// 世界-玩家-系统
    /// </summary>
    /// <param name="_btn"></param>
    public void clearItem(ChatUIOptionBtn _btn)
    {
        // Destroys only the clones tracked in the chosen channel's list and then empties it; an
        // empty list or an unmatched channel does nothing. Unity's Destroy is deferred to the end
        // of the frame, so cleared rows can still appear as children until then.
        if (_btn == ChatUIOptionBtn.BtnWorld)
        {
            if (worldList != null && worldList.Count > 0)
            {
                for (int i = 0; i < worldList.Count; i++)
                {
                    Destroy((GameObject)worldList[i]);
                }

                worldList.Clear();
            }
        }
        else if (_btn == ChatUIOptionBtn.BtnPerson)
        {
            if (personList != null && personList.Count > 0)
            {
                for (int i = 0; i < personList.Count; i++)
                {
                    Destroy((GameObject)personList[i]);
                }

                personList.Clear();
            }
        }
        else if (_btn == ChatUIOptionBtn.BtnSystem)
        {
            if (systemList != null && systemList.Count > 0)
            {
                for (int i = 0; i < systemList.Count; i++)
                {
                    Destroy((GameObject)systemList[i]);
                }

                systemList.Clear();
            }
        }
    }

    /// <summary>
    /// 更新对应聊天界面内的items条目
    /// 升序排列
    /// </summary>
    public void updateChatItems(ChatUIOptionBtn _btn)
    {
        // Rebuilds a channel from the ChatVO lists (worldContent, persionContent, systemContent).
        // OnEnable instead uses the ChatModel lists through UpdateChatItemsSocket, which lays rows
        // out the same way.
        if (_btn == ChatUIOptionBtn.BtnWorld)
        {
            clearItem(_btn);

            List<ChatVO> arr = ChatManager.SP.worldContent;
            // Walks the list from its last element down, so the last element is placed at offset 0
            // and each earlier one a further itemDistance.y away: with 3 entries and
            // itemDistance.y of -40, index 2 sits at 0, index 1 at -40 and index 0 at -80.
            for (int i = arr.Count - 1; i > -1; i--)
            {
                GameObject item = (GameObject)Instantiate(worldItem1.gameObject);
                //保存items到ArrayList中
                worldList.Add(item);

                // Assigning transform.parent keeps the world transform, so the local scale is
                // reset to 1 immediately afterwards to fit the parent's space.
                item.transform.parent = worldView;
                item.transform.localScale = new Vector3(1, 1, 1);

                // This branch yields the same 0 that the formula below would give when i equals
                // Count - 1.
                if (i == arr.Count - 1)
                {
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0, itemDistance.y * (arr.Count - 1 - i), 0);
                }
                //设置Item的中的值
                ChatItems ci = item.GetComponent<ChatItems>();
                ci.SetValue(arr[i].name, arr[i].content, arr[i].time, arr[i].isMySend);

                // Clones are activated explicitly, so they show even when the template they copy
                // is inactive.
                item.SetActive(true);
            }
        }

        else if (_btn == ChatUIOptionBtn.BtnPerson)
        {
            clearItem(_btn);

            List<ChatVO> arr = ChatManager.SP.persionContent;
            for (int i = arr.Count - 1; i > -1; i--)
            {
                GameObject item = (GameObject)Instantiate(personItem1.gameObject);
                //保存items到ArrayList中
                personList.Add(item);

                item.transform.parent = personView;
                item.transform.localScale = new Vector3(1, 1, 1);

                if (i == arr.Count - 1)
                {
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0, itemDistance.y * (arr.Count - 1 - i), 0);
                }

                //设置Item的中的值
                ChatItems ci = item.GetComponent<ChatItems>();
                ci.SetValue(arr[i].name, arr[i].content, arr[i].time, arr[i].isMySend);

                item.SetActive(true);
            }
        }
        else if (_btn == ChatUIOptionBtn.BtnSystem)
        {
            clearItem(_btn);

            List<ChatVO> arr = ChatManager.SP.systemContent;
            for (int i = arr.Count - 1; i > -1; i--)
            {
                GameObject item = (GameObject)Instantiate(systemItem1.gameObject);
                //保存items到ArrayList中
                systemList.Add(item);

                item.transform.parent = systemView;
                item.transform.localScale = new Vector3(1, 1, 1);
                if (i == arr.Count - 1)
                {
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0, itemDistance.y * (arr.Count - 1 - i), 0);
                }

                //设置Item的中的值
                ChatItems ci = item.GetComponent<ChatItems>();
                // System rows always pass false for isMySend, whatever the stored entry holds.
                ci.SetValue(arr[i].name, arr[i].content, arr[i].time, false);
                item.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 频道按钮、发送按钮和关闭按钮的点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void BtnClick(GameObject btn)
    {
        // Runs first for every one of the six buttons, before any channel switch, send or close.
        ChatManager.SP.HideLastInfo();
        if (btn == btnWorld)
        {
            ShowWin(ChatUIOptionBtn.BtnWorld);
        }
        else if (btn == btnPerson)
        {
            ShowWin(ChatUIOptionBtn.BtnPerson);
        }
        else if (btn == btnSystem)
        {
            ShowWin(ChatUIOptionBtn.BtnSystem);
        }
        else if (btn == btnSend)
        {
            //刷新聊天内容
            string strin = inputContent.value;
            // Empty input returns before any send and before the cooldown, so the send button
            // stays usable.
            if (strin == string.Empty || strin == null)
            {
                return;
            }
            if (ChatManager.SP.nowBtn == ChatUIOptionBtn.BtnWorld)
            {
                // The world message is sent as Base64 of its UTF-8 bytes; afterwards the method
                // falls through to CanNotChat.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(inputContent.value);
                string base64Data = System.Convert.ToBase64String(bytes);
                ChatManager.SP.SendWorldTalkSocket(base64Data);
            }
            else if (ChatManager.SP.nowBtn == ChatUIOptionBtn.BtnPerson)
            {
                string strin1 = inputContent.value;
                int beginIndex = strin1.IndexOf("/");
                int beginIndex2 = strin1.IndexOf(":");
                // A private message must contain both a slash and a colon somewhere in the text.
                // Without them a localized notice is shown and the method returns without starting
                // a cooldown.
                if (beginIndex < 0 || beginIndex2 < 0)
                {
                    string ln_ = GameAppCs.SP.GetLocalizeStr();
                    string str_ = CacheManager.languageConfigMap[ln_ + "15373"].Desc;
                    string str__ = CacheManager.languageConfigMap[ln_ + "15372"].Desc;
                    GameAppCs.SP.showInfo.ShowInfo(str_, str__);
                    return;
                }
                else
                {
                    // Parsing example: for "/abc:hi there", msg is "/abc", msgContent is "hi
                    // there" (the raw value after msg's length plus one for the colon), and toUId
                    // is "abc" once the first character is dropped.
                    string msg = strin1.Trim().Split(':')[0];
                    string msgContent = inputContent.value.Substring(msg.Length + 1);
                    string toUId = msg.Split(':')[0].Substring(1);

                    // An empty body, as in "/abc:", shows a localized notice. It then leaves this
                    // branch without returning and reaches CanNotChat below.
                    if (string.IsNullOrEmpty(msgContent))
                    {
                        string ln_ = GameAppCs.SP.GetLocalizeStr();
                        string str_ = CacheManager.languageConfigMap[ln_ + "15373"].Desc;
                        string str__ = CacheManager.languageConfigMap[ln_ + "15374"].Desc;
                        GameAppCs.SP.showInfo.ShowInfo(str_, str__);
                    }
                    else
                    {
                        //发送聊天信息
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(msgContent);
                        string base64DataC = System.Convert.ToBase64String(bytes);
                        // A private message that is actually sent returns here, so it does not
                        // start the cooldown.
                        ChatManager.SP.SendPrivateTalkSocket(toUId, base64DataC);
                        return;
                    }
                }
            }

            // Reached after a world send and by every path above that did not return, including
            // the system channel, where no message is sent.
            CanNotChat();
        }
        else if (btn == btnClose)
        {
            UI_2DManagerCs.SP.HidenUIByName2(NAME);
            // Closing from the private channel also clears privateChatNum and calls SetpopScale(1,
            // false) on MainCs when that UI exists. ShowWin performs the same reset when it opens
            // the private panel.
            if (ChatManager.SP.nowBtn == ChatUIOptionBtn.BtnPerson)
            {
                ChatManager.SP.privateChatNum = 0;
                if ((GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs) != null)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(1, false);
                }
            }
        }
    }

    /// <summary>
    /// 点击按钮后进入冷却
    /// </summary>
    public void CanNotChat()
    {
        Debug.Log("                 devA:                    发送聊天信息冷却");
        // Clears the shared flag that OnEnable checks and disables the collider so clicks stop. It
        // then shows only the disabled background and hands the timing to
        // GameAppCs.SP.ChatCooling.
        ChatManager.SP.canCaht = false;
        btnSend.GetComponent<BoxCollider>().enabled = false;

        btnSend.transform.FindChild("Background_Disable").gameObject.SetActive(true);
        btnSend.transform.FindChild("Background_1").gameObject.SetActive(false);
        btnSend.transform.FindChild("Background").gameObject.SetActive(false);

        GameAppCs.SP.ChatCooling();
    }

    public void CanChat()
    {
        // Restores the collider and the normal background but does not touch
        // ChatManager.SP.canCaht.
        btnSend.GetComponent<BoxCollider>().enabled = true;

        btnSend.transform.FindChild("Background_Disable").gameObject.SetActive(false);
        btnSend.transform.FindChild("Background_1").gameObject.SetActive(false);
        btnSend.transform.FindChild("Background").gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示对应按钮的窗口
    /// </summary>
    /// <param name="_btn"></param>
    public void ShowWin(ChatUIOptionBtn _btn)
    {
        // nowBtn is written first, so it changes even when the target panel is already open. The
        // input is cleared on every call, so callers that prefill text must do so afterwards, as
        // ChatUIInfo does.
        ChatManager.SP.nowBtn = _btn;
        inputContent.value = string.Empty;
        if (_btn == ChatUIOptionBtn.BtnWorld)
        {
            ChatManager.SP.nowOpenWindows = "world";
            // Panels, icons and option buttons switch only when the target panel is inactive.
            // Reselecting the open channel changes nothing beyond nowBtn, the input and
            // nowOpenWindows.
            if (!winWorld.activeSelf)
            {
                winWorld.SetActive(true);
                winPerson.SetActive(false);
                winSystem.SetActive(false);

                ShowIcon(_btn);

                chatUIOption.gameObject.SetActive(true);
                chatUIOption.ChangeBtn(_btn);
            }
        }
        if (_btn == ChatUIOptionBtn.BtnPerson)
        {
            ChatManager.SP.nowOpenWindows = "person";
            if (!winPerson.activeSelf)
            {
                winWorld.SetActive(false);
                winPerson.SetActive(true);
                winSystem.SetActive(false);

                ShowIcon(_btn);

                chatUIOption.gameObject.SetActive(true);
                chatUIOption.ChangeBtn(_btn);

                //关掉聊天红字提示
                ChatManager.SP.privateChatNum = 0;
                if ((GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs) != null)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(1, false);
                }

                // This runs, together with the unread reset above, only when the private panel
                // goes from inactive to active, not on every reselection.
                ChatManager.SP.SetAllPrivateTalkRead();
            }
        }
        if (_btn == ChatUIOptionBtn.BtnSystem)
        {
            ChatManager.SP.nowOpenWindows = "system";
            if (!winSystem.activeSelf)
            {
                winWorld.SetActive(false);
                winPerson.SetActive(false);
                winSystem.SetActive(true);

                ShowIcon(_btn);

                // The system channel hides the option buttons entirely; the world and private
                // branches activate them again.
                chatUIOption.gameObject.SetActive(false);
            }
        }
    }

    public void ShowIcon(ChatUIOptionBtn _btn)
    {
        // Exactly one channel shows its Yes icon and the other two show No; an unmatched value
        // leaves the icons unchanged.
        switch (_btn)
        {
            case ChatUIOptionBtn.BtnWorld:
                worldNo.SetActive(false);
                worldYes.SetActive(true);
                personNo.SetActive(true);
                personYes.SetActive(false);
                systemNo.SetActive(true);
                systemYes.SetActive(false);
                break;
            case ChatUIOptionBtn.BtnPerson:
                worldNo.SetActive(true);
                worldYes.SetActive(false);
                personNo.SetActive(false);
                personYes.SetActive(true);
                systemNo.SetActive(true);
                systemYes.SetActive(false);
                break;
            case ChatUIOptionBtn.BtnSystem:
                worldNo.SetActive(true);
                worldYes.SetActive(false);
                personNo.SetActive(true);
                personYes.SetActive(false);
                systemNo.SetActive(false);
                systemYes.SetActive(true);
                break;
        }
    }

    public void HideOption()
    {

    }

    /// <summary>
    /// Same layout as updateChatItems, but reads the ChatModel socket lists and hands each whole
    /// entry to SetValueSocket with a per-channel code of "0", "1" or "2". clearItem runs once
    /// before the channel is chosen.
    /// </summary>
    public void UpdateChatItemsSocket(ChatUIOptionBtn _btn)
    {
        clearItem(_btn);

        if (_btn == ChatUIOptionBtn.BtnWorld)
        {
            List<ChatModel> arr = ChatManager.SP.worldContent_Socket;
            // The same ordering as in updateChatItems applies: the last entry sits at offset 0 and
            // each earlier one is one itemDistance.y further away.
            for (int i = arr.Count - 1; i > -1; i--)
            {
                GameObject item = (GameObject)Instantiate(worldItem1.gameObject);
                //保存items到ArrayList中
                worldList.Add(item);

                item.transform.parent = worldView;
                item.transform.localScale = new Vector3(1, 1, 1);

                if (i == arr.Count - 1)
                {
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0, itemDistance.y * (arr.Count - 1 - i), 0);
                }
                //设置Item的中的值
                ChatItems ci = item.GetComponent<ChatItems>();
                ci.SetValueSocket(arr[i] , "0");

                item.SetActive(true);
            }
        }

        else if (_btn == ChatUIOptionBtn.BtnPerson)
        {
            List<ChatModel> arr = ChatManager.SP.persionContent_Socket;
            for (int i = arr.Count - 1; i > -1; i--)
            {
                GameObject item = (GameObject)Instantiate(personItem1.gameObject);
                //保存items到ArrayList中
                personList.Add(item);

                item.transform.parent = personView;
                item.transform.localScale = new Vector3(1, 1, 1);

                if (i == arr.Count - 1)
                {
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0, itemDistance.y * (arr.Count - 1 - i), 0);
                }

                //设置Item的中的值
                ChatItems ci = item.GetComponent<ChatItems>();
                ci.SetValueSocket(arr[i], "1");

                item.SetActive(true);
            }
        }
        else if (_btn == ChatUIOptionBtn.BtnSystem)
        {
            List<ChatModel> arr = ChatManager.SP.systemContent_Socket;

            for (int i = arr.Count - 1; i > -1; i--)
            {
                GameObject item = (GameObject)Instantiate(systemItem1.gameObject);
                //保存items到ArrayList中
                systemList.Add(item);

                item.transform.parent = systemView;
                item.transform.localScale = new Vector3(1, 1, 1);
                if (i == arr.Count - 1)
                {
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0, itemDistance.y * (arr.Count - 1 - i), 0);
                }

                //设置Item的中的值
                ChatItems ci = item.GetComponent<ChatItems>();
                ci.SetValueSocket(arr[i], "2");

                item.SetActive(true);
            }
        }
    }

    public void ClearInputContent()
    {
        // Clears the field without changing the channel, unlike ShowWin.
        inputContent.value = string.Empty;
    }

    public void OnDisable()
    {
        // Marks the window as closed in the shared nowOpenWindows, which ShowWin sets to "world",
        // "person" or "system" while the window is open.
        ChatManager.SP.nowOpenWindows = "close";
    }
}
