/*
 * Plays a ranged attack skill as a chain of effects, then applies its results to the targets and
 * the team hp totals. BeforeShot builds the effect list effs from the caster's config: an optional
 * "start" effect, eight "bt_" effects from the caster toward a computed point, eight "tp_" effects
 * toward the first target, and an optional "end_1" effect on that target. It then hands off to
 * DoShot. reCall_1 links the chain: each bt_ callback starts a waiting tp_, a tp_ callback starts
 * the end effect, knocks the first target back and runs the damage pass once, and the end callback
 * lets Breathe finish through AfterShot. The fields data, flag2 and count carry this state between
 * those calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Skill_001 : BassSkill
{
  
    private float ShotRockon = 0;
    /// <summary>
    /// Holds the current entry of fightCmd.Targets. Index 0 keys FightManager.SP.Team, index 1 goes
    /// to SetHp (0 or less means death), index 3 goes to SetPower, and index 4 is the signed hp
    /// change. Each target loop overwrites it, so afterwards it holds the last target.
    /// </summary>
    private int[] data;
    /// <summary>
    /// Guards the damage pass. It is 0 until a tp_ callback starts an end effect, 1 while the pass
    /// is due, and 2 once it has run, so later tp_ callbacks neither knock back again nor apply
    /// damage twice.
    /// </summary>
    private int flag2;
    private int count;
    

    public Skill_001(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }

    public static string NAME = BassSkill.PT_HEAD + "_" + 1;

    /// <summary>
    /// Builds every effect up front and adds each one both to EffectManager.SP and to effs, so
    /// reCall_1 can find them by key prefix. Expects fightCmd.Targets to hold at least one entry.
    /// </summary>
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
            // Effects launch from the caster's st_1 child; if the caster object is missing,
            // masterPos stays at the origin.
            masterPos = objMaster.GetTransForm().Find("st_1").position;
        }
         BassEffect eff;
        if (fightCmd.Active == 0)
        {
            // The start effect is created whenever Active is 0; if pt_resources is null it is
            // still added, with resourceId left at its initial 0.
            if (mDragonVo.Config.pt_resources != null)
            {
                // Index 0 of the resource pair is used for MasterId >= 0 and index 1 for negative
                // ids, so the order of the pair matters.
                if (fightCmd.MasterId >= 0)
                {
                    resourceId = mDragonVo.Config.pt_resources[0];
                }
                else
                {
                    resourceId = mDragonVo.Config.pt_resources[1];
                }
            }
            eff = new BassEffect("start", resourceId, 9, masterPos, movePos, 50, SpriteLayer.Layer10, true, true, this, false, doPos, false, "Sound_10");
            EffectManager.SP.AddEffect(eff);
            effs.Add(eff);

        }
        if (mDragonVo.Config.pt_1_resources != null)
        {
            int dir = 1;
            if (fightCmd.MasterId > 0)
            {
                dir = 0;
                resourceId = mDragonVo.Config.pt_1_resources[0];

            }
            else
            {
                dir = 8;
                resourceId = mDragonVo.Config.pt_1_resources[1];

            }
            
            // doPos, the point every bt_ effect heads for, comes from doFormula_002. Its inputs
            // are the tangents of 26.57 and 153.43 degrees (153.43 = 180 - 26.57) and the
            // doFormula_001 results for FightManager.SP.vec and the caster position.
            float dis = FightManager.SP.doFormula_001(FightManager.SP.vec, 180 - 26.57f);
            float resudis = FightManager.SP.doFormula_001(masterPos, 26.57f);
            doPos = FightManager.SP.doFormula_002(Mathf.Tan((26.57f * Mathf.PI) / 180), resudis, Mathf.Tan((153.43f * Mathf.PI) / 180), dis);

            // Eight effects, bt_1 to bt_8, share the same start and end points and differ only in
            // key and in the i * 5 argument, which runs from 5 to 40.
            for (int i = 1; i <= 8; i++)
            {
                List<Vector3> poslist = new List<Vector3>();
                eff = new BassEffect("bt_" + i, resourceId, 0, masterPos, movePos, 1, i * 5, false, true, this, true, doPos, false);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }

            Vector3 direction = Vector3.zero;
            GameObject go = FightManager.SP.GetTargetObj((int)targetDragon.Id);
            //获取trageDragon的坐标
            objTemDragonPos = go.gameObject.transform.Find("td_1").position;
            flag2 = 0;
            // The doFormula_001 input is vec shifted by (1, 0.3) for MasterId > 0 and by (-1,
            // -0.3) otherwise, which moves direction, the tp_ start point.
            if (fightCmd.MasterId > 0)
            {
                dir = 8;
                dis = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 180 - 26.57f);

            }
            else
            {
                dir = 0;
                dis = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 180 - 26.57f);
            }

            resudis = FightManager.SP.doFormula_001(objTemDragonPos, 26.57f);
            direction = FightManager.SP.doFormula_002(Mathf.Tan((26.57f * Mathf.PI) / 180), resudis, Mathf.Tan((153.43f * Mathf.PI) / 180), dis);
            // tp_1 to tp_8 are added after all the bt_ effects, so in effs they follow in key
            // order and reCall_1 starts them one per bt_ callback. Their (j + 8) * 5 argument runs
            // from 45 to 80, continuing the bt_ series.
            for (int j = 1; j <= 8; j++)
            {
                List<Vector3> poslist = new List<Vector3>();
                eff = new BassEffect("tp_" + j, resourceId, 9, direction, movePos, 1, (j + 8) * 5, false, true, this, true, objTemDragonPos, true, null, 10, 0, 0.05f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }
        }
        // Breathe ends the skill only when count is 3. With an "end" effect only its callback
        // sets that (8 is simply a value other than 3); without one count starts at 3.
        count = mDragonVo.Config.pt_2_resources != null ? 8 : 3;

        if (mDragonVo.Config.pt_2_resources != null)
        {
            if (fightCmd.MasterId >= 0)
            {
                resourceId = mDragonVo.Config.pt_2_resources[0];
            }
            else
            {
                resourceId = mDragonVo.Config.pt_2_resources[1];

            }
            // A single end_1 is placed on the first target's td_1 point; if pt_1_resources is
            // null, objTemDragonPos stays at zero.
            eff = new BassEffect("end_1", resourceId, 9, objTemDragonPos, movePos, 50, SpriteLayer.Layer0, true, false, this, false, objTemDragonPos, true, "Sound_13");

            EffectManager.SP.AddEffect(eff);
            effs.Add(eff);

        }

        // DoShot runs only after effs is fully built.
        DoShot();
        
    }

    protected override void DoShot()
    {
        base.DoShot();
    }

    /// <summary>
    /// Reports the finished command to FightManager.SP.OnDoFight; Breathe calls this once count is
    /// 3.
    /// </summary>
    protected override void AfterShot()
    {
        FightManager.SP.OnDoFight(true, fightCmd);
    }

    public override void Breathe()
    {
        if (count == 3)
        {
            state = 0;
            AfterShot();
        }
        else
        {
        }

    }

    /// <summary>
    /// Callback from the skill's own effects, dispatched on key prefix. A bt_ callback starts only
    /// the first tp_ in effs whose state is not Playing, so each bt_ callback starts at most one
    /// tp_.
    /// </summary>
    public override void reCall_1(BassEffect eff)
    {

        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect e = effs[i];
                if (e.Key.StartsWith("tp_") && e.State() != EEffectState.enum_State_Playing)
                {
                    e.Play();
                    break;
                }
            }
        }
        
        else if (eff.Key.StartsWith("tp_"))
        {
            // PlayFightMeanwhile runs on every tp_ callback, up to eight times per skill.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect e = effs[i];
                // Only the first end effect that is not Playing is started, and the break ends the
                // search after it.
                if (e.Key.StartsWith("end") && e.State() != EEffectState.enum_State_Playing)
                {
                    e.Play();
                    // The knockback is set up only once; moving flag2 to 1 lets the damage pass
                    // below run in this same callback.
                    if (flag2 == 0)
                    {
                        flag2 = 1;
                        data = (int[])fightCmd.Targets[0];
                        DragonVo targetDragon = FightManager.SP.Team[data[0]];           
                        CGameObject2D objTarDragon2d = CObjectManager.SP.GetObject2D(targetDragon.Id);
                        if (objTarDragon2d!=null)
                        {
                            Vector3 position = objTarDragon2d.Position;
                            if (objTarDragon2d.backEffectCs==null)
                            {
                                // Returning here leaves flag2 at 1 without running the damage
                                // pass, so the pass runs on the next tp_ callback that reaches the
                                // flag2 == 1 check.
                                return;
                            }
                            objTarDragon2d.backEffectCs.srcPos = position;
                            objTarDragon2d.backEffectCs.start = true;
                            
                            //根据目标找到向量并归一化,打击点移动0.5格        
                            if (fightCmd.MasterId >= 0)
                            {
                                // The position moves by half the unit vector from P2 to P1: about
                                // (0.434, 0.248) for MasterId >= 0 and about (-0.447, -0.224)
                                // otherwise. srcPos keeps the unshifted position.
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
            // Setting flag2 to 2 before the loop means later tp_ callbacks skip the whole pass.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                DragonVo targetDragon = FightManager.SP.Team[(int)data[0]];

                CGameObject2D objTarget =  CObjectManager.SP.GetObject2D((int)targetDragon.Id);

                // One pop number is created per target even when data[4] is 0; in that case SetHp
                // is never called on it.
                PopNumCs popNumCs = FightManager.SP.battleUICs.CreatePopNum(1);

                Vector3 resultDoPosition = FightManager.SP.getPosByIndex(targetDragon.Id);

                popNumCs.gameObject.layer = 15;
                // A missing target object only skips the calls on it; later targets still get
                // numbers, bars and death handling.
                if (objTarget != null)
                    objTarget.AttachObject(popNumCs.gameObject, new Vector3(-0.5f, -0.2f, 0));
                // A negative change prints with its own minus sign, so -120 shows "-120", while 45
                // shows "+45". The x offset is 0 for MasterId > 0 and 0.5 otherwise.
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
                // data[1] <= 0 counts as death. The head bar shows 0 hp and hpresult becomes 0, so
                // this target leaves mnAllHp unchanged.
                if (data[1] <= 0)
                {
                    
                    if (objTarget != null && objTarget.headCs != null)
                    {
                        objTarget.headCs.SetHp(0, targetDragon);
                        objTarget.headCs.SetPower(data[3], targetDragon.MaxMp);
                    }

                    if (objTarget != null && fightCmd.MasterId >= 0)
                    {
                        // Death(2) is used for MasterId >= 0 and Death(1) for negative ids.
                        objTarget.Death(2);
                    }
                    else if (objTarget != null)
                    {
                        objTarget.Death(1);
                    }
                    hpresult = 0;
                    // The dead target's effects are removed. EndBattle runs as soon as isOver is
                    // true, even mid-loop, and the remaining targets are still processed
                    // afterwards.
                    EffectManager.SP.DelEffectDic(data[0]);
                    if (FightManager.SP.isOver)
                    {
                        FightManager.SP.EndBattle();
                    }
                }
                else
                {
                    if (objTarget != null && objTarget.headCs != null)
                    {
                        objTarget.headCs.SetHp(data[1], targetDragon);
                        objTarget.headCs.SetPower(data[3], targetDragon.MaxMp);
                    }

                    // A living target applies the signed change; for example, data[4] =
                    // -120 lowers mnAllHp by 120.
                    hpresult = -data[4];
                }
                FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - hpresult;
                // A target Id > 0 updates bar 1 against mAllHp; any other id updates bar 2 against
                // eAllHp, with the same mnAllHp in both cases.
                if (targetDragon.Id > 0)
                {
                    FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
                    
                }else{
                    FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
                }
                }
            }
        }
        else if (eff.Key.StartsWith("end"))
        {
            // Only this end callback lets Breathe finish the skill.
            count = 3;


        }
    }


}
