/*
 * Runs a round skill that shows at most once while the fight manager's isHavePollute flag is
 * false. The first time, it pops the skill name, starts the effect and pops a signed HP change
 * over each target, then sets the flag so later casts skip all of this. Only the round-skill
 * command does anything here; other commands leave the effect alone. BeforeShot and Breathe share
 * a countdown that ends with AfterShot.
 */
using UnityEngine;

public class Skill_st_106 : BassSkill
{
    private float ShotRockon;
    /// <summary>
    /// Current target row inside the loop: data[0] is the Team key and data[4] is the HP change.
    /// </summary>
    private int[] data;
    private int flag2;
    /// <summary>
    /// Countdown read by Breathe. It is set only in the round-skill branch, so for any other
    /// command it keeps its previous value (0 on a fresh instance) and the next Breathe finishes at
    /// once.
    /// </summary>
    private int count;

    public Skill_st_106(string key, FightCmd cmd = null) : base(key, cmd)
    {
    }
    public static string NAME = BD_HEAD + "_" + 106;
    protected override void BeforeShot()
    {

        string call = fightCmd.MasterId + "_" + fightCmd.SkillCode;
        if (fightCmd.Cmd == FightCmdType.ACTION_ROUNDSKILL)
        {
            // Shared fight-wide flag. It is set to true at the end of this block, so every later
            // round-skill cast of this kind skips the name, the effect and the numbers.
            if (!FightManager.SP.isHavePollute)
            {
                DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
                CGameObject2D br = CObjectManager.SP.GetObject2D(dragon.Id);
                Vector3 vec = FightManager.SP.getPosByIndex(dragon.Id);
                PopSkillNameCs pop = FightManager.SP.battleUICs.CreatePopSkillBnae();
                pop.gameObject.layer = 15;

                br.AttachObject(pop.gameObject, new Vector3(-0.5f, -0.2f, 0f), false, false);
                SkillConfig skill = CacheManager.skillConfigMap[fightCmd.SkillCode];

                // A positive MasterId places the name 2.5 units left of the caster, any other
                // value 2.0 units right.
                if (fightCmd.MasterId > 0)
                {
                    pop.SetName(skill.Name, new Vector3(-2.5f, -0.2f, 0) + vec);
                }
                else
                {
                    pop.SetName(skill.Name, new Vector3(2.0f, -0.2f, 0) + vec);
                }

                int code = (int)skill.Resource_a_code[0];
                
                    // The effect is created at the origin and is not added to the effect
                    // dictionary, so no duplicate check guards it. The pollute flag is what limits
                    // it to one start.
                    BassEffect effect = new BassEffect(call, code, 15, new Vector3(0, 0, 0), Vector3.zero, -10, 10,
                    true, true, this, false, vec, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(effect);


                // With an empty Targets list the loop is skipped and the flag is still set.
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = (int[])fightCmd.Targets[i];
                    DragonVo dragonTar = FightManager.SP.Team[(int)data[0]];
                    Vector3 posTar = FightManager.SP.getPosByIndex(dragonTar.Id);
                    CGameObject2D brTar = CObjectManager.SP.GetObject2D(dragon.Id);
                    PopNumCs popTar = FightManager.SP.battleUICs.CreatePopNum(1);
                    // These numbers go on layer 9, while the name popup goes on layer 15.
                    popTar.gameObject.layer = 9;

                    brTar.AttachObject(popTar.gameObject, new Vector3(-0.5f, -0.2f, 0f), false, false);

                    // A value below 0 is shown unchanged (e.g. "-12"), a value above 0 gets a "+"
                    // ("+12"), and 0 shows nothing.
                    if (data[4] < 0)
                    {
                        popTar.SetHp("" + data[4], new Vector3(-0.5f, 1.5f, 0) + posTar);
                    }
                    else if (data[4] > 0)
                    {
                        popTar.SetHp("+" + data[4], new Vector3(-0.5f, 1.5f, 0) + posTar);
                    }
                }
                FightManager.SP.isHavePollute = true;
            }
           
            count = 1;

        }
    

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
        // Once count is 0, state is cleared and AfterShot resumes the fight manager.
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
