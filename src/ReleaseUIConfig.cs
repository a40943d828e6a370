/// <summary>
/// 界面关闭时需要一起卸载的预设
/// </summary>
public class ReleaseUIConfig
{
    public string Name { get; set; }
    public string[] PrefabNames { get; set; }
}
