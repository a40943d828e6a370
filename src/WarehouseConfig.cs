/// <summary>
/// 仓库配置 (wareHouseConfig)
/// </summary>
public class WarehouseConfig
{
    public int Code;
    public int Volume;
}
