/*
 * Sends a request as a side effect of construction. It writes a JSON object with the current
 * user's ucode followed by the given enemyucode, then posts it as FightAction.occupyUser to the
 * registered HTTP service path.
 */
using LitJson;
using System.Text;

public class OccupyPro
{
    public OccupyPro(string enemyucode)
    {
        string murl = GameAppCs.SP.registerHttpServicePath;
        string sendContent = string.Empty;
        string cmdName = "FightAction.occupyUser";

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);

        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WritePropertyName("enemyucode");
        jw.Write(enemyucode);
        jw.WriteObjectEnd();
        sendContent = sb.ToString();

        GameAppCs.SP.SendHttpMsg(murl, cmdName, sendContent, true, false, string.Empty);
    }
}
