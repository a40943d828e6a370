/*
 * Plays a multi-stage ranged skill for one fight command. BeforeShot reads up to three target rows
 * from fightCmd.Targets and finds launch points on the caster's model. When the command is active,
 * it queues start_, bt_, tp_ and end_ effects with EffectManager and also keeps them in effs.
 * reCall_1 then drives the rest: each finished bt_ starts a waiting tp_, and a finished tp_ starts
 * an end_ effect; on the first such pass it also shakes each target's cover and applies HP, energy
 * and death results to the UI and the team HP totals. The first finished end_ sets count to 3,
 * which Breathe turns into AfterShot, handing control back to FightManager.
 */
using System;
using UnityEngine;

/// <summary>
/// The fields below carry state from BeforeShot to the effect callbacks. effs, state and fightCmd
/// are inherited, so BeforeShot must run before any callback arrives.
/// </summary>
public class Skill_bs_025 : BassSkill
{

    /// <summary>
    /// Skill key is BS_HEAD joined to 25 with an underscore; the leading empty string makes the
    /// whole expression a string concatenation.
    /// </summary>
    public static string NAME = "" + BS_HEAD + "_" + 25;

    private float ShotRockon = 0f;

    /// <summary>
    /// Offset added to every launch point when MasterId is above zero; it raises each point by 0.5
    /// on y.
    /// </summary>
    Vector3 playerRevise = new Vector3(0f, 0.5f, 0f); 

    /// <summary>
    /// Offset used when MasterId is zero or below; it shifts each point 0.5 left and 1.5 up, e.g.
    /// st_1 at (2, 1, 0) becomes (1.5, 2.5, 0).
    /// </summary>
    Vector3 enemyRevise = new Vector3(-0.5f, 1.5f, 0f); 

    /// <summary>
    /// Target rows cast from fightCmd.Targets[0..2]. The indexes read are [0] team key, [1] HP
    /// passed to SetHp (zero or less means death), [3] energy and [4] signed HP change. data1 and
    /// data2 stay null when there are fewer targets, and later loops reuse data for the last row
    /// they read.
    /// </summary>
    private int[] data;//接受命令数据
    private int[] data1;//接受命令数据
    private int[] data2;//接受命令数据
    /// <summary>
    /// Stage marker for reCall_1: 0 before any end effect is started, 1 once the cover shake has
    /// begun, and 2 after the damage numbers and HP updates are applied. BeforeShot resets it to 0.
    /// </summary>
    private int flag2=0;
    /// <summary>
    /// Completion signal polled by Breathe. It is 0 at construction, 8 once BeforeShot has queued
    /// effects for an active command, and 3 when an end_ effect calls back, which triggers
    /// AfterShot.
    /// </summary>
    private int count=0;
    /// <summary>
    /// Only forwards key and the optional command to BassSkill; all effects are built later in
    /// BeforeShot.
    /// </summary>
    public Skill_bs_025(string key, FightCmd cmd = null)
        : base(key, cmd)
    {
    }

