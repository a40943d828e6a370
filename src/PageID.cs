/// <summary>
/// 背包页签（0为引导刷新）
/// </summary>
public enum PageID
{
    dinoPage = 1,
    goodsPage = 2,
    equipPage = 3
}
