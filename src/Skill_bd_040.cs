/*
 * Plays an optional start effect at the caster, pops the skill name, and for targets whose HP
 * change is negative shows that number. Each number popup is attached to the caster's object but
 * positioned from the target's slot. A one-call countdown in Breathe precedes AfterShot and
 * OnDoFight(false).
 */
using UnityEngine;
using System;

public class Skill_bd_040:BassSkill
{
	public new static string NAME = BD_HEAD + "_" + 40;
	public Skill_bd_040(string key,FightCmd cmd = null):base(key,cmd)
	{
   }
	private float ShotRockon;
	private int[] data;
	protected override void BeforeShot()
	{
		int effId = 0;
		DragonVo master = FightManager.SP.Team[fightCmd.MasterId];
		CGameObject2D actObj = CObjectManager.SP.GetObject2D(master.Id);
		Vector3 gPos = FightManager.SP.getPosByIndex(master.Id);
		SkillConfig config = CacheManager.skillConfigMap[fightCmd.SkillCode];
		Vector3 rot = Vector3.zero;
		Vector3 srcPos = Vector3.zero;
		Vector3 target_srcPos = Vector3.zero;
		if(actObj != null)
		{
			srcPos = actObj.Position;
		}
		if(config.Resource_a_code != null)
		{
			// A MasterId of 0 or above reads effect code index 0; a negative MasterId reads index
			// 1.
			if(fightCmd.MasterId >= 0)
			{
				effId = config.Resource_a_code[0];
			}
			else
			{
				effId = config.Resource_a_code[1];
			}
			BassEffect eff = new BassEffect("start",effId,9,srcPos,rot,50,10,true,true,this,false,target_srcPos,false,null,10,0);
			Debug.Log("bei dong ji neng "+40);
			
			EffectManager.SP.AddEffect(eff);
		}
		PopSkillNameCs popName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		popName.gameObject.layer = 15;
		actObj.AttachObject(popName.gameObject,new Vector3(-0.5f,-0.2f,0f));
		// Only a MasterId above 0 puts the name on the left; 0 and negative ids put it on the
		// right.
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
			data = (int[])fightCmd.Targets[i];
			DragonVo target = FightManager.SP.Team[data[0]];
			
			
			Vector3 s_pos = FightManager.SP.getPosByIndex(target.Id);
			// Targets with a zero or positive change get no popup at all.
			if(data[4] <0)
			{
				// The popup's parent is the caster's object (master.Id), not the target's, while
				// SetHp below places it using the target position s_pos.
				CGameObject2D tarObj = CObjectManager.SP.GetObject2D(master.Id);
				PopNumCs popNum = FightManager.SP.battleUICs.CreatePopNum(1);
				popNum.gameObject.layer = 9;
				
				tarObj.AttachObject(popNum.gameObject, new Vector3(-0.5f, -0.2f, 0f),false,false);
				if(data[4] < 0)
				{
					popNum.SetHp(""+data[4],new Vector3(-0.5f, 1.5f, 0f) + s_pos);  
				}
				else if(data[4] > 0)
				{
					popNum.SetHp("+"+data[4],new Vector3(-0.5f, 1.5f, 0f) + s_pos);  
				}
			}
		}
		
		Debug.Log("???? 40 : target + "+fightCmd.Targets.Count);
		// The first Breathe call decrements this to 0 and the following call ends the skill.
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
