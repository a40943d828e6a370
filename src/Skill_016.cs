/*
 * A single-projectile skill for Active 0 that can hit several targets. BeforeShot queues a start_1
 * effect at the caster's st_1 point and adds a BossAnimationController to the caster to play its
 * attack animation. It also queues one bt_1 and one tp_1 effect from pt_1_resources, and one end_
 * effect on the td_1 point of each target row. reCall_1 chains them: bt_1 starts tp_1, and the tp_
 * callback starts every idle end effect, pushes back each target and applies each row's HP and
 * power once. The first end_ callback sets count to 3, so Breathe reports the command through
 * AfterShot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 主动技能,衍生技能019
/// </summary>
public class Skill_016:BassSkill
{
    private float ShotRockon= 0.0f;
    /// <summary>
    /// Targets row as int[]. Index 0 is the Team key, 1 the remaining value passed to SetHp, 3
    /// power, and 4 the signed change shown. It is reassigned for each row in the loops.
    /// </summary>
    private int[] data;
    //第一个效果结束标记
    private int flag2;
    private GameObject myGameObject;
    private GameObject targetGameObject;
    /// <summary>
    /// Breathe ends the skill when this is 3. It stays 0 if the Active branch is skipped.
    /// </summary>
    private int count = 0;
    public Skill_016(string key,FightCmd cmd = null) : base(key,cmd)
    {
    }
    /// <summary>
    /// The int 16 is concatenated as text, giving PT_HEAD followed by _16.
    /// </summary>
    new public static string NAME = PT_HEAD + "_" + 16;
    protected override void BeforeShot()
    {
        //找到创建的GameObject
        DragonVo v = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(v.cgameobjid);
        // An empty Targets list throws here, before any effect is queued.
        data = (int[])this.fightCmd.Targets[0];
        targetGameObject = FightManager.SP.GetTargetObj(FightManager.SP.Team[data[0]].cgameobjid);
        int code = 0;
        Vector3 offset = Vector3.zero;
        Vector3 position = Vector3.zero;
        Vector3 position1 = Vector3.zero;
        // The st_1 and st_2 points of the caster and the td_1 point of the first target are read
        // before the Active check, for every Active value.
        position1 = myGameObject.transform.FindChild("st_1").position;
        Vector3 position0 = Vector3.zero;
        position0 = myGameObject.transform.FindChild("st_2").position;
        Vector3 position3 = Vector3.zero;
        Vector3 position5 = Vector3.zero;
        position5 = targetGameObject.transform.FindChild("td_1").position;
        Vector3 position6 = Vector3.zero;
        Vector3 position7 = Vector3.zero;
        position7 = position5 + new Vector3(0, position0.y - position1.y, 0);
        // Effects are queued only for Active 0.
        if (this.fightCmd.Active == 0)
        {
            BassEffect eff;
            //第一段起
            if (v.Config.pt_resources != null)
            {
                // >= 0 picks index 0 of pt_resources, so a MasterId of 0 uses the first code.
                if (fightCmd.MasterId >= 0)
                {
                    code = (int)v.Config.pt_resources[0];
                }
                else
               {
                    code = (int)v.Config.pt_resources[1];    
                }
                Debug.Log("start--code............................." + code);
                eff = new BassEffect("start_1", code, 8, position1, offset, 50, 0, true, true, this, false,position3,false, "Sound_10", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);

                // Each cast that has pt_resources adds another BossAnimationController to the
                // caster and starts its attack animation with 0.0f.
                BossAnimationController controller = myGameObject.AddComponent<BossAnimationController>();
                controller.PlayAttackAnim(0.0f);
            }
            //第一段飞
            if (v.Config.pt_1_resources != null)
            {
                // The test is > 0 here, so a MasterId of 0 takes pt_1_resources[1], while
                // pt_resources and pt_2_resources give it index 0.
                if (fightCmd.MasterId > 0)
                {
                    code = (int)v.Config.pt_1_resources[0];
                    offset = new Vector3(0, 0, 0);
                }
                else
               {
                    code = (int)v.Config.pt_1_resources[1];
                    
                }
                Debug.Log("fly--code............................." + code);
                float step = 153.43f;
                if (fightCmd.MasterId >= 0)
                {
                    step = FightManager.SP.doFormula_001(FightManager.SP.vec, step);
                }
                else { step = FightManager.SP.doFormula_001(FightManager.SP.vec, step);}
                float step2 = -180+183.43f;
                step2 = FightManager.SP.doFormula_001((Vector2)position1, 26.57f);
                position = FightManager.SP.doFormula_002((Mathf.Tan(0.46373397f)), step2, (Mathf.Tan(2.6778586f)), step); 
                // The loop runs once, so only bt_1 exists, with the seventh argument 5.
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> srcPathList = new List<Vector3>();
                    eff = new BassEffect("bt_" + i, code, 0, position1, offset, 1, i * 5, false, true, this, true, position1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                Vector3 position9 = Vector3.zero;
                // Resetting flag2 lets a later cast on the same instance set up the knockback and
                // results again. This happens only when pt_1_resources exists.
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    step = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
                }
                else { step = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1f, 0.3f), 153.43f); }
                step2 = FightManager.SP.doFormula_001((Vector2)position5, 26.57f);
                position9 = FightManager.SP.doFormula_002((Mathf.Tan(0.46373397f)), step2, (Mathf.Tan(2.6778586f)), step); 
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> srcPathList = new List<Vector3>();
                    // tp_1 starts at position9 and gets the first target's td_1 point, with 45 in
                    // the seventh argument and 0.05f as the last argument.
                    eff = new BassEffect("tp_" + i, code, 8, position9, offset, 1, 40 + i * 5, false, true, this, true, position5, true, null, 10, 0, 0.05f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }

            // With no end resource, count starts at 3 and the first Breathe ends the skill.
            // Otherwise it starts at 8 and waits for an end_ callback.
            count = v.Config.pt_2_resources != null ? 8 : 3;
            //最后一段中
            if (v.Config.pt_2_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    code = (int)v.Config.pt_2_resources[0];
                }
                else
                {
                    code = (int)v.Config.pt_2_resources[1];
                }
                Debug.Log("end--code............................." + code);
                // One end effect per Targets row, keyed by row index. Three targets give end_0,
                // end_1 and end_2, each on its own target's td_1 point.
                for (int j = 0; j < this.fightCmd.Targets.Count; j++)
                {
                    data = (int[])this.fightCmd.Targets[j];
                    DragonVo Target1 = FightManager.SP.Team[data[0]];
        
                    var tarObj = FightManager.SP.GetTargetObj(Target1.cgameobjid);
                    
                    Vector3 position11 = tarObj.transform.FindChild("td_1").position;
                    eff = new BassEffect("end_" + j, code, 8, position11, offset, 40, 0, true, false, this, false,position11,true, "Sound_13", 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
        }
        // Loading starts after all effects are queued, then DoShot runs the base logic.
        LoadManager.SP.StartLoad();

        DoShot();
    }
    protected override void DoShot()
    {
        base.DoShot();
    }
    /// <summary>
    /// Reports the finished command to FightManager with true once Breathe sees count at 3.
    /// </summary>
    protected override void AfterShot()
    {
        //技能结束
        FightManager.SP.OnDoFight(true, this.fightCmd);
    }
    public override void Breathe()
    {
        if (count == 3)
        {
            state = 0;
            AfterShot();
        }
    }
    /// <summary>
    /// Unlike the other two skills, the hit is triggered by any tp_ key. With one tp_ effect, that
    /// is tp_1.
    /// </summary>
    public override void reCall_1(BassEffect eff)
    {
        if (eff.Key.StartsWith("bt_"))
        {
            // The bt_1 callback starts the first tp_ effect not yet Playing.
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect effcs = effs[i];
                if (effcs.Key.StartsWith("tp_") && effcs.State() != EEffectState.enum_State_Playing)
                {
                    effcs.Play();
                    break;
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            // PlayFightMeanwhile runs on each tp_ callback before the end effects are scanned.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect effcs = effs[i];
                // Both Play and Playing are skipped, so an end effect already started is not
                // restarted. Every idle one starts on a tp_ callback.
                if (effcs.Key.StartsWith("end") && effcs.State() != EEffectState.enum_State_Playing && effcs.State() != EEffectState.enum_State_Play)
                {
                    effcs.Play();
                    if (flag2 == 0)
                    {
                        // On the first end effect started, every target row gets the knockback,
                        // not just the first. The shift is 0.5 units along a fixed direction,
                        // about (0.434, 0.248) for MasterId >= 0 and (-0.447, -0.224) otherwise.
                        flag2 = 1;
                        for (int j = 0; j < this.fightCmd.Targets.Count; j++)
                        {
                            data = (int[])this.fightCmd.Targets[j];
                            DragonVo battleTarget = FightManager.SP.Team[data[0]];


                            CGameObject2D obj = CObjectManager.SP.GetObject2D(battleTarget.Id);
                            if (obj != null)
                            {
                                Vector3 position1 = obj.Position;
                                obj.backEffectCs.srcPos = position1;
                                obj.backEffectCs.start = true;
                                if (this.fightCmd.MasterId >= 0)
                                {
                                    Vector3 position2 = new Vector3(-0.42147660f, -2.8389330f, 0.0f);
                                    Vector3 position3 = new Vector3(-2.7949790f, -4.1962640f, 0.0f);
                                    Vector3 position4 = position2 - position3;
                                    position4 = Vector3.Normalize(position4);
                                    position1 += position4 * 0.5f;
                                    
                                }
                                else
                                {
                                    Vector3 position2 = new Vector3(5.7141570f, 0.16672330f, 0.0f);
                                    Vector3 position3 = new Vector3(8.0609570f, 1.34406800f, 0.0f);
                                    Vector3 position4 = position2 - position3;
                                    position4 = Vector3.Normalize(position4);
                                    position1 += position4 * 0.5f;
                                }
                                obj.backEffectCs.InitEffectCs(position1, 3f, this.fightCmd,0.3f);
                            }
                        }
                    }
                    // continue, where the other skills use break, keeps the scan going after an
                    // end effect has started. flag2 still limits the knockback to one pass.
                    continue;
                }
            }
            // Results are applied once, after at least one end effect has started in this
            // callback.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int j = 0; j < this.fightCmd.Targets.Count; j++)
                {
                    data = (int[])this.fightCmd.Targets[j];
                    DragonVo battleTarget = FightManager.SP.Team[data[0]];
        
                    CGameObject2D obj = CObjectManager.SP.GetObject2D(battleTarget.Id);
                    // Each target gets a pop number on layer 15, attached at (-0.5, -0.2, 0) when
                    // its object exists.
                    PopNumCs Fzl_1 = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(battleTarget.Id);
                    Fzl_1.gameObject.layer = 15;
                    if (obj != null)
                        obj.AttachObject(Fzl_1.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
                    // The text sits 1.5 units above getPosByIndex. A change of -120 shows "-120",
                    // 35 shows "+35", and 0 shows nothing.
                    if (data[4] < 0)
                    {
                        Fzl_1.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }
                    else if (data[4] > 0)
                    {
                        Fzl_1.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }
                    int prs = data[4];
                    // At or below zero takes the death path. The head bar goes to 0, the object
                    // plays Death(2) or Death(1) by side, its effects are removed, and the battle
                    // ends if isOver is set.
                    if (data[1] <= 0)
                    {
                        if (obj != null && obj.headCs != null)
                        {
                            obj.headCs.SetHp(0, battleTarget);
                            obj.headCs.SetPower(data[3], battleTarget.MaxMp);
                        }
                        if (obj != null && this.fightCmd.MasterId >= 0)
                        {
                            obj.Death(2);
                        }
                        else if (obj != null)
                        {
                            obj.Death(1);
                        }
                        prs = 0;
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
                            obj.headCs.SetHp(data[1], battleTarget);
                            obj.headCs.SetPower(data[3], battleTarget.MaxMp);
                            
                        }
                       
                        // A survivor lowers mnAllHp by -data[4] and a dying target by 0. For
                        // data[4] = -120 the total drops by 120.
                        prs = -data[4];
                    }
                    FightManager.SP.mnAllHp -= prs;
                    // A positive Id updates bar 1 against mAllHp, and any other Id updates bar 2
                    // against eAllHp.
                    if (battleTarget.Id > 0)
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
        else if (eff.Key.StartsWith("end_"))
        {
            // The first end_ callback is enough to end the skill; later ones set the same value.
            count = 3;
        }
    }
}
