using UnityEngine;
using System;
using System.Collections.Generic;

public class Skill_bs_009 : BassSkill {
    private float ShotRockon;
    /// <summary>
    /// Holds the `fightCmd.Targets` entry currently being handled, cast to `int[]`; each target
    /// loop overwrites it. Fields read here: [0] is the Team key, [1] is the HP left (0 or less
    /// means the target dies), [3] is the value passed to `SetPower`, and [4] is the signed HP
    /// change shown as a pop number.
    /// </summary>
    private int[] data;
    /// <summary>
    /// Latch used by the tp_ callback. It is 0 until an end effect is first started and the shake
    /// is set up, 1 while damage is still to be shown, and 2 once it has been shown. Shake and
    /// damage therefore run at most once per cast.
    /// </summary>
    private int flag2;
    /// <summary>
    /// Shared by `BeforeShot`, `reCall_1` and `Breathe`. `Breathe` only compares it with 3, so the
    /// value 8 simply means the skill has not finished.
    /// </summary>
    private int count;
    public Skill_bs_009(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }

    /// <summary>
    /// Skill key made from `BS_HEAD` followed by "_9".
    /// </summary>
    public static string NAME = BS_HEAD + "_" + 9;

    /// <summary>
    /// Creates every effect of the cast up front and adds each to both `EffectManager` and `effs`,
    /// passing this skill along. It then starts loading and calls `DoShot`. After that, `reCall_1`
    /// chains the effects by key: a finished bt_ starts a tp_, a finished tp_ starts an end effect
    /// and applies damage, and a finished end effect lets `Breathe` finish the skill.
    /// </summary>
    protected override void BeforeShot() {
        DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
         // Only the first target fixes the aim point of the tp_ effect. Every target is handled
         // later, in the end-effect loop and in `reCall_1`.
         data = (int[])fightCmd.Targets[0];
        DragonVo target = FightManager.SP.Team[data[0]];
        int code = 0;
        Vector3 st_1_pos = Vector3.zero;
        Vector3 st_1_pos_1 = Vector3.zero;
          Vector3 td_2_pos = Vector3.zero;
        Vector3 td_1_pos = Vector3.zero;

        // When the caster has no 2D object, `st_1_pos_1` stays at `Vector3.zero`, so the start and
        // bt_ effects begin at the world origin. When it does exist, its transform needs a child
        // named st_1.
        CGameObject2D my = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
        if (my != null)
        {
            st_1_pos_1 = my.GetTransForm().FindChild("st_1").transform.position;
        }

        Debug.Log("resource_code" + dragon.Config.Resource_code);
        // The start effect is made only when `Active` is 1. If `bs_resources` is null, `code`
        // keeps its initial 0.
        if(fightCmd.Active == 1){
            if (dragon.Config.bs_resources != null) {
                // `MasterId` 0 and above selects index 0, and a negative id selects index 1.
                if (fightCmd.MasterId >= 0)
                {
                    code = (int)dragon.Config.bs_resources[0];
                }
                else {
                    code = (int)dragon.Config.bs_resources[1];
                }
                Debug.Log("code=======" + code);
            }
            BassEffect eff = new BassEffect("start", code, 9, st_1_pos_1, Vector3.zero, 50, (int)(10f), true, true, this,false, td_1_pos, false,null,10,0,0.3f);
            EffectManager.SP.AddEffect(eff);
            effs.Add(eff);
        }


        // Without `bs_1_resources` no bt_ or tp_ effect is made. Only a tp_ callback starts end
        // effects and resolves damage, so the cast then never reaches that stage through
        // `reCall_1`.
        if (dragon.Config.bs_1_resources != null)
        {
            int movedeep = 1;
            // This test is > 0, so `MasterId` 0 takes index 1 here, while the start and end
            // resources use >= 0 and give 0 index 0.
            if (fightCmd.MasterId > 0)
            {
                movedeep = 0;
                code = (int)dragon.Config.bs_1_resources[0];
            }
            else
            {
                movedeep = 8;
                code = (int)dragon.Config.bs_1_resources[1];
            }
           
            // `Mathf.Tan` takes radians: 0.46373397 ≈ 26.57° and 2.6778586 ≈ 153.43°. These are
            // the same angles as the degree values given to `doFormula_001`, and they give slopes
            // of about 0.5 and -0.5.
            float r1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
            float r2 = FightManager.SP.doFormula_001(st_1_pos_1, 26.57f);
            td_1_pos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);

         
            // The loop runs once with i = 1, producing key "bt_1" and the int argument (int)(1 *
            // 5f) = 5.
            for (int i = 1; i <= 1; i++)
            {
                List<Vector3> list = new List<Vector3>();
                BassEffect eff = new BassEffect("bt_" + i, code, 0, st_1_pos_1, Vector3.zero, 50, (int)(i * 5f), true, true, this,false, td_1_pos, true, "Sound_10", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }

            var td_2_pos_V = Vector3.zero;
            GameObject his = FightManager.SP.GetTargetObj(target.Id);
            // The first target's object must have a child td_1. Its position is given to the tp_
            // effect both directly and, through the formulas below, as `td_2_pos_V`.
            td_2_pos = his.gameObject.transform.Find("td_1").position;
           
            flag2 = 0;
            
            // The two offsets differ only in y: vec + (1, 0.3) when `MasterId` > 0, and vec - (-1,
            // 0.3) = vec + (1, -0.3) otherwise.
            if (fightCmd.MasterId > 0)
            {
                movedeep = 8;
                r1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
            }
            else
            {
                movedeep = 0;
                r1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(-1f, 0.3f), 153.43f);
            }
            r2 = FightManager.SP.doFormula_001(td_2_pos, 26.57f);
            td_2_pos_V = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);
          
           
            // Runs once, with key "tp_2" and int argument (1 + 8) * 5 = 45, the same value
            // `Skill_bs_016` writes as a literal.
            for (int i = 1; i <= 1; i++)
            {
                List<Vector3> list = new List<Vector3>();
                BassEffect eff = new BassEffect("tp_" +2, code, 9, td_2_pos_V, Vector3.zero, 50, (int)((i+8) *5f), true, true, this, false, td_2_pos, true, null,10,0,0.05f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }
        }
         // Any value other than 3 keeps Breathe waiting; with an end effect only reCall_1 sets 3.
         count = dragon.Config.bs_2_resources != null ? 5 + 3 : 3;
         
