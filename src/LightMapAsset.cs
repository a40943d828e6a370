using UnityEngine;

/// <summary>
/// 光照贴图资源包的主资源
/// </summary>
public class LightMapAsset : ScriptableObject
{
}
