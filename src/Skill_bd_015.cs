/*
 * Pops the caster's skill name and then returns control to FightManager.SP.OnDoFight after one
 * idle Breathe call. No target entry, bar or total is touched.
 */
using UnityEngine;

/// <summary>
/// 厄运
/// </summary>
public class Skill_bd_015 : BassSkill {
	public Skill_bd_015(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 15;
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
        count = 1;
    }
    protected override void DoShot() {
		base.DoShot();
	}
    protected override void AfterShot() {
        FightManager.SP.OnDoFight();
	}
	/// <summary>
	/// The first call after BeforeShot lowers count from 1 to 0. The second sees 0, clears state
	/// and calls AfterShot, so the turn ends two calls after the popup appears.
	/// </summary>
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