        // If bs_2_resources is null no end effect exists. The tp_ callback then resolves no hit,
        // and count starts at 3 here.
        if (dragon.Config.bs_2_resources != null)
        {
            // Makes one end effect per target, all with the key "end_1". `reCall_1` tells them
            // apart only by list order and play state.
            for (int j = 0; j < fightCmd.Targets.Count; j++)
            {
                data = (int[])fightCmd.Targets[j];
                DragonVo target1 = FightManager.SP.Team[data[0]];
                GameObject object2d = FightManager.SP.GetTargetObj(target1.Id);
                td_2_pos = object2d.gameObject.transform.Find("td_1").position;
               
                // Moves each target's td_1 point by (-5, -3) when `MasterId` >= 0 and by (6, 3)
                // otherwise. For example, td_1 at (2, 1, 0) becomes (-3, -2, 0) or (8, 4, 0).
                if (fightCmd.MasterId >= 0)
                {
                    code = (int)dragon.Config.bs_2_resources[0];
                    td_2_pos += new Vector3(-5f, -3f, 0);
                }
                else
                {
                    code = (int)dragon.Config.bs_2_resources[1];
                    td_2_pos += new Vector3(6f, 3f, 0);
                }

                BassEffect eff = new BassEffect("end_1", code, 9, td_2_pos, Vector3.zero, 50, (int)(0f), true, false, this, false, td_2_pos, true, "Sound_13",10,0,0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }
        }
        // Loading starts only after every effect is registered in `EffectManager` and `effs`, and
        // `DoShot` is called straight after.
        LoadManager.SP.StartLoad();
        DoShot();
    }

    protected override void DoShot()
    {
        base.DoShot();
    }

