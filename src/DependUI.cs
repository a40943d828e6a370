using System.Collections.Generic;

/// <summary>
/// 界面依赖（depend_ui.xml 的 depend 节点）
/// </summary>
public class DependUI
{
    public string name;
    public int del;
    public string state;
    public List<Source> list = new List<Source>();
}
