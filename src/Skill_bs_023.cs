/*
 * Plays skill 23 through a callback-driven chain of effects. A start burst plays at the caster's
 * st_1 anchor, bt_1 flies from there, tp_1 flies on to the first target's td_1 anchor, and end_
 * lands on that anchor. BeforeShot creates and registers all of them, then starts loading and
 * calls DoShot. reCall_1 plays each later stage when the one before it reports back; on the tp_
 * callback it also places a shield on the first target and shows hp changes, deaths and team
 * totals for every target, once per cast. The end callback sets count to 3, and Breathe then hands
 * the command back to FightManager through AfterShot.
 */
using UnityEngine;

/// <summary>
/// 影狼 九贤子
/// skillId=23
/// efft play order=3,2,1
/// </summary>
public class Skill_bs_023 : BassSkill
{
    public static string NAME = BassSkill.BS_HEAD + "_23";

    private float ShotRockon;
    /// <summary>
    /// Overwritten for each target in turn; index 0 selects the team slot, 1 is the hp left, 3 the
    /// power value and 4 the signed change shown in the popup.
    /// </summary>
    private int[] data;

    public Skill_bs_023(string key, FightCmd cmd = null) :
        base(key, cmd)
    { }

    /// <summary>
    /// Sequencing flag for reCall_1: 0 means the shield has not been set up, 1 means results are
    /// pending, and 2 means they are done.
    /// </summary>
    private int flag2;

    private int endCount;

    private GameObject myGameObject;
    private GameObject targetGameObject;
    /// <summary>
    /// Only the value 3 matters to Breathe; BeforeShot parks it at 8 so nothing finishes before the
    /// end callback.
    /// </summary>
    private int count;

