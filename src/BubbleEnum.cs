/// <summary>
/// 气泡刷新类型（RoleAction.refreshState 的 type）
/// </summary>
public enum BubbleEnum
{
    None = 0,
    Mail = 1,
    Friend = 2,
    //生产结束（工厂）
    End = 3,
    Trade = 4,
    Other = 5
}
