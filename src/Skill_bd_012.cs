/*
 * Shows the caster's skill name next to its slot and then finishes after one idle Breathe call by
 * calling FightManager.SP.OnDoFight. Targets are never read, so no numbers, bars or totals change.
 */
using UnityEngine;

/// <summary>
/// 麻痹弱点 闪避下降
/// </summary>
public class Skill_bd_012 : BassSkill {
	public Skill_bd_012(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 12;
    private int[] data = null;
	private int flag2 = 0;
    private int count = 0;
    protected override void BeforeShot() {
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);
        Vector3 basePos = FightManager.SP.getPosByIndex(dv.Id);
        PopSkillNameCs psnCs = FightManager.SP.battleUICs.CreatePopSkillBnae();
        psnCs.gameObject.layer = 15;
        // The popup is attached to the caster's object at (-0.5, -0.2, 0) and then placed from
        // basePos. A caster at (x, y) with a positive MasterId gets its name at (x-2.5, y-0.2),
        // and any other MasterId gets (x+2, y-0.2).
        cg2d.AttachObject(psnCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
        SkillConfig sc = CacheManager.skillConfigMap[fightCmd.SkillCode];
        if (fightCmd.MasterId > 0) {
            psnCs.SetName(sc.Name, new Vector3(-2.5f, -0.2f, 0) + basePos);
        } else {
            psnCs.SetName(sc.Name, new Vector3(2f, -0.2f, 0) + basePos);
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
