/*
 * Plays a two-projectile skill. The caster's st_1 and st_2 points each launch a bt_/tp_ pair at
 * the first target, and one end_1 effect sits on the target's td_1 point. BeforeShot builds and
 * registers these in EffectManager.SP and effs only when fightCmd.Active is 1, then calls
 * LoadManager.SP.StartLoad and DoShot. reCall_1 chains them by key prefix: a bt_ callback starts a
 * tp_ not yet playing, a tp_ callback starts the end effect and, once only, the knockback and HP
 * updates, and an end callback sets endCount to 3. Breathe then completes the skill and reports to
 * FightManager.SP.OnDoFight.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill_bs_007 : BassSkill
{
    private float ShotRockon;
    int[] data;
    /// <summary>
    /// flag2 keeps the knockback and HP step to one run even though both tp_ effects call back.
    /// </summary>
    int flag2;
    /// <summary>
    /// Breathe completes only at 3; it is set to 1 while end_1 is pending.
    /// </summary>
    int endCount;
    GameObject myGameObject;
    GameObject targetGameObject;

    public Skill_bs_007(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }
    public static string NAME = BS_HEAD + "_" + 7;
    protected override void BeforeShot()
    {
        // The first target row positions both projectiles.
        data = (int[])fightCmd.Targets[0];
        DragonVo myd = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(myd.cgameobjid);
        DragonVo target = FightManager.SP.Team[data[0]];
        targetGameObject = FightManager.SP.GetTargetObj(target.cgameobjid);        
        int resourceId = 0;
        Vector3 rote = Vector3.zero;
        Vector3 position = Vector3.zero;
        position = myGameObject.transform.FindChild("st_1").position;
        Vector3 roteing = Vector3.zero;
        Vector3 targetPos = Vector3.zero;
        Vector3 targetPosulr = Vector3.zero;
        // st_2 is a second child point of the caster; it feeds start_2, bt_2 and the vertical
        // offset below.
        Vector3 position1 = myGameObject.transform.FindChild("st_2").position;
        targetPos = targetGameObject.transform.FindChild("td_1").position;
        
        // targetPosulr keeps the height gap between st_2 and st_1 at the target: st_1 at y 1.0 and
        // st_2 at y 1.6 give targetPos plus (0, 0.6, 0).
        targetPosulr = targetPos + new Vector3(0, position1.y - position.y,0);

        Debug.Log("resource_code" + myd.Config.Resource_code);
        // 3 lets Breathe finish at once when no end_1 effect is built, either because Active isn't
        // 1 or bs_2_resources is null.
        endCount = 3;
        if (fightCmd.Active == 1)
        {
            if (myd.Config.bs_resources != null)
            {
                // MasterId 0 or above selects index 0 of the list, a negative one index 1.
                if (fightCmd.MasterId >= 0)
                {
                    resourceId = (int)myd.Config.bs_resources[0];
                }
                else
                {
                    resourceId = (int)myd.Config.bs_resources[1];
                }
                BassEffext = new BassEffect("start_" + 1, resourceId, 0,
                     position, rote, 50, 1, true, true, this, false,
                     Vector3.zero, true, "Sound_14", BassSkill.DEF_REPEAT_TIME,0,0.3f);
                EffectManager.SP.AddEffect(BassEffext);
                effs.Add(BassEffext);
                // The same start resource plays a second time at st_2.
                BassEffext = new BassEffect("start_" + 2, resourceId, 0,
                    position1, rote, 50, 1, true, true, this, false,
                    Vector3.zero, true, "Sound_14", BassSkill.DEF_REPEAT_TIME,0,0.3f);
                EffectManager.SP.AddEffect(BassEffext);
                effs.Add(BassEffext);
            }

            if (myd.Config.bs_1_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {

                    resourceId = (int)myd.Config.bs_1_resources[0];
                }
                else
                {
                    resourceId = (int)myd.Config.bs_1_resources[1];
                }
                // 0.46373397 rad is 26.57 degrees and 2.6778586 rad is 153.43 degrees, matching
                // the angle arguments; their tangents are about 0.5 and -0.5. r is computed once
                // and shared by all four bt_ and tp_ effects.
                float r = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                float suitA = FightManager.SP.doFormula_001(position, 26.57f);
                Vector3 left = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), suitA, Mathf.Tan(2.6778586f), r);

                // Runs once as bt_1; both bt_ effects pass myd.Index where Skill_bs_005 passes 0.
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> cPoint = new List<Vector3>();

                    BassEffext = new BassEffect("bt_" + i, resourceId, 0, position, rote, 50,
                       1, true, true, this, false, left, true, null, BassSkill.DEF_REPEAT_TIME,myd.Index,0.3f);
                    EffectManager.SP.AddEffect(BassEffext);
                    effs.Add(BassEffext);
                }

                Vector3 endpos = Vector3.zero;
                // tp_1's point comes from the same formula as left, with targetPos in place of
                // position.
                suitA = FightManager.SP.doFormula_001(targetPos, 26.57f);
                endpos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), suitA, Mathf.Tan(2.6778586f), r);

                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> cPoint = new List<Vector3>();

                    BassEffext = new BassEffect("tp_" + i, resourceId, 8, endpos, rote, 50,
                        10, true, true, this, false, targetPos, true, null, 0, target.Index,0.05f);
                    EffectManager.SP.AddEffect(BassEffext);
                    effs.Add(BassEffext);
                }



                // The second pair repeats the first from position1 to targetPosulr, keyed bt_2 and
                // tp_2.
                suitA = FightManager.SP.doFormula_001(position1, 26.57f);
                Vector3 left1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), suitA, Mathf.Tan(2.6778586f), r);

                for (int i = 2; i <= 2; i++)
                {
                    List<Vector3> cPoint = new List<Vector3>();

                    BassEffext = new BassEffect("bt_" + i, resourceId, 0, position1, rote, 50,
                       1, true, true, this, false, left1, true, null, BassSkill.DEF_REPEAT_TIME,myd.Index,0.3f);
                    EffectManager.SP.AddEffect(BassEffext);
                    effs.Add(BassEffext);
                }


                suitA = FightManager.SP.doFormula_001(targetPosulr, 26.57f);
                 endpos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), suitA, Mathf.Tan(2.6778586f), r);

                for (int i = 2; i <= 2; i++)
                {
                    List<Vector3> cPoint = new List<Vector3>();

                    BassEffext = new BassEffect("tp_" + i, resourceId, 8, endpos, rote, 50,
                        10, true, true, this, false, targetPosulr, true, null, 0, target.Index, 0.05f);
                    EffectManager.SP.AddEffect(BassEffext);
                    effs.Add(BassEffext);
                }
            }

            // Reset on each active cast before the end effect is added.
            flag2 = 0;
            if (myd.Config.bs_2_resources != null)
            {
                endCount =1;
                // MasterId must be above 0 for index 0 here; 0 takes index 1, unlike the other
                // lists.
                if (fightCmd.MasterId > 0)
                {
                    resourceId = (int)myd.Config.bs_2_resources[0];
                }
                else
                {
                    resourceId = (int)myd.Config.bs_2_resources[1];
                }



                // A single end effect, keyed end_1, serves both projectiles and is placed at
                // targetPos, not targetPosulr.
                BassEffext = new BassEffect("end_1", resourceId, 9,
                     targetPos, rote, 50, 18, true, true, this, false, targetPos, true,"Sound_13", BassSkill.DEF_REPEAT_TIME,0,0.3f);
                EffectManager.SP.AddEffect(BassEffext);
                effs.Add(BassEffext);
            }
        }

        // Runs for inactive casts too, with no effects from this cast.
        LoadManager.SP.StartLoad();
        DoShot();
    }
    protected override void DoShot()
    {
        base.DoShot();
    }
    protected override void AfterShot()
    {
        // Only Breathe calls this, once endCount is 3.
        FightManager.SP.OnDoFight(true,fightCmd);
    }

    public override void Breathe()
    {
        if (endCount==3)
        {
            state = STATE_COMPLETE;
            AfterShot();


        }
    }

    public override void reCall_1(BassEffect eff)
    {

        // Each bt_ callback starts the first tp_ in effs order that isn't playing, so the first
        // callback starts tp_1 and the second finds tp_2 if tp_1 is still playing.
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect  _bassEffect =  effs [i];
                if (_bassEffect.Key.StartsWith("tp_") && _bassEffect.State() != EEffectState.enum_State_Playing)
                {
                    _bassEffect.Play();
                    break;
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            // With two tp_ effects this runs on each tp_ callback, so PlayFightMeanwhile and
            // end_1's Play can be called twice.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect _bassEffect = effs[i];
                // Matches any key starting with end, which here is only end_1.
                if (_bassEffect.Key.StartsWith("end"))
                {
                    _bassEffect.Play();

                    // Only the first tp_ callback passes this test; the second finds flag2 at 2.
                    if (flag2 == 0)
                    {
                        flag2 = 1;

                        data = (int[])fightCmd.Targets[0];

                        DragonVo target = FightManager.SP.Team[data[0]];
                        // A null scene object skips only the knockback; HP is still applied below
                        // because flag2 is 1.
                        CGameObject2D cgameObject = CObjectManager.SP.GetObject2D(target.Id);
                        if (cgameObject != null)
                        {
                            Vector3 targetPos = cgameObject.Position;

                            cgameObject.backEffectCs.srcPos = targetPos;
                            cgameObject.backEffectCs.start = true;
                            // The knockback point moves 0.5 units along a fixed direction: about
                            // (0.43, 0.25) for MasterId 0 or above, and about (-0.45, -0.22)
                            // otherwise.
                            if (fightCmd.MasterId >= 0)
                            {
                                Vector3 targetPos1 = new Vector3(-0.4214766f, -2.838933f, 0);
                                Vector3 targetPos2 = new Vector3(-2.794979f, -4.196264f, 0);

                                Vector3 suitabVec = (targetPos1 - targetPos2);
                                suitabVec = Vector3.Normalize(suitabVec);
                                targetPos += suitabVec * 0.5f;
                            }
                            else
                            {
                                Vector3 targetPos1 = new Vector3(5.714157f, 0.1667233f, 0);
                                Vector3 targetPos2 = new Vector3(8.060957f, 1.344068f, 0);

                                Vector3 suitabVec = (targetPos1 - targetPos2);
                                suitabVec = Vector3.Normalize(suitabVec);
                                targetPos += suitabVec * 0.5f;
                            } 
                            cgameObject.backEffectCs.InitEffectCs(targetPos, 3, this.fightCmd, 0.3f);
                        }

                    }
                    break;
                }
            }
            // Runs in the same call that set flag2 to 1; without end_1 in effs it never runs, so
            // no HP is shown or applied.
            if (flag2==1) {
                flag2=2;
                // Every target row is applied, though the effects above aim only at the first.
                for (int j = 0;j<fightCmd.Targets.Count;j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    DragonVo target = FightManager.SP.Team [data[0]];
                    CGameObject2D cgameObject = CObjectManager.SP.GetObject2D (target.Id);
                    PopNumCs popnum = FightManager.SP.battleUICs.CreatePopNum (1);
                    Vector3 pos = FightManager.SP.getPosByIndex (target.Id);
                    popnum.gameObject.layer = 15;
                    cgameObject.AttachObject (popnum.gameObject, new Vector3 (-0.5f, -0.2f, 0), false, false);

                    // No popup text for a zero change; negatives keep their own minus, positives
                    // get a plus.
                    if (data[4]  < 0)
                    {
                        popnum.SetHp(string.Empty + data[4] , (new Vector3(0, 1.5f, 0) + pos));
                    }
                    else if (data[4]  > 0)
                    {
                        popnum.SetHp("+" + data[4] , (new Vector3(0, 1.5f, 0) + pos));
                    }
                    int hp = data[4] ;
                    // HP of 0 or below in data[1] kills: the bar goes to 0, Death is chosen by the
                    // caster side, effects for data[0] are dropped, and EndBattle runs if isOver
                    // is set.
                    if (data[1] <= 0) {
                        if (cgameObject.headCs != null) {
                            cgameObject.headCs.SetHp (0, target);
                            cgameObject.headCs.SetPower((int)data[3],target.MaxMp);
                        }
                        if (fightCmd.MasterId >= 0) {
                            cgameObject.Death (2);
                        } else {
                            cgameObject.Death (1);
                        }
                        // A killed target's change isn't counted.
                        hp = 0;
                        EffectManager.SP.DelEffectDic (data[0]);
                        if (FightManager.SP.isOver) {
                            FightManager.SP.EndBattle ();
                        }
                    } else {
                        if (cgameObject.headCs != null) {
                            cgameObject.headCs.SetHp (data[1], target);
                            cgameObject.headCs.SetPower((int)data[3],target.MaxMp);
                        }
                        // A survivor counts the absolute change, so a heal of +40 lowers mnAllHp
                        // by 40 just as a -40 hit does.
                        hp = Mathf.Abs ( data[4] );
                    }

                    FightManager.SP.mnAllHp -= hp;
                    // Bar 1 with mAllHp for target.Id above 0, bar 2 with eAllHp otherwise.
                    if (target.Id > 0) {
                        FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
                    } else {
                        FightManager.SP.battleUICs.changeAllHp(2,FightManager.SP.mnAllHp,FightManager.SP.eAllHp);
                    }
                }
            }
        }
        
        else if (eff.Key.StartsWith("end"))
        {
                      
           // Lets the next Breathe complete and report the cast.
           endCount=3;
           

        }

    }

}
