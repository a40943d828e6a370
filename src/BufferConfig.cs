/// <summary>
/// 增益配置 (无对应的表)
/// </summary>
public class BufferConfig
{
}
