using System.Text;
using LitJson;

/// <summary>
/// 装备铺购买
/// </summary>
public class WeaponOpe
{
    /// <summary>买下装备铺第 index 件 (装备编号 equipcode), 回复 buyequip</summary>
    public void BuyWeapon(int index, int equipcode)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("index");
        writer.Write(index + "");
        writer.WritePropertyName("equipcode");
        writer.Write(equipcode + "");
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.buyequip", sb.ToString(), true, false, string.Empty);
    }
}
