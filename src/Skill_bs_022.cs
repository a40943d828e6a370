/*
 * Stages skill 22 as a chain of effects that BeforeShot builds once and that effect callbacks then
 * advance. The chain is a start burst at the caster, a flight effect bt_1, a second flight tp_1
 * toward the first target's td_1 anchor, and a ground effect end_ there. reCall_1 passes control
 * along the chain: it starts tp_1 after bt_1, and on tp_1 it plays end_, sets up a shield on the
 * first target and shows the results for every target once. flag2 guards those one-time steps, and
 * count, set to 3 by the end callback, lets Breathe call AfterShot so FightManager gets the
 * command back.
 */
using UnityEngine;

/// <summary>
/// 技能表现 鬼将 王权轴心
/// skillId=22
/// efft play order=3,2
/// </summary>
public class Skill_bs_022 : BassSkill
{
    public static string NAME = BassSkill.BS_HEAD + "_22";

    private float ShotRockon;
    /// <summary>
    /// Holds one target's result array at a time; reCall_1 reads index 0 as the team slot, 1 as
    /// remaining hp, 3 as the power value and 4 as the signed hp change.
    /// </summary>
    private int[] data;

    public Skill_bs_022(string key, FightCmd cmd = null) :
        base(key, cmd)
    {}

    /// <summary>
    /// Stays 0 until the shield step has run, becomes 1 while results are still due, and becomes 2
    /// after they have been applied.
    /// </summary>
    private int flag2;

    private int endCount;

    private GameObject myGameObject;
    private GameObject targetGameObject;
    /// <summary>
    /// BeforeShot sets 8 and the end callback sets 3, which is the only value Breathe reacts to.
    /// </summary>
    private int count;

    protected override void BeforeShot()
    {

        // Team is indexed both by MasterId and by data[0], so both must be valid keys; only the
        // first target's object is kept, as the end point of the flight.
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
        // Each resource array holds two codes: the first is used when MasterId is 0 or more, and
        // the second when it is negative.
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
            // zpos1 stays Vector3.zero unless this block runs, and both flight effects below use
            // it.
            zpos1 = FightManager.SP.GetTargetObj(dv1.cgameobjid).transform.FindChild("st_1").position;
            BassEffect effhxejdbfb = new BassEffect("start", code, 9, zpos1, xuPos, 150, 0, false, true, this, false, dirPos, false, "Sound_15", 10, 0, 0.3f);
            EffectManager.SP.AddEffect(effhxejdbfb);
            effs.Add(effhxejdbfb);

            BossAnimationController skillAnimation = myGameObject.AddComponent<BossAnimationController>();

            // 1.5秒播放结束
            skillAnimation.PlayAttackAnim(1.5f);
        }


