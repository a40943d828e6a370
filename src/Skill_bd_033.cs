/*
 * Applies a resolved result to every target. It pops the skill name over the caster and shows each
 * target's signed change. For each target it also updates the head bar, plays a death when the
 * remaining value is 0 or less, and adjusts the shared mnAllHp total and the matching side bar.
 * Each target entry is an int array read at indices 0, 1, 3 and 4. After one spare Breathe call it
 * hands control back with OnDoFight(false).
 */
using UnityEngine;
public class Skill_bd_033 : BassSkill {
    public static string NAME = BassSkill.BD_HEAD + "_" + 33;
    float ShotRockon;
    int[] data;
    int flag2;
    int count;
    public Skill_bd_033(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }
    protected override void BeforeShot()
    {
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        // Reads Targets[0] before the loop, so the command needs at least one target. The danDV
        // and danCg2D found here are overwritten inside the loop.
        data = (int[])this.fightCmd.Targets[0];
        DragonVo danDV = FightManager.SP.Team[data[0]];
        Debug.Log("             " + dv.MaxHp + "            " + danDV.MaxHp);
        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);

        CGameObject2D danCg2D = CObjectManager.SP.GetObject2D(danDV.Id);
        Vector3 beiV = FightManager.SP.getPosByIndex(dv.Id);
        PopSkillNameCs skillname = FightManager.SP.battleUICs.CreatePopSkillBnae();
        skillname.gameObject.layer = 15;
        cg2d.AttachObject(skillname.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
        SkillConfig skillconfig = CacheManager.skillConfigMap[this.fightCmd.SkillCode];
        if (this.fightCmd.MasterId > 0)
        {
            skillname.SetName(skillconfig.Name, beiV + new Vector3(-2.5f, -0.2f, 0));
        }
        else
        {
            skillname.SetName(skillconfig.Name, beiV + new Vector3(2, -0.2f, 0));
        }

        for (int i = 0; i < this.fightCmd.Targets.Count; i++)
        {
            data = (int[])this.fightCmd.Targets[i];
            danDV = FightManager.SP.Team[data[0]];
            // The popup and the head bar use the target's own 2D object, looked up by its Id.
            danCg2D = CObjectManager.SP.GetObject2D(danDV.Id);
            Vector3 danV = FightManager.SP.getPosByIndex(danDV.Id);
            
            PopNumCs popnum = FightManager.SP.battleUICs.CreatePopNum(1);
            popnum.gameObject.layer = 9;
            danCg2D.AttachObject(popnum.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
            if (data[4] < 0)
            {
                popnum.SetHp("" + data[4], (new Vector3(-0.5f, 1.5f, 0)) + danV);
            }
            else if (data[4] > 0)
            {
                popnum.SetHp("+" + data[4], (new Vector3(-0.5f, 1.5f, 0)) + danV);
            }

            // This default is replaced in both branches below.
            int danHp = data[4];

            // data[1] is the remaining value. For example, with data[1]=0 and data[4]=-200, the
            // popup shows "-200", the bar is set to 0, a death plays and danHp stays 0.
            if (data[1] <= 0)
            {
                // When headCs is null the bar update is skipped, but the death still plays.
                if (danCg2D.headCs != null)
                {
                    danCg2D.headCs.SetHp(0, danDV);
                    // data[3] is passed as the current power, with the target's MaxMp as the
                    // maximum.
                    danCg2D.headCs.SetPower(data[3], danDV.MaxMp);
                }
                // Here a MasterId of 0 counts with positive ids (>= 0), unlike the name placement
                // above, which tests > 0.
                if (this.fightCmd.MasterId >= 0)
                {
                    danCg2D.Death(2);
                }
                else
                {
                    danCg2D.Death(1);
                }
                danHp = 0;
            }
            else
            {
                if (danCg2D.headCs != null)
                {
                    danCg2D.headCs.SetHp(data[1], danDV);
                    danCg2D.headCs.SetPower(data[3], danDV.MaxMp);
                }
                // Negated so that the subtraction below applies data[4] by its sign.
                danHp = -data[4];
            }

            // A kill subtracts nothing. Otherwise data[4] is applied by sign, so -120 takes 120
            // off mnAllHp and +120 adds 120.
            FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - danHp;
            // A target Id above 0 updates bar 1 against mAllHp. An Id of 0 or below updates bar 2
            // against eAllHp. Both use the same mnAllHp.
            if (danDV.Id > 0)
            {
                FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
            }
            else
            {
                FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
            }
            // Runs after the total and bar are updated, and removes effects for the dead target by
            // its team key data[0].
            if (data[1] <= 0)
            {
                EffectManager.SP.DelEffectDic(data[0]);
            }
        }
        // AfterShot runs on the second Breathe.
        this.count = 1;
    }
    protected override void DoShot()
    {
        base.DoShot();
    }
    protected override void AfterShot()
    {
        FightManager.SP.OnDoFight(false);
    }

    public override void Breathe()
    {
        if (this.count == 0)
        {
            this.state = 0;
            this.AfterShot();
        }
        else
        {
            this.count--;
        }
    }

    public override void reCall_1(BassEffect eff)
    {
    }
}
