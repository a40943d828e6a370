/*
 * Constructing the object refreshes the PvP screen's data. It shows the newbie guide mask and
 * resets cacheMem.dackbackcount. It then asks ChatManager for role info about the bully, or else
 * the cached rival. Finally it sends five requests, each with a body holding only the user's
 * ucode, in this order: getPvpCdTime, getPvpLog, getFieldLog, strategy and rank.
 */
using LitJson;
using System.Text;

public class warProtocal
{
    public warProtocal()
    {

        NewbieGuideManager.Instance.ShowMask();
        cacheMem.dackbackcount = 0;
        // The bully takes priority. When bullyucode is "none" and cacheMem.Data is null, no chat
        // request is made.
        if (CacheManager.SP.userVo.bullyucode != "none"){
            ChatManager.SP.talkName = CacheManager.SP.userVo.bullyname;
            ChatManager.SP.SendGetRoleMessage(1, false);
        }else if(cacheMem.Data!=null) {
            // cacheMem.Data must be a RoleRankVo here.
            ChatManager.SP.talkName =((RoleRankVo)cacheMem.Data).rame; 
            ChatManager.SP.SendGetRoleMessage(1, false);
        }
    
        string murl = GameAppCs.SP.registerHttpServicePath;
        string cmdName = "FightAction.getPvpCdTime";
        string sendContent;

        // Each request gets its own StringBuilder and writer, so every body is a separate
        // single-field object.
        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);

        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WriteObjectEnd();
        sendContent = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName, sendContent, true, false, string.Empty);

        string cmdName1 = "BehaviorAction.getPvpLog";
        string sendContent1;

        StringBuilder sb1 = new StringBuilder();
        JsonWriter jw1 = new JsonWriter(sb1);

        jw1.WriteObjectStart();
        jw1.WritePropertyName("ucode");
        jw1.Write(CacheManager.SP.userVo.ucode);
        jw1.WriteObjectEnd();
        sendContent1 = sb1.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName1, sendContent1, true, false, string.Empty);

        string mcmdName = "BehaviorAction.getFieldLog";
        string msendContent;

        StringBuilder msb = new StringBuilder();
        JsonWriter mjw = new JsonWriter(msb);

        mjw.WriteObjectStart();
        mjw.WritePropertyName("ucode");
        mjw.Write(CacheManager.SP.userVo.ucode);
        mjw.WriteObjectEnd();
        msendContent = msb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, mcmdName, msendContent, true, false, string.Empty);

        string cmdName2 = "FightAction.strategy";
        string sendContent2;

        StringBuilder sb2 = new StringBuilder();
        JsonWriter jw2 = new JsonWriter(sb2);

        jw2.WriteObjectStart();
        jw2.WritePropertyName("ucode");
        jw2.Write(CacheManager.SP.userVo.ucode);
        jw2.WriteObjectEnd();
        sendContent2 = sb2.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName2, sendContent2, true, false, string.Empty);

        string cmdName1111 = "FightAction.rank";
        string sendContent1111;

        StringBuilder sb1111 = new StringBuilder();
        JsonWriter jw1111 = new JsonWriter(sb1111);

        jw1111.WriteObjectStart();
        jw1111.WritePropertyName("ucode");
        jw1111.Write(CacheManager.SP.userVo.ucode);
        jw1111.WriteObjectEnd();
        sendContent1111 = sb1111.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName1111, sendContent1111, true, false, string.Empty);
    }
}
