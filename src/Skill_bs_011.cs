/*
 * Plays a second ranged attack in the same effect-chain pattern, then applies its results to the
 * targets. BeforeShot acts only when fightCmd.Active is 1. It queues one bolt (bt_1) and one
 * travelling effect (tp_2) from st_1, a second pair from st_2 when the caster has one, and an
 * end_1 effect at the td_1 point of each target that has an object. Effects report through
 * reCall_1: a bt_ report starts an idle tp_ effect, and a tp_ report starts an idle end effect
 * and, once, applies hit points, power and deaths to every target. An end report sets endCount to
 * 3, which lets Breathe call AfterShot.
 */
using UnityEngine;
using System;

public class Skill_bs_011:BassSkill
{
		float ShotRockon;
		/// <summary>
		/// Holds the last target entry read; index 0 is the team key, 1 the remaining hit points, 3
		/// the power and 4 the signed hit point change.
		/// </summary>
		int[] data;
		/// <summary>
		/// Moves from 0 to 1 when the first end effect starts and from 1 to 2 when results are
		/// applied, so both steps happen once.
		/// </summary>
		int flag2;  
		int endCount;
		public static string NAME = BassSkill.BS_HEAD + "_" + 11;
		public Skill_bs_011(string key,FightCmd cmd = null):base(key,cmd)
		{
			
		}
		
