/// <summary>
/// 攻击类型, 与 FightCmd.Active 比较: 0 物攻(普通攻击), 1 技巧(大招)
/// </summary>
public enum EAction
{
    enum_Physics_001 = 0,
    enum_Magic_001 = 1
}
