/*
 * Starts an effect at the caster, pops the skill name and shows a signed popup for each target.
 * After one spare Breathe call it returns control via OnDoFight(false). The effect is only created
 * when the config has Resource_a_code. It is built with this skill passed in, while reCall_1 here
 * does nothing.
 */
using UnityEngine;
public class Skill_bd_034 : BassSkill {
    public static string NAME = BassSkill.BD_HEAD + "_" + 34;
    float ShotRockon;
    int[] data;
    int flag2;
    int count;
    public Skill_bd_034(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }
    protected override void BeforeShot()
    {
        // The config is read first because Resource_a_code decides whether the effect is created
        // at all.
        SkillConfig skillconfig = CacheManager.skillConfigMap[this.fightCmd.SkillCode];
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);
        Vector3 beiV = FightManager.SP.getPosByIndex(dv.Id);
        int resource_icon_a = 0;
        Vector3 rotation = Vector3.zero;
        Vector3 posoffset = Vector3.zero;
        Vector3 from = Vector3.zero;
        // Without a 2D object the effect starts at Vector3.zero.
        if (cg2d != null)
        {
            from = cg2d.Position;
        }
        if (skillconfig.Resource_a_code != null)
        {
            // A MasterId of 0 or above picks entry 0, and a negative one picks entry 1, so a
            // negative caster needs at least two codes.
            if (this.fightCmd.MasterId >= 0)
            {
                resource_icon_a = skillconfig.Resource_a_code[0];
            }
            else
            {
                resource_icon_a = skillconfig.Resource_a_code[1];
            }
            // Rotation and position offset are both passed as zero vectors, and this skill is
            // passed as the owner.
            BassEffect b_eff = new BassEffect("start", resource_icon_a, 9, from, rotation, 50, 10, true, true, this, false, posoffset, false, null, 10, 0, 0.3f);
            Debug.Log("bei dong ji neng " + 34);
            EffectManager.SP.AddEffect(b_eff);
        }

        PopSkillNameCs skillname = FightManager.SP.battleUICs.CreatePopSkillBnae();
        skillname.gameObject.layer = 15;
        cg2d.AttachObject(skillname.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
        // The name placement tests > 0, so a MasterId of 0 goes right here even though it took
        // entry 0 above.
        if (this.fightCmd.MasterId > 0)
        {
            skillname.SetName(skillconfig.Name, beiV + new Vector3(-2.5f, -0.2f, 0));
        }
        else
        {
            skillname.SetName(skillconfig.Name, beiV + new Vector3(2, -0.2f, 0));
        }
        // Each entry is an int array: index 0 is the team key and index 4 is the shown amount. A
        // value of 0 gets no SetHp call.
        for (int i = 0; i < this.fightCmd.Targets.Count; i++)
        {
            data = (int[])this.fightCmd.Targets[i];
            DragonVo danDV = FightManager.SP.Team[data[0]];
            Vector3 danV = FightManager.SP.getPosByIndex(danDV.Id);
            CGameObject2D danCg2D = CObjectManager.SP.GetObject2D(dv.Id);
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
        }
        Debug.Log("???? 34 : target + " + this.fightCmd.Targets.Count);
        // One spare tick: AfterShot runs on the second Breathe.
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
