/*
 * Applies one passive skill's damage or healing to each target: shows the number, updates the head
 * HP and power bars, plays death and removes effects for targets left at 0 HP or less, and
 * subtracts from the running team HP total shown in the battle UI. If the fight is over after a
 * death, the battle ends at once. A one-call countdown in Breathe then leads to OnDoFight(false).
 */
using UnityEngine;
using System;

public class Skill_bd_041:BassSkill
{
	public new static string NAME = BD_HEAD + "_" + 41;
	public Skill_bd_041(string key,FightCmd cmd = null):base(key,cmd)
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
			data = (int[])fightCmd.Targets[i];
			DragonVo target = FightManager.SP.Team[data[0]];
			CGameObject2D tarObj = CObjectManager.SP.GetObject2D(target.Id);
			PopNumCs popNum = FightManager.SP.battleUICs.CreatePopNum(1);
			Vector3 s_pos = FightManager.SP.getPosByIndex(target.Id);
			popNum.gameObject.layer = 9;
			
			tarObj.AttachObject(popNum.gameObject, new Vector3(-0.5f, -0.2f, 0f),false,false);
			
			
			
			// These popups use x offset 0, not -0.5, relative to the target's slot.
			if(data[4] < 0)
			{
				popNum.SetHp(""+data[4],new Vector3(0, 1.5f, 0f) + s_pos);  
			}
			else if(data[4] > 0)
			{
				popNum.SetHp("+"+data[4],new Vector3(0, 1.5f, 0f) + s_pos);  
			}
			int hp = data[4];
			// data[1] is the HP remaining after the hit. For example, a target left at 0 is
			// treated as dead even if data[4] was small.
			if(data[1] <= 0)
			{
				if(tarObj.headCs != null)
				{
					tarObj.headCs.SetHp(0f , target);
					tarObj.headCs.SetPower(data[3] , target.MaxMp);
				}
				
				// A MasterId of 0 or above plays Death(2) and a negative one plays Death(1).
				if(fightCmd.MasterId >= 0)
				{
					tarObj.Death(2);
				}
				else
				{
					tarObj.Death(1);
				}
				// A dead target subtracts nothing from mnAllHp.
				hp = 0;
				
				EffectManager.SP.DelEffectDic(data[0]);
				// Checked after every death, so EndBattle can run in the middle of the loop while
				// later targets are still processed.
				if(FightManager.SP.isOver)
				{
					FightManager.SP.EndBattle();
				}
			}
			else
			{
				if(tarObj.headCs != null)
				{
					tarObj.headCs.SetHp(data[1] , target);
					tarObj.headCs.SetPower(data[3] , target.MaxMp);
				}
				// The absolute value is subtracted, so a heal of +20 lowers mnAllHp by 20 just
				// like a hit of -20.
				hp = Math.Abs(data[4]);
			}
			FightManager.SP.mnAllHp -= hp;
			// A target id above 0 updates bar 1 against mAllHp; an id of 0 or below updates bar 2
			// against eAllHp.
			if(target.Id > 0)
			{
				FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp , FightManager.SP.mAllHp);
			}
			else
			{
				FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp , FightManager.SP.eAllHp);
			}
			
		}
		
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
