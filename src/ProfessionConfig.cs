/// <summary>
/// 职业配置 (professionConfig)
/// </summary>
public class ProfessionConfig
{
    public int code;
    public string profession;
}
