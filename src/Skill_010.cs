/*
 * Plays a ranged attack as a chain of effects, then applies its results to the targets once the
 * chain lands. BeforeShot acts only when fightCmd.Active is 0. It queues start flashes at the
 * caster's st_1 and st_2 points, bolt effects (keys bt_) from those points, travelling effects
 * (tp_) that end at the first target's td_1 point, and one end_1 effect, then starts loading and
 * calls DoShot. Effects report back through reCall_1: a bt_ report plays an unstarted tp_ effect,
 * and a tp_ report plays an unstarted end effect and, once, applies hit points, power and deaths
 * to every target. An end report sets count to 3, after which Breathe clears state and AfterShot
 * hands the command back to FightManager.
 */
using UnityEngine;
using System;

public class Skill_010:BassSkill
{
		float ShotRockon;
		/// <summary>
		/// Holds the last target entry read from fightCmd.Targets; each entry is an int array with
		/// the team key at index 0, remaining hit points at 1, power at 3 and the signed hit point
		/// change at 4.
		/// </summary>
		int[] data;
		/// <summary>
		/// Steps through 0, 1 and 2 in reCall_1: 0 until the first end effect starts, 1 for the
		/// single pass that applies results, then 2 so that pass does not run again.
		/// </summary>
		int flag2;  
		int count;
		public static string NAME = BassSkill.PT_HEAD + "_" + 10;
		public Skill_010(string key,FightCmd cmd = null):base(key,cmd)
		{
		}

