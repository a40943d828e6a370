/*
 * Plays a start effect at the caster and pops the skill name beside it, without touching any
 * target. A one-step countdown then delays AfterShot, which returns control through
 * OnDoFight(false).
 */
using UnityEngine;
using System;

public class Skill_bd_038:BassSkill
{
	public new static string NAME = BD_HEAD + "_" + 38;
	public Skill_bd_038(string key,FightCmd cmd = null):base(key,cmd)
	{
   }
	private float ShotRockon;
	private int[] data;
	protected override void BeforeShot()
	{
		SkillConfig config = CacheManager.skillConfigMap[fightCmd.SkillCode];
		DragonVo master = FightManager.SP.Team[fightCmd.MasterId];
		CGameObject2D actObj = CObjectManager.SP.GetObject2D(master.Id);
		Vector3 gPos = FightManager.SP.getPosByIndex(master.Id);
		int effId = 0;
		Vector3 rot = Vector3.zero;
		Vector3 srcPos = Vector3.zero;
		Vector3 target_srcPos = Vector3.zero;
		if(actObj != null)
		{
			srcPos = actObj.Position;
		}
		if(config.Resource_a_code != null)
		{
			// A MasterId of 0 or above uses Resource_a_code[0]; a negative one uses index 1.
			if(fightCmd.MasterId >= 0)
			{
				effId = config.Resource_a_code[0];
			}
			else
			{
				effId = config.Resource_a_code[1];
			}
			BassEffect eff = new BassEffect("start",effId,9,srcPos,rot,230,10,true,true,this,false,target_srcPos,false,null,10,0);
			Debug.Log("bei dong ji neng "+38);
			
			EffectManager.SP.AddEffect(eff);
		}
		PopSkillNameCs popName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		popName.gameObject.layer = 15;
		actObj.AttachObject(popName.gameObject,new Vector3(-0.5f,-0.2f,0f));
		// MasterId 0 falls into the else branch here, so its name sits 2 units right of the
		// caster.
		if (fightCmd.MasterId > 0)
		{
			popName.SetName(config.Name, new Vector3(-2.5f, -0.2f, 0f) + gPos);
		}
		else
		{
			popName.SetName(config.Name, new Vector3(2, -0.2f, 0f) + gPos);
		}
		
		Debug.Log("???? 38 : target + "+fightCmd.Targets.Count);
		// Breathe needs two calls: the first drops this to 0 and the second ends the skill.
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
		FightManager.SP.OnDoFight(false);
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
