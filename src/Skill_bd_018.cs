/*
 * Shows the skill name and then applies each target entry. Every target gets a floating number and
 * health and power bar updates. Targets at zero health or less also get a death animation and
 * effect removal, and every entry updates the running total mnAllHp. Entries are int arrays read
 * as id at 0, health after the skill at 1, power at 3 and the shown number at 4. Afterwards count
 * is set to 1, so AfterShot runs on the second Breathe call and resumes the fight with OnDoFight.
 */
using UnityEngine;

/// <summary>
/// 猛怒
/// </summary>
public class Skill_bd_018 : BassSkill {
	public Skill_bd_018(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 18;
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
        for (int i = 0; i < fightCmd.Targets.Count; i++) {
            //目标的id  伤害值，血量是否<=0,当前怒气,伤害显示类型  效果类型
            //100003, -17, 1024, 81, 2, 1
            data = (int[])this.fightCmd.Targets[i];
            DragonVo marchDv = FightManager.SP.Team[data[0]];
            Vector3 tagetPos = FightManager.SP.getPosByIndex(marchDv.Id);
            CGameObject2D marchCg2d = CObjectManager.SP.GetObject2D(dv.Id);
            PopNumCs PnCs = FightManager.SP.battleUICs.CreatePopNum(1);
            PnCs.gameObject.layer = 9;
            marchCg2d.AttachObject(PnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
            if (data[4] < 0) {
                PnCs.SetHp(string.Empty + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            } else if (data[4] >= 0) {
                PnCs.SetHp("+" + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            }
            int hitVa = data[4];
            //如果血量小于0 就显示死亡
            if (data[1] <= 0) {
                // The dead target's own object is looked up here so that its bar goes to 0 and its
                // death plays.
                CGameObject2D deadCg2d = CObjectManager.SP.GetObject2D(marchDv.Id);
                if (deadCg2d.headCs != null) {
                    deadCg2d.headCs.SetHp(0, marchDv);
                    deadCg2d.headCs.SetPower(data[3], marchDv.MaxMp);
                }
                // A MasterId of zero or more plays Death(2), and a negative one plays Death(1).
                if (this.fightCmd.MasterId >= 0) {
                    deadCg2d.Death(2);
                } else {
                    deadCg2d.Death(1);
                }
                hitVa = 0;
            } else {
                if (cg2d.headCs != null) {
                    cg2d.headCs.SetHp(data[1], marchDv);
                    cg2d.headCs.SetPower(data[3], marchDv.MaxMp);
                }
                // For a survivor, hitVa is the negated number, so -17 becomes 17 and mnAllHp drops
                // by 17. A death sets it to 0 and leaves the total unchanged.
                hitVa = -data[4];
            }

            FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hitVa;
            // Positive target ids redraw bar 1 against mAllHp, and other ids redraw bar 2 against
            // eAllHp.
            if (marchDv.Id > 0) {
                FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
            } else {
                FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
            }
            if (data[1] <= 0) {
                // Effects kept under the dead target's id are removed last, after the totals.
                EffectManager.SP.DelEffectDic(data[0]);
            }
        }
        count = 1;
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
