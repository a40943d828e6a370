/*
 * Keeps the client's chat history in two parallel sets: ChatVO lists filled from HTTP replies and
 * ChatModel lists filled from socket callbacks. Each set has world, private and system lists plus
 * a short list for the main-screen preview. Send methods build JSON and pass it to
 * GameAppCs.SP.SendHttpMsg or NetManager.SP.SendSocketMsg. The matching callbacks parse replies,
 * skip world and private senders whose role name is in FriendManager.SP.blackMap, trim lists to
 * capacity and ask open ChatUI or MainCs screens to redraw. Socket sends need chatSystemState to
 * equal "ok", which OnLoginCallback sets from the login reply.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
	public const int MAX_SHOW_ITEM_NUM = 100;

	/// <summary>
	/// Set from the login reply's "status" field; SendWorldTalkSocket and SendPrivateTalkSocket
	/// only send when it equals "ok", and otherwise show a localized pop-up.
	/// </summary>
	public string chatSystemState;

	public delegate void CheckUserStateCallbackEventHandler(JsonData sender);

	public delegate void CheckUserSubUI_StateCallbackEventHandler(JsonData sender, int type);

	/// <summary>
	/// Id of the last entry in the most recent ShowTalk batch, starting at "0". SendShowTalk sends
	/// it as the "id" property. It is updated before blacklist filtering, so skipped messages still
	/// move it forward.
	/// </summary>
	private string index = "0";

	/// <summary>
	/// HTTP world history, capped at 30 by dropping the oldest entry (index 0) before each add.
	/// </summary>
	public List<ChatVO> worldContent = new List<ChatVO>();

	/// <summary>
	/// Socket world history, capped at 100 and re-sorted after every add using ChatModel's own
	/// comparison.
	/// </summary>
	public List<ChatModel> worldContent_Socket = new List<ChatModel>();

	public string nowOpenWindows = "close";

	public List<ChatVO> persionContent = new List<ChatVO>();

	public List<ChatModel> persionContent_Socket = new List<ChatModel>();

	public List<ChatVO> systemContent = new List<ChatVO>();

	public List<ChatModel> systemContent_Socket = new List<ChatModel>();

	/// <summary>
	/// HTTP preview list kept newest first with at most four entries by AddMainList.
	/// </summary>
	public List<ChatVO> mainUIShowList = new List<ChatVO>();

	/// <summary>
	/// Socket preview list of at most four entries, sorted and then reversed by AddMainListSocket,
	/// so it runs in reverse ChatModel order.
	/// </summary>
	public List<ChatModel> mainUIShowList_Socket = new List<ChatModel>();

	/// <summary>
	/// Selected chat tab; ShowLab uses it to pick which list supplies the preview line.
	/// </summary>
	public ChatUIOptionBtn nowBtn;

	/// <summary>
	/// Role name that SendGetRoleMessage asks the server about.
	/// </summary>
	public string talkName;

	/// <summary>
	/// Replaced by a fresh object on every GetRoleMessage reply, so medals from earlier replies do
	/// not build up.
	/// </summary>
	public ChatRoleInfo chatRoleInfo = new ChatRoleInfo();

	public Color myColor = new Color(1f, 1f, 0f);

	public Color clickColor = new Color(1f, 0.5f, 0f);

	public ChatModel nowTalkingInfo;

	public GameObject lastWinInfo;

	public bool canCaht = true;

	public bool isShowChat;

	/// <summary>
	/// Set from SendGetRoleMessage's fr argument. GetRoleMessage opens FriendInfo for 0, FriendHome
	/// for 2 and no screen for other values.
	/// </summary>
	public int isOccupy;

	/// <summary>
	/// Grows by the full array length of each non-empty GetTalkTo batch, blacklisted entries
	/// included.
	/// </summary>
	public int privateChatNum;

	public bool isHaveWorldChat;

	/// <summary>
	/// Must hold the outgoing private message before the reply reaches AddTalkTo, which copies it
	/// into persionContent.
	/// </summary>
	public PersionContentClass persionContentClass = new PersionContentClass();

	/// <summary>
	/// Called by CheckPlayerStateCallback after checkSubUI_UserStateCallbackEvent.
	/// </summary>
	public ChatManager.CheckUserStateCallbackEventHandler checkUserStateCallbackEvent;

	public ChatManager.CheckUserSubUI_StateCallbackEventHandler checkSubUI_UserStateCallbackEvent;

	/// <summary>
	/// Set to true by OnLoginCallback.
	/// </summary>
	public bool run_Coroutine;

	private static ChatManager manager = new ChatManager();

	/// <summary>
	/// Shared instance used by all callers, including this class's own calls through
	/// ChatManager.SP.
	/// </summary>
	public static ChatManager SP
	{
		get
		{
			return ChatManager.manager;
		}
	}

	/// <summary>
	/// Hides the previously shown object before showing the new one, so only one info panel is
	/// active at a time. _info must not be null because SetActive is called on it directly.
	/// </summary>
	public void ShowLastInfo(GameObject _info)
	{
		if (this.lastWinInfo != null && this.lastWinInfo.activeSelf)
		{
			this.lastWinInfo.SetActive(false);
		}
		this.lastWinInfo = _info;
		this.lastWinInfo.SetActive(true);
	}

	/// <summary>
	/// Keeps the reference, so a later ShowLastInfo still hides nothing extra and a later
	/// HideLastInfo finds it already inactive.
	/// </summary>
	public void HideLastInfo()
	{
		if (this.lastWinInfo != null && this.lastWinInfo.activeSelf)
		{
			this.lastWinInfo.SetActive(false);
		}
	}

	/// <summary>
	/// Builds a one-line preview of the newest message in the tab chosen by nowBtn. If MainCs is
	/// not open, only isHaveWorldChat is set.
	/// </summary>
	public void ShowLab()
	{
		MainCs component = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
		this.isHaveWorldChat = true;
		if (component != null)
		{
			component.ChatShake();
			string text = string.Empty;
			// Any other nowBtn value leaves text empty, so the label is cleared.
			switch (this.nowBtn)
			{
			case ChatUIOptionBtn.BtnWorld:
				if (this.worldContent.Count > 0)
				{
					text = this.worldContent[this.worldContent.Count - 1].name + ":" + this.worldContent[this.worldContent.Count - 1].content;
				}
				break;
			case ChatUIOptionBtn.BtnPerson:
				if (this.persionContent.Count > 0)
				{
					// Messages the player sent get a "To " prefix, because their name field holds
					// the recipient.
					if (this.persionContent[this.persionContent.Count - 1].isMySend)
					{
						text = "To " + this.persionContent[this.persionContent.Count - 1].name + ":" + this.persionContent[this.persionContent.Count - 1].content;
					}
					else
					{
						text = this.persionContent[this.persionContent.Count - 1].name + ":" + this.persionContent[this.persionContent.Count - 1].content;
					}
				}
				break;
			case ChatUIOptionBtn.BtnSystem:
				if (this.systemContent.Count > 0)
				{
					text = this.systemContent[this.systemContent.Count - 1].name + ":" + this.systemContent[this.systemContent.Count - 1].content;
				}
				break;
			}
			// Keeps 12 characters plus "...": "Guard:hello there" (17 characters) becomes
			// "Guard:hello ...".
			if (text.Length > 12)
			{
				text = text.Substring(0, 12) + "...";
			}
			component.chatLabel.text = text;
			component.SetMainChatItem();
		}
	}

	/// <summary>
	/// Sends an empty JSON object "{}" to TalkAction.getIndex.
	/// </summary>
	public void SendGetIndex()
	{
		StringBuilder stringBuilder = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(stringBuilder);
		jsonWriter.WriteObjectStart();
		jsonWriter.WriteObjectEnd();
		string data = stringBuilder.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TalkAction.getIndex", data, true, false, string.Empty);
	}

	/// <summary>
	/// Stores _toName as the name whether the player sent or received the message. The message is
	/// capped at 30 like the world list, tagged ChatPerson and offered to the preview list.
	/// </summary>
	public void AddPersionContent(string _content, bool _isMySend, string _toName)
	{
		global::ChatVO chatVO = new global::ChatVO();
		chatVO.name = _toName;
		chatVO.time = DateTime.Now;
		chatVO.content = _content;
		chatVO.isMySend = _isMySend;
		if (this.persionContent.Count >= 30)
		{
			this.persionContent.RemoveAt(0);
		}
		this.persionContent.Add(chatVO);
		chatVO.chatType = ChatType.ChatPerson;
		this.AddMainList(chatVO);
	}

	/// <summary>
	/// Unlike AddPersionContent, sets no chatType and does not offer the entry to mainUIShowList.
	/// </summary>
	public void AddWorldContent(string _content, string _toName)
	{
		global::ChatVO chatVO = new global::ChatVO();
		chatVO.name = _toName;
		chatVO.time = DateTime.Now;
		chatVO.content = _content;
		if (this.worldContent.Count >= 30)
		{
			this.worldContent.RemoveAt(0);
		}
		this.worldContent.Add(chatVO);
	}

	/// <summary>
	/// Expects an array of objects with "id", "message" and "time". Each message has the form
	/// "name:content", so "Guard:hi" gives name "Guard" and content "hi". Each message must contain
	/// ':', or Substring throws because IndexOf returns -1. Time is parsed with Convert.ToDateTime
	/// in the current culture.
	/// </summary>
	public void ShowTalk(JsonData jsonData)
	{
		UnityEngine.Debug.Log("dev:获取到了世界聊天内容");
		int num = 0;
		if (jsonData.IsArray && jsonData.Count > 0)
		{
			this.index = jsonData[jsonData.Count - 1]["id"].ToString();
			int count = jsonData.Count;
			for (int i = 0; i < count; i++)
			{
				global::ChatVO chatVO = new global::ChatVO();
				string text = jsonData[i]["message"].ToString();
				string s = jsonData[i]["time"].ToString();
				chatVO.time = Convert.ToDateTime(s);
				int length = text.IndexOf(":");
				chatVO.name = text.Substring(0, length);
				bool flag = false;
				// Linear scan of the blacklist that compares role names, not keys.
				foreach (string current in FriendManager.SP.blackMap.Keys)
				{
					if (chatVO.name == FriendManager.SP.blackMap[current].rolename)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					chatVO.content = text.Substring(length + 1);
					if (this.worldContent.Count >= 30)
					{
						this.worldContent.RemoveAt(0);
					}
					this.worldContent.Add(chatVO);
					num++;
					// With count 4 or fewer, every entry reaches the main list; with 6 items
					// only indexes 2 to 5 qualify.
					if ((count > 4 && i >= count - 4) || count <= 4)
					{
						chatVO.chatType = ChatType.ChatWorld;
						this.AddMainList(chatVO);
					}
				}
			}
			// UI refresh and preview run only when at least one message survived the blacklist.
			if (num > 0)
			{
				if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
				{
					(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).updateChatItems(ChatUIOptionBtn.BtnWorld);
				}
				this.ShowLab();
			}
		}
	}

	/// <summary>
	/// Inserts by time, newest first. With times 10:05 and 10:03, a 10:04 entry goes to index 1. An
	/// entry not newer than any existing one is not added. After an insert, the oldest (last) entry
	/// is dropped once the count exceeds four.
	/// </summary>
	public void AddMainList(ChatVO _chatVO)
	{
		if (this.mainUIShowList.Count == 0)
		{
			this.mainUIShowList.Add(_chatVO);
		}
		else
		{
			for (int i = 0; i < this.mainUIShowList.Count; i++)
			{
				if (_chatVO.time > this.mainUIShowList[i].time)
				{
					this.mainUIShowList.Insert(i, _chatVO);
					if (this.mainUIShowList.Count > 4)
					{
						this.mainUIShowList.RemoveAt(this.mainUIShowList.Count - 1);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sends {"message": content} to TalkAction.addWorldTalk.
	/// </summary>
	public void SendAddTalk(string _content)
	{
		UnityEngine.Debug.Log("dev:请求发送公共聊天协议");
		StringBuilder stringBuilder = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(stringBuilder);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("message");
		jsonWriter.Write(_content);
		jsonWriter.WriteObjectEnd();
		string data = stringBuilder.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TalkAction.addWorldTalk", data, true, false, string.Empty);
	}

	/// <summary>
	/// Sends a private message over the socket to the role named _name.
	/// </summary>
	public void SendAddTalkTo(string _name, string _content)
	{
		SocketModel socketModel = new SocketModel();
		socketModel.cmd = "chat.toUser";
		global::ChatModel chatModel = new global::ChatModel();
		chatModel.fromRoleName = CacheManager.SP.userVo.Rolename;
		chatModel.fromUcode = CacheManager.SP.userVo.ucode;
		chatModel.time = string.Empty;
		chatModel.toRoleName = _name;
		chatModel.toUcode = string.Empty;
		chatModel.message = _content;
		// The payload is serialized to a JSON string first, so the outer message carries it as a
		// quoted string. SendWorldTalkSocket and SendPrivateTalkSocket assign the object itself
		// instead.
		socketModel.data = JsonMapper.ToJson(chatModel);
		NetManager.SP.SendSocketMsg(JsonMapper.ToJson(socketModel));
	}

	/// <summary>
	/// isClick is passed straight through as SendHttpMsg's fourth argument.
	/// </summary>
	public void SendShowTalk(bool isClick = true)
	{
		StringBuilder stringBuilder = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(stringBuilder);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("id");
		jsonWriter.Write(this.index);
		jsonWriter.WriteObjectEnd();
		string data = stringBuilder.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TalkAction.showWorldTalk", data, isClick, false, string.Empty);
	}

	public void SendGetTalkTo(bool isClick = true)
	{
		StringBuilder stringBuilder = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(stringBuilder);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("ucode");
		// The "ucode" property is filled with the role name, not userVo.ucode.
		jsonWriter.Write(CacheManager.SP.userVo.Rolename);
		jsonWriter.WriteObjectEnd();
		string data = stringBuilder.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TalkAction.showPrivateTalk", data, isClick, false, string.Empty);
	}

	/// <summary>
	/// Reply "1" clears the chat input and fetches world messages again. Reply "-1" shows the text
	/// stored under the locale prefix plus "10253". Other replies are ignored.
	/// </summary>
	public void AddTalk(JsonData jsonData)
	{
		if (jsonData.ToString() == "1")
		{
			UnityEngine.Debug.Log("dev:世界信息发送成功");
			if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).inputContent.value = string.Empty;
			}
			this.SendShowTalk(true);
		}
		else if (jsonData.ToString() == "-1")
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			// languageConfigMap is indexed directly, so a missing key throws instead of showing an
			// empty pop-up.
			string desc = CacheManager.languageConfigMap[localizeStr + "10253"].Desc;
			FriendManager.SP.ShowPop(desc);
		}
	}

	/// <summary>
	/// Replies "1" and "0" both record the pending persionContentClass message locally. Only "1"
	/// clears the input and fetches private messages again. "0", "2" and "-1" each show their own
	/// localized pop-up.
	/// </summary>
	public void AddTalkTo(JsonData jsonData)
	{
		if (jsonData.ToString() == "1")
		{
			ChatManager.SP.AddPersionContent(this.persionContentClass._content, this.persionContentClass._isMySend, this.persionContentClass._toNam);
			if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).updateChatItems(ChatUIOptionBtn.BtnPerson);
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).inputContent.value = string.Empty;
			}
			this.SendGetTalkTo(true);
		}
		else if (jsonData.ToString() == "0")
		{
			UnityEngine.Debug.Log("dev:私聊发送失败");
			ChatManager.SP.AddPersionContent(this.persionContentClass._content, this.persionContentClass._isMySend, this.persionContentClass._toNam);
			if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).updateChatItems(ChatUIOptionBtn.BtnPerson);
			}
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "10254"].Desc;
			FriendManager.SP.ShowPop(desc);
		}
		else if (jsonData.ToString() == "2")
		{
			string localizeStr2 = GameAppCs.SP.GetLocalizeStr();
			string desc2 = CacheManager.languageConfigMap[localizeStr2 + "10255"].Desc;
			FriendManager.SP.ShowPop(desc2);
		}
		else if (jsonData.ToString() == "-1")
		{
			string localizeStr3 = GameAppCs.SP.GetLocalizeStr();
			string desc3 = CacheManager.languageConfigMap[localizeStr3 + "10253"].Desc;
			FriendManager.SP.ShowPop(desc3);
		}
	}

	/// <summary>
	/// Same parsing and blacklist rules as ShowTalk, applied to private messages. It does not
	/// update index.
	/// </summary>
	public void GetTalkTo(JsonData jsonData)
	{
		int num = 0;
		if (jsonData.IsArray)
		{
			if (jsonData.Count == 0)
			{
				// An empty batch returns before the counter and the MainCs pop-up change.
				return;
			}
			int count = jsonData.Count;
			this.privateChatNum += count;
			if (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) != null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(1, true);
			}
			for (int i = 0; i < count; i++)
			{
				global::ChatVO chatVO = new global::ChatVO();
				string text = jsonData[i]["message"].ToString();
				string s = jsonData[i]["time"].ToString();
				chatVO.time = Convert.ToDateTime(s);
				int length = text.IndexOf(":");
				chatVO.name = text.Substring(0, length);
				bool flag = false;
				foreach (string current in FriendManager.SP.blackMap.Keys)
				{
					if (chatVO.name == FriendManager.SP.blackMap[current].rolename)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					chatVO.content = text.Substring(length + 1);
					if (this.persionContent.Count >= 30)
					{
						this.persionContent.RemoveAt(0);
					}
					this.persionContent.Add(chatVO);
					num++;
					if ((count > 4 && i >= count - 4) || count <= 4)
					{
						chatVO.chatType = ChatType.ChatPerson;
						this.AddMainList(chatVO);
					}
				}
			}
			if (num > 0)
			{
				if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
				{
					(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).updateChatItems(ChatUIOptionBtn.BtnPerson);
				}
				this.ShowLab();
			}
		}
	}

	/// <summary>
	/// isOccupy is stored before sending, so GetRoleMessage can choose which screen to open when
	/// the reply arrives.
	/// </summary>
	public void SendGetRoleMessage(int fr = 0, bool isclick = false)
	{
		StringBuilder stringBuilder = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(stringBuilder);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("ucode");
		jsonWriter.Write(CacheManager.SP.userVo.ucode);
		jsonWriter.WritePropertyName("rolename");
		jsonWriter.Write(this.talkName);
		jsonWriter.WriteObjectEnd();
		string data = stringBuilder.ToString();
		this.isOccupy = fr;
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getRoleMessage", data, isclick, false, string.Empty);
	}

	/// <summary>
	/// Every key except "isrobbed" is required. A missing key or non-numeric text throws during
	/// parsing.
	/// </summary>
	public void GetRoleMessage(JsonData jsonData)
	{
		UnityEngine.Debug.Log("dev:获取到了玩家信息");
		this.chatRoleInfo = new ChatRoleInfo();
		this.chatRoleInfo.rolename = jsonData["rolename"].ToString();
		this.chatRoleInfo.ucode = jsonData["ucode"].ToString();
		this.chatRoleInfo.level = int.Parse(jsonData["level"].ToString());
		this.chatRoleInfo.fighting = int.Parse(jsonData["fighting"].ToString());
		// Medals are read only when "medal" is an array, and each element is stored as its string
		// form.
		if (jsonData["medal"].IsArray)
		{
			JsonData jsonData2 = jsonData["medal"];
			for (int i = 0; i < jsonData2.Count; i++)
			{
				this.chatRoleInfo.medal.Add(jsonData2[i].ToString());
			}
		}
		this.chatRoleInfo.ranking = int.Parse(jsonData["ranking"].ToString());
		this.chatRoleInfo.Roletype = int.Parse(jsonData["roletype"].ToString());
		this.chatRoleInfo.position = int.Parse(jsonData["position"].ToString());
		this.chatRoleInfo.route = int.Parse(jsonData["route"].ToString());
		this.chatRoleInfo.isfriend = int.Parse(jsonData["isfriend"].ToString());
		this.chatRoleInfo.lastOccupySecs = long.Parse(jsonData["lastOccupySecs"].ToString());
		this.chatRoleInfo.remainOccupySecs = long.Parse(jsonData["remainOccupySecs"].ToString());
		this.chatRoleInfo.lostMoney = long.Parse(jsonData["lostMoney"].ToString());
		this.chatRoleInfo.occupyLevel = int.Parse(jsonData["occupyLevel"].ToString());
		// "isrobbed" is optional and falls back to 0 when absent or null.
		if (((IDictionary)jsonData).Contains("isrobbed") && jsonData["isrobbed"] != null)
		{
			this.chatRoleInfo.isrobbed = int.Parse(jsonData["isrobbed"].ToString());
		}
		else
		{
			this.chatRoleInfo.isrobbed = 0;
		}
		if (this.isOccupy == 0)
		{
			GameAppCs.SP.Ui2dManager.ShowUIByName2(FriendInfo.NAME, true, 8, true, null);
		}
		else if (this.isOccupy == 2)
		{
			GameAppCs.SP.Ui2dManager.ShowUIByName2(FriendHome.NAME, true, 1, false, null);
		}
	}

	/// <summary>
	/// Formats how long ago a message was, measured from server time. 30 seconds gives "&lt;1m", 75
	/// minutes gives "1h15m", and 3 hours or any whole day gives "&gt;2h". A chat time ahead of
	/// server time makes every part negative and also yields "&lt;1m".
	/// </summary>
	public string GetTimeString(DateTime _chatTime)
	{
		string text = string.Empty;
		TimeSpan timeSpan = TimeIni.SP.GetServerTime() - _chatTime;
		if (timeSpan.Days > 0)
		{
			text = ">2h";
		}
		else if (timeSpan.Hours >= 2)
		{
			text = ">2h";
		}
		else if (timeSpan.Hours >= 1 && timeSpan.Hours < 2)
		{
			text = string.Concat(new object[]
			{
				timeSpan.Hours,
				"h",
				timeSpan.Minutes,
				"m"
			});
		}
		else if (timeSpan.Minutes > 0)
		{
			text = timeSpan.Minutes + "m";
		}
		else
		{
			text = "<1m";
		}
		return text;
	}

	/// <summary>
	/// Clears only the world and preview socket lists before reloading them; private and system
	/// lists are kept. If data has no "messages" entry, the method returns before chatSystemState
	/// is set.
	/// </summary>
	public void OnLoginCallback(JsonData data)
	{
		UnityEngine.Debug.Log("【聊天系统--登录回调】" + data.ToJson());
		this.run_Coroutine = true;
		this.worldContent_Socket.Clear();
		this.mainUIShowList_Socket.Clear();
		JsonData jsonData = null;
		try
		{
			jsonData = data["messages"];
		}
		catch (Exception)
		{
			return;
		}
		if (jsonData != null && jsonData.IsArray)
		{
			for (int i = 0; i < jsonData.Count; i++)
			{
				ChatModel chatModel = JsonMapper.ToObject<ChatModel>(jsonData[i].ToJson());
				// dataType "0" marks world messages; the private callbacks use "1" and system
				// entries use "2".
				chatModel.dataType = "0";
				try
				{
					// Messages arrive Base64-encoded UTF-8. When decoding fails, the message keeps
					// its raw text.
					byte[] bytes = Convert.FromBase64String(chatModel.message);
					chatModel.message = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				}
				catch (Exception)
				{
					this.AddWorldContentSocket(chatModel);
				}
				this.AddWorldContentSocket(chatModel);
				this.AddMainListSocket(chatModel);
			}
		}
		// Each system message is handed to GameAppCs.SP.StartGenarateSystemTalk rather than stored
		// here.
		JsonData jsonData2 = data["systemMessages"];
		if (jsonData2.IsArray)
		{
			for (int j = 0; j < jsonData2.Count; j++)
			{
				SystemMessageModel systemMessageModel = JsonMapper.ToObject<SystemMessageModel>(jsonData2[j].ToJson());
				GameAppCs.SP.StartGenarateSystemTalk(systemMessageModel);
			}
		}
		this.chatSystemState = data["status"].ToString();
		this.RefreshMainCsChatInfo();
	}

	public void CheckPlayerState(string ucodeList)
	{
		NetDataSendManager.SP.CheckUserState(ucodeList);
	}

	/// <summary>
	/// The sub-UI handler always runs first, with type 0, then the main handler; either may be
	/// null.
	/// </summary>
	public void CheckPlayerStateCallback(JsonData data)
	{
		if (this.checkSubUI_UserStateCallbackEvent != null)
		{
			this.checkSubUI_UserStateCallbackEvent(data, 0);
		}
		if (this.checkUserStateCallbackEvent != null)
		{
			this.checkUserStateCallbackEvent(data);
		}
	}

	private void AddPersionContentSocket(ChatModel chatData)
	{
		// FirstOrDefault yields a pair with a null Value when no blacklisted role name matches,
		// which is the only case that stores the message.
		KeyValuePair<string, FriendVo> keyValuePair = FriendManager.SP.blackMap.FirstOrDefault((KeyValuePair<string, FriendVo> o) => o.Value.rolename == chatData.fromRoleName);
		if (keyValuePair.Value == null)
		{
			if (this.persionContent_Socket.Count >= 100)
			{
				this.persionContent_Socket.RemoveAt(0);
			}
			this.persionContent_Socket.Add(chatData);
			this.persionContent_Socket.Sort();
		}
	}

	private void AddWorldContentSocket(ChatModel chatData)
	{
		KeyValuePair<string, FriendVo> keyValuePair = FriendManager.SP.blackMap.FirstOrDefault((KeyValuePair<string, FriendVo> o) => o.Value.rolename == chatData.fromRoleName);
		if (keyValuePair.Value == null)
		{
			if (this.worldContent_Socket.Count >= 100)
			{
				this.worldContent_Socket.RemoveAt(0);
			}
			this.worldContent_Socket.Add(chatData);
			this.worldContent_Socket.Sort();
		}
	}

	/// <summary>
	/// System entries skip the blacklist check that the world and private lists apply.
	/// </summary>
	private void AddSystemContentSocket(ChatModel chatData)
	{
		if (this.systemContent_Socket.Count >= 100)
		{
			this.systemContent_Socket.RemoveAt(0);
		}
		this.systemContent_Socket.Add(chatData);
		this.systemContent_Socket.Sort();
	}

	/// <summary>
	/// When the list is full, the last entry is removed before adding. After the previous sort and
	/// reverse, that is the lowest entry in ChatModel order. Sorting and reversing again restores
	/// descending order.
	/// </summary>
	private void AddMainListSocket(ChatModel chatData)
	{
		if (this.mainUIShowList_Socket.Count < 4)
		{
			this.mainUIShowList_Socket.Add(chatData);
		}
		else
		{
			this.mainUIShowList_Socket.RemoveAt(this.mainUIShowList_Socket.Count - 1);
			this.mainUIShowList_Socket.Add(chatData);
		}
		this.mainUIShowList_Socket.Sort();
		this.mainUIShowList_Socket.Reverse();
	}

	public void SendWorldTalkSocket(string _content)
	{
		if (this.chatSystemState == "ok")
		{
			UnityEngine.Debug.Log("【聊天系统--发送世界聊天】");
			SocketModel socketModel = new SocketModel();
			socketModel.cmd = "chat.room";
			// time and toRoleName are left empty for world messages.
			global::ChatModel chatModel = new global::ChatModel();
			chatModel.fromRoleName = CacheManager.SP.userVo.Rolename;
			chatModel.fromUcode = CacheManager.SP.userVo.ucode;
			chatModel.time = string.Empty;
			chatModel.toRoleName = string.Empty;
			chatModel.toUcode = string.Empty;
			chatModel.message = _content;
			socketModel.data = chatModel;
			NetManager.SP.SendSocketMsg(JsonMapper.ToJson(socketModel));
		}
		else
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "10253"].Desc;
			FriendManager.SP.ShowPop(desc);
		}
	}

	public void SendPrivateTalkSocket(string toRoleName, string content)
	{
		if (this.chatSystemState == "ok")
		{
			UnityEngine.Debug.Log("【聊天系统--发送私聊】");
			SocketModel socketModel = new SocketModel();
			socketModel.cmd = "chat.toUserName";
			global::ChatModel chatModel = new global::ChatModel();
			chatModel.fromRoleName = CacheManager.SP.userVo.Rolename;
			chatModel.fromUcode = CacheManager.SP.userVo.ucode;
			chatModel.time = string.Empty;
			chatModel.toRoleName = toRoleName;
			chatModel.toUcode = string.Empty;
			chatModel.message = content;
			socketModel.data = chatModel;
			NetManager.SP.SendSocketMsg(JsonMapper.ToJson(socketModel));
		}
		else
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "10253"].Desc;
			FriendManager.SP.ShowPop(desc);
		}
	}

	/// <summary>
	/// The reply is either "faile" or "notonline" (compared case-insensitively), which shows a
	/// pop-up, or a ChatModel JSON object with a Base64 message. Here, unlike login, a decoding
	/// failure throws.
	/// </summary>
	public void SendWorldTalkSocketCallback(JsonData data)
	{
		UnityEngine.Debug.Log("【聊天系统--世界聊天回调--主动】");
		if (data.ToString().ToLower() != "faile" && data.ToString().ToLower() != "notonline")
		{
			ChatModel chatModel = JsonMapper.ToObject<ChatModel>(data.ToJson());
			chatModel.dataType = "0";
			byte[] bytes = Convert.FromBase64String(chatModel.message);
			chatModel.message = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			this.AddWorldContentSocket(chatModel);
			this.AddMainListSocket(chatModel);
			if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).ClearInputContent();
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).UpdateChatItemsSocket(ChatUIOptionBtn.BtnWorld);
			}
		}
		else
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "10254"].Desc;
			FriendManager.SP.ShowPop(desc);
		}
	}

	/// <summary>
	/// Handles world messages pushed by others. Unlike the send callback, it leaves the input box
	/// alone and refreshes the MainCs preview.
	/// </summary>
	public void GetWorldTalkSocketCallback(JsonData data)
	{
		UnityEngine.Debug.Log("【聊天系统--世界聊天回调】" + data.ToJson());
		ChatModel chatModel = JsonMapper.ToObject<ChatModel>(data.ToJson());
		chatModel.dataType = "0";
		byte[] bytes = Convert.FromBase64String(chatModel.message);
		chatModel.message = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
		this.AddWorldContentSocket(chatModel);
		this.AddMainListSocket(chatModel);
		if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).UpdateChatItemsSocket(ChatUIOptionBtn.BtnWorld);
		}
		this.RefreshMainCsChatInfo();
	}

	public void SendPrivateTalkSocketCallback(JsonData data)
	{
		UnityEngine.Debug.Log("【聊天系统--私聊回调--主动】" + data.ToJson());
		if (data.ToString().ToLower() != "faile" && data.ToString().ToLower() != "notonline")
		{
			ChatModel chatModel = JsonMapper.ToObject<ChatModel>(data.ToJson());
			chatModel.dataType = "1";
			byte[] bytes = Convert.FromBase64String(chatModel.message);
			chatModel.message = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			this.AddPersionContentSocket(chatModel);
			this.AddMainListSocket(chatModel);
			if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).ClearInputContent();
				(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).UpdateChatItemsSocket(ChatUIOptionBtn.BtnPerson);
			}
		}
		else
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "10254"].Desc;
			FriendManager.SP.ShowPop(desc);
		}
	}

	/// <summary>
	/// Pushed private message: stored with dataType "1", added to the preview list, and both
	/// screens are refreshed.
	/// </summary>
	public void GetPrivateTalkSocketCallback(JsonData data)
	{
		UnityEngine.Debug.Log("【聊天系统--私聊回调】" + data.ToJson());
		ChatModel chatModel = JsonMapper.ToObject<ChatModel>(data.ToJson());
		chatModel.dataType = "1";
		byte[] bytes = Convert.FromBase64String(chatModel.message);
		chatModel.message = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
		this.AddPersionContentSocket(chatModel);
		this.AddMainListSocket(chatModel);
		if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).UpdateChatItemsSocket(ChatUIOptionBtn.BtnPerson);
		}
		this.RefreshMainCsChatInfo();
	}

	/// <summary>
	/// System messages are stored as received, without Base64 decoding.
	/// </summary>
	public void GetSystemTalkSocketCallback(JsonData data)
	{
		UnityEngine.Debug.Log("【聊天系统--系统公告回调--主动】" + data.ToJson());
		ChatModel chatModel = JsonMapper.ToObject<ChatModel>(data.ToJson());
		chatModel.dataType = "2";
		this.AddSystemContentSocket(chatModel);
		this.AddMainListSocket(chatModel);
		if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).UpdateChatItemsSocket(ChatUIOptionBtn.BtnSystem);
		}
		this.RefreshMainCsChatInfo();
	}

	public void RefreshMainCsChatInfo()
	{
		MainCs mainCs = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
		if (mainCs != null)
		{
			mainCs.SetMainChatItem();
		}
	}

	/// <summary>
	/// Gives a local system notice a time one greater than the first preview entry, so "500"
	/// becomes "501" and the notice sorts ahead of it. The existing time strings must parse as
	/// long.
	/// </summary>
	public void SetSystemTalk(SystemMessageModel data)
	{
		UnityEngine.Debug.Log("----------SetSystemTalk-------------");
		ChatModel chatModel = new ChatModel();
		chatModel.dataType = "2";
		chatModel.fromRoleName = "System";
		chatModel.message = data.content;
		if (this.mainUIShowList_Socket.Count <= 0)
		{
			chatModel.time = data.time.ToString();
		}
		else
		{
			chatModel.time = (long.Parse(this.mainUIShowList_Socket[0].time) + 1L).ToString();
		}
		this.AddMainListSocket(chatModel);
		this.AddSystemContentSocket(chatModel);
		if (GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).UpdateChatItemsSocket(ChatUIOptionBtn.BtnSystem);
		}
		this.RefreshMainCsChatInfo();
	}

	/// <summary>
	/// Marks every socket private message as read; GetNotReadedPrivateTalkNum then returns 0 until
	/// new ones arrive.
	/// </summary>
	public void SetAllPrivateTalkRead()
	{
		foreach (ChatModel current in this.persionContent_Socket)
		{
			current.isReaded = true;
		}
	}

	public int GetNotReadedPrivateTalkNum()
	{
		int num = 0;
		foreach (ChatModel current in this.persionContent_Socket)
		{
			if (!current.isReaded)
			{
				num++;
			}
		}
		return num;
	}
}
