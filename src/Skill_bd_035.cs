/*
 * Shows one passive skill's presentation: BeforeShot queues an optional start effect at the
 * caster, pops the skill name beside the caster and shows each target's HP change, then sets a
 * one-step countdown. Breathe spends that countdown before AfterShot hands control back to
 * FightManager with OnDoFight(false).
 */
using UnityEngine;
using System;

public class Skill_bd_035:BassSkill
{
	public new static string NAME = BD_HEAD + "_" + 35;
	public Skill_bd_035(string key,FightCmd cmd = null):base(key,cmd)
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
			// Without a caster object the start effect is placed at the world origin.
			srcPos = actObj.Position;
		}
		if(config.Resource_a_code != null)
		{
			// A MasterId of 0 or above takes the first resource code and a negative one takes the
			// second.
			if(fightCmd.MasterId >= 0)
			{
				effId = config.Resource_a_code[0];
			}
			else
			{
				effId = config.Resource_a_code[1];
			}
			BassEffect eff = new BassEffect("start",effId,9,srcPos,rot,50,10,true,true,this,false,target_srcPos,false,null,10,0);
			Debug.Log("bei dong ji neng "+35);

			EffectManager.SP.AddEffect(eff);
		}
		PopSkillNameCs popName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		popName.gameObject.layer = 15;
		actObj.AttachObject(popName.gameObject,new Vector3(-0.5f,-0.2f,0f));
		// The name is placed 2.5 units left of the caster for MasterId above 0 and 2 units right
		// otherwise, so MasterId 0 takes the right-hand offset even though it took the first
		// effect code above.
		if (fightCmd.MasterId > 0)
		{
			popName.SetName(config.Name, new Vector3(-2.5f, -0.2f, 0f) + gPos);
		}
		else
		{
			popName.SetName(config.Name, new Vector3(2, -0.2f, 0f) + gPos);
		}

		// Each target entry is an int array: index 0 picks the team member and index 4 is the HP
		// change to display.
		for(int i = 0 ; i < fightCmd.Targets.Count ; i ++)
		{
			data = (int[])fightCmd.Targets[i];
			DragonVo target = FightManager.SP.Team[data[0]];


			Vector3 s_pos = FightManager.SP.getPosByIndex(target.Id);
			CGameObject2D tarObj = CObjectManager.SP.GetObject2D(target.Id);
			PopNumCs popNum = FightManager.SP.battleUICs.CreatePopNum(1);
			popNum.gameObject.layer = 9;

			tarObj.AttachObject(popNum.gameObject, new Vector3(-0.5f, -0.2f, 0f),false,false);


			
			// A change of -30 prints as "-30" and 30 prints as "+30". For 0 SetHp is not called,
			// although the popup has already been created and attached.
			if(data[4] < 0)
			{
				popNum.SetHp(""+data[4],new Vector3(-0.5f, 1.5f, 0f) + s_pos);  
			}
			else if(data[4] > 0)
			{
				popNum.SetHp("+"+data[4],new Vector3(-0.5f, 1.5f, 0f) + s_pos);  
			}
			
			
			
		}
		
		Debug.Log("???? 35 : target + "+fightCmd.Targets.Count);
		// Makes Breathe wait one call before finishing.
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
		// With count 1 from BeforeShot, the first call lowers it to 0 and the second resets state
		// and runs AfterShot.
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
