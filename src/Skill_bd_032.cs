/*
 * Shows the skill name over the caster and a signed number popup for each target, then logs how
 * many targets there were. After one spare Breathe call it hands control back with
 * OnDoFight(false). Each target entry is an int array: index 0 is the team key and index 4 is the
 * shown amount.
 */
using UnityEngine;
public class Skill_bd_032 : BassSkill {
    public static string NAME = BassSkill.BD_HEAD + "_" + 32;
    float ShotRockon;
    int[] data;
    int flag2;
    int count;
    public Skill_bd_032(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }
    protected override void BeforeShot()
    {
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);
        Vector3 beiV = FightManager.SP.getPosByIndex(dv.Id);
        PopSkillNameCs skillname = FightManager.SP.battleUICs.CreatePopSkillBnae();
        skillname.gameObject.layer = 15;
        cg2d.AttachObject(skillname.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
        SkillConfig skillconfig = CacheManager.skillConfigMap[this.fightCmd.SkillCode];
        // A MasterId above 0 offsets the name 2.5 units left, otherwise 2 units right.
        if (this.fightCmd.MasterId > 0)
        {
            skillname.SetName(skillconfig.Name, beiV + new Vector3(-2.5f, -0.2f, 0));
        }
        else
        {
            skillname.SetName(skillconfig.Name, beiV + new Vector3(2, -0.2f, 0));
        }

        // With no targets, only the name and the log appear.
        for (int i = 0; i < this.fightCmd.Targets.Count; i++)
        {
            data = (int[])this.fightCmd.Targets[i];
            DragonVo danDV = FightManager.SP.Team[data[0]];
            Vector3 danV = FightManager.SP.getPosByIndex(danDV.Id);
            CGameObject2D danCg2D = CObjectManager.SP.GetObject2D(dv.Id);
            PopNumCs popnum = FightManager.SP.battleUICs.CreatePopNum(1);
            popnum.gameObject.layer = 9;
            danCg2D.AttachObject(popnum.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
            // The popup sits at the target position plus (-0.5, 1.5). Negative amounts print
            // as-is, and positive ones get "+". A value of 0 gets no SetHp call.
            if (data[4] < 0)
            {
                popnum.SetHp("" + data[4], (new Vector3(-0.5f, 1.5f, 0)) + danV);
            }
            else if (data[4] > 0)
            {
                popnum.SetHp("+" + data[4], (new Vector3(-0.5f, 1.5f, 0)) + danV);
            }
        }

        Debug.Log("???? 32 : target + " + this.fightCmd.Targets.Count);
        // The second Breathe call finishes the skill.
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