    /// <summary>
    /// Reached only from `Breathe`; reports the finished command to `FightManager`.
    /// </summary>
    protected override void AfterShot() {

        //结束技能
     
         FightManager.SP.OnDoFight(true, fightCmd);
    }
    /// <summary>
    /// Finishes the skill once `count` is 3. `state` is cleared before `AfterShot` runs.
    /// </summary>
    public override void Breathe(){

        if (count == 3)
        {
            state = 0;
            AfterShot();
            Debug.Log("结束回调"+count);
        }
    }
    /// <summary>
    /// Dispatches on the finished effect's key prefix. The branches are exclusive, so each call
    /// takes at most one stage of the bt_ → tp_ → end chain.
    /// </summary>
    public override void reCall_1(BassEffect eff)
    {
        // Starts the first tp_ effect in `effs` (creation order) whose state is not Playing. The
        // break limits this to one tp_ per bt_ callback.
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect child = effs[i];
                if (child.Key.StartsWith("tp_") && child.State() != EEffectState.enum_State_Playing)
                {
                    child.Play();
                    break;
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            // Called on every tp_ callback, before any end effect is started.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect child = effs[i];
                // Because of the break, only one end effect starts per tp_ callback, even though
                // `BeforeShot` makes one per target.
                if (child.Key.StartsWith("end") && child.State() != EEffectState.enum_State_Playing)
                {
                    child.Play();
                    // On the first pass only, sets up a knock-back on every target that has a 2D
                    // object. `flag2` then moves to 1, which arms the damage step below.
                    if (flag2 == 0)
                    {
                        //加1个震动
                        flag2 = 1;
                        for (int j = 0; j < fightCmd.Targets.Count; j++)
                        {
                            data = (int[])fightCmd.Targets[j];
                            DragonVo target = FightManager.SP.Team[data[0]];
                            CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);
                            if (his != null)
                            {
                                // `srcPos` keeps the current position, and the destination `v3` is
                                // 0.5 units along a fixed unit direction.
                                Vector3 v3 = his.Position;
                                his.backEffectCs.srcPos = v3;
                                his.backEffectCs.start = true;
                                if (fightCmd.MasterId >= 0)
                                {
                                    // Here v31 - v32 = (2.3735, 1.3573), length ≈ 2.734, unit ≈
                                    // (0.868, 0.496). The shift is therefore about (0.434, 0.248).
                                    Vector3 v31 = new Vector3(-0.4214766f, -2.838933f, 0);
                                    Vector3 v32 = new Vector3(-2.794979f, -4.196264f, 0);
                                    Vector3 dir = v31 - v32;//目标-原点
                                    dir = dir.normalized;
                                    v3 = v3 + dir * 0.5f;
                                }
                                else {
                                    // Here v31 - v32 = (-2.3468, -1.1773), length ≈ 2.626, unit ≈
                                    // (-0.894, -0.448). The shift is therefore about (-0.447,
                                    // -0.224).
                                    Vector3 v31 = new Vector3(5.714157f, 0.1667233f, 0);
                                    Vector3 v32 = new Vector3(8.060957f, 1.344068f, 0);
                                    Vector3 dir = v31 - v32;//目标-原点
                                    dir = dir.normalized;
                                    v3 = v3 + dir * 0.5f;
                                }
                                his.backEffectCs.InitEffectCs(v3, 3f, fightCmd, 0.3f);
                            }
                        }
                    }
                    break;
                }
            }

            // `flag2` is 1 only if this same callback just found an end effect. With no end
            // effects, damage is never shown.
            if (flag2 == 1)
            {

                flag2 = 2;
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    DragonVo target = FightManager.SP.Team[data[0]];
                    CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);

                    // Creates a pop number for each target, puts it on layer 15 and attaches it to
                    // the target's object at offset (-0.5, -0.2).
                    PopNumCs ui = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(target.Id);
                    ui.gameObject.layer = 15;
                    his.AttachObject(ui.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);

