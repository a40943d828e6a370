/*
 * Sends the equipment-shop refresh as JSON to EquipAction.refleshequip through GameAppCs, and
 * reads the free-refresh count from CacheManager.
 */
using System.Text;
using LitJson;

/// <summary>
/// 装备铺刷新
/// </summary>
public class WeaponIni
{
    /// <summary>刷新装备铺: free 为免费刷新 (buyType 0), 否则花钻石 (buyType 1)</summary>
    public void ConnServer(bool free)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("buyType");
        writer.Write(free ? "0" : "1");
        writer.WritePropertyName("newGuide");
        // newGuide is "1" only while the newbie guide is active with guide ID 6. Every value goes
        // out as a JSON string.
        writer.Write(NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6 ? "1" : "0");
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.refleshequip", sb.ToString(), true, false, string.Empty);
    }

    /// <summary>剩余免费刷新次数</summary>
    public int getFreeTime()
    {
        return CacheManager.SP.equCount;
    }
}
