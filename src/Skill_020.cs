/*
 * Runs one magic skill as a chain of effects with four projectiles and four impacts. BeforeShot
 * creates bt_ effects from the st_1 and st_2 points, tp_1 and tp_2 aimed at td_1, tp_3 and tp_4 at
 * a matching second point, and an end effect. It registers them with EffectManager.SP and effs,
 * then loads and calls DoShot. reCall_1 plays the next tp_ that is not playing each time a bt_
 * finishes. When tp_4 finishes it plays the end effect, starts the back effect on the first target
 * and applies HP results to every target. A finished end effect sets count to 3, which Breathe
 * turns into AfterShot and OnDoFight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skill_020: BassSkill
{
	private float ShotRockon; // 轮萤计时器
	private int[] data;       // 数据
	/// <summary>
	/// Step guard for reCall_1: reset to 0 in BeforeShot, 1 once the back effect starts, 2 after
	/// the HP pass, so results are applied once per shot.
	/// </summary>
	private int flag2;

	private GameObject myGameObject;
	private GameObject targetGameObject;
	/// <summary>
	/// Breathe acts only when this is 3. BeforeShot sets it to 3 at once when no bs_2_resources end
	/// effect exists, otherwise to 8 until the end effect finishes.
	/// </summary>
	private int count;
	
	public Skill_020(String key, FightCmd cmd = null): base(key,cmd)
	{
		
	}
	
	/// <summary>
	/// Registry name built from BS_HEAD and the number, giving BS_HEAD followed by "_20".
	/// </summary>
	public static String NAME = BS_HEAD + "_" + 20;
	
	// 1. 播放特效
	protected override void BeforeShot()
    {
		DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
		myGameObject = FightManager.SP.GetTargetObj (dragon.cgameobjid);
		data = (int[])fightCmd.Targets[0];
		DragonVo targetDragon = FightManager.SP.Team[data[0]];
		targetGameObject = FightManager.SP.GetTargetObj (targetDragon.cgameobjid);
		

		Int32 resCode = 0;
		Vector3 vSpeed = Vector3.zero;
		Vector3 shotPos2 = Vector3.zero;
		Vector3 shotPos1 = Vector3.zero;
		Vector3 targetPos1 = Vector3.zero;
		Vector3 targetPos2 = Vector3.zero;
		Vector3 startPos = Vector3.zero;
		Vector3 endPos = Vector3.zero;
		// Logs the caster's Resource_code each time the skill starts.
		Debug.Log ("resource_code" + dragon.Config.Resource_code);


		// Only the magic command builds effects; any other Active value goes straight to StartLoad
		// and DoShot.
		if(fightCmd.Active == (int)EAction.enum_Magic_001)//技巧
		{
			if (dragon.Config.bs_resources != null) 
			{
				if(fightCmd.MasterId >= 0)
				{
					resCode = (int)dragon.Config.bs_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.bs_resources[1];
				}
			}
            shotPos1 = FightManager.SP.GetTargetObj(dragon.cgameobjid).transform.FindChild("st_1").position;
            shotPos2 = FightManager.SP.GetTargetObj(dragon.cgameobjid).transform.FindChild("st_2").position;
			if (dragon.Config.bs_1_resources != null) 
			{
				// Tests > 0 while the start and end resources test >= 0, so MasterId 0 takes index
				// 1 here but index 0 there.
				if(fightCmd.MasterId > 0)
				{
					resCode = (int)dragon.Config.bs_1_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.bs_1_resources[1];
				}
				float angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec, 153.43f));
                float angle2 = (FightManager.SP.doFormula_001(shotPos1, 26.57f));
				vSpeed = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2, Mathf.Tan(2.6778586f), angle1));
				// Two effects from st_1, keys bt_1 and bt_2, with 15 and 20 from 10 + i * 5.
				for (Int32 i = 1; i <= 2; i++) 
				{
					List<Vector3> list = new List<Vector3>();
                    BassEffect eff = new BassEffect("bt_" + i, resCode, (Int32)EServerEffectType.enum_none, shotPos1, startPos, 1, 10 + i * 5, false, true, this, true, vSpeed, true, "Sound_12", 10, 0, 0.2f);
					EffectManager.SP.AddEffect(eff);
					effs.Add (eff);
				}

				Vector3 vSpeed2 = Vector3.zero;
				targetPos1 = targetGameObject.transform.FindChild("td_1").position;
				flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    angle1 = (FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1.0f, 0.3f), 153.43f));
                }
                else
                {
                    angle1 = (FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1.0f, 0.3f), 153.43f));
                }
				angle2 = (FightManager.SP.doFormula_001 (targetPos1, 26.57f));
				vSpeed2 = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2 , Mathf.Tan(2.6778586f), angle1));
				for (Int32 i = 1; i <= 2; i++) 
				{
					List<Vector3> list = new List<Vector3>();
					// tp_1 and tp_2 both end at td_1 and get 55 and 60 from 50 + i * 5.
					BassEffect eff = new BassEffect("tp_" + i, resCode, (Int32)EServerEffectType.enum_up, vSpeed2, Vector3.zero, 1, 50 + i * 5, false, true, this, true, targetPos1, true, null, 10, 0, 0.1f);
					EffectManager.SP.AddEffect(eff);
					effs.Add(eff);
				}

				// resCode is picked again from bs_1_resources by the same test, so the st_2
				// effects use the same code as the st_1 effects.
				if(fightCmd.MasterId > 0)
				{
					resCode = (int)dragon.Config.bs_1_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.bs_1_resources[1];
				}
				angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec, 153.43f));
                angle2 = (FightManager.SP.doFormula_001(shotPos2, 26.57f));
				vSpeed = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2, Mathf.Tan(2.6778586f), angle1));
				for (Int32 i = 1; i <= 2; i++) 
				{
					List<Vector3> list = new List<Vector3>();
                    // The st_2 pair reuses the keys bt_1 and bt_2; reCall_1 looks only at the bt_
                    // prefix, so each of the four finishing starts the next tp_ that is not
                    // playing.
                    BassEffect eff = new BassEffect("bt_" + i, resCode, (Int32)EServerEffectType.enum_none, shotPos2, startPos, 1, 10 + i * 5, false, true, this, true, vSpeed, true, null, 10, 0, 0.2f);
					EffectManager.SP.AddEffect(eff);
					effs.Add (eff);
				}
				vSpeed2 = Vector3.zero;
				// The second target point keeps the spacing of st_1 and st_2. With st_1 at (0, 0,
				// 0), st_2 at (0.2, 0.5, 0) and td_1 at (3, 1, 0), it is (3.2, 1.5, 0).
				targetPos2 = targetPos1 + (shotPos2 - shotPos1);
				flag2 = 0;
				if (fightCmd.MasterId > 0)
				{
					angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec + new Vector2(1.0f,0.3f), 153.43f));
				}
				else 
				{
					angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec - new Vector2(1.0f,0.3f), 153.43f));
				}
				angle2 = (FightManager.SP.doFormula_001 (targetPos2, 26.57f));
				vSpeed2 = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2 , Mathf.Tan(2.6778586f), angle1));
				for (Int32 i = 3; i <= 4; i++) 
				{
					List<Vector3> list = new List<Vector3>();
					// For i = 3 and 4, 50 + (i - 2) * 5 gives 55 and 60, matching tp_1 and tp_2;
					// tp_4 is the key reCall_1 treats as the last impact.
					BassEffect eff = new BassEffect("tp_" + i, resCode, (Int32)EServerEffectType.enum_up, vSpeed2, Vector3.zero, 1, 50 + (i-2) * 5, false, true, this, true, targetPos2, true, null, 10, 0, 0.1f);
					EffectManager.SP.AddEffect(eff);
					effs.Add(eff);
				}
			}

			count = dragon.Config.bs_2_resources != null ? 8 : 3;
			if (dragon.Config.bs_2_resources != null) 
			{
				if(fightCmd.MasterId >= 0)
				{
					resCode = (int)dragon.Config.bs_2_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.bs_2_resources[1];
				}
				// end_1 is placed at td_1 and is played from reCall_1 when tp_4 finishes.
				BassEffect eff = new BassEffect("end_1", resCode, (Int32)EServerEffectType.enum_up, targetPos1, startPos, 80, 0, true, false, this, false, targetPos1, true, "Sound_13", 10, 0, 0.3f);
				EffectManager.SP.AddEffect(eff);
				effs.Add(eff);
			}
		}
		LoadManager.SP.StartLoad ();
		DoShot ();
	}
	
	// 2. 修改状态
	protected override void DoShot()
	{
		base.DoShot ();
	}
	
	// 3. 实际行攻击举行
	protected override void AfterShot () 
	{
        FightManager.SP.OnDoFight(true, fightCmd);

	}
	

	public override void Breathe()
	{
		// Breathe is the only path here to AfterShot, and it acts only on the value 3.
		if(count == 3)
		{
			state = 0;
			AfterShot ();
		}
        
	}
	

	public override void reCall_1(BassEffect eff)
	{
		// Branches are tested in order bt_, tp_4, end; tp_1 to tp_3 finishing match none of them
		// and do nothing.
		if (eff.Key.StartsWith ("bt_")) 
		{
			for (int i = 0; i < effs.Count; i++) 
			{
				BassEffect tf = effs [i];
				if (tf.Key.StartsWith ("tp_") && tf.State () != EEffectState.enum_State_Playing) 
				{
					tf.Play ();
					break;
				}
				
			}
		}
		else if(eff.Key.StartsWith("tp_4"))
		{
			FightManager.SP.PlayFightMeanwhile();
			for(Int32 i = 0; i < effs.Count; i++)
			{
				BassEffect tf = effs[i];
				if(tf.Key.StartsWith("end") && tf.State() != EEffectState.enum_State_Playing )
				{
					tf.Play();
					// Only this branch moves flag2 from 0 to 1, so the back effect and HP pass
					// need an end effect found and started in this call.
					if(flag2 == 0)
					{
						flag2 = 1;
                        data = (int[])fightCmd.Targets[0];
                        DragonVo dv = FightManager.SP.Team[data[0]];
                        CGameObject2D obj = CObjectManager.SP.GetObject2D(dv.Id);
						if(obj != null)
						{
                            Vector3 tpos = obj.Position;
                            obj.backEffectCs.srcPos = tpos;
                            obj.backEffectCs.start = true;
                            // The vector pairs only give a direction; the target's position moves
                            // 0.5 units along it, chosen by the caster's MasterId sign.
                            if (fightCmd.MasterId >= 0)
                            {
                                Vector3 shotPos1 = new Vector3(-0.4214766f, -2.838933f, 0f);
                                Vector3 targetPos1 = new Vector3(-2.794979f, -4.196264f, 0f);
                                tpos += (shotPos1 - targetPos1).normalized * 0.5f;
                            }
                            else
                            {
                                Vector3 shotPos1 = new Vector3(5.714157f, 0.1667233f, 0f);
                                Vector3 targetPos1 = new Vector3(8.060957f, 1.344068f, 0f);
                                tpos += (shotPos1 - targetPos1).normalized * 0.5f;
                            }
                            obj.backEffectCs.InitEffectCs(tpos, 3f, fightCmd, 0.3f);
						}
					}
					break;
				}
			}
			if(flag2 == 1)
			{
				flag2 = 2;
				// Each entry in Targets gets its own popup and HP update.
				for(Int32 i = 0; i < fightCmd.Targets.Count; i++)
				{
					data = (int[])fightCmd.Targets[i];
					DragonVo dv = FightManager.SP.Team[data[0]];
					CGameObject2D obj = CObjectManager.SP.GetObject2D(dv.Id);
					PopNumCs nm = FightManager.SP.battleUICs.CreatePopNum(1);
					// Looked up once per target and used by both popup texts.
					Vector3 pos1 = FightManager.SP.getPosByIndex(dv.Id);
					nm.gameObject.layer = 15;
					if(obj != null)
						obj.AttachObject(nm.gameObject, new Vector3(-0.5f, -0.2f, 0f));
					// -80 shows as "-80", +50 as "+50", and zero shows no text.
					if(data[4] < 0)
					{
						nm.SetHp(""+data[4], new Vector3(0, 1.5f, 0) + pos1);
					}
					else if(data[4] >0)
					{
						nm.SetHp("+"+data[4], new Vector3(0, 1.5f, 0) + pos1);
					}
					
					Int32 objValue = data[4];
					// data[1] at or below zero takes the defeat path. The head bar goes to 0, and
					// death faces left for MasterId >= 0, otherwise right. Effects for data[0] are
					// removed, and EndBattle runs when isOver is set.
					if(data[1] <= 0)
					{
						if(obj != null && obj.headCs != null)
						{
							obj.headCs.SetHp(0.0f, dv);
							obj.headCs.SetPower(data[3], dv.MaxMp);
						}
                        if (obj != null && fightCmd.MasterId >= 0) obj.Death((Int32)EDirType.enum_DirLeft);
                        else if (obj != null) obj.Death((Int32)EDirType.enum_DirRight);
						objValue = 0;
                        EffectManager.SP.DelEffectDic(data[0]);
						if(FightManager.SP.isOver)
						{
							FightManager.SP.EndBattle();
						}
					}
					else
					{
						if(obj != null && obj.headCs != null)
						{
							obj.headCs.SetHp(data[1], dv);
							obj.headCs.SetPower(data[3], dv.MaxMp);
						}
						objValue = -data[4];
					}
					// A surviving target subtracts -data[4]: data[4] = 50 with data[1] = 400 gives
					// objValue -50 and raises mnAllHp by 50. A defeated target leaves it
					// unchanged.
					FightManager.SP.mnAllHp -= objValue;
					// The target's Id sign picks bar 1 against mAllHp or bar 2 against eAllHp.
					if(dv.Id > 0)
						FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
					else
						FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
				}
			}
        }
        else if (eff.Key.StartsWith("end"))
        {
            // This is the value Breathe waits for.
            count = 3;
        }

	}


}
