using UnityEngine;

/// <summary>
/// 扩建配置 (mapExpandConfig)
/// </summary>
public class MapExpandConfig
{
    public int Code;
    //扩建占用的格子
    public Vector2[] Pos;
}