		protected override void BeforeShot()
		{
			// Caster and first target come from FightManager.SP.Team; only the first target
			// decides where the travelling effects land.
			DragonVo attDVo = FightManager.SP.Team[fightCmd.MasterId];
			data = (int[])fightCmd.Targets[0];
			DragonVo beDVo = FightManager.SP.Team[data[0]];
			int resId = 0;
			Vector3 endy = Vector3.zero;
			Vector3 st1=Vector3.zero,st2=Vector3.zero;
			Vector3 end_1 = Vector3.zero;
			Vector3 att=Vector3.zero,atgg=Vector3.zero;
			
			// If the caster object is missing, st1, att and atgg stay at Vector3.zero; oo is set
			// only when an st_2 child exists.
			CGameObject2D g= CObjectManager.SP.GetObject2D(fightCmd.MasterId);
			GameObject oo =null;
			if(g!=null)
			{
				st1=g.GetTransForm().Find("st_1").position;//大
				if(g.GetTransForm().Find("st_2")!=null)//小
				{
					oo=g.GetTransForm().Find("st_2").gameObject;
					st2=g.GetTransForm().Find("st_2").position;
				}
				att=g.Position;
				atgg=g.Position;
			}
			// This is set before the Active check, so for a command with Active other than 1,
			// Breathe can finish on its first call.
			endCount = 3;
			if(fightCmd.Active == 1)
			{//普通攻击，施法者
				BassEffect be;
				if(attDVo.Config.bs_1_resources != null)
				{
					// Index 0 is used for a MasterId of 0 or above, and index 1 for a negative
					// one.
					if(fightCmd.MasterId >= 0)
					{
						resId = (int)attDVo.Config.bs_1_resources[0];
					}else{
						resId = (int)attDVo.Config.bs_1_resources[1];
					}
					// Computed as double and cast back to float for doFormula_002, which combines
					// the two values with fixed tangents to give the bolt's end point endy.
					double hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
					double hasIn2 = FightManager.SP.doFormula_001(st1,26.57f);
					#region debug area
					{
						endy = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),(float)hasIn2,Mathf.Tan(2.6778586f),(float)hasIn1);
					}
					#endregion
					// The loop runs once, and the key is bt_1 whatever i is.
					for(int i=1;i<=1;i++)
					{
						be = new BassEffect("bt_"+1,resId,0,st1,Vector3.zero,50,i*5,true,true,this,
						                     false,endy,true,"Sound_14",10,0, 0.3f);
						EffectManager.SP.AddEffect(be);
						effs.Add(be);//bt_i
					}
					
					//贝塞尔点
					GameObject tgt = FightManager.SP.GetTargetObj(beDVo.Id);
					// The landing point comes from the td_1 child of the object returned by
					// GetTargetObj, and it overwrites atgg, which until now held the caster's
					// position.
					atgg = tgt.gameObject.transform.Find("td_1").position;
					if(fightCmd.MasterId > 0)
					{
						hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
					}else{
						hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
					}
					hasIn2 = FightManager.SP.doFormula_001(atgg,26.57f);
					end_1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),(float)hasIn2,Mathf.Tan(2.6778586f),(float)hasIn1);
					for(int i=1;i<=1;i++)
					{
						// The single tp_2 effect starts at end_1 and ends at atgg.
						be = new BassEffect("tp_"+2,resId,8,end_1,Vector3.zero,50,15,true,true,this,
						                     false,atgg,true,null,10,0, 0.05f);
						EffectManager.SP.AddEffect(be);
						effs.Add(be);//tp_i
					}
					
					// The second pair starts at st2, and its landing point is atgg moved by (0.3,
					// 0.3); this shifted atgg is what the code below sees.
					if(oo != null)
					{
						if(fightCmd.MasterId >= 0)
						{
							resId = (int)attDVo.Config.bs_1_resources[0];
						}else{
							resId = (int)attDVo.Config.bs_1_resources[1];
						}
						//小
						hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
						hasIn2 = FightManager.SP.doFormula_001(st2,26.57f);
						endy = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),(float)hasIn2,Mathf.Tan(2.6778586f),(float)hasIn1);
						
						for(int i=1;i<=1;i++)
						{
							be = new BassEffect("bt_"+1,resId,0,st2,Vector3.zero,50,i*5,true,true,this,
							                             false,endy,true,null,10,0, 0.3f);
							EffectManager.SP.AddEffect(be);
							effs.Add(be);//bt_i
						}
						
						Vector3 end_2 = Vector3.zero;
						//贝塞尔点
						atgg = atgg + new Vector3(0.3f,0.3f,0);
						if(fightCmd.MasterId > 0)
						{
							hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
						}else{
							hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
						}
						hasIn2 = FightManager.SP.doFormula_001(atgg,26.57f);
						end_2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),(float)hasIn2,Mathf.Tan(2.6778586f),(float)hasIn1);
						for(int i=1;i<=1;i++)
						{
							be = new BassEffect("tp_"+2,resId,8,end_2,Vector3.zero,50,15,true,true,this,
							             false,atgg,true,null,10,0, 0.05f);
							EffectManager.SP.AddEffect(be);
							effs.Add(be);//tp_i
						}
					}
				}
				
				// Reset before any callback, so the first tp_ report that starts an end effect
				// sets up the back effect and the result pass.
				flag2 = 0;

				if(attDVo.Config.bs_2_resources != null)
				{
					// Breathe waits for 3. endCount stays 3 without bs_2 resources; here it
					// becomes 3 again only when an end effect reports back.
					endCount = 1;
					if(fightCmd.MasterId > 0)
					{
						resId = (int)attDVo.Config.bs_2_resources[0];
						atgg -= new Vector3(1,1,-1);
					}else{
						resId = (int)attDVo.Config.bs_2_resources[1];
					}
					// One end_1 effect is created per target that has an object, each at that
					// target's own td_1 point; targets without an object get none.
					for(int i=0;i<fightCmd.Targets.Count;i++)
					{
						data = (int[])fightCmd.Targets[i];
						DragonVo befDVo = FightManager.SP.Team[data[0]];
						CGameObject2D temp = CObjectManager.SP.GetObject2D(befDVo.Id);
						if(temp != null)
						{
							Vector3 tdd = temp.GetTransForm().Find("td_1").position;
							be = new BassEffect("end_1",resId,8,tdd,Vector3.zero,50,0,true,false,this,
							                               false,tdd, true, "Sound_13",10,0, 0.3f);
							EffectManager.SP.AddEffect(be);
							effs.Add(be);
						}
					}
				}
				
			}
			
			// Loading starts only after all effects are registered.
			LoadManager.SP.StartLoad();
			DoShot();
		}
		
		protected override void DoShot()
		{
			base.DoShot();
		}
		
		protected override void AfterShot()
		{
			FightManager.SP.OnDoFight(true,fightCmd);
		}
		
		
		
		/// <summary>
		/// Once endCount is 3, sets state to 0 and calls AfterShot, which passes the command to
		/// FightManager.SP.OnDoFight.
		/// </summary>
		public override void Breathe ()
		{
			if(endCount == 3)
			{
				state = 0;
				AfterShot();
			}
		}
		
		public override void reCall_1 (BassEffect eff)
		{
			// A finished bolt starts the first tp_ effect in effs that is not playing, scanning in
			// the order the effects were added.
			if(eff.Key.StartsWith("bt_"))
			{
				for(int i=0;i<effs.Count;i++)
				{
					BassEffect ee = effs[i];
					
					if(ee.Key.StartsWith("tp_")&&ee.State() != EEffectState.enum_State_Playing)
					{
						ee.Play();
						break;
					}
				}
				
				
			}else if(eff.Key.StartsWith("tp_"))
			{
				// Each tp_ report starts at most one end effect that is not already playing.
				FightManager.SP.PlayFightMeanwhile();
				for(int i=0;i<effs.Count;i++)
				{
					BassEffect ee = effs[i];
					if(ee.Key.StartsWith("end")&&ee.State() != EEffectState.enum_State_Playing)
					{
						ee.Play();
						// Only the first end effect to start sets up the back effect, on the first
						// target only.
						if(flag2 == 0)
						{
							flag2 = 1;
							data = (int[])fightCmd.Targets[0];
							DragonVo tmpNetVo = FightManager.SP.Team[data[0]];
							CGameObject2D temp = CObjectManager.SP.GetObject2D(tmpNetVo.Id);
							if(temp != null)
							{
								Vector3 srcV3 = temp.Position;
								temp.backEffectCs.srcPos = srcV3;
								temp.backEffectCs.start = true;
								// The start point is pushed 0.5 units along the unit direction
								// from c2 to c1, and each caster side uses its own pair of points.
								if(fightCmd.MasterId >= 0)
								{
									Vector3 c1 = new Vector3(-0*0- 0.4214766f, -2.838933f,0);
									Vector3 c2 = new Vector3(-2.794979f, -4.196264f,0);
									Vector3 ditance = c1 - c2;
									ditance = Vector3.Normalize(ditance);
									srcV3 += ditance * 0.5f;
								}else{
									Vector3 c1 = new Vector3(5.714157f, 0.1667233f,0);
									Vector3 c2 = new Vector3(8.060957f, 1.344068f,0);
									Vector3 ditance = c1 - c2;
									ditance = Vector3.Normalize(ditance);
									srcV3 += ditance * 0.5f;
								}
								temp.backEffectCs.InitEffectCs(srcV3, 3f,fightCmd,0.3f);
							}
						}
						
						break;
					}
				}
				
				// Results are applied once, on the tp_ report that first started an end effect;
				// without any end effect flag2 stays 0 and this pass never runs.
				if(flag2 == 1)
				{
					flag2 = 2;
					for(int i=0;i<fightCmd.Targets.Count;i++)
					{
						data = (int[])fightCmd.Targets[i];
						DragonVo tmpNetVo = FightManager.SP.Team[data[0]];
						CGameObject2D temp = CObjectManager.SP.GetObject2D(tmpNetVo.Id);
						PopNumCs tmpCs = FightManager.SP.battleUICs.CreatePopNum(1);
						Vector3 pos = FightManager.SP.getPosByIndex(tmpNetVo.Id);
						tmpCs.gameObject.layer = 15;
						temp.AttachObject(tmpCs.gameObject,new Vector3(-0.5f,-0.2f,0));
						// A change of -80 shows "-80", 40 shows "+40" and 0 shows nothing; the
						// text sits at (0, 1.5) above the target's position for either side.
						if(data[4] < 0)
						{
							tmpCs.SetHp(""+data[4],new Vector3(0f ,1.5f,0) + pos);
						}else if(data[4] > 0)
						{
							tmpCs.SetHp("+"+data[4],new Vector3(0f ,1.5f,0) + pos);
						}
						// A dead target adds nothing to the total change; a living one with a
						// data[4] of -80 lowers mnAllHp by 80.
						int tmpInt = data[4];
						// A dead target's bar is set to 0, it plays Death(2) when the caster key
						// is 0 or above and Death(1) otherwise, and its effects are removed; the
						// battle ends if FightManager reports it over.
						if(data[1] <= 0)//dead
						{//死亡
							if(temp.headCs!=null)
							{
								temp.headCs.SetHp(0,tmpNetVo);
								temp.headCs.SetPower(data[3],tmpNetVo.MaxMp);
							}
							if(fightCmd.MasterId >= 0)
							{
								temp.Death(2);
							}else{
								temp.Death(1);
							}
							tmpInt = 0;
							EffectManager.SP.DelEffectDic(data[0]);
							if(FightManager.SP.isOver)
							{
								FightManager.SP.EndBattle();
							}
						}else{
							if(temp.headCs!=null)
							{
								temp.headCs.SetHp(data[1],tmpNetVo);
								temp.headCs.SetPower(data[3],tmpNetVo.MaxMp);
							}
							tmpInt = -data[4];
						}
						FightManager.SP.mnAllHp -= tmpInt;
						// Positive target keys update bar 1 against mAllHp, and other keys update
						// bar 2 against eAllHp.
						if(tmpNetVo.Id > 0)
						{
							FightManager.SP.battleUICs.changeAllHp(1,FightManager.SP.mnAllHp,FightManager.SP.mAllHp);
						}else{
							FightManager.SP.battleUICs.changeAllHp(2,FightManager.SP.mnAllHp,FightManager.SP.eAllHp);
						}
					}
				}
			}
			// The only callback that sets endCount to 3, which lets Breathe call AfterShot.
			if(eff.Key.StartsWith("end"))
			{
				endCount = 3;
			}
		}
}
