/*
 * Drives an active skill through effect callbacks rather than a timer. BeforeShot queues a start
 * effect at the caster and, when the config has one, an end effect at each target, recording them
 * in effs and setting endCount. When the start effect calls back into reCall_1, the end effects
 * are played, push-back effects are set up, and damage is applied once. When an end effect calls
 * back, endCount returns to 3 and the next Breathe ends the turn through OnDoFight(true,
 * fightCmd).
 */
using UnityEngine;
using System;

public class Skill_bs_002:BassSkill
{
	public new static string NAME = BS_HEAD + "_" + 2;
	public Skill_bs_002(string key,FightCmd cmd = null):base(key,cmd)
	{
   }
	private float ShotRockon;
	private int[] data;
	private int endCount;
	protected override void BeforeShot()
	{
		DragonVo master = FightManager.SP.Team[fightCmd.MasterId];
		data = (int[])fightCmd.Targets[0];
		DragonVo tarDragon = FightManager.SP.Team[data[0]];
		
		int effId = 0;
		Vector3 rot = new Vector3(0f,0f,0f);
		Vector3 srcPos = new Vector3(0f,0f,0f);
		Vector3 t_srcPos = new Vector3(0f,0f,0f);
		Vector3 end_srcPos = new Vector3(0f,0f,0f);
		
		CGameObject2D actObj = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
		if(actObj != null)
		{
			// The effect origin is the caster's child transform named "st_1"; without a caster
			// object it stays at the origin.
			srcPos = actObj.GetTransForm().Find("st_1").position;
		}
		endCount = 3;
		// Only Active 1 queues effects. Otherwise endCount stays 3, and the next Breathe calls
		// AfterShot.
		if( fightCmd.Active == 1)
		{
			// Set here but not read by this class's Breathe, which waits on endCount instead.
			count =1;
			if(master.Config.bs_resources != null)
			{
				if(fightCmd.MasterId >= 0)
				{
					// A MasterId of 0 or above picks bs_resources[0]; a negative MasterId picks
					// index 1.
					effId = master.Config.bs_resources[0];
				}
				else
				{
					effId = master.Config.bs_resources[1];
				}
				Debug.Log(effId + "111111111111111111111111111111111111111111111111111111111111111");
				BassEffect eff = new BassEffect("start",effId,0,srcPos,rot,60,0,true,true,this,false,srcPos,true,"Sound_15");
				Debug.Log(eff);
				EffectManager.SP.AddEffect(eff);
				// Every effect is also kept in effs so that reCall_1 can find and start the end
				// effects later.
				effs.Add(eff);
			}
			
			if(master.Config.bs_2_resources != null)
			{
				// With end effects queued, Breathe stops ending the skill until an "end" callback
				// sets endCount back to 3.
				endCount = 1;
				end_srcPos = new Vector3(0f,0f,0f);
				if(fightCmd.MasterId >= 0)
				{
					effId = master.Config.bs_2_resources[0];
				}
				else
				{
					effId = master.Config.bs_2_resources[1];
				}
				Debug.Log("技能==="+effId);

				for(int i = 0 ; i < fightCmd.Targets.Count ; i ++)
				{
					data = (int[])fightCmd.Targets[i];
					DragonVo target = FightManager.SP.Team[data[0]];
					GameObject tarObj = FightManager.SP.GetTargetObj(target.Id);
					// Targets without a scene object get no end effect. Each effect that is
					// created starts at that target's "td_1" child transform.
					if (tarObj != null) 
					{
						t_srcPos = tarObj.transform.Find("td_1").position;
						BassEffect endEff = new BassEffect("end_1", effId, 8,t_srcPos,end_srcPos,50,0,true,false,this,false,t_srcPos,true,"Sound_13");
						EffectManager.SP.AddEffect(endEff);
						effs.Add(endEff);
					}
				}
			}
		}
		LoadManager.SP.StartLoad();
		// DoShot is called directly at the end of BeforeShot, after every effect has been queued.
		DoShot();
	}
	private int flag2 = 0;
	private int count;
	protected override void DoShot()
	{
		base.DoShot();
		
	}
	protected override void AfterShot()
	{
		FightManager.SP.OnDoFight(true,fightCmd);
	}
	