                    // A negative change keeps its own sign, so -120 shows "-120". A positive
                    // change gets a plus, so 30 shows "+30". A change of 0 leaves the pop number's
                    // HP text unset. The text sits 1.5 above the position from `getPosByIndex`.
                    if (data[4] < 0)
                        ui.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    else if (data[4] > 0)
                        ui.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    int showhp = data[4];
                    // The target dies when its remaining HP is 0 or less. Its head bar is set to 0
                    // HP, with the power from [3].
                    if (data[1] <= 0)
                    {
                        if (his.headCs != null)
                        {
                            his.headCs.SetHp(0, target);
                            his.headCs.SetPower(data[3], target.MaxMp);
                        }
                        // The death variant depends on the caster's side: 2 for `MasterId` >= 0, 1
                        // otherwise.
                        if (fightCmd.MasterId >= 0)
                        {
                            his.Death(2);
                        }
                        else
                        {
                            his.Death(1);
                        }
                        // A dead target adds nothing to the running total. Its effects are removed
                        // under its Team key, and the battle ends at once if `FightManager`
                        // reports it over.
                        showhp = 0;
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }
                    }
                    else
                    {
                        if (his.headCs != null)
                        {
                            his.headCs.SetHp(data[1], target);
                            his.headCs.SetPower(data[3], target.MaxMp);
                        }
                        // A surviving target's change is negated, so [4] = -120 gives `showhp` 120
                        // and the line below lowers `mnAllHp` by 120. A heal of +50 raises it by
                        // 50.
                        showhp = -data[4];
                    }
                    FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - showhp;
                    // Targets with Id > 0 update bar 1 against `mAllHp`. Every other Id, 0
                    // included, updates bar 2 against `eAllHp`.
                    if (target.Id > 0)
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
            // Any effect key starting with "end" lands here. The first end effect to call back
            // ends the skill, even if another is still playing.
            count = 3;
        }
         Debug.Log("====="+ flag2);
    }
}

/// <summary>
/// Uses the same callback chain as `Skill_bs_009`, but fires two bt_/tp_ pairs, from the caster's
/// st_1 and st_2. All effects, and `count`, are made only when `Active` is 1.
/// </summary>
public class Skill_bs_016 : BassSkill {
    private float ShotRockon;
    private int[] data;
    private int flag2;
    private int count;
    public Skill_bs_016(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }

    public static string NAME = BS_HEAD + "_" + 16;

    protected override void BeforeShot() {
        DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
         data = (int[])fightCmd.Targets[0];
        DragonVo target = FightManager.SP.Team[data[0]];
        int code = 0;
        Vector3 st_1_pos = Vector3.zero;
        Vector3 st_1_pos_1 = Vector3.zero;
          Vector3 td_2_pos = Vector3.zero;
        Vector3 td_1_pos = Vector3.zero;

        CGameObject2D my = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
        if (my != null)
        {
            // With a 2D object present, the caster needs children st_1 and st_2: the first attack
            // starts from st_1 and the second from st_2.
            st_1_pos = my.GetTransForm().FindChild("st_1").transform.position;
            st_1_pos_1 = my.GetTransForm().FindChild("st_2").position;
        }
        
        Debug.Log("resource_code" + dragon.Config.Resource_code);
        // Effects and `count` are set only inside this block. With any other `Active`, nothing is
        // created and `count` keeps its earlier value, 0 on a new instance.
        if(fightCmd.Active == 1){
            if (dragon.Config.bs_resources != null) {
                if (fightCmd.MasterId >= 0)
                {
                    code = (int)dragon.Config.bs_resources[0];
                }
                else {
                    code = (int)dragon.Config.bs_resources[1];
                }
                 // Unlike `Skill_bs_009`, the start effect exists only when `bs_resources` is
                 // non-null.
                 BassEffect eff = new BassEffect("start", code, 9, st_1_pos, Vector3.zero, 50, (int)(10f), true, true, this,false, td_1_pos, false,null,10,0,0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }


            if (dragon.Config.bs_1_resources != null)
            {
                int movedeep = 1;
                // The > 0 test sends `MasterId` 0 to index 1.
                if (fightCmd.MasterId > 0)
                {
                    movedeep = 0;
                    code = (int)dragon.Config.bs_1_resources[0];
                }
                else
                {
                    movedeep = 8;
                    code = (int)dragon.Config.bs_1_resources[1];
                }
               
                float r1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
                float r2 = FightManager.SP.doFormula_001(st_1_pos, 26.57f);
                td_1_pos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);

             
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> list = new List<Vector3>();
                    BassEffect eff = new BassEffect("bt_" + i, code, 0, st_1_pos, Vector3.zero, 50, (int)(i * 5f), true, true, this,false, td_1_pos, true, "Sound_10", 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }

                var td_2_pos_V = Vector3.zero;
                CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);
                // `td_2_pos` comes from the first target's 2D object through `CObjectManager` and
                // needs a td_1 child. Both tp_ effects aim at this one point.
                td_2_pos = his.GetTransForm().Find("td_1").position;
               
                flag2 = 0;
                
                if (fightCmd.MasterId > 0)
                {
                    movedeep = 8;
                    r1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
                }
                else
                {
                    movedeep = 0;
                    r1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(-1f, 0.3f), 153.43f);
                }
                r2 = FightManager.SP.doFormula_001(td_2_pos, 26.57f);
                td_2_pos_V = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);
              
               
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> list = new List<Vector3>();
                    // The int argument is the literal 45.
                    BassEffect eff = new BassEffect("tp_" +2, code, 9, td_2_pos_V, Vector3.zero, 50, 45 , true, true, this, false, td_2_pos, true, null,10,0,0.05f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }

