/*
 * Plays a two-strand attack from one caster onto the first target. Start effects appear at the
 * caster's st_1 and st_2 points. Each strand flies out (bt_) and then dashes into the target's
 * td_1 point (tp_), and end effects finish at that point. BeforeShot creates every effect up front
 * and keeps them in effs. reCall_1 receives effects and chains them by key prefix, bt_ to tp_ to
 * end. The first tp_ handled applies hit reaction, popups, hp, power, deaths and team totals once,
 * guarded by flag2. Once an end effect comes back, count becomes 3 and Breathe reports the fight
 * step finished.
 */
using System;
using System.Collections.Generic; //引入了所有的C#的接口

using UnityEngine;    //引入了所有的Unity的程序接口
/// <summary>
/// 风之Lv2  龙族统帅---火焰吐息
/// </summary>
public class Skill_024 : BassSkill
{
    static public string NAME = PT_HEAD + "_" + 24;

    /// <summary>
    /// Row of the current target taken from fightCmd.Targets. Element 0 picks the team member, 1 is
    /// tested against zero for death and shown as hp, 3 goes to the power bar, and 4 is the signed
    /// hp change. reCall_1 overwrites it per target, so afterwards it holds the last target's row.
    /// </summary>
    private int[] data;

    /// <summary>
    /// Added to st_1 and st_2 positions: enemyRevise when MasterId is negative, playerRevise
    /// otherwise. For example, an enemy st_1 at (2,0,0) becomes (1.5,1.5,0).
    /// </summary>
    private Vector3 playerRevise=new Vector3(0,0.5f,0);
    private Vector3 enemyRevise = new Vector3(-0.5f, 1.5f, 0);

    public Skill_024(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }

