/*
 * Plays no effects: the constructor calls DoShot, which sets state to 1, and Breathe marks the
 * skill complete and calls OnDoFight(false, null).
 */
using UnityEngine;

public class Skill_bs_004 : BassSkill
{
    private float ShotRockon;

    public Skill_bs_004(string key, FightCmd cmd = null) : base(key, cmd)
    {
        DoShot();
    }
    public static string NAME = BS_HEAD + "_" + 4;
    protected override void DoShot()
    {      
        state = 1;
    }
    public override void Breathe()
    {
        state = STATE_COMPLETE;
        FightManager.SP.OnDoFight(false, null);
    }   
}
