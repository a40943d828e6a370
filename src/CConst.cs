/// <summary>
/// 常量
/// </summary>
public class CConst
{
    /// <summary>战斗地图类型, 对应 discoverConfig.carbon_resource_code</summary>
    public enum AutoMapType
    {
        none = 0,
        map_1 = 1,
        map_2 = 2,
        map_3 = 3,
        map_4 = 4,
        max = 5
    }
}
