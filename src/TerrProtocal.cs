/*
 * Constructing the object posts FightAction.occupyUser with the current user's ucode, the same
 * command OccupyPro sends.
 */
using LitJson;
using System.Text;

public class TerrProtocal
{
    public TerrProtocal()
    {
        string murl = GameAppCs.SP.registerHttpServicePath;
        string cmdName = "FightAction.occupyUser";
        string sendContent = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);

        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WritePropertyName("enemyucode");
        // The enemyucode here is this fixed literal, not a caller argument as in OccupyPro.
        jw.Write("DrogServer_test326");
        jw.WriteObjectEnd();
        sendContent = sb.ToString();

         GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmdName, sendContent, true, false, string.Empty);
    }

    
}
