/*
 * Looks up the caster, its 2D object, its slot and the skill config, but shows no popup and
 * changes no values. It then ends the turn like its siblings: BeforeShot sets count to 1, the
 * first Breathe lowers it to 0, and the second clears state and calls AfterShot, which resumes the
 * fight through OnDoFight.
 */
using UnityEngine;

/// <summary>
/// 愤怒爆机
/// </summary>
public class Skill_bd_010 : BassSkill {
	public Skill_bd_010(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 10;
    private int[] data = null;
	private int flag2 = 0;
	private int count = 0;
    protected override void BeforeShot() {
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        CGameObject2D cg2d = CObjectManager.SP.GetObject2D(dv.Id);
        Vector3 basePos = FightManager.SP.getPosByIndex(dv.Id);
        SkillConfig sc = CacheManager.skillConfigMap[fightCmd.SkillCode];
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
