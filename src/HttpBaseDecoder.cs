/// <summary>
/// HTTP 回包解码基类：按命令名调用子类同名的 public 方法（参数为一个 JsonData），解码沿用 BaseDecoder.Decode
/// </summary>
public class HttpBaseDecoder : BaseDecoder
{
}
