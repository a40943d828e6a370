/*
 * Pops the caster's skill name beside its slot, waits out one Breathe call and returns control
 * with FightManager.SP.OnDoFight. No target entry is read and no health or power bar changes here.
 */
using UnityEngine;

/// <summary>
/// 谦逊 生命上升
/// </summary>
public class Skill_bd_011 : BassSkill {
	public Skill_bd_011(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 11;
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
	/// BeforeShot sets count to 1, so the first call only lowers it to 0 and the second clears
	/// state and calls AfterShot. If BeforeShot has not run, count starts at 0 and the first call
	/// finishes at once.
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