    /// <summary>
    /// Builds every effect of the cast up front and registers each one both with EffectManager and
    /// in effs, because reCall_1 later searches effs by key prefix to start the next stage. Ends by
    /// starting resource loading and calling DoShot.
    /// </summary>
    protected override void BeforeShot()
    {
        // MasterId indexes Team, and its sign picks the side, but the tests differ. The offsets,
        // bs_1 entries and bt_/tp_ targets use "above zero". The bs_resources and bs_2 entries,
        // the death variant and the shake direction use "zero or above".
        DragonVo master = FightManager.SP.Team[fightCmd.MasterId];
        GameObject MasterObj = FightManager.SP.GetTargetObj(master.cgameobjid);
        // Targets must hold at least one int[] row, or this indexing throws; rows 1 and 2 are
        // optional.
        data = (int[])this.fightCmd.Targets[0];
        if (fightCmd.Targets.Count > 1)
        {
            data1 = (int[])this.fightCmd.Targets[1];
        }
        if (fightCmd.Targets.Count > 2)
        {
            data2 = (int[])this.fightCmd.Targets[2];
        }
        // enemy is the first target; it also stands in for any missing second or third target
        // below.
        DragonVo enemy = FightManager.SP.Team[data[0]];
        DragonVo enemy1;
        if (data1 != null)
        {
           enemy1 = FightManager.SP.Team[data1[0]];
        }
        else {
            enemy1 =  enemy;
        } 
        DragonVo enemy2;
        if (data2 != null)
        {
            enemy2 = FightManager.SP.Team[data2[0]];
        }
        else
        {
            enemy2 = enemy;
        } 
        
        // Landing targets for the tp_ effects. A missing second or third row falls back to the
        // first target, so with a single target all six tp_ effects aim at that one unit.
        DragonVo death1=enemy;
        DragonVo death2;
        if (data1 != null)
        {
            death2 = FightManager.SP.Team[data1[0]];
        }
        else
        {
            death2 = enemy;
        }
        DragonVo death3;
        if (data2 != null)
        {
            death3 = FightManager.SP.Team[data2[0]];
        }
        else
        {
            death3 = enemy;
        }
        // All positions start at zero; targetPos and targetPos1 are still zero when the six start_
        // effects are built.
        int direct = 0;
        Vector3 startPos = Vector3.zero;
        Vector3 startPos1 = Vector3.zero;
        Vector3 startPos2 = Vector3.zero;
        Vector3 startPos3 = Vector3.zero;
        Vector3 startPos4 = Vector3.zero;
        Vector3 startPos5 = Vector3.zero;
        Vector3 targetPos = Vector3.zero;
        Vector3 targetPos1 = Vector3.zero;
        Debug.Log("resource_code" + master.Config.Resource_code);
        // Effects are queued only for an active command. Otherwise count keeps its value, yet
        // StartLoad and DoShot still run below.
        if (fightCmd.Active == 1)
        {
            if (master.Config.bs_resources != null)
            {
                // Index 0 of bs_resources is used when MasterId is zero or more, index 1 when it
                // is negative.
                if (fightCmd.MasterId >= 0)
                {
                    direct = (int)master.Config.bs_resources[0];
                }
                else
                {
                    direct = (int)master.Config.bs_resources[1];
                }

            }
            // Launch points depend on how many children the caster object has. Nine gives six
            // distinct points st_1..st_6; seven gives st_1..st_4 and then st_1 and st_2 again;
            // five or any other count alternates st_1 and st_2. The named children must exist,
            // since the FindChild result is dereferenced directly.
            switch (MasterObj.transform.childCount)
            {
                case 5:
                    startPos = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos1 = MasterObj.transform.FindChild("st_2").transform.position;
                    startPos2 = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos3 = MasterObj.transform.FindChild("st_2").transform.position;
                    startPos4 = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos5 = MasterObj.transform.FindChild("st_2").transform.position;
                    break;
                case 7:
                    startPos = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos1 = MasterObj.transform.FindChild("st_2").transform.position;
                    startPos2 = MasterObj.transform.FindChild("st_3").transform.position;
                    startPos3 = MasterObj.transform.FindChild("st_4").transform.position;
                    startPos4 = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos5 = MasterObj.transform.FindChild("st_2").transform.position;
                    break;
                case 9:
                    startPos = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos1 = MasterObj.transform.FindChild("st_2").transform.position;
                    startPos2 = MasterObj.transform.FindChild("st_3").transform.position;
                    startPos3 = MasterObj.transform.FindChild("st_4").transform.position;
                    startPos4 = MasterObj.transform.FindChild("st_5").transform.position;
                    startPos5 = MasterObj.transform.FindChild("st_6").transform.position;
                    break;
                default:
                    startPos = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos1 = MasterObj.transform.FindChild("st_2").transform.position;
                    startPos2 = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos3 = MasterObj.transform.FindChild("st_2").transform.position;
                    startPos4 = MasterObj.transform.FindChild("st_1").transform.position;
                    startPos5 = MasterObj.transform.FindChild("st_2").transform.position;
                    break;

            }

           // All six points are shifted after the lookup, so every effect below starts from an
           // adjusted position.
           if (fightCmd.MasterId > 0)
            {
                startPos = startPos + playerRevise;
                startPos1 = startPos1 + playerRevise;
                startPos2 = startPos2 + playerRevise;
                startPos3 = startPos3 + playerRevise;
                startPos4 = startPos4 + playerRevise;
                startPos5 = startPos5 + playerRevise;
            }
            else
            {
                startPos = startPos + enemyRevise;
                startPos1 = startPos1 + enemyRevise;
                startPos2 = startPos2 + enemyRevise;
                startPos3 = startPos3 + enemyRevise;
                startPos4 = startPos4 + enemyRevise;
                startPos5 = startPos5 + enemyRevise;
            }
            BassEffect eff;
            // Six muzzle effects, start_1..start_6, one per launch point. Their seventh argument
            // steps 10, 15, 20, 25, 30, 35, and only the first three carry Sound_12.
            if ( master.Config.bs_resources != null)
            {
                eff = new BassEffect("start_1", direct, 8, startPos, targetPos, 50, 10, true, true, this, false, targetPos1, false, "Sound_12", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
                eff = new BassEffect("start_2", direct, 8, startPos1, targetPos, 50, 15, true, true, this, false, targetPos1, false, "Sound_12", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
                eff = new BassEffect("start_3", direct, 8, startPos2, targetPos, 50, 20, true, true, this, false, targetPos1, false, "Sound_12", 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
                eff = new BassEffect("start_4", direct, 8, startPos3, targetPos, 50, 25, true, true, this, false, targetPos1, false, null, 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
                eff = new BassEffect("start_5", direct, 8, startPos4, targetPos, 50, 30, true, true, this, false, targetPos1, false, null, 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
                eff = new BassEffect("start_6", direct, 8, startPos5, targetPos, 50, 35, true, true, this, false, targetPos1, false, null, 10, 0, 0.3f);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);


            }
            // Six bt_/tp_ pairs, one per launch point. Each bt_ gets a launch point plus a second
            // point computed from it; each tp_ is placed relative to a target unit. reCall_1
            // starts a tp_ only when a bt_ finishes.
            if (master.Config.bs_1_resources != null)
            {
                // L, K, N and M are unit axes, combined below into the two lean directions.
                Vector3 L = new Vector3(1, 0, 0);
                Vector3 K = new Vector3(0, 1, 0);
                Vector3 N = new Vector3(0, 1, 0);
                Vector3 M = new Vector3(-1, 0, 0);
                // PlayerNormal works out to (0.3, 0.7, 0) and EnemyNomal to (-0.3, 0.7, 0).
                // Neither is unit length (about 0.76), so a factor of 15 moves a point about 11.4
                // units, e.g. by (4.5, 10.5, 0) on the player side.
                Vector3 PlayerNormal = L * 0.3f;
                PlayerNormal += K * 0.7f;
                Vector3 EnemyNomal = N * 0.7f;
                EnemyNomal += M * 0.3f;
                // A player-side bt_ gets the (0, 0, 45) target and leans along PlayerNormal; the
                // enemy side gets (0, 0, 260) and EnemyNomal. The tp_ blocks below take the
                // opposite pairing.
                if (fightCmd.MasterId > 0)
                {
                    direct = (int)master.Config.bs_1_resources[0];
                    targetPos = new Vector3(0, 0, 45);
                    targetPos1 = startPos + PlayerNormal * 15;
                }
                else
                {
                    targetPos = new Vector3(0, 0, 260);
                    direct = (int)master.Config.bs_1_resources[1];
                    targetPos1 = startPos + EnemyNomal * 15;
                }
                // The loop runs exactly once (i is 1), so every bt_ effect gets the key bt_1 and
                // every tp_ effect gets tp_1; reCall_1 only tests the prefix.
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("bt_" + i, direct, 0, startPos, targetPos, 1, i * 5, false, true, this, true, targetPos1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }
                // Places the tp_ effect for death1. The point from doFormula_001 and doFormula_002
                // only decides how far from the target the tp_ starts.
                Vector3 targetPos2 = new Vector3();
                startPos = FightManager.SP.getPosByIndex(death1.Id);
                flag2 = 0;
                float fa = 0;
                float fCa = 0;
                if (fightCmd.MasterId > 0)
                {
                    // The slopes passed are about 0.5 and -0.5. They are the tangents of 0.4637
                    // rad and 2.6779 rad, the radian forms of the 26.57 and 153.43 degree
                    // arguments.
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 153.43f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    // Only the distance is kept: the formula point is replaced by a point at that
                    // distance from the target, along EnemyNomal for a player-side caster or along
                    // PlayerNormal for an enemy-side one.
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + EnemyNomal * BYJL;
                    // This tp_ gets the 260 target for a player-side caster, the reverse of the
                    // bt_ just before it.
                    targetPos = new Vector3(0, 0, 260);
                }
                else
                {
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 153.43f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);                   
                    targetPos2 = startPos + PlayerNormal * BYJL;
                    targetPos = new Vector3(0, 0, 45);
                }
                for (int i = 1; i <= 1; i++)
                {
                    // The tp_ starts at targetPos2 and also receives the target position; its
                    // seventh argument is (1 + 30) * 5 = 155. direct still holds the
                    // bs_1_resources entry chosen above.
                    eff = new BassEffect("tp_" + i, direct, 8, targetPos2, targetPos, 1, (i + 30) * 5, false, true, this, true, startPos, true,default(string),10,0,0.1f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }
                // Second pair: the bt_ starts from startPos1 and uses 20 instead of 15 along the
                // normal. startPos was overwritten with a target position above, but the later bt_
                // effects read startPos1..startPos5 instead.
                if (fightCmd.MasterId > 0)
                {
                    direct = (int)master.Config.bs_1_resources[0];
                    targetPos = new Vector3(0, 0, 45);
                    targetPos1 = startPos1 + PlayerNormal * 20;
                }
                else
                {
                    targetPos = new Vector3(0, 0, 260);
                    direct = (int)master.Config.bs_1_resources[1];
                    targetPos1 = startPos1 + EnemyNomal * 20;
                }
                for (int i = 1; i <= 1; i++)
                {
                    // The seventh arguments of the six bt_ effects run 5, 25, 45, 65, 85, 105. The
                    // tp_ effects get 155 for the first three and 195 for the last three.
                    eff = new BassEffect("bt_" + i, direct, 0, startPos1, targetPos, 1, (i + 4) * 5, false, true, this, true, targetPos1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }
                targetPos2 = new Vector3();
                // From the second tp_ on, the target position is lifted by (0.3, 0.8, 0); the
                // first one, for death1, uses the raw position.
                startPos = FightManager.SP.getPosByIndex(death2.Id) + new Vector3(0.3f, 0.8f, 0);
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + EnemyNomal * BYJL;
                    targetPos = new Vector3(0, 0, 260);
                }
                else
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);              
                    targetPos2 = startPos + PlayerNormal * BYJL;
                    targetPos = new Vector3(0, 0, 45);
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("tp_" + i, direct, 8, targetPos2, targetPos, 1, (i + 30) * 5, false, true, this, true, startPos, true, default(string), 10, 0, 0.1f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }

                if (fightCmd.MasterId > 0)
                {
                    direct = (int)master.Config.bs_1_resources[0];
                    targetPos = new Vector3(0, 0, 45);
                    targetPos1 = startPos2 + PlayerNormal * 20;
                }
                else
                {
                    targetPos = new Vector3(0, 0, 260);
                    direct = (int)master.Config.bs_1_resources[1];
                    targetPos1 = startPos2 + EnemyNomal * 20;
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("bt_" + i, direct, 0, startPos2, targetPos, 1, (i + 8) * 5, false, true, this, true, targetPos1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }
                targetPos2 = new Vector3();
                startPos = FightManager.SP.getPosByIndex(death3.Id) + new Vector3(0.3f, 0.8f, 0);
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + EnemyNomal * BYJL;
                    targetPos = new Vector3(0, 0, 260);

                }
                else
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + PlayerNormal * BYJL;
                    targetPos = new Vector3(0, 0, 45);
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("tp_" + i, direct, 8, targetPos2, targetPos, 1, (i + 30) * 5, false, true, this, true, startPos, true, default(string), 10, 0, 0.1f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                if (fightCmd.MasterId > 0)
                {
                    direct = (int)master.Config.bs_1_resources[0];
                    targetPos = new Vector3(0, 0, 45);
                    targetPos1 = startPos3 + PlayerNormal * 20;
                }
                else
                {
                    targetPos = new Vector3(0, 0, 260);
                    direct = (int)master.Config.bs_1_resources[1];
                    targetPos1 = startPos3 + EnemyNomal * 20;
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("bt_" + i, direct, 0, startPos3, targetPos, 1, (i + 12) * 5, false, true, this, true, targetPos1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);

                }
                targetPos2 = new Vector3();
                // The fourth tp_ returns to the first target, so the six tp_ effects land on
                // death1, death2, death3, death1, death2, death3 in that order.
                startPos = FightManager.SP.getPosByIndex(enemy.Id) + new Vector3(0.3f, 0.8f, 0);
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + EnemyNomal * BYJL;
                    targetPos = new Vector3(0, 0, 260);

                }
                else
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + PlayerNormal * BYJL;
                    targetPos = new Vector3(0, 0, 45);
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("tp_" + i, direct, 8, targetPos2, targetPos, 1, (i + 38) * 5, false, true, this, true, startPos, true, default(string), 10, 0, 0.1f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                if (fightCmd.MasterId > 0)
                {
                    direct = (int)master.Config.bs_1_resources[0];
                    targetPos = new Vector3(0, 0, 45);
                    targetPos1 = startPos4 + PlayerNormal * 20;
                }
                else
                {
                    targetPos = new Vector3(0, 0, 260);
                    direct = (int)master.Config.bs_1_resources[1];
                    targetPos1 = startPos4 + EnemyNomal * 20;
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("bt_" + i, direct, 0, startPos4, targetPos, 1, (i + 16) * 5, false, true, this, true, targetPos1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                targetPos2 = new Vector3();
                startPos = FightManager.SP.getPosByIndex(death2.Id) + new Vector3(0.3f, 0.8f, 0);
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + EnemyNomal * BYJL;
                    targetPos = new Vector3(0, 0, 260);
                }
                else
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + PlayerNormal * BYJL;
                    targetPos = new Vector3(0, 0, 45);
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("tp_" + i, direct, 8, targetPos2, targetPos, 1, (i + 38) * 5, false, true, this, true, startPos, true, default(string), 10, 0, 0.1f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                if (fightCmd.MasterId > 0)
                {
                    direct = (int)master.Config.bs_1_resources[0];
                    targetPos = new Vector3(0, 0, 45);
                    targetPos1 = startPos5 + PlayerNormal * 20;
                }
                else
                {
                    targetPos = new Vector3(0, 0, 260);
                    direct = (int)master.Config.bs_1_resources[1];
                    targetPos1 = startPos5 + EnemyNomal * 20;
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("bt_" + i, direct, 0, startPos5, targetPos, 1, (i + 20) * 5, false, true, this, true, targetPos1, false, null, 10, 0, 0.3f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }
                targetPos2 = new Vector3();
                startPos = FightManager.SP.getPosByIndex(death3.Id) + new Vector3(0.3f, 0.8f, 0);
                flag2 = 0;
                if (fightCmd.MasterId > 0)
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec + new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + EnemyNomal * BYJL;
                    targetPos = new Vector3(0, 0, 260);
                }
                else
                {
                    fa = FightManager.SP.doFormula_001(FightManager.SP.vec - new Vector2(1, 0.3f), 153.43f);
                    fCa = FightManager.SP.doFormula_001(startPos, 26.57f);
                    targetPos2 = FightManager.SP.doFormula_002(Mathf.Tan(0.46373397f), fCa, Mathf.Tan(2.6778586f), fa);
                    float BYJL = Vector3.Distance((Vector3)targetPos2, startPos);
                    targetPos2 = startPos + PlayerNormal * BYJL;
                    targetPos = new Vector3(0, 0, 45);
                }
                for (int i = 1; i <= 1; i++)
                {
                    eff = new BassEffect("tp_" + i, direct, 8, targetPos2, targetPos, 1, (i + 38) * 5, false, true, this, true, startPos, true, default(string), 10, 0, 0.1f);
                    EffectManager.SP.AddEffect(eff);
                    effs.Add(eff);
                }

            }
            // Marks the effects as queued; any value other than 3 keeps Breathe from finishing the
            // skill.
            count = 8;
            // Impact effects end_N at each target's td_1 child, in two rounds over all targets.
            if (master.Config.bs_2_resources != null)
            {
                // Same side rule as bs_resources: a zero MasterId takes index 0.
                if (fightCmd.MasterId >= 0)
                {
                    direct = (int)master.Config.bs_2_resources[0];
                }
                else
                {
                    direct = (int)master.Config.bs_2_resources[1];
                }
                Debug.Log("25号技能的目标个数是   "+fightCmd.Targets.Count);
                // The key number is j*3 + i + 1. With three targets, round 0 gives end_1..end_3
                // and round 1 gives end_4..end_6; with two targets the keys are end_1, end_2,
                // end_4, end_5. The seventh argument is 0 in round 0 and 8 in round 1.
                for (int j = 0; j < 2; j++)
                {
                    for (int i = 0; i < fightCmd.Targets.Count; i++)
                    {
                        DragonVo death;
                        // This overwrites the data field; after the loops it holds the last
                        // target's row.
                        data = (int[])this.fightCmd.Targets[i];
                        death = FightManager.SP.Team[data[0]];

                        GameObject RolobjDeath_1 = FightManager.SP.GetTargetObj(death.cgameobjid);
                        // Each target object must have a td_1 child; its world position serves as
                        // both positions of the effect.
                        Vector3 EndPos = RolobjDeath_1.transform.FindChild("td_1").transform.position;
                        int DeathNumber=j*3+(i+1);
                        string DeathKey = "end_" +DeathNumber;

                        // targetPos carries over from the last assignment above. After the bs_1
                        // block it is (0, 0, 260) for a player-side caster and (0, 0, 45)
                        // otherwise; if that block was skipped it is zero.
                        eff = new BassEffect(DeathKey, direct, 8, EndPos, targetPos, 50, j*8, true, false,this,false,EndPos,true,"Sound_13", 10, 0, 0.3f);
                        EffectManager.SP.AddEffect(eff);
                        effs.Add(eff);

                    }
                }


            }
        }
        // Runs for active and inactive commands alike, after every effect has been queued.
        LoadManager.SP.StartLoad();//开始加载资源   
        DoShot();
    }

    /// <summary>
    /// Delegates to BassSkill; the effect chain continues from reCall_1.
    /// </summary>
    protected override void DoShot()
    {
        base.DoShot();
    }

    /// <summary>
    /// Reports the finished command to FightManager; reached from Breathe once count is 3.
    /// </summary>
    protected override void AfterShot()
    {
        FightManager.SP.OnDoFight(true, fightCmd);
    }

    /// <summary>
    /// Polled hand-off: nothing happens until reCall_1 sets count to 3 on an end_ callback. state
    /// is cleared before AfterShot runs.
    /// </summary>
    public override void Breathe()
    {


        if (count==3)
        {
            state = 0;
            AfterShot();
        }

    }

   /// <summary>
   /// Callback from an effect of this skill, dispatched by key prefix. bt_ starts the next tp_; tp_
   /// starts an end effect and, on the first pass, applies the hit results; end_ flags completion.
   /// </summary>
   public override void reCall_1(BassEffect eff)
    {
        if (eff.Key.StartsWith("bt_"))
        {

            for (int i = 0; i < this.effs.Count; i++)
            {
                BassEffect Eff = this.effs[i];

                // Picks, in effs order, the first tp_ not reported as Playing and starts only that
                // one. Because bt_ and tp_ effects were added in pairs, tp_ effects are taken from
                // the front of the list.
                if (Eff.Key.StartsWith("tp_") && Eff.State() != EEffectState.enum_State_Playing)
                {
                    Eff.Play();
                    break;
                }
            }

        }
        else if (eff.Key.StartsWith("tp_"))
        {
            // Every finished tp_ calls PlayFightMeanwhile before it looks for an end effect.
            FightManager.SP.PlayFightMeanwhile();
            for (int i = 0; i < this.effs.Count; i++)
            {
                BassEffect Eff = this.effs[i];

                // The prefix here is end without the underscore. An effect in either the Playing
                // or the Play state is skipped, and the loop stops after starting one effect.
                if (Eff.Key.StartsWith("end") && Eff.State() != EEffectState.enum_State_Playing && Eff.State() != EEffectState.enum_State_Play)
                {
                    Eff.Play();//tp转完进入钢铁旋风技能
                    if (flag2 == 0)//钢铁旋风技能期间    掩体的震动震幅(这个flag是确保开启一次)
                    {
                        flag2 = 1;
                        // Cover shake for every target row. It runs once because flag2 moves to 1
                        // before the loop.
                        for (int j = 0; j < fightCmd.Targets.Count; j++)
                        {
                            data = (int[])this.fightCmd.Targets[j];
                            DragonVo death = FightManager.SP.Team[data[0]];
                            CGameObject2D cgame2D_2 = CObjectManager.SP.GetObject2D(death.Id);
                            // Targets without a 2D object are skipped here.
                            if (cgame2D_2 != null)
                            {
                                // p starts as the target's current 2D position and is stored
                                // unshifted in srcPos before start is set.
                                Vector3 p = cgame2D_2.Position;
                                cgame2D_2.backEffectCs.srcPos = p;
                                cgame2D_2.backEffectCs.start = true;
                                // Pushes the shake point 0.5 along a fixed unit direction. For
                                // MasterId zero or above the direction is about (0.87, 0.50, 0),
                                // an offset of about (0.43, 0.25, 0). Otherwise it is about
                                // (-0.89, -0.45, 0), an offset of about (-0.45, -0.22, 0).
                                if (fightCmd.MasterId >= 0 ) //给打击的目标震动掩体
                                {
                                    Vector3 a1 = new Vector3(-0.4214766f, -2.838933f, 0);
                                    Vector3 a2 = new Vector3(-2.794979f, -4.196264f, 0);
                                    Vector3 DIRe1 = a1 - a2;
                                    DIRe1 = Vector3.Normalize(DIRe1);
                                    p = p + DIRe1 * 0.5f;

                                }
                                else
                                {
                                    Vector3 a3 = new Vector3(5.714157f, 0.1667233f, 0);
                                    Vector3 a4 = new Vector3(8.060957f, 1.344068f, 0);
                                    Vector3 DIRe2 = a3 - a4;
                                    DIRe2 = Vector3.Normalize(DIRe2);
                                    p = p + DIRe2 * 0.5f;
                                }
                                // InitEffectCs receives the shifted point, while srcPos keeps the
                                // unshifted one.
                                cgame2D_2.backEffectCs.InitEffectCs(p, 3f, fightCmd, 0.3f);

                            }
                        }

                    }
                    // Only one end effect is started per tp_ callback.
                    break;
                }
            }
            // Runs right after the first cover shake, in the same callback, so hit results are
            // applied once, when the first tp_ finishes. Later tp_ callbacks see flag2 as 2 and
            // skip this. If no end effect was found, flag2 stays 0 and nothing is applied.
            if (flag2 == 1)//钢铁旋风技能的框框显示
            {
                flag2 = 2;
                // Applies hit results for every target row, in Targets order.
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = (int[])this.fightCmd.Targets[i];
                    DragonVo death = FightManager.SP.Team[data[0]];
                    // Every target needs a 2D object here, since cgame2D is dereferenced below.
                    CGameObject2D cgame2D = CObjectManager.SP.GetObject2D(death.Id);                                       

                    // The popup is put on layer 15 and attached to the target at (-0.5, -0.2, 0)
                    // before its text is set.
                    PopNumCs popnum = FightManager.SP.battleUICs.CreatePopNum(1);
                    Vector3 position = FightManager.SP.getPosByIndex(death.Id);
                    popnum.gameObject.layer=15;
                    cgame2D.AttachObject(popnum.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);//数字
                    // Negative changes show as they are, e.g. -120; positive ones get a plus sign,
                    // e.g. +35. A zero change sets no text. The text is placed 1.5 above the
                    // target position.
                    if (data[4] < 0)
                    {
                        popnum.SetHp("" + data[4],new Vector3(0, 1.5f, 0)+position);
                    }
                    else if (data[4] > 0)
                    {
                        popnum.SetHp("+"+data[4],new Vector3(0, 1.5f, 0)+position);
                    }

                    int mDamage = data[4];
                    // Zero or less remaining HP counts as death. The bar is set to 0, energy is
                    // updated from data[3], the death is played, the unit's effects are removed,
                    // and the battle ends if FightManager reports it over.
                    if (data[1]<=0)
                    {
                        if (cgame2D.headCs != null)
                        {
                            cgame2D.headCs.SetHp(0, death);
                           
                             cgame2D.headCs.SetPower(data[3], death.MaxMp);  //data[3]为能量值，更新死亡之后的能量值

                        }
                    
                        // The death variant follows the caster's side: 2 for MasterId zero or
                        // above, 1 otherwise.
                        if (fightCmd.MasterId >= 0){ cgame2D.Death(2); } 
                        else { cgame2D.Death(1); }

                        // A dead target takes nothing off the team total here. A living one takes
                        // off -data[4], so healing raises mnAllHp.
                        mDamage = 0;

                        // Effects registered under the target's team key data[0] are dropped
                        // before the end-of-battle check.
                        EffectManager.SP.DelEffectDic(data[0]);
                        if (FightManager.SP.isOver)
                        {
                            FightManager.SP.EndBattle();
                        }

                    }
                    else
                    {
                        if (cgame2D.headCs != null)
                        {
                            
                            // A surviving target's bar is set to its remaining HP in data[1].
                            cgame2D.headCs.SetHp(data[1], death);
                         
                            cgame2D.headCs.SetPower(data[3],death.MaxMp);  //data[3]为能量值
                        }
                        // For example, data[4] = -120 gives mDamage 120, so mnAllHp drops by 120;
                        // data[4] = 35 gives -35, and the total rises by 35.
                        mDamage = -data[4]; 

                    }
                    FightManager.SP.mnAllHp-=mDamage;
                    // The same mnAllHp is shown against mAllHp on bar 1 when the target Id is
                    // above zero, and against eAllHp on bar 2 otherwise.
                    if (death.Id>0)
                    {
                        FightManager.SP.battleUICs.changeAllHp(1,FightManager.SP.mnAllHp,FightManager.SP.mAllHp);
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
     
            // The first end_ callback completes the skill: Breathe sees 3 on its next call and
            // runs AfterShot.
            count = 3;
        }

    }
}
