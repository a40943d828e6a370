using UnityEngine;

/// <summary>
/// 战斗地图贴图 (按地图类型缓存)
/// </summary>
public class MapTextureVo
{
    public int type;
    public string name;
    public Texture texture;
}
