/*
 * Constructing the object posts FightAction.strategy to the registered HTTP service path, with a
 * JSON body holding only the current user's ucode. The object keeps nothing afterwards.
 */
using LitJson;
using System.Text;

public class rankwarProtocal {
    
    public rankwarProtocal() {

        string murl = GameAppCs.SP.registerHttpServicePath;
        string cmdName = "FightAction.strategy";
        string sendContent = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);

        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WriteObjectEnd();
        sendContent = sb.ToString();
         GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName, sendContent, true, false, string.Empty);

    }
}
