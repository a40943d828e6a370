/*
 * Plays a two-volley projectile skill from the attacker to the first target, then applies the
 * command's HP results to every target. BeforeShot reads anchor points on both objects, registers
 * start, bt_, tp_ and end effects in effs and with EffectManager, and then calls DoShot. reCall_1
 * then chains effects as each one finishes: a finished bt_ starts at most one tp_ that is not
 * playing, and the finish of tp_16 starts the end effect, the knock-back and the damage pass. The
 * end effect's finish sets count to 3, and Breathe then hands the command back to FightManager
 * through AfterShot. The fields data, flag2 and count carry this state between callbacks, so
 * BeforeShot must run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;
public class Skill_006:BassSkill
{
    public static string NAME = PT_HEAD+"_"+"6";
    private float ShotRockon = 0;
    /// <summary>
    /// Scratch copy of a target record, overwritten by each loop. Index 0 is the team key of the
    /// target, 1 the HP passed to its head bar (0 or less counts as death), 3 its power, and 4 the
    /// signed HP change shown in the pop number.
    /// </summary>
    private int[] data;
    /// <summary>
    /// Is 0 until the end effect first starts, 1 between the knock-back and the damage pass, and 2
    /// afterwards, so each of those runs once per cast. It is reset to 0 only inside the
    /// pt_1_resources block of BeforeShot.
    /// </summary>
    private int  flag2 ;

    private GameObject myGameObject;
    private GameObject targetGameObject;
    private int count;
    public Skill_006(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }
    /// <summary>
    /// 执行动画之前调用
    /// </summary>
    protected override void BeforeShot()
    {
        // The attacker is found by MasterId and the defender by the first entry of the first
        // target record. The attacker needs st_1 and st_2 child transforms and the target needs
        // td_1, because Unity's FindChild returns null for a missing child and .position would
        // then throw.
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
        // Second landing point: targetPos raised by the vertical gap between the two muzzles. For
        // example, st_1.y = 1 and st_2.y = 1.4 give targetPos + (0, 0.4, 0).
        dirPos2 = targetPos + new Vector3(0,Posst2.y-Pos.y,0);
        // Effects are built only when Active is 0. For any other value no effects are added and
        // BeforeShot goes straight to StartLoad and DoShot.
        if (fightCmd.Active == 0)
        {
            if (attackVo.Config.pt_resources != null)
            {
                // Each resource array holds two IDs: index 0 is used when MasterId >= 0, and index
                // 1 when MasterId is negative.
                if (fightCmd.MasterId >= 0)
                {
                    rID = (int)attackVo.Config.pt_resources[0];
                }
                else
                {
                    rID = (int)attackVo.Config.pt_resources[1];
                }

                BassEffect eff;
                //left
                eff = new BassEffect("start_1", rID, 8, Pos, zero, 50, 0, true, true, this, false, zero, false, "Sound_10", 10, 0, 0.3F);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);

                //right
                eff = new BassEffect("start_2", rID, 8, Posst2, zero, 50, 0 +10, true, true, this, false, zero, false, "Sound_10", 10, 0, 0.3F);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }

            if (attackVo.Config.pt_1_resources != null)
            {
                // Unlike the start and end blocks, this test is > 0, so MasterId 0 picks index 1
                // here.
                if (fightCmd.MasterId > 0)
                {
                    rID = (int)attackVo.Config.pt_1_resources[0];
                }
                else
                {
                    rID = (int)attackVo.Config.pt_1_resources[1];
                }

                // dirPos, where the first volley's bt_ effects head, comes from FightManager's two
                // formulas applied to its vec and the st_1 position.
                float rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43F);
                float tempy = FightManager.SP.doFormula_001(Pos, 90 - 63.43F);
                dirPos = FightManager.SP.doFormula_002(Mathf.Tan(0.463733970F), tempy,	Mathf.Tan(2.67785859F), rs1);
                // Creates bt_1 to bt_8 at st_1, with the seventh argument rising 5, 10, ... 40.
                for (var i = 1; i<= 8; i++)
                {
                    //实际弹道
                    var fps = new List<Vector3>();
                    //前摇
                    eff = new BassEffect("bt_" + i, rID, 0, Pos, zero, 1, i*5, false, true, this, true, dirPos, false, null,10,0,0.3F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }


                Vector3 dirPos1 = Vector3.zero;
                flag2 = 0;

                // The start of the landing volley shifts vec by (1, 0.3), added when MasterId > 0
                // and subtracted otherwise, so the side changes where the tp_ effects begin.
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
                // tp_1 to tp_8 travel from dirPos1 to targetPos, with a seventh argument of 45 to
                // 80. reCall_1 plays one of these each time a bt_ effect finishes.
                for (var i = 1; i<= 8; i++)
                {
                    //实际弹道
                    var fps = new List<Vector3>();
                    //前摇
                    eff = new BassEffect("tp_" + i, rID, 8, dirPos1, zero, 1, 40 + i*5, false, true, this, true, targetPos,true,null,10,0,0.05F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                //left
                rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec, 153.43F);
                tempy = FightManager.SP.doFormula_001(Posst2,  90 - 63.43F);
                srcPos = FightManager.SP.doFormula_002(Mathf.Tan(0.463733970F), tempy, Mathf.Tan(2.67785859F), rs1);
                for (var i = 9; i<= 16; i++)
                {
                    //实际弹道
                    var fps = new List<Vector3>();
                    //前摇
                    eff = new BassEffect("bt_" + i, rID, 0, Posst2, zero, 1, (i -8)*5, false, true, this, true, srcPos,false,null,10,0,0.3F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }


                Vector3 srcPos1 = Vector3.zero;
                flag2 = 0;

                if (fightCmd.MasterId > 0)
                {
                    rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3F), 153.43F);

                }
                else
                {
                    rs1 = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3F), 153.43F);
                }

                // tp_9 to tp_16 start at srcPos1 and land on dirPos2. tp_16 is the last tp_ in
                // effs order, and reCall_1 waits for its finish before starting the end phase.
                tempy = FightManager.SP.doFormula_001(dirPos2,  90 - 63.43F);
                srcPos1 = FightManager.SP.doFormula_002(Mathf.Tan(0.463733970F), tempy,	Mathf.Tan(2.67785859F), rs1);
                for (var i = 9; i<= 16; i++)
                {
                    //实际弹道
                    var fps = new List<Vector3>();
                    //前摇
                    eff = new BassEffect("tp_" + i, rID, 8, srcPos1, zero, 1, 40 + (i -8)*5, false, true, this, true, dirPos2,true,null,10,0,0.05F);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
            }
            // count 8 is a holding value; Breathe finishes the skill only once an end effect sets
            // it to 3. Without pt_2_resources there is no end effect, so count starts at 3.
            count = attackVo.Config.pt_2_resources != null ? 8 : 3;
            if (attackVo.Config.pt_2_resources != null)
            {
                // This test goes back to >= 0, the same index rule as the start effects.
                if (fightCmd.MasterId >= 0)
                {
                    rID = (int)attackVo.Config.pt_2_resources[0];

                }
                else
                {
                    rID = (int)attackVo.Config.pt_2_resources[1];

                }

                BassEffect eff ;
                //前摇

                eff = new BassEffect("end_1", rID, 8, targetPos, zero, 50, 5,true,false, this, false, targetPos, true,"Sound_13",10,0,0.3F);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }
        }

        // Loading starts only after every effect is registered, and DoShot then passes control to
        // BassSkill.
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

        // Returns the finished command to FightManager. Breathe calls this once count is 3.
        FightManager.SP.OnDoFight(true, fightCmd);
    }
    public override void Breathe()
    {
        // state is cleared before AfterShot runs. For any count other than 3, Breathe does
        // nothing.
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
        // Callbacks that arrive after the team has been cleared are ignored.
        if (FightManager.SP.Team == null)
        {
            return;
        }

        // A finished bt_ plays the first tp_ in effs order that is not playing, then stops
        // searching, so each finished bt_ starts at most one tp_.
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
        else
        {
            // Only the finish of tp_16 starts the end phase. Other tp_ effects and the start
            // effects fall through to the end check below and do nothing.
            if (eff.Key == "tp_16")
            {
                for (int i = 0;i<effs.Count;i++)
                {
                    BassEffect beff = effs[i];
                    // Plays the first end effect that is not already playing. The first time
                    // through (flag2 0) it also knocks back the first target.
                    if (beff.Key.StartsWith("end"))
                    {
                        if (beff.State() != EEffectState.enum_State_Playing)
                        {
                            beff.Play();

                            if (flag2 == 0)
                            {
                                flag2 = 1;
                                data = (int[])fightCmd.Targets[0];//目标
                                DragonVo defendVo = FightManager.SP.Team[data[0]];//目标位置
                                CGameObject2D obj = CObjectManager.SP.GetObject2D(defendVo.Id);

                                if (obj != null)
                                {

                                    // void1 starts at the target's current position and becomes
                                    // the knock-back destination once the offset below is added.
                                    Vector3 void1 = obj.Position;

                                    // Without backEffectCs the knock-back is skipped and the loop
                                    // ends, so the damage block below still runs on this call.
                                    if (obj.backEffectCs == null)
                                    {
                                        break;
                                    }
                                    obj.backEffectCs.srcPos = void1;
                                    obj.backEffectCs.start = true;

                                    // The push is 0.5 units along a fixed direction. For MasterId
                                    // >= 0, (2.3735, 1.3573) normalises to about (0.868, 0.496),
                                    // giving an offset of about (+0.434, +0.248). Otherwise the
                                    // offset is about (-0.447, -0.224).
                                    if (fightCmd.MasterId >= 0)
                                    {
                                        Vector3 v3 = new Vector3(-0.421476599F, -2.83893299F, 0);
                                        Vector3 v2 = new Vector3(-2.79497862F, -4.19626379F, 0);
                                        Vector3 v1 = v3 - v2;
                                        v1 = Vector3.Normalize(v1);
                                        void1 += v1 * 0.5F;
                                    }
                                    else
                                    {
                                        Vector3 v3 = new Vector3(5.71415710F, 0.166723251F, 0);
                                        Vector3 v2 = new Vector3(8.06095695F, 1.34406805F, 0);
                                        Vector3 v1 = v3 - v2;
                                        v1 = Vector3.Normalize(v1);
                                        void1 += v1 * 0.5F;
                                    }
                                    obj.backEffectCs.InitEffectCs(void1, 3, fightCmd, 0.3F);
                                }
                            }
                            break;
                        }
                    }
                }
                // Reached on the same tp_16 call that set flag2 to 1, so the damage numbers appear
                // together with the end effect. Setting flag2 to 2 keeps a later tp_16 callback
                // from applying HP a second time.
                if (flag2 == 1)
                {
                    FightManager.SP.PlayFightMeanwhile();
                    if (flag2 == 1)
                    {
                        flag2 = 2;
                        // Every target, not only the first, gets a pop number, a head bar update
                        // and a team HP change.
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
                            // A change of zero shows no text. Negative values keep their minus
                            // sign and positive ones get a plus, and when MasterId is 0 or below
                            // the text moves 0.5 to the right.
                            if (data[4] < 0)
                            {
                                if (fightCmd.MasterId > 0)
                                {
                                    pop.SetHp("" + data[4], new Vector3(0F, 1.5F, 0f) + pos);
                                }
                                else
                                {
                                    pop.SetHp("" + data[4], new Vector3(0.5F, 1.5F, 0f) + pos);
                                }
                            }
                            else if (data[4] > 0)
                            {
                                if (fightCmd.MasterId > 0)
                                {
                                    pop.SetHp("+" + (data[4]), new Vector3(0F, 1.5F, 0f) + pos);
                                }
                                else
                                {
                                    pop.SetHp("+" + (data[4]), new Vector3(0.5F, 1.5F, 0f) + pos);
                                }
                            }
                            // shang is what is taken from the team total: 0 if the target dies,
                            // otherwise -data[4]. For example, data[4] = -120 on a survivor
                            // lowers mnAllHp by 120.
                            int shang = data[4];
                            // HP of 0 or less counts as death: the bar drops to 0, Death(2) is
                            // used when MasterId >= 0 and Death(1) otherwise, the target's effects
                            // are removed, and the battle ends if FightManager reports isOver.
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
								shang= 0;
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
                            // A positive defender Id updates bar 1 against mAllHp; any other Id
                            // updates bar 2 against eAllHp. Both use the same mnAllHp.
                            if (defendVo.Id > 0)
                                FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
                            else
                                FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
                        }
                    }
                }
            }
            else if (eff.Key.StartsWith("end"))
            {
                // Any finished effect whose key starts with end finishes the skill on the next
                // Breathe.
                count = 3;
            }
        }
    }

}
