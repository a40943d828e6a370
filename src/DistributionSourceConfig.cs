/// <summary>
/// 资源包版本 (loadConfig)
/// </summary>
public class DistributionSourceConfig
{
    public int Id;
    public string ModelName;
    public string AndroidVersion;
    public string IOSVersion;
}
