/// <summary>
/// 语言表 (languageConfigChinese / languageConfigEnglish), 键为 Code
/// </summary>
public class LanguageConfig
{
    public string Code;
    public string Desc;
}
