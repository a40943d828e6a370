/// <summary>
/// 界面依赖的一个资源包（depend 的子节点）
/// </summary>
public class Source
{
    public string name;
    public int index;
    public string state;
    /// <summary>
    /// CAsset类型：2预设 6图集 7字体
    /// </summary>
    public int type;
    public int del;
    public string url;
}
