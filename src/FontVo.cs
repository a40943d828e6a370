using UnityEngine;

/// <summary>
/// 字库
/// </summary>
public class FontVo
{
    public string name;
    public Font font;
}
