/// <summary>
/// 配置数据的格式
/// </summary>
public enum MSG_Type
{
    XML = 0
}
