/// <summary>
/// 资源配置 (sourceConfig)
/// </summary>
public class SourceConfig
{
    public int Code;
    public int Type;
    //模型/预设名
    public string ModelCode;
    //资源目录
    public string Dir;
    //图标名
    public string Icon;
    //图标所在的包名
    public string IconName;
    public string Ver;
}
