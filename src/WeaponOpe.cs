/*
 * Sends an equipment purchase as JSON to EquipAction.buyequip through GameAppCs.
 */
using System.Text;
using LitJson;

/// <summary>
/// 装备铺购买
/// </summary>
public class WeaponOpe
{
    /// <summary>买下装备铺里类型为 type、编号为 equipcode 的装备, 回复 buyequip</summary>
    public void BuyWeapon(int type, int equipcode)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("type");
        // Both numbers are sent as JSON strings, so a type of 3 and an equipcode of 1001 go out as
        // "3" and "1001".
        writer.Write(type + "");
        writer.WritePropertyName("equipcode");
        writer.Write(equipcode + "");
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.buyequip", sb.ToString(), true, false, string.Empty);
    }
}
