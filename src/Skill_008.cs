/*
 * Plays a single-shot skill from the attacker's st_1 anchor that strikes every target, then
 * applies the command's HP results. BeforeShot registers a start effect, one bt_1, one tp_1 and
 * one end_ effect per target at that target's td_1 anchor. When pt_resources exists it also plays
 * an attack animation through a BossAnimationController added to the attacker. reCall_1 chains the
 * effects: bt_ starts tp_1, a finished tp_ starts every end_ effect, knocks back every target and
 * runs the damage pass, and any finished end_ sets count to 3. Breathe then returns the command to
 * FightManager through AfterShot, with data, flag2 and count shared across these calls.
 */
using System.Collections.Generic;
using UnityEngine;
public class Skill_008:BassSkill
{
    public static string NAME = PT_HEAD+"_"+"8";
    private float ShotRockon = 0;
    /// <summary>
    /// Scratch copy of a target record, overwritten by each loop. After BeforeShot with end effects
    /// it holds the last target.
    /// </summary>
    private int[] data;
    /// <summary>
    /// Is 0 before the end phase, 1 after the knock-back and 2 after the damage pass. It is reset
    /// to 0 only when pt_1_resources exists.
    /// </summary>
    private int  flag2 ;

    private GameObject myGameObject;
    private GameObject targetGameObject;
    private int count;
    public Skill_008(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }
    /// <summary>
    /// 执行动画之前调用
    /// </summary>
    protected override void BeforeShot()
    {
        // The attacker is found by MasterId and the first target by Targets[0][0]. The st_1, st_2
        // and td_1 child transforms must exist, or .position throws on the null that Unity's
        // FindChild returns.
        DragonVo attackVo = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(attackVo.cgameobjid);
        data = (int[])fightCmd.Targets[0];//目标
        DragonVo defendVo = FightManager.SP.Team[data[0]];//目标位置
        targetGameObject = FightManager.SP.GetTargetObj(defendVo.cgameobjid);
        //文件位置
        int rID=0;
        Vector3 targetPos = Vector3.zero;
        Vector3 srcPos = Vector3.zero;
        Vector3 Pos = Vector3.zero;
        Pos = myGameObject.transform.FindChild("st_1").position;
        Vector3 Posst2 = Vector3.zero;
        Posst2 = myGameObject.transform.FindChild("st_2").position;
        Vector3 zero = Vector3.zero;
        Vector3 nullvec3 = Vector3.zero;
        targetPos = targetGameObject.transform.FindChild("td_1").position;
        Vector3 dirPos = Vector3.zero;
        Vector3 dirPos2 = Vector3.zero;
        dirPos2 = targetPos + new Vector3(0,Posst2.y-Pos.y,0);
        if (fightCmd.Active == 0)
        {
            if (attackVo.Config.pt_resources != null)
            {
                // Index 0 of each resource pair is used when MasterId >= 0, and index 1 for
                // negative MasterId.
                if (fightCmd.MasterId >= 0)
                {
                    rID = (int)attackVo.Config.pt_resources[0];
                    zero = new Vector3(0,0,0);
                }
                else
                {
                    rID = (int)attackVo.Config.pt_resources[1];
                    zero = new Vector3(0,0,0);
                }
                Debug.Log("start--code............................."+rID);
                BassEffect eff;
                //left
                eff = new BassEffect("start_1", rID, 8, Pos, zero, 50, 0, true, true, this, false, dirPos, false, "Sound_10", 10, 0, 0.3F);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
                // Adds a new BossAnimationController to the attacker on each cast that has start
                // resources, then plays attack animation 0 on it.
                BossAnimationController bosslist = myGameObject.AddComponent<BossAnimationController>();
                bosslist.PlayAttackAnim(0);
            }

            if (attackVo.Config.pt_1_resources != null)
            {
                // This test is > 0, so MasterId 0 takes index 1 here, while the start and end
                // blocks use index 0 for it.
                if (fightCmd.MasterId > 0)
                {
                    rID = (int)attackVo.Config.pt_1_resources[0];
                    zero = new Vector3(0,0,0);
                }
                else
                {
                    zero = new Vector3(0,0,0);
                    rID = (int)attackVo.Config.pt_1_resources[1];
                }
                Debug.Log("fly--code............................."+rID);
                float rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43F);
                float tempy = FightManager.SP.doFormula_001(Pos, 90 - 63.43F);
                dirPos = FightManager.SP.doFormula_002(Mathf.Tan(0.463733970F), tempy,	Mathf.Tan(2.67785859F), rs1);
                // A single bt_1 from st_1, whose destination argument is Pos itself, not the
                // dirPos computed just above.
                for (var i = 1; i<= 1; i++)
                {
                    //实际弹道
                    var fps = new List<Vector3>();
                    //前摇
                    eff = new BassEffect("bt_" + i, rID, 0, Pos, zero, 1, i*5, false, true, this, true, Pos, false, null,10,0,0.3F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }


                Vector3 dirPos1 = Vector3.zero;
                flag2 = 0;

                // The start point of tp_1 shifts vec by (1, 0.3), added when MasterId > 0 and
                // subtracted otherwise.
                if (fightCmd.MasterId > 0)
                {
                    rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3F), 153.43F);

                }
                else
                {
                    rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3F), 153.43F);
                }

                tempy = FightManager.SP.doFormula_001(targetPos, 90 - 63.43F);
                dirPos1 = FightManager.SP.doFormula_002(Mathf.Tan(0.463733970F), tempy,	Mathf.Tan(2.67785859F), rs1);
                // One tp_1 from dirPos1 to the target's td_1, with a seventh argument of 45.
                // reCall_1 plays it when bt_1 finishes.
                for (var i = 1; i<= 1; i++)
                {
                    //实际弹道
                    var fps = new List<Vector3>();
                    //前摇
                    eff = new BassEffect("tp_" + i, rID, 8, dirPos1, zero, 1, 40 + i*5, false, true, this, true, targetPos,true,null,10,0,0.05F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
            // count 8 holds Breathe until an end_ effect sets it to 3; with no end_ effect it
            // starts at 3.
            count = attackVo.Config.pt_2_resources != null ? 8 : 3;
            if (attackVo.Config.pt_2_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    rID = (int)attackVo.Config.pt_2_resources[0];
                }
                else
                {
                    rID = (int)attackVo.Config.pt_2_resources[1];
                }
                Debug.Log("end--code............................."+rID);

                BassEffect eff ;
                //前摇
                for(int i=0;i<fightCmd.Targets.Count;i++)
                {
                    data=(int[])fightCmd.Targets[i];//目标
                    DragonVo attackVo1 = FightManager.SP.Team[data[0]];
                    Vector3 targetPos1 = FightManager.SP.GetTargetObj(attackVo1.cgameobjid).transform.FindChild("td_1").position; 

                    eff = new BassEffect("end_"+i, rID, 8, targetPos1, zero, 40, 0,true,false, this, false, targetPos1, true,"Sound_13",10,0,0.3F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
        }

        LoadManager.SP.StartLoad();
        DoShot();
    }
    /// <summary>
    /// 播放相应的动作之后执行
    /// </summary>
    protected override void DoShot()
    {
        base.DoShot();
    }
    /// <summary>
    /// 播放相应的动作之后执行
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
            return;
        }
    }
    /// <summary>
    /// 技能动画播放完回调函数
    /// </summary>
    /// <param name="eff"></param>
    public override void reCall_1(BassEffect eff)
    {
        // A finished bt_ plays the first tp_ in effs order that is not playing, then stops
        // searching.
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0;i<effs.Count;i++)
            {
                BassEffect beff = effs[i];
                if (beff.Key.StartsWith("tp_") )
                {
                    if (beff.State() != EEffectState.enum_State_Playing)
                    {
                        beff.Play();
                        break;
                    }
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            FightManager.SP.PlayFightMeanwhile();
            
            for (int i = 0;i<effs.Count;i++)
            {
                BassEffect beff = effs[i];
                if (beff.Key.StartsWith("end") )
                {
                    // Effects already queued (Play) are skipped as well as playing ones; every
                    // other end effect starts.
                    if (beff.State() != EEffectState.enum_State_Playing && beff.State() != EEffectState.enum_State_Play)
                    {
                        beff.Play();

                        // The knock-back for all targets runs inside the first end effect started.
                        // continue then moves on, so every other end effect is also started.
                        if (flag2 == 0)
                        {
                            flag2 = 1;
                            for (int j = 0; j < fightCmd.Targets.Count; j++)
                            {
                                data = (int[])fightCmd.Targets[j];//目标
                                DragonVo defendVo = FightManager.SP.Team[data[0]];//目标位置
                                CGameObject2D obj = CObjectManager.SP.GetObject2D(defendVo.Id);

                                if (obj != null)
                                {

                                    Vector3 voidpos = obj.Position;

                                    obj.backEffectCs.srcPos = voidpos;
                                    obj.backEffectCs.start = true;

                                    if (fightCmd.MasterId >= 0)
                                    {
                                        // Each pushed target moves 0.5 units: about (+0.434,
                                        // +0.248) when MasterId >= 0, and about (-0.447, -0.224)
                                        // otherwise, from the normalised fixed differences.
                                        Vector3 v3 = new Vector3(-0.421476599F, -2.83893299F, 0);
                                        Vector3 v2 = new Vector3(-2.79497862F, -4.19626379F, 0);
                                        Vector3 v1 = v3 - v2;
                                        v1 = Vector3.Normalize(v1);
                                        voidpos += v1 * 0.5F;
                                    }
                                    else
                                    {
                                        Vector3 v3 = new Vector3(5.71415710F, 0.166723251F, 0);
                                        Vector3 v2 = new Vector3(8.06095695F, 1.34406805F, 0);
                                        Vector3 v1 = v3 - v2;
                                        v1 = Vector3.Normalize(v1);
                                        voidpos += v1 * 0.5F;
                                    }
                                    obj.backEffectCs.InitEffectCs(voidpos, 3,fightCmd,0.3F);
                                }
                            }
                        }
                        continue;
                    }
                }
            }
            // Runs on the same tp_ call that started the end effects. Setting flag2 to 2 stops a
            // repeat.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = (int[])fightCmd.Targets[i];//目标
                    DragonVo defendVo = FightManager.SP.Team[data[0]];//目标位置
                    CGameObject2D obj = CObjectManager.SP.GetObject2D(defendVo.Id);

                    PopNumCs pop = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 pos = FightManager.SP.getPosByIndex(defendVo.Id);
                    pop.gameObject.layer = 15;
                    if (obj != null)
                        obj.AttachObject(pop.gameObject, new Vector3(-0.5f, -0.2F, 0f), false, false);
                    // Here the text offset is (0, 1.5) for both sides. A change of zero shows no
                    // text, and positive changes get a plus sign.
                    if (data[4] < 0)
                    {
                        pop.SetHp("" + data[4], new Vector3(0F, 1.5F, 0f) + pos);
                    }
                    else if (data[4] > 0)
                    {

                        pop.SetHp("+" + (data[4]), new Vector3(0F, 1.5F, 0f) + pos);
                    }
                    // 0 on death, otherwise -data[4]; for example, data[4] = -80 on a survivor
                    // lowers mnAllHp by 80.
                    int shang = data[4];
                    // HP of 0 or less counts as death: the bar goes to 0, Death(2) is used when
                    // MasterId >= 0 and Death(1) otherwise, the target's effects are removed, and
                    // the battle ends if isOver.
                    if (data[1] <= 0)
                    {

                        if (obj != null && obj.headCs != null)
                        {
                            obj.headCs.SetHp(0, defendVo);
                            obj.headCs.SetPower(data[3], defendVo.MaxMp);

                        }
                        if (obj != null && fightCmd.MasterId >= 0)
                        {
                            obj.Death(2);
                        }
                        else if (obj != null)
                        {
                            obj.Death(1);
                        }
                        shang = 0;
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
                            obj.headCs.SetHp(data[1], defendVo);
                            obj.headCs.SetPower(data[3], defendVo.MaxMp);
                        }
                        shang = -data[4];
                    }
                    FightManager.SP.mnAllHp -= shang;
                    // A positive defender Id updates bar 1 against mAllHp; any other Id updates
                    // bar 2 against eAllHp.
                    if (defendVo.Id > 0)
                        FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
                    else
                        FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
                }
            }
        }
        else if (eff.Key.StartsWith("end_"))
        {
            // The first end_ to finish sets count to 3, even if other targets' end_ effects are
            // still playing.
            count = 3;
        }
    }

}
