/// <summary>
/// 背包页签（0为引导刷新）
/// </summary>
public enum PageID
{
    dinoPage = 1,
    goodsPage = 0,
    equipPage = 3
}
