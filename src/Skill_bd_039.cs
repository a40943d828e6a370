/*
 * Pops the skill name beside the caster, then for each target attaches a number popup showing the
 * HP change carried in the command. It changes no HP or power bars. After one waiting Breathe
 * call, AfterShot ends the turn with OnDoFight(false).
 */
using UnityEngine;
using System;

public class Skill_bd_039:BassSkill
{
	public new static string NAME = BD_HEAD + "_" + 39;
	public Skill_bd_039(string key,FightCmd cmd = null):base(key,cmd)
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
		
		for(int i = 0 ; i < fightCmd.Targets.Count ; i ++)
		{
			// data[0] indexes the team for the target and data[4] is the signed HP change.
			data = (int[])fightCmd.Targets[i];
			DragonVo target = FightManager.SP.Team[data[0]];
			
			
			Vector3 s_pos = FightManager.SP.getPosByIndex(target.Id);
			CGameObject2D tarObj = CObjectManager.SP.GetObject2D(target.Id);
			PopNumCs popNum = FightManager.SP.battleUICs.CreatePopNum(1);
			popNum.gameObject.layer = 9;
			
			tarObj.AttachObject(popNum.gameObject, new Vector3(-0.5f, -0.2f, 0f),false,false);
			
			
			
			// A value of -25 shows "-25" and 25 shows "+25"; zero leaves the popup without a SetHp
			// call.
			if(data[4] < 0)
			{
				popNum.SetHp(""+data[4],new Vector3(-0.5f, 1.5f, 0f) + s_pos);  
			}
			else if(data[4] > 0)
			{
				popNum.SetHp("+"+data[4],new Vector3(-0.5f, 1.5f, 0f) + s_pos);  
			}
		}
		
		Debug.Log("???? 39 : target + "+fightCmd.Targets.Count);
		// Breathe decrements this once, and AfterShot runs on the call that finds it at 0.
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
