/*
 * Shows the skill name and hands the rest of the skill to a Skill_bd_017Aid component on the
 * caster's main object, then waits for it to call back. The first target entry supplies the id of
 * the one being covered. FightManager is flagged with isHaveAid and the caster's MasterId.
 * BeforeShot sets count to 1 and Breathe never lowers it, so the skill only finishes after
 * ChangeOver sets count to 0. The next Breathe then calls AfterShot, which resumes the fight with
 * OnDoFight(true).
 */
using UnityEngine;

/// <summary>
/// 援护  行为代理
/// </summary>
public class Skill_bd_017 : BassSkill {
	public Skill_bd_017(string key, FightCmd cmd = null) : base(key, cmd) { }
	private float ShotRockon;									//角色出场依据
	public static string NAME = BassSkill.BD_HEAD + "_" + 17;
    private int[] data = null;
	private int flag2 = 0;
    private int count = 0;
    private SpriteRenderer render;
    private CGameObject2D cg2d;
    private int[] tempList;
    protected override void BeforeShot() {
        DragonVo dv = FightManager.SP.Team[this.fightCmd.MasterId];
        cg2d = CObjectManager.SP.GetObject2D(dv.Id);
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
        tempList = (int[])this.fightCmd.Targets[0]; //被援护的人
        Skill_bd_017Aid aid;
        // An existing component is reused, so repeated casts by the same caster share one instance
        // and overwrite its ids and delegate.
        if(cg2d.m_MainObject.GetComponent<Skill_bd_017Aid>() == null) {
            aid = cg2d.m_MainObject.AddComponent<Skill_bd_017Aid>();
        } else {
            aid = cg2d.m_MainObject.GetComponent<Skill_bd_017Aid>();
        }
        aid.targetID = tempList[0];
        aid.myID = dv.Id;
        aid.SetDelegate(new Skill_bd_017Aid.AidDelegate(ChangeOver));
        aid.StartHideColorA();
        FightManager.SP.isHaveAid = true;
        FightManager.SP.aidID = fightCmd.MasterId;
        render = cg2d.m_MainObject.GetComponent<SpriteRenderer>();
        count = 1;
    }

    /// <summary>
    /// 援护行为代理返回
    /// </summary>
    void ChangeOver() {
        Debug.Log("执行了援护代理方法");
        // This is the only place count returns to 0. If the delegate is never invoked, Breathe
        // never ends the skill.
        count = 0;
    }
    protected override void DoShot() {
		base.DoShot();
	}
    protected override void AfterShot() {
        FightManager.SP.OnDoFight(true);
	}
	public override void Breathe() {
        if (count == 0) {
            state = 0;
            AfterShot();
        }
	}
	
	public override void reCall_1(BassEffect eff) {}
}