	public override void Breathe()
	{
		// Only 3 ends the skill. While endCount is 1, each call does nothing.
		if(endCount == 3)
		{
			state = 0;
			AfterShot();
		}
		else
		{
			
		}
		
	}
	
	
	public override void reCall_1(BassEffect eff)
	{
		// Dispatch is by key prefix: "start" comes from the caster effect and "end" from the
		// per-target effects created as "end_1".
		if(eff.Key.StartsWith("start"))
		{
			FightManager.SP.PlayFightMeanwhile();
			
			for(int i = 0 ; i < effs.Count ; i ++ )
			{
				BassEffect effect = effs[i];
				// Only end effects that are not already playing are started, so a repeated start
				// callback does not restart them.
				if(effect.Key.StartsWith("end") &&
				   effect.State() != EEffectState.enum_State_Playing)
				{
					effect.Play();
					// flag2 goes 0 to 1 here and 1 to 2 below and is never lowered, so the
					// push-back setup and the damage block each run at most once per skill
					// instance. Both depend on at least one end effect being found here.
					if(flag2 == 0)
					{
						flag2 = 1;
						Vector3 start ;
						Vector3 end ;
						//不是很特殊，把范围关联写死
						for( int j = 0 ; j < fightCmd.Targets.Count ; j ++)
						{
							data = (int[])fightCmd.Targets[j];
							DragonVo target = FightManager.SP.Team[data[0]];
							CGameObject2D gameObj = CObjectManager.SP.GetObject2D(target.Id);
							if(gameObj != null)
							{
								Vector3 pos = gameObj.Position;
								
								gameObj.backEffectCs.srcPos = pos;
								gameObj.backEffectCs.start = true;
								
								// The offset is half a unit along the normalized line from end to
								// start. For MasterId of 0 or above, start minus end is about
								// (2.374, 1.357), length about 2.734, giving about (0.434, 0.248).
								// On the other side the offset is about (-0.447, -0.224).
								if(fightCmd.MasterId >= 0)
								{
									start = new Vector3(-0.4214766f,-2.838933f,0f);
									end = new Vector3(-2.794979f,-4.196264f,0f);
									Vector3 zz = start - end;
									zz = Vector3.Normalize(zz);
									
									pos = pos + zz * 0.5f;
								}
								else
								{
									start = new Vector3(5.714157f,0.1667233f,0f);
									end = new Vector3(8.060957f,1.344068f,0f);
									Vector3 zz = start - end;
									zz = Vector3.Normalize(zz);
									
									pos = pos + zz * 0.5f;
									
								}
								// The shifted position, the value 3, the command and 0.3 seconds
								// are passed to the target's backEffectCs, which was just given
								// the unshifted srcPos.
								gameObj.backEffectCs.InitEffectCs(
									pos,
									3,
									fightCmd,
									0.3f);
							}
						}
					}
				}
			}
			if(flag2 ==1)
			{
				flag2 = 2;
				for(int i = 0 ; i < fightCmd.Targets.Count ; i ++)
				{
					data = (int[])fightCmd.Targets[i];
					DragonVo target = FightManager.SP.Team[data[0]];
					CGameObject2D actObj = CObjectManager.SP.GetObject2D(target.Id);
					PopNumCs popNum = FightManager.SP.battleUICs.CreatePopNum(1);
					Vector3 s_pos = FightManager.SP.getPosByIndex(target.Id);
					// These popups use layer 15, while the passive skills put theirs on layer 9.
					popNum.gameObject.layer = 15;
					
					actObj.AttachObject(popNum.gameObject, new Vector3(-0.5f, -0.2f, 0f),false,false);
					
					if(data[4] < 0)
					{
						popNum.SetHp(""+data[4],new Vector3(0, 1.5f, 0f) + s_pos);  
					}
					else if(data[4] > 0)
					{
						popNum.SetHp("+"+data[4],new Vector3(0, 1.5f, 0f) + s_pos);  
					}
					
					int hp = data[4];
					// data[1] at 0 or less counts as death: bars are zeroed, Death(2) plays for a
					// MasterId of 0 or above and Death(1) for a negative one, and nothing is
					// subtracted from the total.
					if(data[1] <= 0)
					{
						if(actObj.headCs != null)
						{
							actObj.headCs.SetHp(0f , target);
							actObj.headCs.SetPower(data[3] , target.MaxMp);
						}
						
						if(fightCmd.MasterId >= 0)
						{
							actObj.Death(2);
						}
						else
						{
							actObj.Death(1);
						}
						hp = 0;
						EffectManager.SP.DelEffectDic(data[0]);
						// EndBattle can fire inside this loop as soon as isOver is set by a death.
						if(FightManager.SP.isOver)
						{
							FightManager.SP.EndBattle();
						}
					}
					else
					{
						if(actObj.headCs != null)
						{
							actObj.headCs.SetHp(data[1] , target);
							actObj.headCs.SetPower(data[3] , target.MaxMp);							
						}
						// For example, data[4] = -40 with data[1] = 60 subtracts 40 from mnAllHp.
						hp = Math.Abs(data[4]);
					}
					FightManager.SP.mnAllHp -= hp;
					// Target ids above 0 refresh bar 1 against mAllHp; ids of 0 or below refresh
					// bar 2 against eAllHp.
					if(target.Id > 0)
					{
						FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp , FightManager.SP.mAllHp);
					}
					else
					{
						FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp , FightManager.SP.eAllHp);
					}
				}
			}	
		}
		else if(eff.Key.StartsWith("end"))
		{
			// Any end effect's callback sets this, so the first end effect to finish lets the next
			// Breathe end the turn.
			endCount =3;
		}
		
	}
	
	
	
}
