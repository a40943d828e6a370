/// <summary>
/// 语言表的行
/// </summary>
public class LanguageConfigVo : LanguageConfig
{
}
