/*
 * Completes at once: the constructor calls DoShot, which sets state to 1, and the next Breathe
 * clears state and calls OnDoFight with false and null.
 */
using UnityEngine;    //引入了所有的Unity的程序接口

/// <summary>
/// 普通攻击的处理；
/// </summary>
public class Skill_053 : BassSkill
{
    static public string NAME = BD_HEAD + "_" + 53;
    float ShotRockon = 0.0f; //攻击间隙

    public Skill_053(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
        DoShot();
    }

    protected override void DoShot()
    {
        state = 1;
    }

    public override void Breathe()
    {
        state = 0;
        FightManager.SP.OnDoFight(false, null);
    }
}
