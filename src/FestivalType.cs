/// <summary>
/// 节日活动类型
/// </summary>
public enum FestivalType
{
    None,
    //七日活动
    Seven
}