                //第二攻击
                r1 = FightManager.SP.doFormula_001(FightManager.SP.vec , 153.43f);
                // `r1` is recomputed exactly as for the first attack. Only `r2` changes, because
                // it starts from the st_2 point.
                r2 = FightManager.SP.doFormula_001(st_1_pos_1, 26.57f);
                td_1_pos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);

             
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> list = new List<Vector3>();
                    // Shares the key "bt_1" with the first bolt. Each bt_ callback just starts the
                    // next tp_ in `effs` that is not Playing, so landing order follows list order.
                    BassEffect eff = new BassEffect("bt_" + i, code, 0, st_1_pos_1, Vector3.zero, 50, (int)(i * 5f), true, true, this, false, td_1_pos, true, "Sound_10", 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }

                 // `td_2_pos` is left unchanged, so the second tp_ lands on the same first-target
                 // point.
                 td_2_pos_V = Vector3.zero;

                flag2 = 0;

                if (fightCmd.MasterId > 0)
                {
                    movedeep = 8;
                    r1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
                }
                else
                {
                    movedeep = 0;
                    r1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(-1f, 0.3f), 153.43f);
                }
                r2 = FightManager.SP.doFormula_001(td_2_pos, 26.57f);
                td_2_pos_V = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);


                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> list = new List<Vector3>();
                    BassEffect eff = new BassEffect("tp_" + 2, code, 9, td_2_pos_V, Vector3.zero, 50, 45, true, true, this, false, td_2_pos, true, null, 10, 0, 0.05f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
            // Set only when `Active` is 1: 8 when end effects exist, otherwise 3 so `Breathe` can
            // finish straight away.
            count = dragon.Config.bs_2_resources != null ? 5 + 3 : 3;
             
            if (dragon.Config.bs_2_resources != null)
            {
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    DragonVo target1 = FightManager.SP.Team[data[0]];
                    GameObject object2d = FightManager.SP.GetTargetObj(target1.Id);
                    td_2_pos = object2d.gameObject.transform.Find("td_1").position;
                   
                    if (fightCmd.MasterId >= 0)
                    {
                        code = (int)dragon.Config.bs_2_resources[0];
                        // Same target offsets as in `Skill_bs_009`: (-5, -3) or (6, 3), by caster
                        // side.
                        td_2_pos += new Vector3(-5f, -3f, 0); ;

                    }
                    else
                    {
                        code = (int)dragon.Config.bs_2_resources[1];
                        td_2_pos += new Vector3(6f, 3f, 0);
                        
                    }
                    
                    BassEffect eff = new BassEffect("end_1", code, 9, td_2_pos, Vector3.zero, 50, (int)(0f), true, false, this, false, td_2_pos, true, "Sound_13",10,0,0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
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

    protected override void AfterShot() {

        //结束技能
     
         FightManager.SP.OnDoFight(true, fightCmd);
    }
    public override void Breathe(){

        if (count == 3)
        {
            state = 0;
            AfterShot();
            Debug.Log("结束回调"+count);
        }
    }
    public override void reCall_1(BassEffect eff)
    {
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect child = effs[i];
                // Two bt_ effects can each start a tp_ here, one per callback.
                if (child.Key.StartsWith("tp_") && child.State() != EEffectState.enum_State_Playing)
                {
                    child.Play();
                    break;
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            // The second tp_ callback finds `flag2` already at 2. It only calls
            // `PlayFightMeanwhile` and starts another non-playing end effect, so shake and damage
            // happen once, on the first landing.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect child = effs[i];
                if (child.Key.StartsWith("end") && child.State() != EEffectState.enum_State_Playing)
                {
                    child.Play();
                    if (flag2 == 0)
                    {
                        //加1个震动
                        flag2 = 1;
                        for (int j = 0; j < fightCmd.Targets.Count; j++)
                        {
                            data = (int[])fightCmd.Targets[j];
                            DragonVo target = FightManager.SP.Team[data[0]];
                            CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);
                            if (his != null)
                            {
                                Vector3 v3 = his.Position;
                                his.backEffectCs.srcPos = v3;
                                his.backEffectCs.start = true;
                                if (fightCmd.MasterId >= 0)
                                {
                                    Vector3 v31 = new Vector3(-0.4214766f, -2.838933f, 0);
                                    Vector3 v32 = new Vector3(-2.794979f, -4.196264f, 0);
                                    Vector3 dir = v31 - v32;//目标-原点
                                    dir = dir.normalized;
                                    v3 = v3 + dir * 0.5f;
                                }
                                else {
                                    Vector3 v31 = new Vector3(5.714157f, 0.1667233f, 0);
                                    Vector3 v32 = new Vector3(8.060957f, 1.344068f, 0);
                                    Vector3 dir = v31 - v32;//目标-原点
                                    dir = dir.normalized;
                                    v3 = v3 + dir * 0.5f;
                                }
                                his.backEffectCs.InitEffectCs(v3, 3f, fightCmd, 0.3f);
                            }
                        }
                    }
                    break;
                }
            }

            // Damage for all targets is applied on the first tp_ callback that started an end
            // effect.
            if (flag2 == 1)
            {

                flag2 = 2;
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    DragonVo target = FightManager.SP.Team[data[0]];
                    CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);

                    PopNumCs ui = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(target.Id);
                    ui.gameObject.layer = 15;
                     his.AttachObject(ui.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);

                    if (data[4] < 0)
                        ui.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    else if (data[4] > 0)
                        ui.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    int showhp = data[4];
                    if (data[1] <= 0)
                    {
                        if (his.headCs != null)
                        {
                            his.headCs.SetHp(0, target);
                            his.headCs.SetPower(data[3], target.MaxMp);
                        }
                        if (fightCmd.MasterId >= 0)
                        {
                            his.Death(2);
                        }
                        else
                        {
                            his.Death(1);
                        }
                        showhp = 0;
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }
                    }
                    else
                    {
                        if (his.headCs != null)
                        {
                            his.headCs.SetHp(data[1], target);
                            his.headCs.SetPower(data[3], target.MaxMp);
                        }
                        showhp = -data[4];
                    }
                    FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - showhp;
                    if (target.Id > 0)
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
            // The first end effect to call back sets 3, whether or not other end effects are still
            // playing.
            count = 3;
        }
         Debug.Log("====="+ flag2);
    }
}
/// <summary>
/// Runs one bt_ → tp_ → end_ chain, with no `Active` check. It plays an attack animation on the
/// caster and places a single end_ effect on the first target's td_1 point with no offset.
/// </summary>
public class Skill_bs_021 : BassSkill {

