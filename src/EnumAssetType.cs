/// <summary>
/// 资源类型（对应CAsset.type）
/// </summary>
public enum EnumAssetType
{
    ASSET_TYPE_TEXTURE = 9,
}
