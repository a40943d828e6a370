using System.Collections.Generic;

/// <summary>
/// 人物配置 (roleConfig)
/// </summary>
public class RoleConfig
{
    public int Code;
    //每个战斗等级升级所需经验, 下标 = 等级-1
    public List<int> Battle_lvl_exp;
}
