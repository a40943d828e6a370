/*
 * Plays a two-wave projectile skill, then applies its HP results to every target. When
 * fightCmd.Active is 0, BeforeShot registers up to five effects in EffectManager.SP and effs: bt_1
 * and bt_2 from the caster's "st_1" and "st_2" points, tp_1 and tp_2 near the first target's
 * "td_1" point, and end_1, then starts loading and calls DoShot. reCall_1 chains the effects by
 * key prefix as they call back and applies results once through flag2. Breathe finishes the skill
 * through AfterShot whenever endCount is 3.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Skill_015 : BassSkill
{
    public static string NAME = BassSkill.PT_HEAD+"_15";

    private float ShotRockon;
    /// <summary>
    /// Target record cast from fightCmd.Targets; BeforeShot and reCall_1 both reassign it, so after
    /// the HP loop it holds the last target's record.
    /// </summary>
    private int[] data;

    public Skill_015(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }

    /// <summary>
    /// Moves 0, 1, 2 within a cast: reset in BeforeShot when Active is 0, set to 1 when an end
    /// effect is started, and set to 2 once HP results are applied, so results are applied only
    /// once.
    /// </summary>
    private int flag2;
    /// <summary>
    /// Breathe finishes the skill only at 3; BeforeShot sets 3 and lowers it to 1 when an end
    /// effect is built, and an "end" callback raises it back to 3.
    /// </summary>
    private int endCount;
    /// <summary>
    /// Each effect is registered in EffectManager.SP and in effs, and reCall_1 searches effs in
    /// list order.
    /// </summary>
    protected override void BeforeShot()
    {
        // The sign of fightCmd.MasterId picks the resource entry, the death animation and the
        // back-effect direction.
        DragonVo fromDV = FightManager.SP.Team[fightCmd.MasterId];
        data = (int[])fightCmd.Targets[0];

        // Only the first target places the effects; the others are reached only in the HP loop of
        // reCall_1.
        DragonVo toDV = FightManager.SP.Team[data[0]];

        int ptKey = 0;
        Vector3 dest = Vector3.zero;
        Vector3 offsetPos1 = Vector3.zero;

        Vector3 pos1 = Vector3.zero;
        Vector3 pos2 = Vector3.zero;
        Vector3 pos3 = Vector3.zero;
        Vector3 leftPos = Vector3.zero;
        Vector3 offsetTarget = Vector3.zero;

        // Without the caster's 2D object, pos1 and pos2 stay zero, so both bt_ effects start at
        // the origin.
        CGameObject2D go2d = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
        if (go2d != null)
        {
            Debug.Log("DragonVo====="+toDV.Name);
            pos1 = go2d.GetTransForm().Find("st_1").position;
            pos2 = go2d.GetTransForm().Find("st_2").position;
            pos3 = go2d.Position;
            leftPos = go2d.Position;
        }

        // With no end effect to wait for, Breathe may end the skill at once.
        endCount = 3;

        // Any Active value other than 0 builds no effects and leaves endCount at 3.
        if (fightCmd.Active == 0)
        {
            if (fromDV.Config.pt_1_resources != null)
            {
                // Entry 0 of pt_1_resources is used when MasterId is 0 or above, entry 1 when it
                // is negative.
                if (fightCmd.MasterId >= 0)
                {
                    ptKey = (int)fromDV.Config.pt_1_resources[0];
                }
                else
                {
                    ptKey = (int)fromDV.Config.pt_1_resources[1];
                }


                float angle;
                angle = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);

                float skewness = FightManager.SP.doFormula_001(pos1, 26.57f);

                offsetPos1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), skewness, Mathf.Tan(2.6778586f), angle);
                // The loop runs exactly once with ptKeyIndex 1, so the seventh argument is 5.
                for (var ptKeyIndex = 1; ptKeyIndex <= 1; ptKeyIndex++)
                {
                    List<Vector3> movearrList = new List<Vector3>();
                    BassEffect eff = new BassEffect("bt_" + 1, ptKey, 0, pos1, dest, 50, ptKeyIndex * 5, true, true, this, false, offsetPos1, true, "Sound_11", 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);


                }

                Vector3 top1_1 = Vector3.zero;
                GameObject aaa = FightManager.SP.GetTargetObj(toDV.Id);
                // The "td_1" child of the target object places tp_1; the same point, shifted, also
                // places tp_2 and end_1.
                offsetTarget = aaa.gameObject.transform.Find("td_1").position;
                if (fightCmd.MasterId > 0)
                {
                    angle = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                }
                else
                {
                    angle = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                }


                skewness = FightManager.SP.doFormula_001(offsetTarget, 26.57f);
                top1_1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), skewness, Mathf.Tan(2.6778586f), angle);
                for (var ptKeyIndex = 1; ptKeyIndex <= 1; ptKeyIndex++)
                {
                    List<Vector3> movearrList = new List<Vector3>();
                    // tp_1 and tp_2 have different keys, but reCall_1 matches only the "tp_"
                    // prefix, so either can be started by any bt_ callback.
                    BassEffect eff = new BassEffect("tp_" + 1, ptKey, 9, top1_1, dest, 50, 6, true, true, this, false, offsetTarget, true, null, 10, toDV.Index, 0.05f);

                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);


                }


                // The same sign rule picks the key again, so bt_2 uses the same resource as bt_1.
                if (fightCmd.MasterId >= 0)
                {
                    ptKey = (int)fromDV.Config.pt_1_resources[0];
                }
                else
                {
                    ptKey = (int)fromDV.Config.pt_1_resources[1];
                }

                angle = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                skewness = FightManager.SP.doFormula_001(pos2, 26.57f);
                offsetPos1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), skewness, Mathf.Tan(2.6778586f), angle);
                for (var ptKeyIndex = 1; ptKeyIndex <= 1; ptKeyIndex++)
                {
                    List<Vector3> movearrList = new List<Vector3>();
                    BassEffect eff = new BassEffect("bt_" + 2, ptKey, 0, pos2, dest, 50, ptKeyIndex * 5, true, true, this, false, offsetPos1, true, "Sound_11", 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);


                }



                top1_1 = Vector3.zero;


                // tp_2 sits 0.3 right and 0.3 up of "td_1", and this shifted point stays in
                // offsetTarget for the end effect.
                offsetTarget += new Vector3(0.3f, 0.3f, 0);
                if (fightCmd.MasterId > 0)
                {
                    angle = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                }
                else
                {
                    angle = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                }


                skewness = FightManager.SP.doFormula_001(offsetTarget, 26.57f);
                top1_1 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), skewness, Mathf.Tan(2.6778586f), angle);
                for (var ptKeyIndex = 1; ptKeyIndex <= 1; ptKeyIndex++)
                {
                    List<Vector3> movearrList = new List<Vector3>();
                    BassEffect eff = new BassEffect("tp_" + 2, ptKey, 9, top1_1, dest, 50, 6, true, true, this, false, offsetTarget, true, null, 10, toDV.Index, 0.05f);

                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);


                }
            }

            // Reset before the end effect is built, so the first tp_ callback of this cast can set
            // up the back effect and apply results.
            flag2 = 0;
            if (fromDV.Config.pt_2_resources != null)
            {
                endCount = 1;
                // This test is MasterId > 0, so MasterId 0 takes entry 1. Entry 0 also moves the
                // point by (-1, -1, +1): with pt_1 present, end_1 sits at "td_1" + (0.3, 0.3, 0) -
                // (1, 1, -1) = "td_1" + (-0.7, -0.7, 1).
                if (fightCmd.MasterId > 0)
                {
                    ptKey = (int)fromDV.Config.pt_2_resources[0];
                    offsetTarget -= new Vector3(1, 1, -1);
                }
                else
                {
                    ptKey = (int)fromDV.Config.pt_2_resources[1];
                }


                // If pt_1_resources was null, offsetTarget is still zero here, so end_1 starts at
                // the origin, or at (-1, -1, 1) after the shift above.
                BassEffect eff = new BassEffect("end_1", ptKey, 9, offsetTarget, dest, 50, 0, true, false, this, false, offsetTarget, true, "Sound_13", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);


            }
        }


        // Loading starts only after all effects are registered; from here the chain advances
        // through reCall_1 callbacks.
        LoadManager.SP.StartLoad();
        DoShot();


    }





    protected override void DoShot()
    {

        base.DoShot();

    }


    /// <summary>
    /// Breathe calls this once endCount is 3, reporting the command to OnDoFight with true.
    /// </summary>
    protected override void AfterShot()
    {


        FightManager.SP.OnDoFight(true, fightCmd);
    }

    /// <summary>
    /// Any endCount other than 3 leaves the skill running; at 3, state is set to 0 before
    /// reporting.
    /// </summary>
    public override void Breathe()
    {
        if (endCount == 3)
        {
            state = 0;
            AfterShot();
        }
        else
        {

        }
    }


    
    /// <summary>
    /// Each search walks effs in list order and starts only the first matching effect not in the
    /// Playing state, then stops.
    /// </summary>
    public override void reCall_1(BassEffect eff)
    {
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect tempEff = effs[i];
                // The state is read for every effect in the list, including those whose key does
                // not start with "tp_".
                EEffectState effState = tempEff.State();
                if (tempEff.Key.StartsWith("tp_"))
                {
                    if (effState != EEffectState.enum_State_Playing)
                    {
                        tempEff.Play();
                        break;
                    }
                }
            }

        }else if (eff.Key.StartsWith("tp_"))
        {
            // Called on every tp_ callback, before the end effect search, including callbacks that
            // come after the results were applied.
            FightManager.SP.PlayFightMeanwhile();

            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect tempEff = effs[i];
                if (tempEff.Key.StartsWith("end"))
                {
                    if (tempEff.State() != EEffectState.enum_State_Playing)
                    {
                        tempEff.Play();


                        // Only the first tp_ callback that starts an end effect sets up the back
                        // effect, and only on the first target.
                        if (flag2 == 0)
                        {
                            flag2 = 1;
                            data = (int[])fightCmd.Targets[0];
                            DragonVo toDV = FightManager.SP.Team[data[0]];

                            CGameObject2D go2d = CObjectManager.SP.GetObject2D(toDV.Id);

                            if (go2d != null)
                            {
                                Vector3 pos = go2d.Position;


                                // srcPos keeps the target's unshifted position, while the shifted
                                // pos goes to InitEffectCs.
                                go2d.backEffectCs.srcPos = pos;
                                go2d.backEffectCs.start = true;

                                // pos moves 0.5 units along the unit vector from down to top,
                                // using one pair of points for MasterId 0 or above and another for
                                // negative.
                                if (fightCmd.MasterId >= 0)
                                {
                                    Vector3 top = new Vector3(-0.4214766f, -2.838933f, 0);
                                    Vector3 down = new Vector3(-2.794979f, -4.196264f, 0);
                                    Vector3 newp = top - down;
                                    newp = Vector3.Normalize(newp);
                                    pos += newp * 0.5f;
                                }
                                else
                                {
                                    Vector3 top = new Vector3(5.714157f, 0.1667233f, 0);
                                    Vector3 down = new Vector3(8.060957f, 1.344068f, 0);
                                    Vector3 newp = top - down;
                                    newp = Vector3.Normalize(newp);
                                    pos += newp * 0.5f;
                                }
                                go2d.backEffectCs.InitEffectCs(pos, 3f, fightCmd, 0.3f);
                            }
                        }






                        break;
                    }
                }
            }

            // Runs right after flag2 became 1, and setting 2 stops the second tp_ callback from
            // applying results again. If no end effect was found, flag2 stays 0 and nothing is
            // applied here.
            if (flag2 == 1)
            {
                flag2 = 2;
                // Every target record is handled: data[0] is the Team key, data[1] goes to the
                // head HP, data[3] to the power bar and data[4] to the popped number.
                for (int k = 0; k < fightCmd.Targets.Count; k++)
                {
                    data = (int[])fightCmd.Targets[k];
                    DragonVo toDV = FightManager.SP.Team[data[0]];
                    CGameObject2D go2d = CObjectManager.SP.GetObject2D(toDV.Id);

                    PopNumCs popnum = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 offsetY = FightManager.SP.getPosByIndex(toDV.Id);
                    popnum.gameObject.layer = 15;
                    if (go2d != null)
                        go2d.AttachObject(popnum.gameObject, new Vector3(-0.5f, -0.2f, 0.0f));
                    //数字飘局
                    if (data[4] < 0)
                    {
                        // A negative change prints with its own minus sign and a positive one gets
                        // "+"; zero pops no number.
                        popnum.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + offsetY);
                    }
                    else if (data[4] > 0)
                    {
                        popnum.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + offsetY);
                    }

                    int num = data[4];

                    // At 0 HP or below, the target counts as dead: the head shows 0, a death
                    // animation plays, num becomes 0 so the total is left unchanged, and its
                    // effects are cleared.
                    if (data[1] <= 0)
                    {
                        if (go2d != null && go2d.headCs != null)
                        {
                            go2d.headCs.SetHp(0, toDV);
                            go2d.headCs.SetPower(data[3], toDV.MaxMp);
                        }

                        // Death(2) is used when the caster's MasterId is 0 or above, Death(1)
                        // otherwise, and neither runs without a 2D object.
                        if (go2d != null && fightCmd.MasterId >= 0)
                        {
                            //死亡动作
                            go2d.Death(2);
                        }
                        else if (go2d != null)
                        {
                            //死亡动作
                            go2d.Death(1);
                        }
                        num = 0;
                        //判断是否清理特效
                        EffectManager.SP.DelEffectDic(data[0]);

                        // EndBattle is called inside the loop, and the loop still continues with
                        // any remaining targets.
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }

                    }
                    else
                    {
                        if (go2d != null && go2d.headCs != null)
                        {
                            go2d.headCs.SetHp(data[1], toDV);
                            go2d.headCs.SetPower(data[3], toDV.MaxMp);
                        }
                        // A living target applies the signed change to the total: data[4] =
                        // -120 subtracts 120.
                        num = -data[4];

                    }

                    // Example: with mnAllHp 500, a living target with data[4] +80 gives num -80
                    // and a total of 580, while a dead target leaves 500.
                    FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - num;

                    // A target Id above 0 updates bar 1 against mAllHp; 0 or below updates bar 2
                    // against eAllHp, both with the same mnAllHp.
                    if (toDV.Id > 0)
                    {
                        FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
                    }
                    else
                    {
                        FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
                    }
                }
            }
        }
        else if (eff.Key.StartsWith("end"))
        {
            // An "end" callback lets the next Breathe call finish the skill.
            endCount = 3;
        }
    }
}
