/// <summary>
/// 动画名
/// </summary>
public enum EAnimName
{
    idle,
    run
}