        // 移动的效果
        if (dv1.Config.bs_1_resources != null)
        {
            // This block tests MasterId > 0, so a MasterId of 0 takes the second code here while
            // the other two blocks take the first.
            if (fightCmd.MasterId > 0)
            {
                code = (int)dv1.Config.bs_1_resources[0];
            }
            else
            {
                code = (int)dv1.Config.bs_1_resources[1];

            }
            // 获取直线的方向
            float k1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43f); //FightManager.SP.vec  攻击者和受击者的 k值  k1   153.43f直线的斜率
            float k2 = FightManager.SP.doFormula_001(zpos1, 26.57f);//26.57f，是随中出现的角度在x轴的投射  k2
            // 0.46373397 and 2.6778586 are 26.57 and 153.43 degrees in radians, so the tangents
            // passed in are about 0.5 and -0.5, matching the angles given to doFormula_001; the
            // returned vector is used as the target point of bt_1.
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
            // endPos comes from the target's td_1 child; when this block is skipped it stays
            // Vector3.zero and end_ is placed there.
            endPos = targetGameObject.transform.FindChild("td_1").position;
            flag2 = 0;
            // The caster vector is shifted by (1.0, 0.3) one way or the other, depending on side,
            // so tp_1's start point dirPosy comes from a different line than bt_1's target.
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
                // tp_1 is registered here, but reCall_1 starts it when bt_1 calls back.
                BassEffect eff1 = new BassEffect("tp_" + i, code, 9, dirPosy, xuPos, 1, 145, false, true, this, true, endPos, true, null, 10, 0, 0.05f);
                EffectManager.SP.AddEffect(eff1);
                effs.Add(eff1);
            }
        }

        // Any value other than 3 keeps Breathe idle until the end callback runs.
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

            // end_ is only registered here; reCall_1 plays it when tp_1 calls back.
            BassEffect effafff = new BassEffect("end_", code, 9, endPos, xuPos, 60, 0, true, false, this, false, endPos, true, "Sound_13", 10, 0, 0.3f);
            EffectManager.SP.AddEffect(effafff);
            effs.Add(effafff);



        }

        // Loading starts only after every effect has been added to both EffectManager and effs.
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
        // Once count is 3, this clears state and reports the command; count itself is not reset
        // here.
        if (count == 3)
        {
            state = 0;

            AfterShot();
            Debug.Log("结束回调" + count);
        }
    }

    public override void reCall_1(BassEffect eff)
    {
        // Key prefixes route each callback to the next stage; after bt_ ends, the first tp_ that
        // is not already playing is started.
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
            // PlayFightMeanwhile runs before end_ plays, and the break means only the first end_
            // in effs is played.
            FightManager.SP.PlayFightMeanwhile();
            for(int i=0;i<effs.Count;i ++)
            {
                BassEffect eff2 = effs[i];
                if (eff2.Key.StartsWith("end_"))
                {
                    eff2.Play();

                    #region --显示套盾特效
                    // The shield is set up only on the first tp_ callback; flag2 moves to 1 even
                    // when the 2D object is missing, so the results still follow.
                    if (flag2 == 0)
                    {
                        flag2 = 1;
                        data = (int[])fightCmd.Targets[0];
                        DragonVo bd = FightManager.SP.Team[data[0]];

                        // 获取ehan2D.

                        CGameObject2D go = CObjectManager.SP.GetObject2D(bd.Id);
                        if (go != null)
                        {
                            // The shield starts at the target and moves 0.5 units along a fixed
                            // direction chosen by side. For MasterId >= 0, pos1 - pos2 is about
                            // (2.37, 1.36), which normalizes to about (0.87, 0.50), so pos shifts
                            // by about (0.43, 0.25); the other pair gives about (-0.45, -0.22).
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

            // Results are applied once per cast because flag2 moves to 2 first; if no end_ is in
            // effs, flag2 never leaves 0 and nothing is shown.
            if (flag2 == 1) //音灵承受伤害
            {
                //扣血
                flag2 = 2;
                // Every target in fightCmd.Targets is handled here, not only the first one used
                // for the shield.
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = (int[])fightCmd.Targets[i];
                    DragonVo dv = FightManager.SP.Team[data[0]];
                    // Each target needs a 2D object, because go is dereferenced below without a
                    // check.
                    CGameObject2D go = CObjectManager.SP.GetObject2D(dv.Id);

                    // A popup is created and attached for every target, but it only gets text when
                    // data[4] is non-zero: -120 shows as -120, and 50 shows as +50.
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


                    // otherHurt is subtracted from the team total. A living target with data[4] =
                    // -120 gives 120, so mnAllHp drops by 120; a heal of 50 gives -50, so it rises
                    // by 50; a dead target gives 0.
                    int otherHurt = data[4];

                    // Hp of zero or less counts as death: the head shows 0, the death flag follows
                    // the side, effects keyed by the team slot are removed, and the battle ends if
                    // FightManager reports it is over.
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
                        // A living target applies the signed data[4] to the team total.
                        otherHurt = -data[4];
                    }

                    // 更新总血量
                    FightManager.SP.mnAllHp = (FightManager.SP.mnAllHp - otherHurt);
                    // Ids above zero update bar 1 against mAllHp, and all other ids update bar 2
                    // against eAllHp; both read the same mnAllHp.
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
            // Any key starting with end, including end_, sets count to 3, so the next Breathe
            // finishes the skill.
            count = 3;
        }
    }
}
