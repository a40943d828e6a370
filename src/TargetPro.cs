/*
 * Constructing the object posts TerritoryAction.getNeedChallRoles to the registered HTTP service
 * path, with a JSON body holding only the current user's ucode.
 */
using LitJson;
using System.Text;

public class TargetPro
{
  public  TargetPro()
  {
      StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);

        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WriteObjectEnd();
        string sendContent = sb.ToString();


        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "TerritoryAction.getNeedChallRoles", sendContent, true, false, string.Empty);
  }
}
