/// <summary>
/// 关卡配置 (discoverConfig)
/// </summary>
public class DiscoverConfig
{
    /// <summary>
    /// A plain data row with no logic. Every value is set and read by code outside this class.
    /// </summary>
    public int carbon_id;
    public int chapter_id;
    public string carbon_name;
    //地图类型 1..4
    public int carbon_resource_code;
    public int resource_code;
    public int front_task_id;
    public string level_recommen;
}
