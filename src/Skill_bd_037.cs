/*
 * Pops only the skill name beside the caster. The targets are counted in a log message but get no
 * popups. After one waiting Breathe call it ends through OnDoFight(true, fightCmd), which hands
 * the command itself back to FightManager.
 */
using UnityEngine;
using System;

public class Skill_bd_037:BassSkill
{
	public new static string NAME = BD_HEAD + "_" + 37;
	public Skill_bd_037(string key,FightCmd cmd = null):base(key,cmd)
	{
   }
	private float ShotRockon;
	private int[] data;
	protected override void BeforeShot()
	{

		DragonVo master = FightManager.SP.Team[fightCmd.MasterId];
		CGameObject2D actObj = CObjectManager.SP.GetObject2D(master.Id);
		Vector3 gPos = FightManager.SP.getPosByIndex(master.Id);
		PopSkillNameCs popName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		popName.gameObject.layer = 15;
		actObj.AttachObject(popName.gameObject,new Vector3(-0.5f,-0.2f,0f));
		SkillConfig config = CacheManager.skillConfigMap[fightCmd.SkillCode];
		if (fightCmd.MasterId > 0)
		{
			popName.SetName(config.Name, new Vector3(-2.5f, -0.2f, 0f) + gPos);
		}
		else
		{
			popName.SetName(config.Name, new Vector3(2, -0.2f, 0f) + gPos);
		}
		
		Debug.Log("???? 37 : target + "+fightCmd.Targets.Count);
		// Breathe first lowers this to 0, then on the next call resets state and calls AfterShot.
		count = 1;
	}
	private int flag2 = 0;
	protected override void DoShot()
	{
		base.DoShot();
		
	}
	private int count;
	protected override void AfterShot()
	{
		FightManager.SP.OnDoFight(true,fightCmd);
	}
	
	public override void Breathe()
	{
		if(count == 0)
		{
			state = 0;
			AfterShot();
		}
		else
		{
			count -- ;
		}
	}
	
	
	public override void reCall_1(BassEffect eff)
	{
		
		
		
	}
	
	
	
}
