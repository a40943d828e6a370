using System.Collections;

/// <summary>
/// 战斗脚本的一条命令(由服务器计算)
/// </summary>
public class FightCmd
{
    /// <summary>命令编号</summary>
    public int Id;
    /// <summary>回合</summary>
    public int Round;
    /// <summary>出手的龙(Team 的键, &gt;0 我方, &lt;0 敌方)</summary>
    public int MasterId;
    /// <summary>0 普通攻击, 1 大招, 2 被动/状态</summary>
    public int Active;
    /// <summary>Active 为 2 时的技能编号</summary>
    public int SkillCode;
    /// <summary>动作类型 FightCmdType</summary>
    public int Cmd;
    /// <summary>在上一条攻击命中时同时播放</summary>
    public bool Meanwhile;
    /// <summary>目标 int[5]: [0] 战斗位置, [1] 当前HP, [2] 随机字段(1 暴击), [3] 怒气, [4] 扣血</summary>
    public ArrayList Targets = new ArrayList();
}
