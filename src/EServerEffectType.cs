/// <summary>
/// 特效层级(作为 BassEffect 的 layer 传入)
/// </summary>
public enum EServerEffectType
{
    enum_none = 0,
    enum_up = 9
}