    protected override void BeforeShot()
    {

        // MasterId and the first target's data[0] must both exist in Team; the first target also
        // supplies the landing anchor.
        DragonVo dv1 = FightManager.SP.Team[fightCmd.MasterId];
        myGameObject = FightManager.SP.GetTargetObj(dv1.cgameobjid);

        data = (int[])fightCmd.Targets[0];
        DragonVo dvv1 = FightManager.SP.Team[data[0]];
        targetGameObject = FightManager.SP.GetTargetObj(dvv1.cgameobjid);

        int code = 0;
        Vector3 xuPos = Vector3.zero;
        Vector3 zpos1 = Vector3.zero;
        Vector3 dirPos = Vector3.zero;

        Vector3 endPos = Vector3.zero;
        // 放大招
        Debug.Log("resource_code" + dv1.Config.Resource_code);
        // The first code of each pair goes to a MasterId of zero or more, and the second to a
        // negative one.
        if (dv1.Config.bs_resources != null)
        {
            if (fightCmd.MasterId >= 0)
            {
                code = (int)dv1.Config.bs_resources[0];
            }
            else
            {
                code = (int)dv1.Config.bs_resources[1];
            }
            Debug.Log("start--code............................." + code);
            // zpos1 is the caster's st_1 position, and both flights read it; it stays Vector3.zero
            // if bs_resources is null.
            zpos1 = FightManager.SP.GetTargetObj(dv1.cgameobjid).transform.FindChild("st_1").position;
            BassEffect effhxejdbfb = new BassEffect("start", code, 9, zpos1, xuPos, 150, 0, false, true, this, false, dirPos, false, "Sound_15", 10, 0, 0.3f);
            EffectManager.SP.AddEffect(effhxejdbfb);
            effs.Add(effhxejdbfb);

            // Every cast adds another BossAnimationController to the caster object.
            BossAnimationController skillAnimation = myGameObject.AddComponent<BossAnimationController>();

            // 1.0秒播放结束
            skillAnimation.PlayAttackAnim(1.0f);
        }


        // 移动的效果
        if (dv1.Config.bs_1_resources != null)
        {
            // The test here is > 0, not >= 0, so a caster at MasterId 0 uses the second bs_1 code
            // but the first bs and bs_2 codes.
            if (fightCmd.MasterId > 0)
            {
                code = (int)dv1.Config.bs_1_resources[0];
            }
            else
            {
                code = (int)dv1.Config.bs_1_resources[1];

            }
            Debug.Log("fly--code............................." + code);
            // 获取直线的方向
            float k1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f); //FightManager.SP.vec  攻击者和受击者的 k值  k1   153.43f直线的斜率
            float k2 = FightManager.SP.doFormula_001(zpos1, 26.57f);//26.57f，是随中出现的角度在x轴的投射  k2
            // The radian constants equal 26.57 and 153.43 degrees, so the two tangents are about
            // 0.5 and -0.5; the vector returned is handed to bt_1 as its target point.
            dirPos = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), k2, Mathf.Tan(2.6778586f), k1);

            //  直线的方向
            for (int i = 1; i <= 1; i++)
            {
                BassEffect eff1 = new BassEffect("bt_" + i, code, 0, zpos1, xuPos, 1, 115, false, true, this, true, dirPos, false, null, 10, 0, 0.1f);
                EffectManager.SP.AddEffect(eff1);
                effs.Add(eff1);
            }

            //draggon end 位武特效
            Vector3 dirPosy = Vector3.zero;
            // When bs_1_resources is null this line never runs, so endPos remains Vector3.zero for
            // end_.
            endPos = targetGameObject.transform.FindChild("td_1").position;
            flag2 = 0;
            // Shifting the caster vector by plus or minus (1.0, 0.3) gives tp_1 a start point
            // dirPosy on a different line from bt_1's target.
            if (fightCmd.MasterId > 0)
            {
                k1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1.0f, 0.3f), 153.43f);
            }
            else
            {
                k1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1.0f, 0.3f), 153.43f);
            }
            k2 = FightManager.SP.doFormula_001(endPos, 26.57f);
            dirPosy = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), k2, Mathf.Tan(2.6778586f), k1);
            for (int i = 1; i <= 1; i++)
            {
                // tp_1 goes from dirPosy to endPos, and it is first played by reCall_1 after bt_1
                // finishes.
                BassEffect eff1 = new BassEffect("tp_" + i, code, 9, dirPosy, xuPos, 1, 145, false, true, this, true, endPos, true, null, 10, 0, 0.05f);
                EffectManager.SP.AddEffect(eff1);
                effs.Add(eff1);
            }
        }

        // Set after the effects are built; Breathe does nothing until reCall_1 changes it to 3.
        count = 8;
        //             end 地武特效
        if (dv1.Config.bs_2_resources != null)
        {
            if (fightCmd.MasterId >= 0)
            {
                code = (int)dv1.Config.bs_2_resources[0];
            }
            else
            {
                code = (int)dv1.Config.bs_2_resources[1];
            }
            Debug.Log("end--code............................." + code);

            // Played later, from the tp_ callback, not here.
            BassEffect effafff = new BassEffect("end_", code, 9, endPos, xuPos, 60, 0, true, false, this, false, endPos, true, "Sound_13", 10, 0, 0.3f);
            EffectManager.SP.AddEffect(effafff);
            effs.Add(effafff);

        }

        // All four effects are in effs before loading starts and DoShot runs.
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
        // Clears state and reports the command whenever count reads 3; count stays 3 afterwards.
        if (count == 3)
        {
            state = 0;

            AfterShot();
            Debug.Log("结束回调" + count);
        }
    }

    public override void reCall_1(BassEffect eff)
    {
        // The "start" key matches none of the prefixes below, so its callback changes nothing; bt_
        // starts the first tp_ that is not playing, and the break limits it to one.
        if (eff.Key.StartsWith("bt_"))
        {
            for(int i=0;i<effs.Count;i++)
            {
                 BassEffect effa = effs[i];
                 if (effa.Key.StartsWith("tp_") && effa.State() != EEffectState.enum_State_Playing)
                 {
                    effa.Play();
                    break;
                }
            }
        }
        else if (eff.Key.StartsWith("tp_"))
        {
            // The shared fight step is triggered before end_ starts; only the first end_ in effs
            // plays.
            FightManager.SP.PlayFightMeanwhile();
            for(int i=0;i<effs.Count;i ++)
            {
                BassEffect eff2 = effs[i];
                if (eff2.Key.StartsWith("end_"))
                {
                    eff2.Play();

                    #region --显示套盾特效
                    // Runs on the first tp_ callback only; flag2 becomes 1 even if GetObject2D
                    // returns null, so the hp step below still runs.
                    if (flag2 == 0)
                    {
                        flag2 = 1;
                        data = (int[])fightCmd.Targets[0];
                        DragonVo bd = FightManager.SP.Team[data[0]];

                        // 获取ehan2D.

                        CGameObject2D go = CObjectManager.SP.GetObject2D(bd.Id);
                        if (go != null)
                        {
                            // The back effect starts from the target's position and then moves
                            // half a unit along a fixed side-dependent direction. For MasterId >=
                            // 0 the normalized pos1 - pos2 is about (0.87, 0.50), giving a shift
                            // of about (0.43, 0.25); otherwise the shift is about (-0.45, -0.22).
                            Vector3 pos = go.Position;
                            go.backEffectCs.srcPos = pos;
                            go.backEffectCs.start = true;

                            if (fightCmd.MasterId >= 0)
                            {
                                Vector3 pos1 = new Vector3(-0.4214766f, -2.838933f, 0.0f);
                                Vector3 pos2 = new Vector3(-2.794979f, -4.196264f, 0.0f);

                                Vector3 ppos = pos1 - pos2;
                                ppos = Vector3.Normalize(ppos);
                                pos = pos + ppos * 0.5f;
                            }
                            else
                            {
                                Vector3 pos3 = new Vector3(5.714157f, 0.1667233f, 0.0f);
                                Vector3 pos4 = new Vector3(8.060957f, 1.344068f, 0.0f);

                                Vector3 ppos = pos3 - pos4;
                                ppos = Vector3.Normalize(ppos);
                                pos = pos + ppos * 0.5f;
                            }

                            go.backEffectCs.InitEffectCs(pos, 3.0f, fightCmd, 0.3f);
                        }

                    }
                    #endregion

                    break;
                }
            }

            // Setting flag2 to 2 before the loop makes this block run once; without an end_ in
            // effs flag2 stays 0 and it never runs.
            if (flag2 == 1) //音灵承受伤害
            {
                //扣血
                flag2 = 2;
                // Loops over all targets in the command, not just the first.
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = (int[])fightCmd.Targets[i];
                    DragonVo dv = FightManager.SP.Team[data[0]];
                    // go is used below without a null check, so every target must have a 2D
                    // object.
                    CGameObject2D go = CObjectManager.SP.GetObject2D(dv.Id);

                    PopNumCs pnc = FightManager.SP.battleUICs.CreatePopNum(1);

                    Vector3 pos = FightManager.SP.getPosByIndex(dv.Id);

                    pnc.gameObject.layer = 15;

                    go.AttachObject(pnc.gameObject, new Vector3(-0.5f, -0.2f, 0f), false, false);

                    //通过属性值判断是伤害还是治疗

                    if (data[4] < 0)// 伤害
                    {
                        pnc.SetHp("" + data[4], new Vector3(0, 1.5f, 0) + pos);

                    }
                    else if (data[4] > 0)// 治疗
                    {
                        pnc.SetHp("+" + data[4], new Vector3(0, 1.5f, 0) + pos);
                    }


                    // Becomes the amount taken off mnAllHp: 0 for a dead target, and the negated
                    // data[4] for a living one. For data[4] = -80 the total falls by 80; for
                    // data[4] = 30 it rises by 30.
                    int otherHurt = data[4];

                    // Death is hp at or below zero; the head is set to 0, the death flag is 2 for
                    // MasterId >= 0 and 1 otherwise, effects keyed by the slot are removed, and
                    // EndBattle runs if isOver is set.
                    if (data[1] <= 0)// 死亡
                    {
                        if (go.headCs != null)//显示头像
                        {
                            go.headCs.SetHp(0, dv);
                            go.headCs.SetPower(data[3], dv.MaxMp);// 设置怒气值.
                        }

                        if (fightCmd.MasterId >= 0)
                        {
                            // 死亡 给你角色执行 死亡 flag == 2
                            go.Death(2);
                        }
                        else
                        {
                            go.Death(1);
                            // 死亡 给你角色执行 死亡 flag ==1
                        }

                        otherHurt = 0;
                        EffectManager.SP.DelEffectDic(data[0]);

                        // 判定战斗结束----------------
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }
                    }
                    else
                    {
                        if (go.headCs != null)//显示头像
                        {
                            go.headCs.SetHp(data[1], dv);
                            go.headCs.SetPower(data[3], dv.MaxMp);// 设置怒气值.
                        }
                        // For a surviving target, the signed data[4] is applied to the team
                        // total.
                        otherHurt = -data[4];
                    }

                    // 更新总血量
                    FightManager.SP.mnAllHp = (FightManager.SP.mnAllHp - otherHurt);
                    // Ids above zero go to bar 1 with mAllHp as the maximum, and other ids to bar
                    // 2 with eAllHp; both use the same mnAllHp.
                    if (dv.Id > 0)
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
            // Any key beginning with end, end_ included, lets Breathe finish on its next call.
            count = 3;
        }
    }
}
