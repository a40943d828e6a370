/*
 * Shows the skill name and then writes each target entry's data[1] into that target's MaxHp.
 * Nothing is shown for these entries: no number popup, no bar update and no death check. Entries
 * are applied in list order, so a target listed twice keeps the later value. BeforeShot then sets
 * count to 1, and AfterShot resumes the fight through OnDoFight on the second Breathe call.
 */
using UnityEngine;

/// <summary>
/// 致命一击
/// </summary>
public class Skill_bd_014 : BassSkill {
	public Skill_bd_014(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据

	public static string NAME = BassSkill.BD_HEAD + "_" + 14;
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

        //112,52,5046,09,2
        for (int i = 0; i < fightCmd.Targets.Count; i++) {
            //目标的id  伤害值，血量是否<=0,当前怒气,伤害显示类型  效果类型
            //100003, -17, 1024, 81, 2, 1
            data = (int[])this.fightCmd.Targets[i];
            //112,46,4726,09,2

            DragonVo marchDv = FightManager.SP.Team[data[0]];
            // For an entry {112, 52, ...}, the Team entry at 112 gets MaxHp 52. Only the stored
            // value changes, and nothing on screen is redrawn in this loop.
            marchDv.MaxHp = data[1];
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
