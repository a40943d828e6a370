/// <summary>
/// 炼金产品配置 (productConfig)
/// </summary>
public class ProductConfig
{
    public int Code;
    public string Name;
    public string Desc;
    public int Base_price;
}