		protected override void BeforeShot()
		{
			// Caster and first target are looked up in FightManager.SP.Team by key; the sign of
			// MasterId also picks resource indexes, death types and screen offsets below.
			DragonVo attDVo = FightManager.SP.Team[fightCmd.MasterId];
			data = (int[])fightCmd.Targets[0];
			DragonVo beDVo = FightManager.SP.Team[data[0]];
			int resId = 0;
			Vector3 endy = Vector3.zero;
			GameObject oo =null;
			Vector3 mPos=Vector3.zero;
			Vector3 st1=Vector3.zero,st2=Vector3.zero;
			Vector3 td1=Vector3.zero,td2=Vector3.zero;

			// Anchor points stay at Vector3.zero when the caster object is missing; st_2 is
			// optional, and oo is set only when it exists, so the second bolt set is built only
			// for such casters.
			CGameObject2D g= CObjectManager.SP.GetObject2D(fightCmd.MasterId);
			if(g!=null)
			{
				mPos=g.Position;
				st1=g.GetTransForm().Find("st_1").position;//大
				if(g.GetTransForm().Find("st_2")!=null)//小
				{
					oo=g.GetTransForm().Find("st_2").gameObject;
					st2=g.GetTransForm().Find("st_2").position;
				}
			}
			
			// With any other Active value no effects are added here, and the method goes straight
			// to loading and DoShot.
			if(fightCmd.Active == 0)
			{//普通攻击，施法者
				BassEffect be;
				if(attDVo.Config.pt_resources != null)
				{
					// Resource arrays hold two ids: index 0 when MasterId is 0 or above, index 1
					// when it is negative.
					if(fightCmd.MasterId>=0)
					{
						resId = (int)attDVo.Config.pt_resources[0];
					}else{
						resId = (int)attDVo.Config.pt_resources[1];
					}
					be = new BassEffect("start_1",resId,8,st1,Vector3.zero,50,10,true,true,this,false,Vector3.zero,false,"Sound_10",10,0,0.3f);
					EffectManager.SP.AddEffect(be);
					effs.Add(be);//st_1

					// Without an st_2 point, the second start flash falls back to st1, so both
					// flashes play at the same place.
					if(st2 == Vector3.zero)
					{
						st2 = st1;
					}
					be = new BassEffect("start_2",resId,8,st2,Vector3.zero,50,10,true,true,this,false,Vector3.zero,false,"Sound_10",10,0,0.3f);
					EffectManager.SP.AddEffect(be);
					effs.Add(be);//st_2
					
				}
				
				if(attDVo.Config.pt_1_resources != null)
				{
					// Here only a MasterId above 0 picks index 0, so a MasterId of 0 takes index
					// 1.
					if(fightCmd.MasterId>0)
					{
						resId = (int)attDVo.Config.pt_1_resources[0];
					}else{
						resId = (int)attDVo.Config.pt_1_resources[1];
					}
					// The bolt end point endy comes from doFormula_001 applied to
					// FightManager.SP.vec and to st1, combined by doFormula_002 with two fixed
					// tangents.
					float hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
					float hasIn2 = FightManager.SP.doFormula_001(st1,26.57f);
					endy = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),hasIn2,Mathf.Tan(2.6778586f),hasIn1);
					// Four bolts share resId and start at st1; the argument i*5 gives them 5, 10,
					// 15 and 20.
					for(int i=1;i<=4;i++)
					{
						be = new BassEffect("bt_"+i,resId,0,st1,Vector3.zero,1,i*5,false,true,this,true,endy,false,null,10,0, 0.3f);
						EffectManager.SP.AddEffect(be);
						effs.Add(be);//bt_i
					}

					Vector3 end_1 = Vector3.zero;
					// The travelling effects aim at the first target's td_1 point; td1 is reused
					// later as the end effect's position.
					CGameObject2D target = CObjectManager.SP.GetObject2D(beDVo.Id);
					td1 = target.GetTransForm().Find("td_1").position;
					//贝塞尔点
					flag2 = 0;
					// The vector is moved by (1, 0.3) before the same formula pair gives end_1:
					// added for a positive MasterId and subtracted otherwise.
					if(fightCmd.MasterId > 0)
					{
						hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1,0.3f),153.43f);
					}else{
						hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1,0.3f),153.43f);
					}
					hasIn2 = FightManager.SP.doFormula_001(td1,26.57f);
					end_1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),hasIn2,Mathf.Tan(2.6778586f),hasIn1);
					// Each tp_ effect starts at end_1 and ends at td1; (i+8)*5 gives 45, 50, 55
					// and 60.
					for(int i=1;i<=4;i++)
					{
						be = new BassEffect("tp_"+i,resId,8,end_1,Vector3.zero,1,(i+8)*5,false,true,this,true,td1,true,null,10,0, 0.05f);
						EffectManager.SP.AddEffect(be);
						effs.Add(be);//tp_i
					}

					// The second set repeats the first from st2 and lands at td2, which is td1
					// offset by (0.3, 0.8).
					if(oo != null)
					{
						if(fightCmd.MasterId > 0)
						{
							resId = (int)attDVo.Config.pt_1_resources[0];
						}else{
							resId = (int)attDVo.Config.pt_1_resources[1];
						}
						//小
						hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec,153.43f);
						hasIn2 = FightManager.SP.doFormula_001(st2,26.57f);
						endy = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),hasIn2,Mathf.Tan(2.6778586f),hasIn1);
						
						for(int i=1;i<=4;i++)
						{
							be = new BassEffect("bt_"+i,resId,0,st2,Vector3.zero,1,i*5,false,true,this,true,endy,false,null,10,0, 0.3f);
							EffectManager.SP.AddEffect(be);
							effs.Add(be);//bt_i
						}
						
						Vector3 end_2 = Vector3.zero;
						//贝塞尔点
						td2 = td1 + new Vector3(0.3f,0.8f,0);
						flag2 = 0;
						if(fightCmd.MasterId > 0)
						{
							hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1,0.3f),153.43f);
						}else{
							hasIn1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1,0.3f),153.43f);
						}
						hasIn2 = FightManager.SP.doFormula_001(td2,26.57f);
						end_2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),hasIn2,Mathf.Tan(2.6778586f),hasIn1);
						for(int i=1;i<=4;i++)
						{
							be = new BassEffect("tp_"+i,resId,8,end_2,Vector3.zero,1,(i+8)*5,false,true,this,true,td2,true,null,10,0, 0.05f);
							EffectManager.SP.AddEffect(be);
							effs.Add(be);//tp_i
						}
					}
				}
				// Breathe finishes only at count 3, which an end effect's callback sets; without
				// pt_2_resources there is none, so count starts at 3.
				count =  attDVo.Config.pt_2_resources != null ? 8 : 3;
				if(attDVo.Config.pt_2_resources != null)
				{
					if(fightCmd.MasterId >= 0)
					{
						resId = (int)attDVo.Config.pt_2_resources[0];
					}else{
						resId = (int)attDVo.Config.pt_2_resources[1];
					}
					// The end effect sits at td1, which is still Vector3.zero when pt_1_resources
					// is null; reCall_1 plays it after a tp_ report.
					be = new BassEffect("end_1",resId,8,td1,Vector3.zero,50,0,true,false,this,false,td1,true,"Sound_13",10,0,0.3f);
					EffectManager.SP.AddEffect(be);
					effs.Add(be);
				}
				
			}
			    
			// Loading starts only after every effect has been registered in both effs and
			// EffectManager.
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
		/// Once count is 3, sets state to 0 and calls AfterShot, which passes the command to
		/// FightManager.SP.OnDoFight.
		/// </summary>
		public override void Breathe ()
		{
			if(count == 3)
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
						// Only the first end effect to start sets up the back effect, and only on
						// the first target.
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
				
				// Results are applied once, on the same tp_ report that first started an end
				// effect; if no end effect was found, flag2 stays 0 and no results are applied.
				if(flag2 == 1)
				{
					flag2 = 2;
					for(int i=0;i<fightCmd.Targets.Count;i++)
					{
						data = (int[])fightCmd.Targets[i];
						DragonVo tmpNetVo = FightManager.SP.Team[data[0]];
						CGameObject2D temp = CObjectManager.SP.GetObject2D(tmpNetVo.Id);
						// Each target gets a pop-up number, attached to its object when that
						// object exists.
						PopNumCs tmpCs = FightManager.SP.battleUICs.CreatePopNum(1);
						Vector3 pos = FightManager.SP.getPosByIndex(tmpNetVo.Id);
						tmpCs.gameObject.layer = 15;
						if(temp != null)
							temp.AttachObject(tmpCs.gameObject,new Vector3(-0.5f,-0.2f,0));
						// A data[4] of -120 shows "-120", 35 shows "+35" and 0 shows no text; the
						// x offset is 0 for a positive MasterId and 0.5 otherwise.
						if(data[4] < 0)
						{
							if(fightCmd.MasterId > 0)
							{
								tmpCs.SetHp(""+data[4],new Vector3(0f ,1.5f,0) + pos);
							}else{
								tmpCs.SetHp(""+data[4],new Vector3(0.5f ,1.5f,0) + pos);
							}
						}else if(data[4] > 0)
						{
							if(fightCmd.MasterId > 0)
							{
								tmpCs.SetHp("+"+data[4],new Vector3(0f ,1.5f,0) + pos);
							}else{
								tmpCs.SetHp("+"+data[4],new Vector3(0.5f ,1.5f,0) + pos);
							}
						}
						// A dead target subtracts nothing from the total; a living one subtracts
						// -data[4], e.g. -120 lowers mnAllHp by 120.
						int tmpInt = data[4];
						// A dead target's bar is set to 0, it plays Death(2) when the caster key
						// is 0 or above and Death(1) otherwise, and its effects are removed; the
						// battle ends if FightManager reports it over.
						if(data[1] <= 0)//dead
						{//死亡
							if(temp != null && temp.headCs!=null)
							{
								temp.headCs.SetHp(0,tmpNetVo);
								temp.headCs.SetPower(data[3],tmpNetVo.MaxMp);
							}
							if(temp != null && fightCmd.MasterId >= 0)
							{
								temp.Death(2);
							}else if(temp != null){
								temp.Death(1);
							}
							tmpInt = 0;
							EffectManager.SP.DelEffectDic(data[0]);
							if(FightManager.SP.isOver)
							{
								FightManager.SP.EndBattle();
							}
						}else{
							if(temp != null && temp.headCs!=null)
							{
								temp.headCs.SetHp(data[1],tmpNetVo);
								temp.headCs.SetPower(data[3],tmpNetVo.MaxMp);
							}
							tmpInt = -data[4];
						}
						FightManager.SP.mnAllHp -= tmpInt;
						// Positive target keys update bar 1 against mAllHp, and other keys update
						// bar 2 against eAllHp; both use the single mnAllHp total.
						if(tmpNetVo.Id > 0)
						{
							FightManager.SP.battleUICs.changeAllHp(1,FightManager.SP.mnAllHp,FightManager.SP.mAllHp);
						}else{
							FightManager.SP.battleUICs.changeAllHp(2,FightManager.SP.mnAllHp,FightManager.SP.eAllHp);
						}
					}
				}
			}
			if(eff.Key.StartsWith("end"))
			{
				count = 3;
			}
		}
}
