/// <summary>
/// 任务/活跃度类型
/// </summary>
public class EnumTask
{
    /// <summary>
    /// 活跃度类型（即 addTaskActive 的 type，对应 ActiveItem.type_N）；装备相关都记在 type_9
    /// </summary>
    public enum System
    {
        提升荣誉勋章InEquip = 9,
        轻松购买武器InEquipBuy = 9
    }
}
