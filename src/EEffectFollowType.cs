/// <summary>
/// 特效跟随方式(作为 BassEffect 的 layer 传入)
/// </summary>
public enum EEffectFollowType
{
    enum_FollowPos = 9
}
