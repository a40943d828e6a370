/*
 * Plays one skill's attack as a chain of effects and then applies its damage. BeforeShot finds the
 * caster and first target and queues a start effect, a "bt_" and "tp_" travel pair and one "end_"
 * effect per target, all kept in effs. reCall_1 advances the chain: "bt_" plays "tp_", "tp_" plays
 * the "end_" effects and applies damage, and "end_" sets count to 3. Breathe then sees count at 3
 * and calls AfterShot, which reports the command back to FightManager. The fields flag2, count and
 * data are shared between these methods.
 */
using UnityEngine;

public class Skill_021 : BassSkill {
	public static new string NAME = BassSkill.PT_HEAD+"_"+21;
	private float ShotRockon = 0;
	/// <summary>
	/// Overwritten by every target loop, so after any loop it holds the last target's array.
	/// </summary>
	private int[] data;
	/// <summary>
	/// Stage marker for the "tp_" callback: 0 means nothing applied yet, 1 means float effects are
	/// set, and 2 means HP numbers and bars are applied, so each of these runs once per shot.
	/// </summary>
	private int flag2;

	private GameObject myGameObject; 
	private GameObject targetGameObject;
	/// <summary>
	/// Becomes 8 while "end_" effects are pending and 3 once the shot may finish; Breathe watches
	/// for 3.
	/// </summary>
	private int count;

	public Skill_021(string key,FightCmd cmd = null):base(key,cmd){
	}

