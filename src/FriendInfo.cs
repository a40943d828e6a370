/*
 * Popup showing another player's details from ChatManager.SP.chatRoleInfo. Its buttons close it,
 * visit the player's home, add or remove them as a friend, and block them. Each enable re-reads
 * chatRoleInfo, switches the add and block button variants by isfriend, and fills labels and
 * medals through ChangeValue. It also sets ChatManager.SP.isShowChat, which FriendHome reads to
 * take its data from chatRoleInfo. Start routes all four buttons into ClickBtn, which branches on
 * the sender.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

public class FriendInfo : UIBaiscCs
{
    public static string NAME = "FriendInfo";
       
    #region Components
    public UILabel labLV;
    public UILabel labName;
    public UILabel labFighting;
    public UILabel labRanking;
    public UILabel labPosition;
    public UILabel labRoute;       //路线
    public UILabel btnAddFriend;        //添加好友
    
    public UnityEngine.GameObject btnClose;
    public UnityEngine.GameObject btnToBase;      //拜访
    public UnityEngine.GameObject btnAddFriends;      //添加好友按钮
    public UnityEngine.GameObject btnShield;      //屏蔽
    
    public UISprite medalsM;
    public UISprite medalsE;
    public UISprite medalsD;
    public UISprite medalsA;
    public UISprite medalsL;
    public UISprite medalsS;
    #endregion

    /// <summary>
    /// Reference taken on each enable; ClickBtn acts on it, so every action targets the player
    /// shown when the popup last opened.
    /// </summary>
    private ChatRoleInfo chatRoleInfo;           //当前选中玩家数据

    public GameObject btnAddYes;
    public GameObject btnAddNo;

    public GameObject btnShieldYes;
    public GameObject btnShieldNo;

    public UISprite icon;

    void OnEnable()
    {
        chatRoleInfo =  ChatManager.SP.chatRoleInfo;
        // isfriend == 2 shows the No variants of both buttons; any other value, including 1, shows
        // the Yes variants.
        if (chatRoleInfo.isfriend == 2)        //好友（有去过）
        {
            btnAddYes.SetActive(false);
            btnAddNo.SetActive(true);

            btnShieldYes.SetActive(false);
            btnShieldNo.SetActive(true);
        }
        else
        {
            btnAddYes.SetActive(true);
            btnAddNo.SetActive(false);

            btnShieldYes.SetActive(true);
            btnShieldNo.SetActive(false);
        }
        ChangeValue();

        // Stays set through a visit, so FriendHome fills from chatRoleInfo; only the close button
        // here clears it.
        ChatManager.SP.isShowChat = true;

        // Portrait sprite by Roletype 0, 1 or 2; any other value keeps the previous sprite.
        if (chatRoleInfo.Roletype == 0)
        {
            icon.spriteName = "RW_01_003";
        }
        else if (chatRoleInfo.Roletype == 1)
        {
            icon.spriteName = "RW_01_002";
        }
        else if (chatRoleInfo.Roletype == 2)
        {
            icon.spriteName = "RW_01_016";
        }
    }

    void Start()
    {
        UIEventListener.Get(btnClose).onClick = ClickBtn;
        UIEventListener.Get(btnToBase).onClick = ClickBtn;
        UIEventListener.Get(btnAddFriends).onClick = ClickBtn;
        UIEventListener.Get(btnShield).onClick = ClickBtn;
    }

    private void ClickBtn(UnityEngine.GameObject btn)
    {
        if (btn == btnClose)
        {
            ChatManager.SP.isShowChat = false;
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
        else if (btn == btnToBase)
        {
            // Builds a JSON object with the own ucode under "ucode" and the target's under
            // "friendcode", then posts it to RoleAction.refreshGame before travelling.
            StringBuilder sb = new StringBuilder();
            JsonWriter write = new JsonWriter(sb);
            write.WriteObjectStart();
            write.WritePropertyName("ucode");
            write.Write(CacheManager.SP.userVo.ucode);
            write.WritePropertyName("friendcode");
            write.Write(chatRoleInfo.ucode);
            write.WriteObjectEnd();
            string data = sb.ToString();     //组成json格式

            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.refreshGame", data, true, false, "");
            // nowVisitFriend changes only when the target is in friendMap; otherwise it keeps its
            // earlier value.
            if (FriendManager.SP.friendMap.ContainsKey(chatRoleInfo.ucode))
            {
                FriendManager.SP.nowVisitFriend = FriendManager.SP.friendMap[chatRoleInfo.ucode];
            }
            // isShowChat is still set at this point, so the home view uses chatRoleInfo.
            GameAppCs.SP.GotoFriendHome(chatRoleInfo.ucode,chatRoleInfo.rolename);
        }
        else if (btn == btnAddFriends)        //添加好友
        {
            // Only isfriend == 1 deletes the friend; every other value, including 2, sends a
            // friend request.
            if (chatRoleInfo.isfriend == 1)
            {
                FriendManager.SP.delFriend(chatRoleInfo.ucode); //删除好友
            }
            else
            {
                FriendManager.SP.requestFriend(chatRoleInfo.ucode);//添加好友
            }
        }
        else if (btn == btnShield)             //屏蔽
        {
            FriendManager.SP.SendAddrubbishFriend(chatRoleInfo.ucode);//屏蔽
        }
    }

    /**
 * 赋值
 * */
    private void ChangeValue()
    {                              
        // Language keys are built as GetLocalizeStr() plus an id, so each text follows the current
        // language prefix.
        labLV.text = "" + chatRoleInfo.level;
        labName.text = chatRoleInfo.rolename;
        // The format groups thousands: 1234567 → "1,234,567", 0 → "0".
        labFighting.text = chatRoleInfo.fighting.ToString("#,##0");             //战力
        // Only -1 shows the localized text; 0 and every other value print as a number.
        if (chatRoleInfo.ranking == -1)
        {
            labRanking.text = CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "10238"].Desc;
        }
        else
        {
            labRanking.text = "" + chatRoleInfo.ranking;
        }
        labPosition.text = "" + chatRoleInfo.position;
        labRoute.text = "" + chatRoleInfo.route;
        // isfriend 1 or 2 gets caption 10236; any other value gets 10235.
        if (chatRoleInfo.isfriend == 1 || chatRoleInfo.isfriend == 2)
        {
            btnAddFriend.text = CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "10236"].Desc;
        }
        else
        {
            btnAddFriend.text = CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "10235"].Desc;
        }
        ChangeMedals(chatRoleInfo.medal);
    }
    /// <summary>
    /// Same medal mapping as the home view. An empty list resets all slots, and each code sets only
    /// its own slot. Unknown codes are ignored, and a later code overrides an earlier one for the
    /// same slot.
    /// </summary>
    void ChangeMedals(List<string> _medals)
    {
        if (_medals.Count == 0)
        {
            medalsM.spriteName = "zc_01_057";
            medalsE.spriteName = "zc_01_059";
            medalsD.spriteName = "zc_01_061";
            medalsA.spriteName = "zc_01_063";
            medalsL.spriteName = "zc_01_065";
            medalsS.spriteName = "zc_01_067";
        }
        else
        {
            for (int i = 0; i < _medals.Count; i++)
            {
                if (_medals[i] == "A1_GOLD_30D" || _medals[i] == "A1_GOLD_Forever")
                    medalsM.spriteName = "zc_01_013";
                else if (_medals[i] == "A1_SILVER_30D" || _medals[i] == "A1_SILVER_Forever")
                    medalsM.spriteName = "zc_01_010";
                else if (_medals[i] == "A1_COPPER_30D" || _medals[i] == "A1_COPPER_Forever")
                    medalsM.spriteName = "zc_01_023";

                else if (_medals[i] == "A2_GOLD_30D" || _medals[i] == "A2_GOLD_Forever")
                    medalsE.spriteName = "zc_01_012";
                else if (_medals[i] == "A2_SILVER_30D" || _medals[i] == "A2_SILVER_Forever")
                    medalsE.spriteName = "zc_01_011";
                else if (_medals[i] == "A2_COPPER_30D" || _medals[i] == "A2_COPPER_Forever")
                    medalsE.spriteName = "zc_01_022";

                else if (_medals[i] == "A3_GOLD_30D" || _medals[i] == "A3_GOLD_Forever")
                    medalsD.spriteName = "zc_01_014";
                else if (_medals[i] == "A3_SILVER_30D" || _medals[i] == "A3_SILVER_Forever")
                    medalsD.spriteName = "zc_01_009";
                else if (_medals[i] == "A3_COPPER_30D" || _medals[i] == "A3_COPPER_Forever")
                    medalsD.spriteName = "zc_01_021";

                else if (_medals[i] == "B1_GOLD_30D" || _medals[i] == "B1_GOLD_Forever")
                    medalsA.spriteName = "zc_01_015";
                else if (_medals[i] == "B1_SILVER_30D" || _medals[i] == "B1_SILVER_Forever")
                    medalsA.spriteName = "zc_01_008";
                else if (_medals[i] == "B1_COPPER_30D" || _medals[i] == "B1_COPPER_Forever")
                    medalsA.spriteName = "zc_01_020";

                else if (_medals[i] == "B2_GOLD_30D" || _medals[i] == "B2_GOLD_Forever")
                    medalsL.spriteName = "zc_01_016";
                else if (_medals[i] == "B2_SILVER_30D" || _medals[i] == "B2_SILVER_Forever")
                    medalsL.spriteName = "zc_01_007";
                else if (_medals[i] == "B2_COPPER_30D" || _medals[i] == "B2_COPPER_Forever")
                    medalsL.spriteName = "zc_01_019";

                else if (_medals[i] == "B3_GOLD_30D" || _medals[i] == "B3_GOLD_Forever")
                    medalsS.spriteName = "zc_01_017";
                else if (_medals[i] == "B3_SILVER_30D" || _medals[i] == "B3_SILVER_Forever")
                    medalsS.spriteName = "zc_01_006";
                else if (_medals[i] == "B3_COPPER_30D" || _medals[i] == "B3_COPPER_Forever")
                    medalsS.spriteName = "zc_01_018";
            }
        }
    }
}
