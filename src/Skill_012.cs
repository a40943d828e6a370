/*
 * Plays a two-shot attack for one fight command and then applies its HP results. When
 * fightCmd.Active is 0, BeforeShot queues two bt_ effects at the caster's st_1 and st_2 children,
 * two tp_ effects at the first target's td_1 point and at that point shifted by the st_1-to-st_2
 * offset, and one end_1 effect. reCall_1 chains them by key: a bt_ callback plays the next idle
 * tp_ effect, a tp_2 callback plays the end effect and applies HP once through flag2, and an end
 * callback sets endCount to 3. Breathe waits for that value before returning the command through
 * AfterShot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skill_012 : BassSkill
{
	/// <summary>
	/// Skill key built from the inherited PT_HEAD prefix plus "_12".
	/// </summary>
	public static string NAME = PT_HEAD + "_12";

	private float ShotRockon;
	/// <summary>
	/// Scratch slot for one target record, overwritten on each use. As read in reCall_1: [0] is the
	/// Team key, [1] the remaining HP, [3] the power value and [4] the signed HP change.
	/// </summary>
	private int[] data;
	/// <summary>
	/// Guards the HP step. It is 0 until an end effect is played, 1 once the back effect has been
	/// set up, and 2 after the HP results are applied, so a later tp_2 callback cannot apply them
	/// twice.
	/// </summary>
	private int flag2;
	/// <summary>
	/// Breathe finishes the skill only at 3, which an end callback sets; BeforeShot sets it to 1
	/// when it queues the end effect.
	/// </summary>
	private int endCount;
	/// <summary>
	/// Scene objects of the caster and of the first target, both looked up by cgameobjid in
	/// BeforeShot.
	/// </summary>
	private GameObject myGameObject;
	private GameObject targetGameObject;

	public Skill_012(string key, FightCmd cmd = null) : base(key, cmd)
	{

	}




	/// <summary>
	/// Builds every effect for the command and registers each one with EffectManager. Each is also
	/// kept in effs so reCall_1 can find it by key prefix. Nothing is queued unless Active is 0,
	/// but loading and DoShot run in every case.
	/// </summary>
	protected override void BeforeShot()
	{
		var dv = FightManager.SP.Team[fightCmd.MasterId];
		myGameObject = FightManager.SP.GetTargetObj(dv.cgameobjid);

		// Only the first target decides where the effects go; the other targets are used only when
		// reCall_1 settles HP.
		data = fightCmd.Targets[0] as int[];
		var dv1 = FightManager.SP.Team[data[0]];
		targetGameObject = FightManager.SP.GetTargetObj(dv1.cgameobjid);
		int Effect_id = 0;
		Vector3 targetPos = Vector3.zero;
		Vector3 mrointpos1 = Vector3.zero;
		Vector3 mrointpos2 = Vector3.zero;
		Vector3 targetrightPos = Vector3.zero;
		Vector3 allaxSrcPos = Vector3.zero;
		Vector3 allaxSrcPos2 = Vector3.zero;
		Vector3 targetrightPos2 = Vector3.zero;

		Debug.Log("resource_code" + dv.Config.Resource_code);
        #region pt_1
		//攻击方特效
		if (fightCmd.Active == 0)
		{
            if (dv.Config.bs_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    Effect_id = (int)dv.Config.bs_resources[0];
                }
                else
                {
                    Effect_id = (int)dv.Config.bs_resources[1];
                }

            }
			// Two launch points on the caster; their difference later shifts the second tp_ point
			// so both shots keep the same spacing.
			mrointpos1 = FightManager.SP.GetTargetObj(dv.cgameobjid).transform.FindChild("st_1").position;
			mrointpos2 = FightManager.SP.GetTargetObj(dv.cgameobjid).transform.FindChild("st_2").position;
            if (dv.Config.pt_1_resources != null)
            {
                // Index 0 of a resource pair serves a MasterId of zero or more, and index 1 serves
                // a negative MasterId.
                if (fightCmd.MasterId >= 0)
                {
                    Effect_id = (int)dv.Config.pt_1_resources[0];
                }
                else
                {
                    Effect_id = (int)dv.Config.pt_1_resources[1];
                }

                // x1 comes from the shared FightManager.SP.vec and x2 from st_1. doFormula_002
                // combines them with two fixed tangents into allaxSrcPos, which is passed to the
                // first bt_ effect.
                float x1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
				float x2 = FightManager.SP.doFormula_001(mrointpos1, 26.57f);
				allaxSrcPos = FightManager.SP.doFormula_002(Mathf.Tan((float) 0.46373397), x2, Mathf.Tan(((float) 2.6778586)), x1);

				for (int i = 1; i <= 1; i++)
				{
					List<Vector3> points = new List<Vector3>();
					// Both bt_ effects get the key bt_1. reCall_1 checks only the bt_ prefix, so
					// either one can start the next tp_ effect.
					effect = new BassEffect("bt_" + (1).ToString(), Effect_id, 0, mrointpos1, Vector3.zero, 50, i * 5, true, true, this, false, allaxSrcPos, true, "Sound_11", 10, 0, 0.3f);
					EffectManager.SP.AddEffect(effect);
					effs.Add(effect);
				}
			
				//天坡金箭

				targetrightPos = targetGameObject.transform.FindChild("td_1").position;
				// targetrightPos was just read from the target's td_1 child. It is both the tp_1
				// anchor and, below, the end_1 position.
				if (fightCmd.MasterId > 0)
				{
					x1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
				}
				else
				{
					x1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
				}
				// targetPos comes from the aim point through the same formula pair used for
				// allaxSrcPos.
				float x3 = FightManager.SP.doFormula_001(targetrightPos, 26.57f);
				targetPos = FightManager.SP.doFormula_002(Mathf.Tan((float) 0.46373397), x3, Mathf.Tan(((float) 2.6778586)), x1);

				for (int i = 1; i <= 1; i++)
				{
					List<Vector3> points = new List<Vector3>();
					// tp_1 precedes tp_2 in effs, so the first bt_ callback plays it; tp_1 alone
					// does not trigger the hit path in reCall_1.
					effect = new BassEffect("tp_" + i, Effect_id, 9, targetPos, Vector3.zero, 20, 20, true, true, this, false, targetrightPos, true, null, 10, dv1.Index, 0.05f);
					EffectManager.SP.AddEffect(effect);
					effs.Add(effect);
				}

                if (fightCmd.MasterId >= 0)
                {
                    Effect_id = (int)dv.Config.pt_1_resources[0];
                }
                else
                {
                    Effect_id = (int)dv.Config.pt_1_resources[1];
                }
				
				x1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
				// Second pair: the same steps as the first, starting from st_2.
				float x4 = FightManager.SP.doFormula_001(mrointpos2, 26.57f);
				allaxSrcPos2 = FightManager.SP.doFormula_002(Mathf.Tan((float) 0.46373397), x4, Mathf.Tan(((float) 2.6778586)), x1);

				for (int i = 1; i <= 1; i++)
				{
					List<Vector3> points = new List<Vector3>();
					effect = new BassEffect("bt_" + (1).ToString(), Effect_id, 0, mrointpos2, Vector3.zero, 50, i * 5, true, true, this, false, allaxSrcPos2, true, "Sound_11", 10, 0, 0.3f);
					EffectManager.SP.AddEffect(effect);
					effs.Add(effect);
				}
			
				targetPos = Vector3.zero;
				// Example: st_1 at (0,0,0), st_2 at (0.5,0.3,0) and td_1 at (4,1,0) give
				// targetrightPos2 = (4.5,1.3,0).
				targetrightPos2 = targetrightPos + (mrointpos2 - mrointpos1);

				if (fightCmd.MasterId > 0)
				{
					x1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
				}
				else
				{
					x1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
				}
				x3 = FightManager.SP.doFormula_001(targetrightPos2, 26.57f);
				targetPos = FightManager.SP.doFormula_002(Mathf.Tan((float) 0.46373397), x3, Mathf.Tan(((float) 2.6778586)), x1);

				for (int i = 2; i <= 2; i++)
				{
					List<Vector3> points = new List<Vector3>();
					// Only a tp_2 key leads reCall_1 to the end effect and the HP step, so the hit
					// waits for this second shot.
					effect = new BassEffect("tp_" + i, Effect_id, 9, targetPos, Vector3.zero, 20, 20, true, true, this, false, targetrightPos2, true, null, 10, dv1.Index, 0.05f);
					EffectManager.SP.AddEffect(effect);
					effs.Add(effect);
				}
			}
        #endregion
        #region pt_2
            //禁锢特效特效
            flag2 = 0;
            if (dv.Config.pt_2_resources != null)
            {
                endCount = 1;
                // This pair tests MasterId > 0, so a MasterId of 0 takes index 1 here while the
                // pt_1 choice above takes index 0.
                if (fightCmd.MasterId > 0)
                {
                    Effect_id = (int)dv.Config.pt_2_resources[0];
                }
                else
                {
                    Effect_id = (int)dv.Config.pt_2_resources[1];
                }

                // The end effect sits on targetrightPos, which remains Vector3.zero when
                // pt_1_resources is null.
                effect = new BassEffect("end_1", Effect_id, 9, targetrightPos, Vector3.zero, 50, 0, true, false, this, false, targetrightPos, true, "Sound_13", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(effect);
                effs.Add(effect);

            }
        #endregion
		}

        // All effects are registered before loading starts and before DoShot runs.
        LoadManager.SP.StartLoad();


		DoShot();
	}

	protected override void DoShot()
	{
		base.DoShot();
	}



	/// <summary>
	/// Returns the command to FightManager.OnDoFight with true; Breathe calls it once endCount is
	/// 3.
	/// </summary>
	protected override void AfterShot()
	{
		FightManager.SP.OnDoFight(true, fightCmd);
	}

	/// <summary>
	/// Any value other than 3 keeps the skill waiting; at 3, state is cleared before AfterShot
	/// runs.
	/// </summary>
	public override void Breathe()
	{
		if (endCount == 3)
		{
			state = 0;
			AfterShot();
		}
	}
	
	/// <summary>
	/// Dispatches on the prefix of the key of the effect passed in: bt_, then tp_2, then end. Keys
	/// matching none are ignored.
	/// </summary>
	public override void reCall_1(BassEffect eff)
	{
        #region pt_1
		if (eff.Key.StartsWith("bt_"))
		{
			// Plays the first tp_ effect, in effs order, that is not currently playing, then
			// stops. One bt_ callback starts at most one tp_ effect.
			for (int i = 0; i < effs.Count; i++)
			{
				var e = effs[i];
				if (e.Key.StartsWith("tp_"))
				{
					if (e.State() != EEffectState.enum_State_Playing)
					{
						e.Play();
						break;
					}
				}
			}
		}
		else if (eff.Key.StartsWith("tp_2"))
		{
			// At most one idle end effect is played per tp_2 callback.
			FightManager.SP.PlayFightMeanwhile();
			for (int i = 0; i < effs.Count; i++)
			{
				var e = effs[i];
				if (e.Key.StartsWith("end"))
				{
					if (e.State() != EEffectState.enum_State_Playing)
					{
						e.Play();
						// The first end effect played also sets up the back effect on the first
						// target's 2D object.
						if (flag2 == 0)
						{
							flag2 = 1;
							data = fightCmd.Targets[0] as int[];
							var dv = FightManager.SP.Team[data[0]];
							var obj = CObjectManager.SP.GetObject2D(dv.Id);
							if (obj != null)
							{
								Vector3 bpos = obj.Position;
								
								// The back effect starts at the object's current position, and
								// bpos is then moved 0.5 units along a fixed direction chosen by
								// the sign of MasterId.
								obj.backEffectCs.srcPos = bpos;
								obj.backEffectCs.start = true;
								if (fightCmd.MasterId >= 0)
								{
									// Example: mpos minus bpos2 is about (2.374, 1.357, 0) and
									// normalises to about (0.868, 0.496, 0), so bpos moves by
									// about (0.434, 0.248, 0).
									var mpos = new Vector3(-0.4214766f, -2.838933f, 0f);
									var bpos2 = new Vector3(-2.794979f, -4.196264f, 0f);
									var berpos = mpos - bpos2;
									berpos = Vector3.Normalize(berpos);
									bpos += berpos * 0.5f;
								}
								else
								{
									// Example: here the difference is about (-2.347, -1.177, 0),
									// so bpos moves by about (-0.447, -0.224, 0).
									var mpos = new Vector3(5.714157f, 0.1667233f, 0f);
									var bpos3 = new Vector3(8.060957f, 1.344068f, 0f);
									var bpos4 = mpos - bpos3;
									bpos4 = Vector3.Normalize(bpos4);
									bpos += bpos4 * 0.5f;
								}
								// When the 2D object is missing this is skipped, but flag2 is
								// already 1, so HP is still applied below.
								obj.backEffectCs.InitEffectCs(bpos, 3f, fightCmd, 0.3f);
							}
						}
						break;
					}
				}
			}
            // If no idle end effect was found, flag2 stays 0 and HP waits for a later tp_2
            // callback.
            if (flag2 == 1)
            {
                flag2 = 2;
                // Every target of the command is settled here, not only the first.
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = fightCmd.Targets[i] as int[];
                    var dv = FightManager.SP.Team[data[0]];
                    var obj = CObjectManager.SP.GetObject2D(dv.Id);
                    var pop = FightManager.SP.battleUICs.CreatePopNum(Attr.EAttrEvent.HP);
                    Vector3 NodePos = FightManager.SP.getPosByIndex(dv.Id);
                    pop.gameObject.layer = 15;
                    if (obj != null)
                        obj.AttachObject(pop.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
                    // A loss shows with its own minus sign and a gain with a leading +. A change
                    // of 0 sets no text. Example: -120 shows "-120" and 35 shows "+35".
                    if (data[4] < 0)
                    {
                        pop.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + NodePos);
                    }
                    else if (data[4] > 0)
                    {
                        pop.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + NodePos);
                    }
                    int hp = data[4];
                    // Remaining HP of 0 or less counts as a kill.
                    if (data[1] <= 0)
                    {
                        if (obj != null && obj.headCs != null)
                        {
                            obj.headCs.SetHp(0, dv);
                            obj.headCs.SetPower(data[3], dv.MaxMp);
                        }
                        //死亡
                        if (obj != null && fightCmd.MasterId >= 0)
                        {
                            // Death(2) for a MasterId of zero or more, Death(1) otherwise.
                            obj.Death(2);
                        }
                        else if (obj != null)
                        {
                            obj.Death(1);
                        }
                        hp = 0;
                        // Drops the dead unit's effects by its Team key, then ends the battle if
                        // FightManager already reports it as over.
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }

                    }
                    else
                    {
                        if (obj != null && obj.headCs != null)
                        {
                            obj.headCs.SetHp(data[1], dv);
                            obj.headCs.SetPower(data[3], dv.MaxMp);
                        }
                        // A survivor applies its signed change to mnAllHp, and a kill
                        // subtracts nothing. Example: data[4] = -120 lowers mnAllHp by 120.
                        hp = -data[4];
                    }

                    FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hp;
                    // A positive Id updates bar 1 against mAllHp; zero or negative updates bar 2
                    // against eAllHp. Both bars read the same mnAllHp.
                    if (dv.Id > 0)
                        FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
                    else
                        FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
                }
            }
			
		}
        #endregion
        #region pt_2
        else if (eff.Key.StartsWith("end"))
		{
			// Lets the next Breathe call finish the skill.
			endCount = 3;
		}
        #endregion
	}
}
