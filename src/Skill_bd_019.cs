/*
 * Shows the skill name and then, for each target entry, pops the number in data[4] and sets that
 * target's power bar to data[3]. Health, deaths and the mnAllHp total are not touched. After the
 * loop, count is set to 1, so AfterShot runs on the second Breathe call and resumes the fight
 * through OnDoFight.
 */
using UnityEngine;

/// <summary>
/// 诱惑
/// </summary>
public class Skill_bd_019 : BassSkill {
	public Skill_bd_019(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 19;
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
            PopNumCs pnCs = FightManager.SP.battleUICs.CreatePopNum(1);
            pnCs.gameObject.layer = 9;
            // The number is attached to the object fetched for dv.Id, while its position comes
            // from the target's slot plus (-0.5, 1.5, 0).
            marchCg2d.AttachObject(pnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
            // Negative values print as is, positive ones with a "+", and zero prints nothing.
            if (data[4] < 0) {
                pnCs.SetHp(string.Empty + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            } else if (data[4] > 0) {
                pnCs.SetHp("+" + data[4], new Vector3(-0.5f, 1.5f, 0) + tagetPos);
            }
            // headCs is read here without a null check, so each target's object is expected to
            // have one. Only the power bar is set, from data[3] against the target's MaxMp.
            CObjectManager.SP.GetObject2D(marchDv.Id).headCs.SetPower(data[3], marchDv.MaxMp);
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
