/// <summary>
/// 背包物品类型，值与 PageItemCs.Type 一致
/// </summary>
public class BackpackUI
{
    public enum GoodsType
    {
        EconomyDragon = 0,
        BattleDragon = 1,
        DNA = 2,
        Equip = 3,
        Prop = 4,
        Gold = 6,
        Diamond = 7
    }
}