    private float ShotRockon;
    private int[] data;
    private int flag2;
    private int endCount;
    /// <summary>
    /// The caster's object, found by `cgameobjid`; the animation controller is added to it.
    /// </summary>
    private GameObject myGameObject;
    /// <summary>
    /// The first target's object; its td_1 child provides the tp_ and end_ position.
    /// </summary>
    private GameObject targetGameObject;
    private int count;
    public Skill_bs_021(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }

    public static string NAME = BS_HEAD + "_" + 21;
    protected override void BeforeShot() {
        DragonVo dragon = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(dragon.cgameobjid);
        data = (int[])fightCmd.Targets[0];
        DragonVo target = FightManager.SP.Team[data[0]];
        targetGameObject = FightManager.SP.GetTargetObj(target.cgameobjid);
        int code = 0;
        Vector3 speed = Vector3.zero;
        Vector3 st_1_pos = Vector3.zero;
        Vector3 td_2_pos = Vector3.zero;
        Vector3 td_1_pos = Vector3.zero;

        Debug.Log("resource_code" + dragon.Config.Resource_code);

        // Without `bs_resources` there is no start effect or animation, and `st_1_pos` stays zero,
        // so the bt_ effect starts at the origin.
        if (dragon.Config.bs_resources != null)
        {
            if (fightCmd.MasterId >= 0)
            {
                code = (int)dragon.Config.bs_resources[0];
            }
            else
            {
                code = (int)dragon.Config.bs_resources[1];
            }
             st_1_pos = FightManager.SP.GetTargetObj(dragon.cgameobjid).transform.FindChild("st_1").position;
            BassEffect eff = new BassEffect("start", code, 9, st_1_pos, Vector3.zero, 150, (int)(0f), false, true, this, false, td_1_pos, false, "Sound_15", 10, 0, 0.3f);
            EffectManager.SP.AddEffect(eff);
            effs.Add(eff);
            // Unity's `AddComponent` adds a new controller on every call, so each cast attaches
            // another `BossAnimationController` to the caster.
            BossAnimationController animation = myGameObject.AddComponent<BossAnimationController>();
            animation.PlayAttackAnim(1.5f);
        }


        if (dragon.Config.bs_1_resources != null)
        {
            // The > 0 test sends `MasterId` 0 to index 1, unlike the >= 0 tests for the start and
            // end resources.
            if (fightCmd.MasterId > 0)
            {
                code = (int)dragon.Config.bs_1_resources[0]; 
            }
            else
            {
                code = (int)dragon.Config.bs_1_resources[1]; 
            }
           
            float r1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f);
            float r2 = FightManager.SP.doFormula_001(st_1_pos, 26.57f);
            td_1_pos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);


