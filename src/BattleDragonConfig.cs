/*
 * Holds one row of the battle dragon table: identity, base stats, price, and the skill codes with
 * their effect resource lists. It has no logic. BattledragonVo.Clone looks up a row by
 * battledragoncode and keeps it as Config.
 */
using System.Collections.Generic;

/// <summary>
/// 战斗龙配置 (battleDragonConfig)
/// </summary>
public class BattleDragonConfig
{
    public int code;
    public int Resource_code;
    public string dragon_name;
    public string desc;
    public string quality;
    public string icon_superscript;
    public int level;
    public int profession;
    public int life;
    public int speed;
    public int wait_energy;
    public int commoms_fight;
    public int commoms_defense;
    public int fierce_fight;
    public int fierce_defense;
    public int rough_work;
    public int rough_defense;
    public int dnaprice;
    public int skill_title;
    //普通/必杀技能
    public int pt_code;
    public int bs_code;
    //技能特效资源, 可为空
    public List<int> pt_resources;
    public List<int> pt_1_resources;
    public List<int> pt_2_resources;
    public List<int> bs_resources;
    public List<int> bs_1_resources;
    public List<int> bs_2_resources;
}
