/*
 * Pops the skill name beside the caster on a round-skill command without starting an effect. A
 * skill-damage or death command removes effects for the caster and skill and stops any effect
 * keyed by the call string. BeforeShot sets a countdown that Breathe spends before AfterShot
 * returns control to the fight manager.
 */
using UnityEngine;

public class Skill_st_111 : BassSkill
{
    private float ShotRockon;
    private int[] data;
    private int flag2;
    /// <summary>
    /// Armed to 1 by BeforeShot; Breathe decrements once and then finishes.
    /// </summary>
    private int count;

    public Skill_st_111(string key, FightCmd cmd = null) : base(key, cmd)
    {
    }
    public static string NAME = BD_HEAD + "_" + 111;
    protected override void BeforeShot()
    {
        // Caster id and skill code, e.g. "8_111". It is used only by the getEffect lookup further
        // down.
        string call = fightCmd.MasterId + "_" + fightCmd.SkillCode;
        if (fightCmd.Cmd == FightCmdType.ACTION_ROUNDSKILL)
        {
            DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
            CGameObject2D br = CObjectManager.SP.GetObject2D(dragon.Id);
            Vector3 vec = FightManager.SP.getPosByIndex(dragon.Id);
            PopSkillNameCs pop = FightManager.SP.battleUICs.CreatePopSkillBnae();
            pop.gameObject.layer = 15;

            br.AttachObject(pop.gameObject, new Vector3(-0.5f, -0.2f, 0f), false, false);
            SkillConfig skill = CacheManager.skillConfigMap[fightCmd.SkillCode];

            // A positive MasterId places the name at vec plus (-2.5,-0.2,0); any other value
            // places it at vec plus (2.0,-0.2,0).
            if (fightCmd.MasterId > 0)
            {
                pop.SetName(skill.Name, new Vector3(-2.5f, -0.2f, 0) + vec);
            }
            else
            {
                pop.SetName(skill.Name, new Vector3(2.0f, -0.2f, 0) + vec);
            }
        }
        else if (fightCmd.Cmd == FightCmdType.ACTION_SKILLDAMAGE || fightCmd.Cmd == FightCmdType.ACTION_DEAD)
        {
            // Clears effects registered for this caster and skill even though this file starts
            // none.
            EffectManager.SP.DelEffectBySkill(fightCmd.MasterId, fightCmd.SkillCode);
            //effffffffffffffff特效消失
            BassEffect effect = EffectManager.SP.getEffect(call);
            if (effect != null)
            {
                effect.Stop();
            }
        }
        count = 1;
    }

    protected override void DoShot()
    {
        base.DoShot();
    }

    protected override void AfterShot()
    {
        FightManager.SP.OnDoFight();
    }
    public override void Breathe()
    {
        // Clears state and calls AfterShot when count is 0; otherwise it decrements count.
        if (count == 0)
        {
            state = 0;
            AfterShot();
        }
        else
        {
            count--;
        }
    }
    public override void reCall_1(BassEffect eff)
    {


    }
}
