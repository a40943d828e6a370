/*
 * Two combat skills that play a staged projectile animation and then apply the fight command's
 * results. Skill_017 runs when the command's Active is 0 and uses the pt_ resource codes;
 * Skill_bs_018 runs when Active is 1 and uses the bs_ codes. BeforeShot reads the caster and the
 * first target and queues bt_ effects from the caster's st_1 point, tp_ effects landing at the
 * target's td_1 point, and one end_1 effect. It then starts loading and calls DoShot. reCall_1
 * chains the stages: each bt_ callback starts the next idle tp_ effect, and the last tp_ starts
 * end_1, pushes the first target back and applies the hit results. The end callback sets count to
 * 3, and Breathe then resets state and reports the command through AfterShot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 主动技能,衍生技能020
/// </summary>
public class Skill_017:BassSkill
{
    private float ShotRockon= 0.0f;
    /// <summary>
    /// Row of the command's Targets list cast to int[]. Index 0 is the Team key of the target, 1 is
    /// the value passed to SetHp (at or below zero takes the death branch), 3 is the power value
    /// and 4 is the signed change shown as a pop number. It is reassigned for each row in the
    /// results loop.
    /// </summary>
    private int[] data;
    /// <summary>
    /// Stage guard for the hit. It is 0 until an end effect starts, 1 after the knockback is set
    /// up, and 2 once the results loop has run, so each step happens at most once per instance.
    /// </summary>
    private int flag2;
    /// <summary>
    /// Scene objects of the caster and the first target, found through cgameobjid. BeforeShot reads
    /// their st_1 and td_1 child positions.
    /// </summary>
    private GameObject myGameObject;
    private GameObject targetGameObject;
    /// <summary>
    /// Breathe ends the skill when this equals 3. It stays 0 if BeforeShot skips the Active branch.
    /// </summary>
    private int count = 0;
    public Skill_017(string key,FightCmd cmd = null) : base(key,cmd)
    {
    }
    /// <summary>
    /// The new modifier hides the base NAME, so this value is reached as Skill_017.NAME;
    /// BassSkill.NAME still gives the base field.
    /// </summary>
    new public static string NAME = PT_HEAD+ "_17";
    protected override void BeforeShot()
    {
        // The caster is found by MasterId and the target by the first Targets row. An empty
        // Targets list throws here, before any effect is queued.
        DragonVo k = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(k.cgameobjid);
        data = (int[])this.fightCmd.Targets[0];
        DragonVo Target = FightManager.SP.Team[data[0]];
        targetGameObject = FightManager.SP.GetTargetObj(Target.cgameobjid);

        int code = 0;
        Vector3 offset = Vector3.zero;
        Vector3 position1 = Vector3.zero;
        Vector3 myPosition = Vector3.zero;
        Vector3 position3 = Vector3.zero;
        // Effects are queued only for Active 0. For any other value the method goes straight to
        // loading and DoShot.
        if (this.fightCmd.Active == 0)
        {
            // st_1 is the caster's launch point. It is used both as the start of the bt_ effects
            // and as the input for their computed end point.
            position1 = myGameObject.transform.FindChild("st_1").position;
            
            if (k.Config.pt_1_resources != null)
            {
                // Each resource array holds one code per side: index 0 for a MasterId of 0 or
                // more, and index 1 for a negative one.
                if (fightCmd.MasterId >= 0)
                {
                        code = (int)k.Config.pt_1_resources[0];
                }
                else{
                    code = (int)k.Config.pt_1_resources[1];
                }
                float step = 153.43f;
                if (fightCmd.MasterId >= 0)
                {
                    step = FightManager.SP.doFormula_001(FightManager.SP.vec, step);
                }
                else { step = FightManager.SP.doFormula_001(FightManager.SP.vec, step);}
                float step2 = -180+183.43f;
                step2 = FightManager.SP.doFormula_001((Vector2)position1, 26.57f);
                // myPosition, the second point given to the bt_ effects, comes from doFormula_002
                // combining a doFormula_001 result on the shared vec with one on the launch point.
                myPosition = FightManager.SP.doFormula_002((Mathf.Tan(0.46373397f)), step2, (Mathf.Tan(2.6778586f)), step); 
                // Two bolts, bt_1 and bt_2, share the code, start and end points. Only the seventh
                // argument differs: 5 for i = 1 and 10 for i = 2. Each effect is also added to
                // effs so reCall_1 can find later stages by key.
                for (int i = 1; i <= 2; i++)
                {
                    List<Vector3> srcPathList = new List<Vector3>();
                    var eff = new BassEffect("bt_" + i, code, 0, position1, offset, 1, i * 5, false, true, this, true, myPosition,true, "Sound_12", 10, 0, 0.2f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                Vector3 position9 = Vector3.zero;
                // position3 is the target's td_1 point, used for the tp_ effects and for end_1. If
                // pt_1_resources is null this block is skipped, and end_1 is placed at
                // Vector3.zero.
                position3 = targetGameObject.transform.FindChild("td_1").position;
                // vec is shifted by (1, 0.3) for a positive MasterId and by the opposite amount
                // otherwise, including 0. That changes the inputs from which position9, the tp_
                // start point, is computed.
                if (fightCmd.MasterId > 0)
                {
                    step = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
                }
                else { step = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1f, 0.3f), 153.43f); }
                step2 = FightManager.SP.doFormula_001((Vector2) position3, 26.57f);
                position9 = FightManager.SP.doFormula_002((Mathf.Tan(0.46373397f)), step2, (Mathf.Tan(2.6778586f)), step); 
                // tp_1 and tp_2 get the seventh argument 45 and 50. reCall_1 calls Play on them,
                // one per bt_ callback.
                for (int i = 1; i <= 2; i++)
                {
                    List<Vector3> srcPathList = new List<Vector3>();
                    var eff = new BassEffect("tp_" + i, code, 8, position9, offset, 1, 40 + i * 5, false, true, this, true, position3,true, null, 10, 0, 0.2f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
            // With no end resource, count starts at 3, so the first Breathe ends the skill. With
            // one, count starts at 8 and waits for the end callback.
            count = k.Config.pt_2_resources != null ? 8 : 3;
            if (k.Config.pt_2_resources != null)
            {
                // This test is > 0, unlike the >= 0 used for pt_1_resources. A MasterId of 0
                // therefore takes index 1 here but index 0 above.
                if (fightCmd.MasterId > 0)
                {
                        code = (int)k.Config.pt_2_resources[0];
                }
                else{
                    code = (int)k.Config.pt_2_resources[1];
                }
                // The callback of end_1 is the one that sets count to 3 in reCall_1.
                var eff = new BassEffect("end_1", code, 8, position3, offset,60, 0, true, false, this, false,position3,true,"Sound_13", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }
        }
        // Loading starts only after every effect has been queued, and DoShot follows it.
        LoadManager.SP.StartLoad();
        
        DoShot();
    }
    protected override void DoShot()
    {
        base.DoShot();
    }
    /// <summary>
    /// Hands the command back to FightManager with true. Breathe calls it once count reaches 3.
    /// </summary>
    protected override void AfterShot()
    {
        //技能结束
        FightManager.SP.OnDoFight(true, this.fightCmd);
    }
    public override void Breathe()
    {
        // Checks count on each call, and when it is 3 sets state to 0 and ends the skill. count
        // itself is left unchanged.
        if (count == 3)
        {
            state = 0;
            AfterShot();
        }
    }
    /// <summary>
    /// Dispatches on the key of the effect that called back, testing bt_, then tp_2, then end.
    /// Because these are prefix tests, a tp_1 callback matches no branch and does nothing.
    /// </summary>
    public override void reCall_1(BassEffect eff)
    {
        if (eff.Key.StartsWith("bt_"))
        {
            // Starts the first tp_ in effs order whose state is not Playing. Two bt_ callbacks
            // start tp_1 and then tp_2, as long as tp_1 reports Playing by the second one;
            // otherwise tp_1 is picked again.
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
        else if (eff.Key.StartsWith("tp_2"))
        {
            // PlayFightMeanwhile is called on every tp_2 callback, before the end effect is looked
            // for.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect effcs = effs[i];
                // The break starts at most one end effect per callback. If none is found, flag2
                // stays 0 and the results below are not applied.
                if (effcs.Key.StartsWith("end") && effcs.State() != EEffectState.enum_State_Playing)
                {
                    effcs.Play();
                    if (flag2 == 0)
                    {
                        flag2 = 1;
                        // Only the first Targets row gets the knockback, even when there are
                        // several targets.
                        data = (int[])this.fightCmd.Targets[0];
                        DragonVo battleTarget = FightManager.SP.Team[data[0]];
                        
                        CGameObject2D obj = CObjectManager.SP.GetObject2D(battleTarget.Id);
                       
                        if (obj != null)
                        {
                            Vector3 position1 = obj.Position;
                            // srcPos keeps the unmoved position, while InitEffectCs below gets the
                            // shifted one.
                            obj.backEffectCs.srcPos = position1;
                            obj.backEffectCs.start = true;
                            // The point moves 0.5 units along a fixed unit direction chosen by
                            // side. For MasterId >= 0 the difference is (2.3735, 1.3573), with
                            // length about 2.734, so the shift is about (0.434, 0.248). For a
                            // negative MasterId it is (-2.3468, -1.1773), with length about 2.626,
                            // giving about (-0.447, -0.224).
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
                    break;
                }
            }
            // Runs right after the knockback setup and applies every Targets row. Setting flag2 to
            // 2 keeps later tp_2 callbacks from applying the results again.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int j = 0; j < this.fightCmd.Targets.Count; j++)
                {
                    data = (int[])this.fightCmd.Targets[j];
                    DragonVo battleTarget = FightManager.SP.Team[data[0]];
                    CGameObject2D obj = CObjectManager.SP.GetObject2D(battleTarget.Id);
                    // Each target gets its own pop number on layer 15.
                    PopNumCs Fzl_1 = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(battleTarget.Id);
                    Fzl_1.gameObject.layer = 15;
                    // A missing object only skips the calls on it; later targets are still updated.
                    if (obj != null)
                        obj.AttachObject(Fzl_1.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
                    // The text is placed 1.5 units above the getPosByIndex point. A change of -120
                    // shows "-120", 35 shows "+35", and 0 shows nothing because neither branch
                    // runs.
                    if (data[4] < 0)
                    {
                        Fzl_1.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }
                    else if (data[4] > 0)
                    {
                        Fzl_1.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }
                    int prs = data[4];
                    // A value at or below zero is a death. The head bar is set to 0, the object
                    // plays Death(2) for MasterId >= 0 and Death(1) otherwise, effects keyed by
                    // data[0] are removed, and the battle ends if isOver is set.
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
                        // A dying target leaves mnAllHp unchanged.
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
                        
                        // For a survivor, prs is the negated change, so a heal of +35 gives prs =
                        // -35 and raises mnAllHp by 35.
                        prs = -data[4];
                    }
                    FightManager.SP.mnAllHp -= prs;
                    // A positive target Id updates bar 1 against mAllHp. Zero or negative updates
                    // bar 2 against eAllHp. Both use the same mnAllHp total.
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
        else if (eff.Key.StartsWith("end"))
        {
            // Any effect whose key starts with end sets the value Breathe waits for.
            count = 3;
        }
    }
}

/// <summary>
/// 被动技能,衍生技能018
/// </summary>
public class Skill_bs_018 : BassSkill
{
    private float ShotRockon = 0.0f;
    /// <summary>
    /// Uses the same Targets row layout, flag2 stages and count rule as Skill_017.
    /// </summary>
    private int[] data;
    private int flag2;
    private GameObject myGameObject;
    private GameObject targetGameObject;
    private int count = 0;

    public Skill_bs_018(string key , FightCmd cmd = null) : base(key,cmd)
    { 
    }
    /// <summary>
    /// Name built from BS_HEAD rather than PT_HEAD.
    /// </summary>
    new public static string NAME = BS_HEAD + "_18";
    protected override void BeforeShot()
    {
        DragonVo k = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(k.cgameobjid);
        data = (int[])this.fightCmd.Targets[0];
        DragonVo Target = FightManager.SP.Team[data[0]];
        targetGameObject = FightManager.SP.GetTargetObj(Target.cgameobjid);
        int code = 0;
        Vector3 offset = Vector3.zero;
        Vector3 position1 = Vector3.zero;
        Vector3 myPosition = Vector3.zero;
        Vector3 position3 = Vector3.zero;
        // The caster object's position is read first. The Active branch then overwrites position1
        // with the st_1 point, so this value is kept only when Active is not 1.
        CGameObject2D me = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
        if (me != null)
        {
            position1 = me.Position;
        }
        // This skill builds effects only for Active 1 and reads the bs_ resource arrays. For any
        // other value it just loads and calls DoShot.
        if (this.fightCmd.Active == 1)
        {
            position1 = myGameObject.transform.FindChild("st_1").position;
             
            if (k.Config.bs_1_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    code = (int)k.Config.bs_1_resources[0];
                }
                else{
                    code = (int)k.Config.bs_1_resources[1];
                }
                float step = 153.43f;
                if (fightCmd.MasterId >= 0)
                {
                    step = FightManager.SP.doFormula_001(FightManager.SP.vec, step);
                }
                else { step = FightManager.SP.doFormula_001(FightManager.SP.vec, step);}
                float step2 = -180+183.43f;
                step2 = FightManager.SP.doFormula_001((Vector2)position1, 26.57f);
                myPosition = FightManager.SP.doFormula_002((Mathf.Tan(0.46373397f)), step2, (Mathf.Tan(2.6778586f)), step); 
                // Four bolts, bt_1 to bt_4, with the seventh argument 15, 20, 25 and 30.
                for (int i = 1; i <= 4; i++)
                {
                    List<Vector3> srcPathList = new List<Vector3>();
                    var eff = new BassEffect("bt_" + i, code, 0, position1, offset, 1, 10 + i * 5, false, true, this,true, myPosition,true,"Sound_12", 10, 0, 0.2f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                Vector3 position9 = Vector3.zero;
                position3 = targetGameObject.transform.FindChild("td_1").position;
                if (fightCmd.MasterId > 0)
                {
                    step = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
                }
                else { step = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1f, 0.3f), 153.43f); }
                step2 = FightManager.SP.doFormula_001((Vector2) position3, 26.57f);
                position9 = FightManager.SP.doFormula_002((Mathf.Tan(0.46373397f)), step2, (Mathf.Tan(2.6778586f)), step); 
                // Four tp_ effects with 55, 60, 65 and 70. reCall_1 applies the hit only on the
                // tp_4 callback.
                for (int i = 1; i <= 4; i++)
                {
                    List<Vector3> srcPathList = new List<Vector3>();
                    var eff = new BassEffect("tp_" + i, code, 8, position9, offset, 1, 50 + i * 5, false, true, this, true, position3,true, null, 10, 0, 0.2f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
            count = k.Config.bs_2_resources != null ? 8 : 3;
            if (k.Config.bs_2_resources != null)
            {
                // The test is > 0 again, so a MasterId of 0 takes bs_2_resources[1] but
                // bs_1_resources[0].
                if (fightCmd.MasterId > 0)
                {
                        code = (int)k.Config.bs_2_resources[0];
                }
                else{
                    code = (int)k.Config.bs_2_resources[1];
                }
                // end_1 gets 50 in the argument position where Skill_017 passes 60.
                var eff = new BassEffect("end_1", code, 8, position3, offset, 50, 0, true, false, this, false, position3,true,"Sound_13", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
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
        //技能结束
        FightManager.SP.OnDoFight(true, this.fightCmd);
    }
    public override void Breathe()
    {
        // Same completion check as Skill_017: count equal to 3 ends the skill.
        if (count == 3)
        {
            state = 0;
            AfterShot();
        }
    }
    public override void reCall_1(BassEffect eff)
    {
        // The chain is the same as in Skill_017, except the hit is triggered by tp_4. The tp_1 to
        // tp_3 callbacks match no branch.
        if (eff.Key.StartsWith("bt_"))
        {
            // With four bolts, each bt_ callback starts the next tp_ effect that is not yet
            // Playing.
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
        else if (eff.Key.StartsWith("tp_4"))
        {
            // PlayFightMeanwhile runs on each tp_4 callback before the end effect is searched for.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect effcs = effs[i];
                if (effcs.Key.StartsWith("end") && effcs.State() != EEffectState.enum_State_Playing)
                {
                    effcs.Play();
                    if (flag2 == 0)
                    {
                        // As in Skill_017, only the first target gets the knockback, and only
                        // once.
                        flag2 = 1;
                        data = (int[])this.fightCmd.Targets[0];
                        DragonVo battleTarget = FightManager.SP.Team[data[0]];

                        CGameObject2D obj = CObjectManager.SP.GetObject2D(battleTarget.Id);

                        if (obj != null)
                        {
                            Vector3 position1 = obj.Position;
                            obj.backEffectCs.srcPos = position1;
                            obj.backEffectCs.start = true;
                            // Same 0.5 unit shift as in Skill_017: about (0.434, 0.248) for
                            // MasterId >= 0 and (-0.447, -0.224) otherwise.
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
                    break;
                }
            }
            // The results are applied once, and only in the callback that started the end effect.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int j = 0; j < this.fightCmd.Targets.Count; j++)
                {
                    data = (int[])this.fightCmd.Targets[j];
                    DragonVo battleTarget = FightManager.SP.Team[data[0]];
                    CGameObject2D obj = CObjectManager.SP.GetObject2D(battleTarget.Id);
                    PopNumCs Fzl_1 = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(battleTarget.Id);
                    Fzl_1.gameObject.layer = 15;
                    if (obj != null)
                        obj.AttachObject(Fzl_1.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
                    // A negative change prints as is, a positive one gets a leading +, and zero
                    // shows no text.
                    if (data[4] < 0)
                    {
                        Fzl_1.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }
                    else if (data[4] > 0)
                    {
                        Fzl_1.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }
                    int prs = data[4];
                    // At or below zero takes the death path, and prs becomes 0.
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
                       
                        prs = -data[4];
                    }
                    // Survivors change mnAllHp by the negated data[4]; the bar is chosen by the
                    // sign of the target Id.
                    FightManager.SP.mnAllHp -= prs;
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
        else if (eff.Key.StartsWith("end"))
        {
            // Setting 3 lets the next Breathe end the skill.
            count = 3;
        }
    }
}
