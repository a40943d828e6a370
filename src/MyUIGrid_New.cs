/// <summary>
/// 商店用的表格
/// </summary>
public class MyUIGrid_New : UIGrid
{
}
