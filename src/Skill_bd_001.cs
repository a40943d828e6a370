/*
 * Shows a skill with no effect animation. BeforeShot pops the skill name by the caster, then one
 * floating HP number for each target entry, and arms a one-tick countdown. Breathe counts that
 * down and, on the call after it reaches zero, sets state to 0 and calls AfterShot. AfterShot
 * hands control back through FightManager.OnDoFight(false, null).
 */
using UnityEngine;



public class Skill_bd_001 : BassSkill
{
	private float ShotRockon = 0;

	private int[] data = null;
	private int flag2 = 0;

	/// <summary>
	/// Ticks left before Breathe ends the skill. BeforeShot sets it to 1, so the second Breathe
	/// call after that finishes.
	/// </summary>
	private int count = 0;
	public Skill_bd_001(string key, FightCmd cmd = null)
		: base(key, cmd)
	{

	}

	public static string NAME = BassSkill.BD_HEAD + "_" + 1;

	protected override void BeforeShot()
	{

		DragonVo v = FightManager.SP.Team[fightCmd.MasterId];
		CGameObject2D goT = CObjectManager.SP.GetObject2D(v.Id);

		Vector3 poT = FightManager.SP.getPosByIndex(v.Id);

		//创建技能名字 
		PopSkillNameCs tPopSkName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		tPopSkName.gameObject.layer = (int)UnityConstValue.BATTLE_LAYER.NAME;//设置角色层级
		goT.AttachObject(tPopSkName.gameObject, new Vector3(-0.5f, -0.2f, 0));

		SkillConfig cfgT = CacheManager.skillConfigMap[fightCmd.SkillCode];

		if (fightCmd.MasterId > 0)
		{
			// 敌我
			tPopSkName.SetName(cfgT.Name, new Vector3(-2.5f, -0.2f, 0) + poT);
		}
		else
		{
			tPopSkName.SetName(cfgT.Name, new Vector3(2f, -0.2f, 0) + poT);
		}

		//根据目标数来区分  创建哪些血量变化 
		for (int i = 0; i < fightCmd.Targets.Count; i++)
		{
			// Each entry is cast to int[]: index 0 is the Team key of the target and index 4 is
			// the HP change shown. The number is attached to the caster's object (v.Id) but placed
			// from the target's position.
			data = (int[])(fightCmd.Targets[i]);
			DragonVo vT = FightManager.SP.Team[data[0]];
			Vector3 poPT = FightManager.SP.getPosByIndex(vT.Id);

			CGameObject2D goT2 = CObjectManager.SP.GetObject2D(v.Id);

			PopNumCs popHP = FightManager.SP.battleUICs.CreatePopNum(1);
			popHP.gameObject.layer = (int)UnityConstValue.BATTLE_LAYER.HPEFFECT;//设置角色层级
			goT2.AttachObject(popHP.gameObject, new Vector3(-0.5f, -0.2f, 0));

			// A change of zero shows no text. For example, -35 shows "-35" and 20 shows "+20",
			// both at the target position plus (-0.5, 1.5).
			if (data[4] < 0)
			{
				popHP.SetHp(data[4] + "", new Vector3(-0.5f, 1.5f, 0) + poPT);
			}
			else if (data[4] > 0)
			{
				popHP.SetHp("+" + data[4], new Vector3(-0.5f, 1.5f, 0) + poPT);
			}

		}
		count = 1;
	}

	protected override void DoShot()
	{
		base.DoShot();

	}

	protected override void AfterShot()
	{

		FightManager.SP.OnDoFight(false, null);
	}

	public override void Breathe()
	{
		// If BeforeShot never ran, count is still 0, so the first call ends the skill at once.
		if (count == 0)
		{
			this.state = 0;
			AfterShot();
		}
		else
		{
			count--;
		}
	}

	public override void reCall_1(BassEffect eff)
	{


	}



}