    /// <summary>
    /// 0 until reCall_1 first starts an end effect, 1 once the hit reaction is set up, 2 after
    /// numbers and hp are applied. BeforeShot resets it to 0.
    /// </summary>
    int flag2;     //攻击方技能特效有多段的时候只显示一次受击动画；；
    /// <summary>
    /// 8 when pt_2_resources exists, else 3. Breathe finishes only at 3, so without end effects the
    /// skill completes on the next Breathe; with them it waits until an end effect reaches
    /// reCall_1.
    /// </summary>
    int count;
    /// <summary>
    /// 击中前效果
    /// </summary>
    protected override void BeforeShot()
    {
        //特效路径在【Resources/Effects/】 里面；；；
        var masterVo = FightManager.SP.Team[fightCmd.MasterId];
        // Only the first target's row places the effects; other targets appear only in the numbers
        // pass of reCall_1.
        data = (int[])fightCmd.Targets[0];
        var targetVo = FightManager.SP.Team[data[0]];

        int firstNum = 0;
        Vector3 firstOri=Vector3.zero;//应该是在牌桌上吧；；
        //计算距离，自身位置到目标的方向， 3 4 5；；；
        GameObject masterObj = FightManager.SP.GetTargetObj(masterVo.cgameobjid);
        GameObject targetObj = FightManager.SP.GetTargetObj(targetVo.cgameobjid);

        Vector3 tLength = Vector3.zero;
        Vector3 sp_1 = Vector3.zero;
        Vector3 sp_2 = Vector3.zero;
        Vector3 target=Vector3.zero;

        Debug.Log("resource_code" + masterVo.Config.Resource_code);
        // When Active is not 0, no effects are built and only StartLoad and DoShot run.
        if (fightCmd.Active == 0)
        {
            if (masterVo.Config.pt_resources != null)
            {
                // Start and end effects take index 0 for MasterId >= 0 and index 1 for negative
                // ids; the flight section tests MasterId > 0, so id 0 takes index 1 there.
                if (fightCmd.MasterId >= 0)
                {
                    firstNum = (int)masterVo.Config.pt_resources[0];
                }
                else
                {
                    firstNum = (int)masterVo.Config.pt_resources[1];
                }
            }
            Debug.Log("start--code............................." + firstNum);
            if (fightCmd.MasterId < 0)
                firstOri = new Vector3(0, 0, 190);

            sp_1 = masterObj.transform.FindChild("st_1").transform.position;
            if (fightCmd.MasterId < 0)
                sp_1 += enemyRevise;
            else
                sp_1 += playerRevise;
                // Each effect is both registered with EffectManager and appended to effs, which
                // reCall_1 scans in order by key.
                BassEffect beff = null;
            if (masterVo.Config.pt_resources != null)
            {

                // sp_1 and sp_2 are computed even when pt_resources is null, because the flight
                // effects start from them.
                beff = new BassEffect("start_1", firstNum, 8, sp_1, firstOri, 50, 10, true, true, this, false,
                    tLength, false, null, 10, 0, 0.3f);

                EffectManager.SP.AddEffect(beff);
                effs.Add(beff);
            }
            if (fightCmd.MasterId < 0)
                firstOri = new Vector3(0, 0, 190);

            sp_2 = masterObj.transform.FindChild("st_2").transform.position;
            if (fightCmd.MasterId < 0)
                sp_2 += enemyRevise;
            else
                sp_2 += playerRevise;
            if (masterVo.Config.pt_resources != null)
            {
                beff = new BassEffect("start_2", firstNum, 8, sp_2, firstOri, 50, 10, true, true, this, false,
                    tLength, false, null, 10, 0, 0.3f);

                EffectManager.SP.AddEffect(beff);
                effs.Add(beff);
            }

            // 增加90度的突进方向  向量的内积 等于0 的时候是垂直
            if (masterVo.Config.pt_1_resources != null)
            {
                // ret_90 works out to (0.3,0.7,0) and ret_180 to (-0.3,0.7,0): both mostly upward,
                // leaning right or left.
                Vector3 or_90_1 = new Vector3(1, 0);
                Vector3 or_90_2 = new Vector3(0, 1);

                Vector3 or_180_1 = new Vector3(0, 1);
                Vector3 or_180_2 = new Vector3(-1, 0);

                Vector3 ret_90 = or_90_1 * 0.3f + or_90_2 * 0.7f;
                Vector3 ret_180 = or_180_1 * 0.7f + or_180_2 * 0.3f;

                if (fightCmd.MasterId > 0)
                {
                    firstNum = (int)masterVo.Config.pt_1_resources[0];
                    firstOri = new Vector3(0, 0, 45);
                    // Flight end point lies 20 units along the lean from sp_1. For MasterId > 0
                    // that is sp_1 + (6,14,0), otherwise sp_1 + (-6,14,0).
                    tLength = sp_1 + ret_90 * 20;
                }
                else
                {
                    firstOri = new Vector3(0, 0, 260);
                    firstNum = (int)masterVo.Config.pt_1_resources[1];
                    tLength = sp_1 + ret_180 * 20;
                }
                Debug.Log("flying--code............................." + firstNum);
                // Runs once with i = 1, so the key is "bt_1" and i*5 gives 5. Sound_12 is attached
                // only to this first flight.
                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> la = new List<Vector3>();

                    beff = new BassEffect("bt_" + i, firstNum, 0, sp_1, firstOri, 1, i * 5, false, true, this,
                        true, tLength, false, "Sound_12", 10, 0, 0.3f);

                    EffectManager.SP.AddEffect(beff);
                    effs.Add(beff);
                }


                //  next  突进 和 特效挂载；；；
                Vector3 vec3 = Vector3.zero;
                // The target's td_1 point is both where the dashes end and where the end effects
                // play.
                target = targetObj.transform.FindChild("td_1").transform.position;
                flag2 = 0;
                float angle_1 = 0;
                float angle_2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    angle_2 = FightManager.SP.doFormula_001(target, 26.57f);
                    angle_1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 180 - 26.57f);

                    vec3 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), angle_2, Mathf.Tan(2.6778586f), angle_1);
                    float shenyu_1 = Vector3.Distance(vec3, target);
                    // Only the distance from doFormula_002's point to the target is kept; the dash
                    // start is then put on the opposite lean. For example, a distance of 4 with
                    // ret_180 gives target + (-1.2,2.8,0).
                    vec3 = target + ret_180 * shenyu_1;
                    firstOri = new Vector3(0, 0, 260);
                }
                else
                {
                    angle_2 = FightManager.SP.doFormula_001(target, 26.57f);
                    angle_1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 180 - 26.57f);

                    vec3 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), angle_2, Mathf.Tan(2.6778586f), angle_1);
                    float shenyu_1 = Vector3.Distance(vec3, target);
                    vec3 = target + ret_90 * shenyu_1;

                    firstOri = new Vector3(0, 0, 45);
                }

                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> la = new List<Vector3>();

                    // The dash runs from vec3 to target, with (i+8)*5 = 45 in the slot where the
                    // flight had 5.
                    beff = new BassEffect("tp_" + i, firstNum, 8, vec3,
                        firstOri, 1, (i + 8) * 5, false, true,
                        this, true, target, true, null, 10, 0, 0.1f);

                    EffectManager.SP.AddEffect(beff);
                    effs.Add(beff);
                }



                //  end  ====  下一段 飞行+  突进；；

                if (fightCmd.MasterId > 0)
                {
                    firstNum = (int)masterVo.Config.pt_1_resources[0];
                    firstOri = new Vector3(0, 0, 45);
                    // Second strand repeats the first from sp_2 with the same lean and resource
                    // index.
                    tLength = sp_2 + ret_90 * 20;
                }
                else
                {
                    firstOri = new Vector3(0, 0, 260);
                    firstNum = (int)masterVo.Config.pt_1_resources[1];
                    tLength = sp_2 + ret_180 * 20;
                }

                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> la = new List<Vector3>();

                    // Both flights share the key "bt_1" and both dashes "tp_1", so reCall_1 tells
                    // them apart only by play state and list order. Here the value is 45 and no
                    // sound is given.
                    beff = new BassEffect("bt_" + i, firstNum, 0, sp_2, firstOri, 1, (i + 8) * 5, false, true, this,
                        true, tLength, false, null, 10, 0, 0.3f);

                    EffectManager.SP.AddEffect(beff);
                    effs.Add(beff);
                }


                //  next  突进 和 特效挂载；；；
                Vector3 vec4 = Vector3.zero;
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    angle_1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 180 - 26.57f);
                    angle_2 = FightManager.SP.doFormula_001(target, 26.57f);

                    // Same inputs as the first strand with the same target; only the final
                    // distance scaling feeds vec4.
                    vec4 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), angle_2, Mathf.Tan(2.6778586f), angle_1);
                    float shenyu_1 = Vector3.Distance(vec4, target);
                    vec4 = target + ret_180 * shenyu_1;
                    firstOri = new Vector3(0, 0, 260);
                }
                else
                {
                    angle_1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 180 - 26.57f);
                    angle_2 = FightManager.SP.doFormula_001(target, 26.57f);

                    vec4 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), angle_2, Mathf.Tan(2.6778586f), angle_1);
                    float shenyu_1 = Vector3.Distance(vec4, target);
                    vec4 = target + ret_90 * shenyu_1;

                    firstOri = new Vector3(0, 0, 45);
                }

                for (int i = 1; i <= 1; i++)
                {
                    List<Vector3> la = new List<Vector3>();

                    // Value (i+16)*5 = 85, and 0.05f instead of the first dash's 0.1f.
                    beff = new BassEffect("tp_" + i, firstNum, 8, vec4, firstOri, 1,
                        (i + 16) * 5, false, true, this, true, target, true, null, 10, 0, 0.05f);

                    EffectManager.SP.AddEffect(beff);
                    effs.Add(beff);
                }

            }
            //end=======


            // 由于 目标可能是多个；；；
            // 那么伤害数字 状态 头像 血量的变化应该是一个一个的变化；；由于下一段可能打死目标；；；所以需要检测；；；character死亡音效；；动作
            count = masterVo.Config.pt_2_resources != null ? 8 : 3;
            // count is set before this check, so a missing pt_2_resources leaves it at 3.
            if (masterVo.Config.pt_2_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    firstNum = (int)masterVo.Config.pt_2_resources[0];
                }
                else
                {
                    firstNum = (int)masterVo.Config.pt_2_resources[1];
                }
                Debug.Log("end--code............................." + firstNum);
                // Creates two effects, both keyed "end_1" at the target, with 0 and 5. Each tp_
                // that reaches reCall_1 starts one of them. firstOri keeps whatever the last
                // flight branch set.
                for (int i = 0; i < 2; i++)
                {
                    beff = new BassEffect("end_1", firstNum, 8, target, firstOri, 50, i * 5, true, false, this,
                        false, target, true, "Sound_13", 10, 0, 0.3f);

                    EffectManager.SP.AddEffect(beff);
                    effs.Add(beff);
                }
            }
        }

        // Runs whether or not any effect was created.
        LoadManager.SP.StartLoad();
        DoShot();
    }

    // 这里粒子 和突进
    protected override void DoShot()
    { 
        //  攻击播放动作       调用人物的方法；；；

        base.DoShot();
    }

    // 名言战斗状态已经完成；；；
    protected override void AfterShot()
    {
        // Passes true together with the command, unlike the plain attack skills, which pass false
        // and null.
        FightManager.SP.OnDoFight(true, fightCmd);
    }

    /// <summary>
    /// Acts only once count is 3; until then each call does nothing.
    /// </summary>
    public override void Breathe()
    {
        // 飞行、突进、 攻击（受击/目标变化） 的特效挂载和移动 的断点自行；；
        if (count == 3)
        {
            state = 0;
            AfterShot();
        }
    }


    //  被击后执行   数字的改变（1）；  效果播放的入口（2）；；  血量 魔法的变化；；；
    public override void reCall_1(BassEffect eff)
    {
        // A finished flight starts the first tp_ in effs that is not playing, so list order puts
        // the first strand's dash before the second's.
        if (eff.Key.StartsWith("bt_"))
        {
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect b = effs[i];
                if (b.Key.StartsWith("tp_") && b.State() != EEffectState.enum_State_Playing)
                {
                    b.Play();
                    break;
                }
            }

        }

        //==============begin===已经完成突进到人物的位置=======
        if (eff.Key.StartsWith("tp_"))
        {
            // Each tp_ starts at most one not-playing end effect, because of the break below.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < effs.Count; i++)
            {
                BassEffect b = effs[i];
                if (b.Key.StartsWith("end") && b.State() != EEffectState.enum_State_Playing)
                {
                    b.Play();

                    // Only the first pass sets up the hit reaction, and only for the first target.
                    if (flag2 == 0)
                    {
                        flag2 = 1;
                        data = (int[])fightCmd.Targets[0];
                        var targetVo = FightManager.SP.Team[data[0]];
                        CGameObject2D target = CObjectManager.SP.GetObject2D(targetVo.Id);
                        if (target != null)
                        {
                            // 先要确定目标人物的位置；；；
                            Vector3 tgt = target.Position;
                            
                            // 设定源位置；；；   target.localPosition
                            target.backEffectCs.srcPos = tgt;  // 受击的位置；；；
                            // srcPos is set to the unshifted position, before tgt is moved below.
                            target.backEffectCs.start = true;


                            Vector3 res = Vector3.zero;
                            // 附加位置特效  和  前面的突进方向相反  求出两个点的向量；；；
                            if (fightCmd.MasterId >= 0)
                            {
                                // or_90_1 - or_90_2 = (2.37,1.36,0), about (0.87,0.50,0) once
                                // normalized, so tgt moves by about (0.43,0.25,0). The other
                                // branch moves it by about (-0.45,-0.22,0).
                                Vector3 or_90_1 = new Vector3(-0.4214766f, -2.838933f, 0);
                                Vector3 or_90_2 = new Vector3(-2.794979f, -4.196264f, 0);

                                res = or_90_1 - or_90_2;
                                res = Vector3.Normalize(res);

                                tgt += res * 0.5f;
                            }
                            else
                            {
                                Vector3 or_180_1 = new Vector3(5.714157f, 0.1667233f, 0);
                                Vector3 or_180_2 = new Vector3(8.060957f, 1.344068f, 0); ;

                                res = or_180_1 - or_180_2;
                                res = Vector3.Normalize(res);

                                tgt += res * 0.5f;
                            }

                            target.backEffectCs.InitEffectCs(tgt, 3, fightCmd, 0.3f);
                        }
                    }


                    break;
                }
            }

            // flag2 is 1 only in the call that just set it, so popups and hp changes happen once
            // for all targets. This holds even when the target object was null, since flag2 is set
            // before that check.
            if (flag2 == 1)
            {
                flag2 = 2;
                for (int j = 0; j < fightCmd.Targets.Count; j++)
                {
                    data = (int[])fightCmd.Targets[j];
                    var targetVo = FightManager.SP.Team[data[0]];
                    CGameObject2D target = CObjectManager.SP.GetObject2D(targetVo.Id);

                    // One popup per target, attached to the target object when it exists.
                    var popNumCs = FightManager.SP.battleUICs.CreatePopNum(1);

                    // 然后根据目标的位置来计算 坐标；；；
                    Vector3 targetpos = FightManager.SP.getPosByIndex(targetVo.Id);

                    popNumCs.gameObject.layer = 15;

                    if (target != null)
                        target.AttachObject(popNumCs.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
                    // A zero change shows no text. A negative value already carries its minus
                    // sign; a positive one gets "+".
                    if (data[4] < 0)
                    {
                        
                        popNumCs.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + targetpos);    
                    }
                    else if (data[4] > 0)
                    {
                        popNumCs.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + targetpos);
                    }
                    // Starts as the raw change; both branches below replace it before it is
                    // applied.
                    int mnowDmg = data[4];

                    // 死亡音效  逻辑执行战斗结束的方法；；；
                    if (data[1] <= 0)
                    {
                        if (target != null && target.headCs != null)
                        {
                            target.headCs.SetHp(0, targetVo);
                            target.headCs.SetPower(data[3], targetVo.MaxMp);
                        }

                        // A null target object skips both the hp bar update and the death call,
                        // but the team total is still updated.
                        if (target != null && fightCmd.MasterId >= 0)
                            target.Death(2);
                        else if (target != null)
                            target.Death(1);

                        // A killed target takes nothing off the team total; only survivors
                        // apply the signed change, so heals add to it.
                        mnowDmg = 0;

                        // Runs after the death animation is started, and ends the battle only if
                        // FightManager already reports isOver.
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }
                    }
                    else
                    {
                        if (target != null && target.headCs != null)
                        {
                            target.headCs.SetHp(data[1], targetVo);
                            target.headCs.SetPower(data[3], targetVo.MaxMp);
                        }

                        // Subtracting the negated change adds data[4] to the total. For example,
                        // -120 lowers mnAllHp by 120.
                        mnowDmg = -data[4];
                    }
                    FightManager.SP.mnAllHp -= mnowDmg;
                    // Ids above 0 redraw bar 1 against mAllHp, others bar 2 against eAllHp, both
                    // from the same mnAllHp.
                    if (targetVo.Id > 0)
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

        if (eff.Key.StartsWith("end"))
        {
            // Any end effect finishing lets the next Breathe complete the skill, even if the other
            // end effect is still playing.
            count = 3;
        }
    }
    //==============end
}