            for (int i = 1; i <= 1; i++)
            {
                // Runs once: key "bt_1" with the int argument 115.
                BassEffect eff = new BassEffect("bt_" + i, code, 0, st_1_pos, Vector3.zero, 1, (int)(115f), false, true, this, true, td_1_pos, false, null,10,0,0.1f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }

            var td_2_pos_V = Vector3.zero;
            // This is the only assignment of `td_2_pos`. Without `bs_1_resources`, the end_ effect
            // below is placed at `Vector3.zero`.
            td_2_pos = targetGameObject.transform.FindChild("td_1").position;

            flag2 = 0;
          
            // Unlike the other skills, the else branch subtracts (1, 0.3), giving vec + (-1,
            // -0.3): both offset components flip sign by side.
            if (fightCmd.MasterId > 0)
            {
                r1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1f, 0.3f), 153.43f);
            }
            else
            {
                r1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1f, 0.3f), 153.43f);
            }
            r2 = FightManager.SP.doFormula_001(td_2_pos, 26.57f);
            td_2_pos_V = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), r2, Mathf.Tan(2.6778586f), r1);

          
            for (int i = 1; i <= 1; i++)
            {
               
                // Key "tp_1" (i = 1) with int argument 145.
                BassEffect eff = new BassEffect("tp_" + i, code, 9, td_2_pos_V, Vector3.zero, 1, 145 , false, true, this, true, td_2_pos, true, null,10,0,0.05f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }

        }

        // Any value other than 3 keeps Breathe waiting until the end_ callback sets 3; with no
        // end effect count starts at 3.
        count = dragon.Config.bs_2_resources != null ? 8 : 3;
        if (dragon.Config.bs_2_resources != null)
        {
            if (fightCmd.MasterId >= 0)
            {
                code = (int)dragon.Config.bs_2_resources[0];
            }
            else
            {
                code = (int)dragon.Config.bs_2_resources[1];
            }
            // A single end_ effect at the first target's td_1 point, with no side offset.
            BassEffect eff = new BassEffect("end_", code, 9, td_2_pos, Vector3.zero, 60, (int)(0f), true, false, this, false, td_2_pos, true, "Sound_13",10,0,0.3f);
            EffectManager.SP.AddEffect(eff);
            effs.Add(eff);

        }
        LoadManager.SP.StartLoad();
        DoShot();
    }

    protected override void DoShot()
    {
        base.DoShot();
    }

    protected override void AfterShot() {

        //结束技能
     
         FightManager.SP.OnDoFight(true, fightCmd);
    }
    public override void Breathe(){

        if (count == 3)
        {
            state = 0;
            AfterShot();
            Debug.Log("结束回调"+count);
        }
       
    }
    public override void reCall_1(BassEffect eff)
    {
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect child = effs[i];
                if (child.Key.StartsWith("tp_") && child.State() != EEffectState.enum_State_Playing)
                {
                    child.Play();
                    break;
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect child = effs[i];
                // Here the Playing state is not checked. The first effect whose key starts with
                // "end_" is started on each tp_ callback, and there is only one tp_ in this skill.
                if (child.Key.StartsWith("end_"))
                {
                    child.Play();
                    if (flag2 == 0)
                    {
                        flag2 = 1;
                        {
                            // The knock-back is set up only for the first target, though damage
                            // below covers every target.
                            data = (int[])fightCmd.Targets[0];
                            DragonVo target = FightManager.SP.Team[data[0]];
                            CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);
                            if (his != null)
                            {
                                Vector3 v3 = his.Position;
                                his.backEffectCs.srcPos = v3;
                                his.backEffectCs.start = true;
                                if (fightCmd.MasterId >= 0)
                                {
                                    Vector3 v31 = new Vector3(-0.4214766f, -2.838933f, 0);
                                    Vector3 v32 = new Vector3(-2.794979f, -4.196264f, 0);
                                    Vector3 dir = v31 - v32;//目标-原点
                                    dir = dir.normalized;
                                    v3 = v3 + dir * 0.5f;
                                }
                                else {
                                    Vector3 v31 = new Vector3(5.714157f, 0.1667233f, 0);
                                    Vector3 v32 = new Vector3(8.060957f, 1.344068f, 0);
                                    Vector3 dir = v31 - v32;//目标-原点
                                    dir = dir.normalized;
                                    v3 = v3 + dir * 0.5f;
                                }
                                his.backEffectCs.InitEffectCs(v3, 3f, fightCmd, 0.3f);
                            }
                        }
                    }
                    break;
                }
            }

            // Applies pop numbers, HP bars, deaths and total HP for every target, once.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    DragonVo target = FightManager.SP.Team[data[0]];
                    CGameObject2D his = CObjectManager.SP.GetObject2D(target.Id);

                    PopNumCs ui = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(target.Id);
                    ui.gameObject.layer = 15;
                    his.AttachObject(ui.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);

                    if (data[4] < 0)
                        ui.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    else if (data[4] > 0)
                        ui.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    int showhp = data[4];
                    int showhp2 = data[1];
                    if (data[1] <= 0)
                    {
                        if (his.headCs != null)
                        {
                            his.headCs.SetHp(0, target);
                            his.headCs.SetPower(data[3], target.MaxMp);
                        }
                        if (fightCmd.MasterId >= 0)
                        {
                            his.Death(2);
                        }
                        else
                        {
                            his.Death(1);
                        }
                        showhp = 0;
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }
                    }
                    else
                    {
                        if (his.headCs != null)
                        {
                            his.headCs.SetHp(data[1], target);
                            his.headCs.SetPower(data[3], target.MaxMp);
                        }
                        showhp = -data[4];
                    }
                    FightManager.SP.mnAllHp = FightManager.SP.mnAllHp - showhp;
                    // Id > 0 updates bar 1 against `mAllHp`, and any other Id updates bar 2
                    // against `eAllHp`.
                    if (target.Id > 0)
           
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
            // The single "end_" effect matches the "end" prefix, and its callback lets `Breathe`
            // finish the skill.
            count = 3;
        }
    }
}
