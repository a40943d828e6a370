/// <summary>
/// 技能配置 (skillConfig)
/// </summary>
public class SkillConfig
{
    public int Code;
    public string Name;
    public string Desc;
    //特效资源, 可为空
    public int[] Resource_a_code;
}