	protected override void BeforeShot(){
		DragonVo dragon =  FightManager.SP.Team[this.fightCmd.MasterId];
		myGameObject = FightManager.SP.GetTargetObj (dragon.cgameobjid);
		// Uses the first target's "td_1" child as the end point of the travel effects.
		data = (int[])fightCmd.Targets[0];
		DragonVo dragon2 = FightManager.SP.Team[data[0]];
		targetGameObject = FightManager.SP.GetTargetObj (dragon2.cgameobjid);


		int effectSourceID = 0;
		Vector3 dir = Vector3.zero;
		Vector3 bornPos1 = myGameObject.transform.FindChild ("st_1").position;
		Vector3 bornPos2 = myGameObject.transform.FindChild ("st_2").position;
		Vector3 finger = Vector3.zero;
		Vector3 endpos = Vector3.zero;
		endpos = targetGameObject.transform.FindChild ("td_1").position;

		// Effects are built only when Active is 0; otherwise the method goes straight to loading
		// and the shot.
		if (this.fightCmd.Active == 0) {
			BassEffect bassEff;

			if (dragon.Config.pt_resources != null) {
				// Resource index 0 is used for MasterId >= 0 and index 1 otherwise.
				if (this.fightCmd.MasterId >= 0) {
					effectSourceID = (int)dragon.Config.pt_resources [0];
					dir = new Vector3 (0f, 0f, 0f);
				} else {
					effectSourceID = (int)dragon.Config.pt_resources [1];
					dir = new Vector3 (0f, 0f, 0f);
				}
				Debug.Log ("start--code............................."+effectSourceID);
				bassEff = new BassEffect ("start_1", effectSourceID, (int)EEffectFollowType.enum_FollowPos, bornPos1, dir, 50, 0,true,true,this,false,finger,false,"Sound_10",10,0,0.3f);
				EffectManager.SP.AddEffect (bassEff);
				effs.Add(bassEff);
				BossAnimationController bossAC = myGameObject.AddComponent<BossAnimationController>();
				bossAC.PlayAttackAnim(0f);
			} 

			if (dragon.Config.pt_1_resources != null) {
				if (this.fightCmd.MasterId > 0) {
					effectSourceID = (int)dragon.Config.pt_1_resources [0];
					dir = new Vector3 (0f, 0f, 0f);
				} else {
					dir = new Vector3 (0f, 0f, 0f);
					effectSourceID = (int)dragon.Config.pt_1_resources [1];
				}
				Debug.Log ("fly--code............................."+effectSourceID);
				float value1 = FightManager.SP.doFormula_001 (FightManager.SP.vec, 153.43f);
				float value2 = FightManager.SP.doFormula_001 (bornPos1, 26.57f);
				finger = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),value2,Mathf.Tan(2.6778586f),value1);

				// Runs once with i = 1, giving the key "bt_1" and an i-based value of 5.
				for (int i = 1; i <= 1; i++) {
					bassEff = new BassEffect ("bt_" + i , effectSourceID, (int)default(EEffectFollowType), bornPos1, dir, 1, i * 5,false,true,this,true,bornPos1);
					EffectManager.SP.AddEffect (bassEff);
					effs.Add(bassEff);
				} 

				Vector3 vec333_2 = Vector3.zero;
				flag2 = 0;
				// Shifts FightManager.SP.vec by (1, 0.3) in a direction set by the sign of
				// MasterId. It is then combined with endpos to get where "tp_" starts.
				if (fightCmd.MasterId > 0) {
					value1 = FightManager.SP.doFormula_001 (FightManager.SP.vec + new Vector2 (1, 0.3f), 153.43f);
				} else {
					value1 = FightManager.SP.doFormula_001 (FightManager.SP.vec - new Vector2 (1, 0.3f), 153.43f);
				}
				value2 = FightManager.SP.doFormula_001 (endpos, 26.57f);
				vec333_2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f),value2,Mathf.Tan(2.6778586f),value1);

				for (int i = 1; i <= 1; i++) {
					// The key becomes "tp_1" and the numeric argument is 40 + 5 = 45.
					bassEff = new BassEffect ("tp_" + i , effectSourceID, (int)EEffectFollowType.enum_FollowPos, vec333_2, dir, 1, 40 + i * 5,false,true,this,true,endpos,true,null,10,0,0.05f);
					EffectManager.SP.AddEffect (bassEff);
					effs.Add(bassEff);
				} 
			} 

			// With no pt_2_resources no "end_" effect exists to set count later, so it starts at 3
			// and the next Breathe finishes the shot.
			count = dragon.Config.pt_2_resources != null ? 8 : 3;
			if (dragon.Config.pt_2_resources != null) {
				
				if (this.fightCmd.MasterId >= 0) {
					effectSourceID = (int)dragon.Config.pt_2_resources [0];
				} else {
					effectSourceID = (int)dragon.Config.pt_2_resources [1];
				}
				Debug.Log ("end--code............................."+effectSourceID);
				// Adds one effect per target, keyed "end_0", "end_1" and so on, placed at each
				// target's "td_1" child.
				for (int j = 0; j < this.fightCmd.Targets.Count; j++) {
					data = (int[])fightCmd.Targets[j];//数据格式[0]战斗位置，[1]当前HP,[2]随机字段,[3]怒气，[4]扣血
					DragonVo dragon1 = FightManager.SP.Team [data [0]];

					Vector3 v3 = FightManager.SP.GetTargetObj (dragon1.cgameobjid).transform.FindChild ("td_1").position;
					bassEff = new BassEffect ("end_" +j, effectSourceID, (int)EEffectFollowType.enum_FollowPos, v3, dir, 40, 0,true,false,this,false,v3,true,"Sound_13");
					EffectManager.SP.AddEffect (bassEff);
					effs.Add(bassEff);
				}
			} 
		}

		// Starts loading before DoShot runs the base shot.
		LoadManager.SP.StartLoad();
		DoShot ();
	}

	protected override void DoShot(){
		base.DoShot ();
	}

	protected override void AfterShot(){
		FightManager.SP.OnDoFight (true,fightCmd);
	}

	/// <summary>
	/// Polls count each tick; at 3 it clears state and finishes through AfterShot.
	/// </summary>
	public override void Breathe(){

		if (count == 3) {
			state = 0;
			AfterShot ();
		}
	}

	public override void reCall_1(BassEffect eff){
		if (eff.Key.StartsWith ("bt_")) {
			// The loop breaks after one idle "tp_" effect starts, so each "bt_" callback starts at
			// most one of them.
			for(int i = 0;i < effs.Count ; ++i){
				BassEffect beff = effs [i];
				if(beff.Key.StartsWith ("tp_")){
					if(beff.State() != EEffectState.enum_State_Playing){
						beff.Play();
						break;
					}
				}
			}
		}else if(eff.Key.StartsWith("tp_")){
			FightManager.SP.PlayFightMeanwhile ();

			for(int i = 0;i < effs.Count ; ++i){
				BassEffect beff = effs [i];
				if(beff.Key.StartsWith ("end")){
					// Every idle "end_" effect starts on a "tp_" callback; those already playing or
					// queued are skipped.
					if(beff.State() != EEffectState.enum_State_Playing && beff.State() != EEffectState.enum_State_Play){
						beff.Play();
						// The float effects are set only with the first "end_" effect that starts.
						if (flag2 == 0) {
							flag2 = 1;
							for (int j = 0; j < this.fightCmd.Targets.Count; j++) {
								data = (int[])fightCmd.Targets [j];
								DragonVo dragon1 = FightManager.SP.Team [data [0]];
								CGameObject2D cg2d = CObjectManager.SP.GetObject2D (dragon1.Id);

								//飘血特效以及状态
								if (cg2d != null) {
									Vector3 cgpos = cg2d.Position;
									cg2d.backEffectCs.srcPos=cgpos;
									cg2d.backEffectCs.start=true;
									// Moves the float start 0.5 units along a fixed unit
									// direction, which differs by the sign of MasterId.
									if(fightCmd.MasterId >= 0){
										Vector3 tempBornPos1 = new Vector3(-0.4214766f, -2.838933f, 0f);
										Vector3 tempBornPos2 = new Vector3(-2.794979f, -4.196264f, 0f);
										Vector3 tempDir = tempBornPos1 - tempBornPos2;
										tempDir = Vector3.Normalize(tempDir);
										cgpos = cgpos + tempDir*0.5f;
									}else{
										Vector3 tempBornPos1 = new Vector3(5.714157f, 0.1667233f, 0f);
										Vector3 tempBornPos2 = new Vector3(8.060957f, 1.344068f, 0f);
										Vector3 tempDir = tempBornPos1 - tempBornPos2;
										tempDir = Vector3.Normalize(tempDir);
										cgpos = cgpos + tempDir*0.5f;
									}




									cg2d.backEffectCs.InitEffectCs(cgpos,3f,fightCmd,0.3f);
								} 
							}

						}
						// Keeps scanning rather than breaking, so every idle "end_" effect starts.
						continue;
					}
				}
			}

			// Reached in the same callback that set the stage to 1, so damage is applied right
			// after the first "end_" effect starts.
			if (flag2 == 1) {
				flag2 = 2;
				for (int j = 0; j < this.fightCmd.Targets.Count; j++) {
					data = (int[])fightCmd.Targets [j];//数据格式[0]战斗位置，[1]当前HP,[2]随机字段,[3]怒气，[4]扣血
					DragonVo dragon1 = FightManager.SP.Team [data [0]];
					CGameObject2D cg2d = CObjectManager.SP.GetObject2D (dragon1.Id);

					PopNumCs popNumCs = FightManager.SP.battleUICs.CreatePopNum (1);


					Vector3 erfv3 = FightManager.SP.getPosByIndex (dragon1.Id);
					popNumCs.gameObject.layer = 15;
					if (cg2d != null)
						cg2d.AttachObject (popNumCs.gameObject, new Vector3 (-0.5f, -0.2f, 0f), false,false);

					// Negative values show with their own sign and positive ones get "+". For
					// example, -120 shows "-120", 50 shows "+50", and 0 shows no number.
					if (data [4] < 0) {
						popNumCs.SetHp (string.Empty + data [4], new Vector3 (0f, 1.5f, 0f) + erfv3);
					} else if (data [4] > 0) {
						popNumCs.SetHp ("+" + data [4], new Vector3 (0f, 1.5f, 0f) + erfv3);
					} 

					// When the target is dead, hurt becomes 0 and the total is unchanged.
					// Otherwise hurt is the negated value: data[4] = -120 gives hurt 120, and
					// mnAllHp drops by 120.
					int hurt = data [4];

					if (data [1] <= 0) {
						if (cg2d != null && cg2d.headCs != null) {
							cg2d.headCs.SetHp(0,dragon1);
							cg2d.headCs.SetPower(data[3],dragon1.MaxMp);
						}
						// Calls Death with 2 when MasterId >= 0 and with 1 otherwise.
						if(cg2d != null && fightCmd.MasterId >= 0){
							cg2d.Death (2);
						}else if(cg2d != null){
							cg2d.Death (1);
						}
						hurt = 0;
                        // Removes the effects stored under the target's battle position and ends
                        // the battle if FightManager reports it is over.
                        EffectManager.SP.DelEffectDic(data [0]);
                        if (FightManager.SP.isOver) {
                            FightManager.SP.EndBattle();
                        }
                    } else {
						if (cg2d != null && cg2d.headCs != null) {
							cg2d.headCs.SetHp(data[1],dragon1);
							cg2d.headCs.SetPower(data[3],dragon1.MaxMp);
						}
						hurt = -data [4];
					}

					FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hurt;
					// Targets with Id > 0 update bar 1 against mAllHp; others update bar 2 against
					// eAllHp.
					if (dragon1.Id > 0) { 
                            FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
					} else {
                            FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
					}

				}
			}
		}else if(eff.Key.StartsWith("end_")){
			// The "end_" callback lets Breathe finish the shot.
			count = 3;
		}
	}
}
