/*
 * Shows the skill name and then applies every target entry with that target's own object. Each
 * target gets a floating number and updated health and power bars. Targets at zero health or less
 * also get a death animation and effect removal, and every entry changes the running total mnAllHp
 * and one side's total bar. Entries are int arrays read as id at 0, health after the skill at 1,
 * power at 3 and shown number at 4. Once all entries are done, count is set to 1, so AfterShot
 * runs on the second Breathe call and hands control to OnDoFight.
 */
using UnityEngine;

/// <summary>
/// 背水一战
/// </summary>
public class Skill_bd_020 : BassSkill {
	public Skill_bd_020(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 20;
    private int[] data = null;
	private int flag2 = 0;
    private int count = 0;
    protected override void BeforeShot() {
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);
        Vector3 basePos = FightManager.SP.getPosByIndex(dv.Id);
        PopSkillNameCs psnCs = FightManager.SP.battleUICs.CreatePopSkillBnae();
        psnCs.gameObject.layer = 15;
        cg2d.AttachObject(psnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
        SkillConfig sc = CacheManager.skillConfigMap[fightCmd.SkillCode];
        if (fightCmd.MasterId > 0) {
            psnCs.SetName(sc.Name, new Vector3(-2.5f, -0.2f, 0) + basePos);
        } else {
            psnCs.SetName(sc.Name, new Vector3(2f, -0.2f, 0) + basePos);
        }
        for (int i = 0; i < fightCmd.Targets.Count; i++ ) {
            //目标的id  伤害值，血量是否<=0,当前怒气,伤害显示类型  效果类型
            //100003, -17, 1024, 81, 2, 1
            data = (int[])this.fightCmd.Targets[i];
            DragonVo marchDv = FightManager.SP.Team[data[0]];
            Vector3 tagetPos = FightManager.SP.getPosByIndex(marchDv.Id);

            // The number, the bars and the death all use this object fetched for the target's id.
            CGameObject2D marchCg2d = CObjectManager.SP.GetObject2D(marchDv.Id);
            PopNumCs pnCs = FightManager.SP.battleUICs.CreatePopNum(1);
            pnCs.gameObject.layer = 9;
            marchCg2d.AttachObject(pnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
            // A result of -17 prints "-17", +20 prints "+20", and zero shows no text.
            if (data[4] < 0) {
                pnCs.SetHp(string.Empty + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            } else if (data[4] > 0) {
                pnCs.SetHp("+" + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            }

            int hitVa = data[4];
            //如果血量小于0 就显示死亡
            if (data[1] <= 0) {
                if (marchCg2d.headCs != null) {
                    marchCg2d.headCs.SetHp(0, marchDv);
                    marchCg2d.headCs.SetPower(data[3], marchDv.MaxMp);
                }
                // Death(2) plays for a MasterId of zero or more and Death(1) for a negative one.
                if (this.fightCmd.MasterId >= 0) {
                    marchCg2d.Death(2);
                } else {
                    marchCg2d.Death(1);
                }
                hitVa = 0;
            } else {
                if (marchCg2d.headCs != null) {
                    marchCg2d.headCs.SetHp(data[1], marchDv);
                    marchCg2d.headCs.SetPower(data[3], marchDv.MaxMp);
                }
                hitVa = -data[4];
            }

            // hitVa is -data[4] for a survivor and 0 for a death. For example, -17 lowers mnAllHp
            // by 17.
            FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hitVa;
            // Target ids above zero redraw bar 1 against mAllHp, and other ids redraw bar 2
            // against eAllHp, both fed the same mnAllHp.
            if (marchDv.Id > 0) {
                FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
            } else {
                FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
            }

            if (data[1] <= 0) {
                // Effects under the dead target's id are cleared only after its totals have been
                // applied.
                EffectManager.SP.DelEffectDic(data[0]);
            }
        }
        // Armed after the loop, so all targets are drawn before the two-call countdown in Breathe
        // starts.
        count =1 ;
	}
    protected override void DoShot() {
		base.DoShot();
	}
    protected override void AfterShot() {
        FightManager.SP.OnDoFight();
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
