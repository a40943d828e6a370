/// <summary>
/// 属性
/// </summary>
public class Attr
{
    /// <summary>
    /// 属性事件(飘字类型)
    /// </summary>
    public static class EAttrEvent
    {
        public const int HP = 1;
    }
}
