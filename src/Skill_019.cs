/*
 * Runs one physical-attack skill as a chain of effects. BeforeShot builds the effects up front,
 * registers each one with EffectManager.SP and the inherited effs list, then starts loading and
 * calls DoShot. Finished effects arrive in reCall_1, which moves the chain on by key prefix. A
 * finished bt_ plays the next tp_ that is not playing. A finished tp_2 plays the end effect,
 * starts the back effect on the first target and applies HP results to every target. A finished
 * end effect sets count to 3, which Breathe turns into AfterShot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skill_019: BassSkill
{
	private float ShotRockon; // 轮萤计时器
	/// <summary>
	/// Holds one entry of fightCmd.Targets; reCall_1 reuses it inside its target loop, so after the
	/// HP pass it holds the last target's entry.
	/// </summary>
	private int[] data;       // 数据
	/// <summary>
	/// Step guard for reCall_1: BeforeShot resets it to 0, starting the back effect moves it to 1,
	/// and the HP pass moves it to 2, so target results are applied once per shot.
	/// </summary>
	private int flag2;
    private GameObject myGameObject;
	private GameObject targetGameObject;
	private int count;
	public Skill_019(String key, FightCmd cmd = null): base(key,cmd)
    {

    }
	
    /// <summary>
    /// Registry name built from PT_HEAD and the number, giving PT_HEAD followed by "_19".
    /// </summary>
    public static String NAME = PT_HEAD + "_" + 19;

	// 1. 播放特效
	protected override void BeforeShot()
    {
		// The caster is looked up in Team by MasterId and the first target by data[0]; both scene
		// objects are found through each unit's cgameobjid.
		DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
		myGameObject = FightManager.SP.GetTargetObj(dragon.cgameobjid);
        // AddComponent attaches a new BossAnimationController on every run of BeforeShot and
        // starts its attack animation at once.
        myGameObject.AddComponent<BossAnimationController>().PlayAttackAnim(0f);
		data = (int[])fightCmd.Targets[0];
		DragonVo targetDragon = FightManager.SP.Team[data[0]];
		targetGameObject = FightManager.SP.GetTargetObj(targetDragon.cgameobjid);

		Int32 resCode = 0;
		Vector3 vSpeed = Vector3.zero;
		Vector3 shotPos2 = Vector3.zero;
		Vector3 shotPos1 = Vector3.zero;
		Vector3 targetPos1 = Vector3.zero;
		Vector3 targetPos2 = Vector3.zero;
		Vector3 startPos = Vector3.zero;
		Vector3 endPos = Vector3.zero;


		// Only the physical-attack command builds effects; for any other Active value the method
		// goes straight to StartLoad and DoShot.
		if(fightCmd.Active == (int)EAction.enum_Physics_001)//物攻
		{
			if (dragon.Config.pt_resources != null) 
			{
				// The caster's MasterId sign picks the resource column. Here 0 and above take
				// index 0, while the bt_ and tp_ blocks below test > 0, so MasterId 0 takes index
				// 0 for start and end effects but index 1 for the bt_ and tp_ effects.
				if(fightCmd.MasterId >= 0)
				{
					resCode = (int)dragon.Config.pt_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.pt_resources[1];
				}
			}	
			// The points come from child transforms st_1 and st_2 of the caster object; if
			// FindChild finds no child, reading position on its null result throws.
			shotPos1=FightManager.SP.GetTargetObj(dragon.cgameobjid).transform.FindChild("st_1").position;
            shotPos2 = FightManager.SP.GetTargetObj(dragon.cgameobjid).transform.FindChild("st_2").position;

			if (dragon.Config.pt_resources != null) 
			{
                // start_1 is placed at shotPos1 with the pt_resources code; reCall_1 has no branch
                // for its key.
                BassEffect eff = new BassEffect("start_1", resCode, (int)EServerEffectType.enum_up, shotPos1, startPos, 50, 10, true, true, this, false, vSpeed, false, null, 10, 0, 0.3f);
				EffectManager.SP.AddEffect(eff);
				effs.Add(eff);
			}
			if (dragon.Config.pt_1_resources != null) 
			{
				if(fightCmd.MasterId > 0)
				{
					resCode = (int)dragon.Config.pt_1_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.pt_1_resources[1];
				}

				float angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec, 153.43f));
				float angle2 = (FightManager.SP.doFormula_001 (shotPos1, 26.57f));
				vSpeed = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2, Mathf.Tan(2.6778586f), angle1));

				// Runs once, for i = 1, giving key bt_1 and the value 5 from i * 5.
				for (int i = 1; i<=1; i++) 
				{
					List<Vector3> list = new List<Vector3>();

                    BassEffect eff = new BassEffect("bt_" + i, resCode, (int)EServerEffectType.enum_none, shotPos1, startPos, 1, i * 5, false, true, this, true, vSpeed, false, "Sound_12", 10, 0, 0.3f);
					EffectManager.SP.AddEffect(eff);
					effs.Add(eff);
				}

				Vector3 vSpeed2 = Vector3.zero;
				targetPos1 = targetGameObject.transform.FindChild("td_1").position;

				flag2 = 0;

                // angle1 is taken from vec shifted by (1.0, 0.3) when MasterId is above zero and
                // by its negative otherwise, then combined with the angle for td_1.
                if (fightCmd.MasterId > 0)
				{
					angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec + new Vector2(1.0f,0.3f), 153.43f));
				}
				else 
				{
					angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec - new Vector2(1.0f,0.3f), 153.43f));
				}

				angle2 = (FightManager.SP.doFormula_001 (targetPos1, 26.57f));
				vSpeed2 = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2 , Mathf.Tan(2.6778586f), angle1));

				for (int i = 1; i<=1; i++) 
				{
					List<Vector3> list = new List<Vector3>();

                    // tp_1 ends at targetPos1, and 40 + i * 5 gives 45; reCall_1 calls Play on it
                    // after a bt_ effect finishes.
                    BassEffect eff = new BassEffect("tp_" + i, resCode, (int)EServerEffectType.enum_up, vSpeed2, Vector3.zero, 1, 40 + i * 5, false, true, this, true, targetPos1, true, null, 10, 0, 0.05f);
					EffectManager.SP.AddEffect(eff);
					effs.Add(eff);
				}
			}

			// 2 打击2级受击
			 
			if (dragon.Config.pt_1_resources != null) 
			{
				if(fightCmd.MasterId > 0)
				{
					resCode = (int)dragon.Config.pt_1_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.pt_1_resources[1];
				}
				float angle1 = (FightManager.SP.doFormula_001 (FightManager.SP.vec, 153.43f));
                float angle2 = (FightManager.SP.doFormula_001(shotPos2, 26.57f));
				vSpeed = (FightManager.SP.doFormula_002 (Mathf.Tan(0.46373397f), angle2, Mathf.Tan(2.6778586f), angle1));
				for (int i = 1; i<=1; i++) 
				{
					List<Vector3> list = new List<Vector3>();

                    // This second effect, from shotPos2, reuses the key bt_1; reCall_1 matches
                    // only the prefix, so either one finishing plays the first tp_ in effs that is
                    // not currently playing.
                    BassEffect eff = new BassEffect("bt_" + i, resCode, (int)EServerEffectType.enum_none, shotPos2, startPos, 1, i * 5, false, true, this, true, vSpeed, false, null, 10, 0, 0.3f);
					EffectManager.SP.AddEffect(eff);
					effs.Add(eff);
				}

				Vector3 vSpeed2 = Vector3.zero;
				// The second target point sits at a fixed offset from td_1: for td_1 at (2, 1, 0)
				// it is (2.3, 1.8, 0).
				targetPos2 = targetPos1 + new Vector3(0.3f, 0.8f, 0);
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

				for (int i = 2; i<=2; i++) 
				{
					List<Vector3> list = new List<Vector3>();

                    // For i = 2, 40 + (i - 1) * 5 is 45, the same as tp_1; tp_2 is the key
                    // reCall_1 treats as the last impact.
                    BassEffect eff = new BassEffect("tp_" + i, resCode, (int)EServerEffectType.enum_up, vSpeed2, Vector3.zero, 1, 40 + (i - 1) * 5, false, true, this, true, targetPos2, true, null, 10, 0, 0.05f);
					EffectManager.SP.AddEffect(eff);
					effs.Add(eff);
				}
			}

			// 8 serves only as a value other than 3. Breathe waits until a finished end effect
			// sets count to 3; without pt_2_resources there is none, so count starts at 3.
			count = dragon.Config.pt_2_resources != null ? 8 : 3;
			if (dragon.Config.pt_2_resources != null) 
			{
				if(fightCmd.MasterId >= 0)
				{
					resCode = (int)dragon.Config.pt_2_resources[0];
				}
				else
				{
					resCode = (int)dragon.Config.pt_2_resources[1];
				}

                // end_1 is placed at td_1 and is played from reCall_1 when tp_2 finishes.
                BassEffect eff = new BassEffect("end_1", resCode, (int)EServerEffectType.enum_up, targetPos1, startPos, 50, 0, true, false, this, false, targetPos1, true, "Sound_13", 10, 0, 0.3f);
				EffectManager.SP.AddEffect(eff);
				effs.Add(eff);
			}
		}
		// StartLoad runs only after every effect is registered; DoShot then defers to the base
		// class.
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
        // Passes the command back to FightManager.SP once Breathe sees count at 3.
        FightManager.SP.OnDoFight(true, fightCmd);

	}
	
    // 4. 结束技能
	public override void Breathe()
	{
		// Breathe is the only path here to AfterShot, and it acts only on the value 3.
		if(count == 3)
		{
			state = 0;
			AfterShot ();
		}
        
	}
	
	// 监听特效播放完成
	public override void reCall_1(BassEffect eff)
    {
		// Branches are tested in order bt_, tp_2, end; tp_1 finishing matches none of them and
		// does nothing.
		if (eff.Key.StartsWith ("bt_")) 
		{
			for (int i = 0; i < effs.Count; i++) 
			{
				BassEffect tf = effs [i];
				// State is read, not tracked: the first tp_ in list order that is not playing is
				// started, so two bt_ finishes start tp_1 and then tp_2, provided tp_1 is still
				// playing at the second finish.
				if (tf.Key.StartsWith ("tp_") && tf.State () != EEffectState.enum_State_Playing) 
				{
					tf.Play ();
					break;
				}
			}
		}
		else if(eff.Key.StartsWith("tp_2"))
		{
			// Runs when the last impact finishes, before the end effect and the HP results.
			FightManager.SP.PlayFightMeanwhile();
			for(Int32 i = 0; i < effs.Count; i++)
			{
				BassEffect tf = effs[i];
				if(tf.Key.StartsWith("end") && tf.State() != EEffectState.enum_State_Playing )
				{
					tf.Play();
					// The back effect and the HP pass below run only when an end effect is found
					// and started here, because only this branch moves flag2 from 0 to 1.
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
                            if (fightCmd.MasterId >= 0)
                            {
                                // The two vector pairs only supply a direction: the target's
                                // position moves 0.5 units along it, with the pair chosen by the
                                // caster's MasterId sign.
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
                            // tpos is the shifted point; 3f and 0.3f are passed to InitEffectCs
                            // together with the command.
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
					nm.gameObject.layer = 15;
					if(obj != null)
						obj.AttachObject(nm.gameObject, new Vector3(-0.5f, -0.2f, 0f));
					// A negative data[4] already carries its minus sign, so -120 shows as "-120";
					// a positive value gets "+", as in "+50"; zero shows no text.
					if(data[4] < 0)
					{
						nm.SetHp(""+data[4], new Vector3(0, 1.5f, 0) + FightManager.SP.getPosByIndex(dv.Id));
					}
					else if(data[4] >0)
					{
						nm.SetHp("+"+data[4], new Vector3(0, 1.5f, 0) + FightManager.SP.getPosByIndex(dv.Id));
					}
					
					Int32 objValue = data[4];
					// data[1] at or below zero takes the defeat path. The head bar is set to 0,
					// and the target dies facing left for MasterId >= 0 and right otherwise. Its
					// effects are removed by data[0], and EndBattle runs when isOver is set.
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
					// Survivors apply the signed change and defeated units 0. For example,
					// data[4] = -120 with data[1] = 30 lowers mnAllHp by 120, and with data[1] = 0
					// by 0.
					FightManager.SP.mnAllHp -= objValue;
					// The target's Id sign picks the bar. Above zero updates bar 1 against mAllHp,
					// otherwise bar 2 against eAllHp, both with mnAllHp.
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
