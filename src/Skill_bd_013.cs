/*
 * Shows the skill name and then applies every entry of fightCmd.Targets at once. Each target gets
 * a floating number, new health and power bars, and a death animation when its reported health is
 * zero or less. Each entry is an int array read as the target id at 0, health after the skill at
 * 1, power at 3 and the shown number at 4. The running total mnAllHp and the matching side's total
 * bar change per target. BeforeShot then sets count to 1, so AfterShot runs on the second Breathe
 * call and passes the command back to OnDoFight.
 */
using UnityEngine;

/// <summary>
/// 毒液花
/// </summary>
public class Skill_bd_013 : BassSkill {
	public Skill_bd_013(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 13;
    private int[] data = null;
	private int flag2 = 0;
	private int count = 0;
	protected override void BeforeShot () {
		//初始化
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        // dv2 is first taken from the first target entry. Every pass of the loop below takes dv2
        // from its own entry and draws its number, bars and death on it.
        data = (int[])this.fightCmd.Targets[0];
        DragonVo dv2 = FightManager.SP.Team[data[0]];
        // Logs the caster's MaxHp and the first target's MaxHp.
        Debug.Log("             " + dv.MaxHp + "            " + dv2.MaxHp);

        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);
        CGameObject2D cg2d2 = CObjectManager.SP.GetObject2D(dv2.Id);
        Vector3 basePos = FightManager.SP.getPosByIndex(dv.Id);
        PopSkillNameCs psnCs = FightManager.SP.battleUICs.CreatePopSkillBnae();
        psnCs.gameObject.layer = 15;
        cg2d.AttachObject(psnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
        SkillConfig sc = CacheManager.skillConfigMap[fightCmd.SkillCode];
        if (fightCmd.MasterId > 0) {
            psnCs.SetName(sc.Name, new Vector3(-2.5f, -0.2f, 0) + basePos);
        } else {
            psnCs.SetName(sc.Name, new Vector3(2f,-0.2f, 0) +basePos);
        }
        //执行
        for (int i = 0; i < fightCmd.Targets.Count; i++) {
            //目标的id  伤害值，血量是否<=0,当前怒气,伤害显示类型  效果类型
            //100003, -17, 1024, 81, 2, 1
            data = (int[])this.fightCmd.Targets[i];
            dv2 = FightManager.SP.Team[data[0]];
            cg2d2 = CObjectManager.SP.GetObject2D(dv2.Id);
            Vector3 tagetPos = FightManager.SP.getPosByIndex(dv2.Id);
            PopNumCs pnCs = FightManager.SP.battleUICs.CreatePopNum(1);
            pnCs.gameObject.layer = 9;
            cg2d2.AttachObject(pnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
            // A negative data[4] prints as is, such as "-17", a positive one gets a "+", and zero
            // shows no text.
            if (data[4] < 0) {
                pnCs.SetHp(string.Empty + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            } else if (data[4] > 0) {
                pnCs.SetHp("+" + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            }
            int hitVa = data[4];
            //如果血量小于0 就显示死亡
            if (data[1] <= 0) {
                if (cg2d2.headCs != null) {
                    cg2d2.headCs.SetHp(0, dv2);
                    cg2d2.headCs.SetPower(data[3], dv2.MaxMp);
                }
                // Death(2) plays when MasterId is zero or positive and Death(1) when it is
                // negative. This test differs from the popup side test, which uses MasterId > 0.
                if (this.fightCmd.MasterId >= 0) {
                    cg2d2.Death(2);
                } else {
                    cg2d2.Death(1);
                }
                hitVa = 0;
            } else {
                if (cg2d2.headCs != null) {
                    cg2d2.headCs.SetHp(data[1], dv2);
                    cg2d2.headCs.SetPower(data[3], dv2.MaxMp);
                }
                // For a survivor, hitVa is the negated number, so a heal of +20 gives -20 and
                // raises mnAllHp by 20. A death leaves hitVa at 0 and the total unchanged.
                hitVa = -data[4];
            }


            FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hitVa;
            if (dv2.Id > 0) {
                // Target ids above zero redraw bar 1 against mAllHp, and zero or negative ids
                // redraw bar 2 against eAllHp, both with the same mnAllHp.
                FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
            } else {
                FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
            }
            if (data[1] <= 0) {
                // Effects kept under the dead target's id are removed only after the totals are
                // updated.
                EffectManager.SP.DelEffectDic(data[0]);
            }
        }
        count = 1;
	}
    protected override void DoShot() {
		base.DoShot();
	}
    protected override void AfterShot() {
        // Unlike most sibling skills, this one passes true and the command itself back to
        // OnDoFight.
        FightManager.SP.OnDoFight(true, this.fightCmd);
	}
	public override void Breathe() {
        if (count == 0) {
            state = 0;
            AfterShot();
        } else {
            count--;
        }
	}
	
	public override void reCall_1(BassEffect eff) {}
}
