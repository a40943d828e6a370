/*
 * Constructing the object posts FightAction.pvpWithUser to the registered HTTP service path. The
 * JSON body holds the current user's ucode and then the enemyucode passed in. The object keeps
 * nothing afterwards.
 */
using LitJson;
using System.Text;

public class revengeProtocal
{
    public revengeProtocal(string enemyucode)
    {
        string murl = GameAppCs.SP.registerHttpServicePath;
        string cmdName = "FightAction.pvpWithUser";
        string sendContent = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);

        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WritePropertyName("enemyucode");
        jw.Write(enemyucode);
        jw.WriteObjectEnd();
        sendContent = sb.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName, sendContent, true, false, string.Empty);
    }
}
