/// <summary>
/// 特效延迟常量
/// </summary>
public static class SpriteLayer
{
    /// <summary>
    /// These are const fields, so every use compiles to the literal value.
    /// </summary>
    public const int Layer0 = 0;
    public const int Layer10 = 10;
    public const int Layer30 = 30;
}
