/// <summary>
/// 战斗命令的动作类型(FightCmd.Cmd; 0 为普通出手)
/// </summary>
public static class FightCmdType
{
    /// <summary>回合状态技能生效</summary>
    public const int ACTION_ROUNDSKILL = 1;
    /// <summary>状态受伤解除</summary>
    public const int ACTION_SKILLDAMAGE = 2;
    /// <summary>死亡</summary>
    public const int ACTION_DEAD = 3;
}
