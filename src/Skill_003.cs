/*
 * Plays a single-projectile attack skill as a chain of effects, then applies its results to the
 * targets and the team hp totals. When Active is 0, BeforeShot builds effs: from pt_1_resources
 * one bt_1 effect from the caster toward a computed point and one tp_2 effect toward the first
 * target, and from pt_2_resources one end_1 effect on each target that has a GameObject. It then
 * calls LoadManager.SP.StartLoad and DoShot. reCall_1 chains the effects: bt_ starts tp_, tp_
 * starts an end effect, knocks the first target back and runs the damage pass once, and an end
 * callback sets endCount to 3 so Breathe can finish through AfterShot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class Skill_003 : BassSkill
{

    private float ShotRockon = 0;
    /// <summary>
    /// The current Targets entry: index 0 keys FightManager.SP.Team, index 1 goes to SetHp (0 or
    /// less means death), index 3 goes to SetPower, and index 4 is the signed hp change shown as a
    /// pop number.
    /// </summary>
    private int[] data;
    /// <summary>
    /// Guards the damage pass: 0 before any end effect starts, 1 while the pass is due, and 2 after
    /// it has run.
    /// </summary>
    private int flag2;
    
    /// <summary>
    /// Breathe ends the skill only at 3. BeforeShot sets it to 1 when end effects are built, and
    /// only an end callback raises it to 3; without pt_2_resources it is not set here.
    /// </summary>
    private int endCount;

    public Skill_003(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }

    public static string NAME = BassSkill.PT_HEAD + "_3";

    protected override void BeforeShot()
    {
        
        DragonVo mDragonVo = FightManager.SP.Team[fightCmd.MasterId];
        data = (int[])fightCmd.Targets[0];
        DragonVo targetDragon = FightManager.SP.Team[data[0]];
        int resourceId = 0;
        Vector3 movePos = Vector3.zero;
        Vector3 masterPos = Vector3.zero;
        Vector3 doPos = Vector3.zero;
        Vector3 objTemDragonPos = Vector3.zero;
        CGameObject2D objMaster = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
         if (objMaster != null)
         {
             // Effects launch from the caster's st_1 child; if the caster object is missing they
             // start at the origin.
             masterPos = objMaster.GetTransForm().Find("st_1").position;
         }
        
        // When Active is not 0, no effects are built and flag2 and endCount keep their current
        // values before DoShot runs.
        if (fightCmd.Active == 0)
        {
            BassEffect eff;
            if (mDragonVo.Config.pt_1_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    resourceId = mDragonVo.Config.pt_1_resources[0];
                }
                else
                {
                    resourceId = mDragonVo.Config.pt_1_resources[1];
                }
                // doPos comes from doFormula_002, fed the tangents of 26.57 and 153.43 degrees and
                // the doFormula_001 results for vec and the caster position.
                float dis = FightManager.SP.doFormula_001(FightManager.SP.vec, 180 - 26.57f);
                float resudis = FightManager.SP.doFormula_001(masterPos, 26.57f);
                doPos = FightManager.SP.doFormula_002(Mathf.Tan((26.57f * Mathf.PI) / 180), resudis, Mathf.Tan((153.43f * Mathf.PI) / 180), dis);
                
                // Runs exactly once, and the key is always bt_1.
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> poslist = new List<Vector3>();
                    eff = new BassEffect("bt_" + 1, resourceId, 0, masterPos, movePos, 50, i * 5, true, true, this, false, doPos, true, "Sound_11");
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                Vector3 direction = Vector3.zero;
                CGameObject2D obj = CObjectManager.SP.GetObject2D(targetDragon.Id);
                //获取trageDragon的坐标
                objTemDragonPos = obj.GetTransForm().Find("td_1").position;
                if (fightCmd.MasterId > 0)
                {
                     dis = FightManager.SP.doFormula_001(FightManager.SP.vec, 180 - 26.57f);
                    
                }
                else
                {
                    dis = FightManager.SP.doFormula_001(FightManager.SP.vec, 180 - 26.57f);
                }

                resudis = FightManager.SP.doFormula_001(objTemDragonPos, 26.57f);
                direction = FightManager.SP.doFormula_002(Mathf.Tan((26.57f * Mathf.PI) / 180), resudis, Mathf.Tan((153.43f * Mathf.PI) / 180), dis);
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> poslist = new List<Vector3>();
                    // tp_2 starts from direction and heads for the target's td_1 point; unlike
                    // bt_1, it is also given targetDragon.Index.
                    eff = new BassEffect("tp_" + 2, resourceId, 9, direction, movePos, 20, 6, true, true, this, false, objTemDragonPos, true, null, 10, targetDragon.Index, 0.05f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
           
            flag2 = 0;
            if (mDragonVo.Config.pt_2_resources != null)
            {
                endCount = 1;
                // Index 0 of pt_2_resources is used only for MasterId > 0, so MasterId 0 takes
                // index 1.
                if (fightCmd.MasterId > 0)
                {
                    resourceId = mDragonVo.Config.pt_2_resources[0];

                }
                else
                {
                    resourceId = mDragonVo.Config.pt_2_resources[1];

                }
                // Each target with a GameObject gets its own end_1 at its td_1 point; afterwards
                // objTemDragonPos and data hold the last target's values.
                for (int k = 0; k < fightCmd.Targets.Count; k++)
                {
                    data = (int[])fightCmd.Targets[k];
                    DragonVo t = FightManager.SP.Team[(int)data[0]];
                    GameObject go = FightManager.SP.GetTargetObj(t.Id);
                    if (go != null)
                    {
                        objTemDragonPos = go.transform.Find("td_1").position;
                        eff = new BassEffect("end_1", resourceId, 8, objTemDragonPos, movePos, 50, SpriteLayer.Layer0, true, false, this, false, objTemDragonPos, true, "Sound_13");
                        EffectManager.SP.AddEffect(eff);
                        effs.Add(eff);
                    }
                }
               
            }
        }

        LoadManager.SP.StartLoad();
        DoShot();
    }

    protected override void DoShot()
    {
        base.DoShot();
    }

    protected override void AfterShot()
    {
        FightManager.SP.OnDoFight(true, fightCmd);
    }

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

    public override void reCall_1(BassEffect eff)
    {

        // With a single tp_2 in effs, the first bt_ callback starts it, provided its state is not
        // Playing.
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect e = effs[i];
                if (e.Key.StartsWith("tp_") && e.State()!=EEffectState.enum_State_Playing)
                {
                    e.Play();
                    break;
                }
            }
        }
       
        else if (eff.Key.StartsWith("tp_"))
        {
            
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect e = effs[i];
                // Only the first end effect that is not Playing starts, and the break ends the
                // search after it.
                if (e.Key.StartsWith("end") && e.State()!=EEffectState.enum_State_Playing)
                {
                    e.Play();
                    if (flag2 == 0)
                    {
                        // The knockback is set up once, for the first target only; flag2 moving to
                        // 1 lets the damage pass run in this same callback.
                        flag2 = 1;
                        data = (int[])fightCmd.Targets[0];
                        DragonVo targetDragon = FightManager.SP.Team[data[0]];
                        CGameObject2D objTarDragon2d = CObjectManager.SP.GetObject2D(targetDragon.Id);
                        if (objTarDragon2d != null)
                        {
                            Vector3 position = objTarDragon2d.Position;
                            objTarDragon2d.backEffectCs.srcPos = position;
                            objTarDragon2d.backEffectCs.start = true;
                            //根据目标找到向量并归一化,打击点移动0.5格        
                            if (fightCmd.MasterId >= 0)
                            {
                                // Shifts by half the unit vector from P2 to P1: about (0.434,
                                // 0.248) for MasterId >= 0, or (-0.447, -0.224) otherwise. srcPos
                                // keeps the unshifted position.
                                Vector3 P1 = new Vector3(-0.4214766f, -2.838933f, 0);
                                Vector3 P2 = new Vector3(-2.794979f, -4.196264f, 0);
                                Vector3 P3 = P1 - P2;
                                P3 = Vector3.Normalize(P3);
                                position += P3 * 0.5f;
                            }
                            else
                            {
                                Vector3 P1 = new Vector3(5.714157f, 0.1667233f, 0);
                                Vector3 P2 = new Vector3(8.060957f, 1.344068f, 0);
                                Vector3 P3 = P1 - P2;
                                P3 = Vector3.Normalize(P3);
                                position += P3 * 0.5f;

                            }

                            objTarDragon2d.backEffectCs.InitEffectCs(position, 3,fightCmd);

                        }

                    }
                    break;

                }


            }
            // Runs once, because flag2 moves to 2 before the loop. PlayFightMeanwhile is called
            // here, so it runs once per skill, after an end effect has started; if no end effect
            // was found, this pass does not run.
            if (flag2 == 1)
            {
                FightManager.SP.PlayFightMeanwhile();
                flag2 = 2;
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    DragonVo targetDragon = FightManager.SP.Team[data[0]];

                    CGameObject2D objTarget = CObjectManager.SP.GetObject2D(targetDragon.Id);

                    // A pop number is created for each target even when data[4] is 0; in that case
                    // SetHp is never called on it.
                    PopNumCs popNumCs = FightManager.SP.battleUICs.CreatePopNum(1);

                    Vector3 resultDoPosition = FightManager.SP.getPosByIndex(targetDragon.Id);

                    popNumCs.gameObject.layer = 15;

                    if (objTarget != null)
                        objTarget.AttachObject(popNumCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
                    // A negative change keeps its own minus sign, so -80 shows "-80", while 30
                    // shows "+30". The x offset is 0 for MasterId > 0 and 0.5 otherwise.
                    if (data[4] < 0)
                    {
                        if (fightCmd.MasterId > 0)
                        {
                            popNumCs.SetHp((string.Empty + data[4]), new Vector3(0f, 1.5f, 0) + resultDoPosition);
                        }
                        else
                        {
                            popNumCs.SetHp((string.Empty + data[4]), new Vector3(0.5f, 1.5f, 0) + resultDoPosition);
                        }
                    }
                    else if (data[4] > 0)
                    {
                        if (fightCmd.MasterId > 0)
                        {
                            popNumCs.SetHp("+" + (string.Empty + data[4]), new Vector3(0f, 1.5f, 0) + resultDoPosition);
                        }
                        else
                        {
                            popNumCs.SetHp("+" + (string.Empty + data[4]), new Vector3(0.5f, 1.5f, 0) + resultDoPosition);

                        }

                    }
                    int hpresult = data[4];
                    // data[1] <= 0 counts as death: the head bar shows 0 hp, and Death(2) is used
                    // for MasterId >= 0 and Death(1) otherwise.
                    if (data[1] <= 0)
                    {

                        if (objTarget != null && objTarget.headCs != null)
                        {
                            objTarget.headCs.SetHp(0, targetDragon);
                            objTarget.headCs.SetPower(data[3], targetDragon.MaxMp);
                        }

                        if (objTarget != null && fightCmd.MasterId >= 0)
                        {
                            objTarget.Death(2);
                        }
                        else if (objTarget != null)
                        {
                            objTarget.Death(1);
                        }

                        hpresult = 0;
                        // The dead target's effects are removed. EndBattle runs as soon as isOver
                        // is true, even mid-loop, and the remaining targets are still processed.
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }
                    }
                    else
                    {
                        if (objTarget != null && objTarget.headCs!=null)
                        {
                            objTarget.headCs.SetHp(data[1], targetDragon);
                            objTarget.headCs.SetPower(data[3], targetDragon.MaxMp); 
                        }
                        
                        // A living target applies the change to mnAllHp; for
                        // example, data[4] = -80 lowers it by 80. A dead one subtracts 0.
                        hpresult = -data[4];

                    }
                    FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hpresult;
                    // A target Id > 0 updates bar 1 against mAllHp; any other id updates bar 2
                    // against eAllHp.
                    if (targetDragon.Id > 0)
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
            // Only an end callback raises endCount to 3, after which the next Breathe reports the
            // command through AfterShot.
            endCount = 3;


        }
    }


}
