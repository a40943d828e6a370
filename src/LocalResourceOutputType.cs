/// <summary>
/// 本地资源包输出类型（对应CAsset.type）
/// </summary>
public enum LocalResourceOutputType
{
    LoadLocalTwoAssetBundle = 6,    //图集
    LoadLocalThreeAssetBundle = 8,  //音效
}
