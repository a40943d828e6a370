/*
 * Replays a battle whose outcome the server has already computed. A Parse entry point resets state
 * through setDefault, loads the dragons into Team and the command script into cmds, and InitBattle
 * totals HP and builds positions. RenderBattle spawns the dragons once the battle scene exists,
 * and StartBattle enables playback. On each heartbeat, Breathe starts the next command only when
 * running is zero; PlayFightMeanwhile starts commands flagged Meanwhile early, and OnDoFight
 * decrements running as each one finishes. Sync writes the HP and MP results of started commands
 * into Team, which decides isOver, and EndBattle then shows the result panel exactly once.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 战斗管理: 战斗由服务器算好, 客户端按脚本逐条交给技能播放, 播完显示结算
/// </summary>
public class FightManager
{
    private static FightManager manager = new FightManager();

    public static FightManager SP
    {
        get { return manager; }
    }

    // 战斗脚本和播放状态
    private List<FightCmd> cmds = new List<FightCmd>();
    /// <summary>
    /// cursor is the index of the next command to start. synced trails it and marks how far Sync
    /// has applied results, so synced &lt;= cursor &lt;= cmds.Count.
    /// </summary>
    private int cursor;
    private int synced;
    // 正在播放的命令数(攻击命中时可以同时开始后续命令)
    private int running;
    private bool isPlaying;
    private bool isPause;
    private bool isEnd;
    private bool isCleared;
    /// <summary>
    /// This is the time scale restored on unpause or at the end. FightAddSpeed updates it even
    /// while paused, so resuming uses the new value.
    /// </summary>
    private int speed = 1;

    /// <summary>双方所有龙, 键为战斗位置(&gt;0 我方, &lt;0 敌方)</summary>
    public Dictionary<int, DragonVo> Team = new Dictionary<int, DragonVo>();
    public List<CGameObject2D> allGameObjs = new List<CGameObject2D>();
    /// <summary>每个位置的坐标</summary>
    public Dictionary<int, Vector3> Pos = new Dictionary<int, Vector3>();
    /// <summary>战场中心(ZD_01_005)</summary>
    public Vector2 vec;

    public BattleCs battleCs;
    public BattleUICs battleUICs;
    public bool battleUIIsloss;

    public float mAllHp;
    public float eAllHp;
    public int mnAllHp;
    public float mHpW;
    public float eHpW;

    // 请求前由界面设置, setDefault 不清
    public Vector2 PvpBattleValue;
    public Vector2 Pvp;
    public int fromState;
    public bool inBattle;
    public Dictionary<string, int> httpCmd = new Dictionary<string, int>();
    public InstanceVo instancevo;
    public int nowFightCode;
    public string enemyName;
    public int enemyFightValue;
    public int playerType;
    public string enemyucode;
    public string requestFriendName;
    public string requestFriendCode;
    public bool isRefight;
    public bool isFightWithFriend;
    public bool isFightReturn;
    public int randomEnemy;
    public int lastFightMapType;

    public JsonData tempJsonData;
    public bool isBattleDef;
    public bool isPvpBattle;
    public bool isSkip;
    public bool isShowWin;
    public bool isHaveAid;
    public int aidID;
    public bool isHavePollute;

    // 结算
    public int starLevel;
    public GiftCo fightGift;
    public List<GiftCo> SweepGifts = new List<GiftCo>();
    public bool isUpgrade;
    public Vector2 expBarVec;
    public float expBarValue;

    /// <summary>
    /// 胜负已分: 一方全部死亡, 或已跳过/结束
    /// </summary>
    public bool isOver
    {
        // The Team.Count > 0 check stops an empty, unparsed battle from counting as over, because
        // SideDead returns true when no dragon matches.
        get { return isEnd || isSkip || (Team.Count > 0 && (SideDead(true) || SideDead(false))); }
    }

    /// <summary>
    /// A side, chosen by the sign of DragonVo.Index, is dead when none of its dragons has Hp above
    /// zero. A side with no dragons counts as dead.
    /// </summary>
    private bool SideDead(bool my)
    {
        foreach (DragonVo dv in Team.Values)
        {
            if ((dv.Index > 0) == my && dv.Hp > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 清空上一场的播放数据(请求前设置的字段保留)
    /// </summary>
    public void setDefault()
    {
        SkillManager.SP.Clear();
        Team = new Dictionary<int, DragonVo>();
        cmds.Clear();
        Pos.Clear();
        cursor = synced = running = 0;
        isPlaying = isPause = isEnd = isCleared = isSkip = false;
        mAllHp = eAllHp = mHpW = eHpW = 0;
        mnAllHp = 0;
        isShowWin = isHaveAid = isHavePollute = isUpgrade = false;
        aidID = 0;
        starLevel = 0;
        fightGift = null;
        expBarVec = new Vector2();
        expBarValue = 0;
    }

    #region 解析战斗
    /// <summary>副本战斗(discoverBattle)</summary>
    public void ParseCmds(JsonData json)
    {
        Parse(json);
        isBattleDef = true;
        tempJsonData = json;
        // json[0] holds the stage code kept for later requests. When json[5] is present, it holds
        // the friend code at [0] and the friend name at [1].
        httpCmd["guancode"] = int.Parse(json[0].ToString());
        if (json[5] != null)
        {
            requestFriendCode = json[5][0].ToString();
            requestFriendName = json[5][1].ToString();
        }
        InitBattle();
    }

    /// <summary>从选关进入的副本战斗(discoverInfo): 先显示选择界面</summary>
    public void ParseCmds2(JsonData json)
    {
        ParseCmds(json);
        // fromState is set after ParseCmds returns. ParseCmds3 leaves fromState at whatever value
        // it already had.
        fromState = 1;
    }

    /// <summary>从布阵回来的副本战斗(discoverInfo): 直接开打</summary>
    public void ParseCmds3(JsonData json)
    {
        ParseCmds(json);
    }

    /// <summary>竞技场/好友/占领/抢夺/复仇/生死关战斗</summary>
    public void ParseCmdsPvpBattle(JsonData json)
    {
        Parse(json);
        isBattleDef = false;
        // A PvpBattleValue.x of -1 selects the survive-stage branch. In that case json[5] lists
        // each enemy's battle order and max life for SurviveManager.
        if (PvpBattleValue.x == -1)
        {
            // 生死关: 最大血量来自生死关数据
            List<SurviveDragVo> enemies = new List<SurviveDragVo>();
            for (int i = 0; i < json[5].Count; i++)
            {
                SurviveDragVo vo = new SurviveDragVo();
                vo.battleOrder = int.Parse(json[5][i][0].ToString());
                vo.maxDragonLife = int.Parse(json[5][i][1].ToString());
                enemies.Add(vo);
            }
            SurviveManager.SP.CaculateTeamHP(enemies);
        }
        InitBattle();
        EnterBattle();
    }

    /// <summary>新手引导战斗</summary>
    public void ParseCmdsGuideBattle(JsonData json)
    {
        Parse(json);
        isBattleDef = false;
        enemyName = CacheManager.languageConfigMap["10272"].Desc;
        enemyFightValue = 0;
        // The enemy fight value sums every dragon whose Index is zero or below, which is the same
        // side that InitBattle counts as the enemy.
        foreach (DragonVo dv in Team.Values)
        {
            if (dv.Index <= 0)
            {
                enemyFightValue += dv.FightValue;
            }
        }
        InitBattle();
        EnterBattle();
    }

    /// <summary>
    /// [头, [龙...], [命令...], 星级, 奖励, 附加] 见 battle-layout
    /// </summary>
    private void Parse(JsonData json)
    {
        setDefault();
        for (int i = 0; i < json[1].Count; i++)
        {
            DragonVo dv = DragonVo.clone_1(json[1][i]);
            Team[dv.Id] = dv;
        }
        for (int i = 0; i < json[2].Count; i++)
        {
            JsonData c = json[2][i];
            FightCmd cmd = new FightCmd();
            cmd.Id = int.Parse(c[0].ToString());
            cmd.Round = int.Parse(c[1].ToString());
            cmd.MasterId = int.Parse(c[2].ToString());
            cmd.Active = int.Parse(c[3].ToString());
            cmd.SkillCode = int.Parse(c[4].ToString());
            cmd.Cmd = int.Parse(c[5].ToString());
            // Each command row is [id, round, master, active, skill, cmd, meanwhile, targets].
            // Meanwhile is true only when the value is 1.
            cmd.Meanwhile = int.Parse(c[6].ToString()) == 1;
            for (int j = 0; j < c[7].Count; j++)
            {
                // Each target is five ints. Sync uses t[0] as the Team key, t[1] as HP and t[3] as
                // MP.
                int[] t = new int[5];
                for (int k = 0; k < 5; k++)
                {
                    t[k] = int.Parse(c[7][j][k].ToString());
                }
                cmd.Targets.Add(t);
            }
            cmds.Add(cmd);
        }
        starLevel = int.Parse(json[3].ToString());
        // With no reward json, SetGiftExp does not run and the exp bar fields keep the zeros set
        // by setDefault.
        if (json[4] != null)
        {
            fightGift = GiftCo.Clone(json[4]);
            SetGiftExp();
        }
    }

    private void EnterBattle()
    {
        isPvpBattle = true;
        fromState = 1;
        GameAppCs.SP.GotoBattle();
    }
    #endregion

    /// <summary>
    /// 解析后: 双方总血量, 站位, 播放位置归零
    /// </summary>
    public void InitBattle()
    {
        mAllHp = eAllHp = 0;
        float mHp = 0, eHp = 0;
        foreach (DragonVo dv in Team.Values)
        {
            if (dv.Index > 0)
            {
                mAllHp += dv.MaxHp;
                mHp += dv.Hp;
            }
            else
            {
                eAllHp += dv.MaxHp;
                eHp += dv.Hp;
            }
        }
        // mnAllHp is the combined current HP of both sides. mHpW and eHpW are each side's current
        // HP as a fraction of its max: 300 of 400 gives 0.75, and a side with max 0 gives 0.
        mnAllHp = (int)(mHp + eHp);
        mHpW = mAllHp > 0 ? mHp / mAllHp : 0;
        eHpW = eAllHp > 0 ? eHp / eAllHp : 0;
        BuildPos();
        cursor = synced = running = 0;
        isPlaying = isEnd = isCleared = isShowWin = false;
    }

    /// <summary>
    /// 战斗场景开始时创建双方的龙
    /// </summary>
    public void RenderBattle()
    {
        GameObject center = GameObject.Find("ZD_01_005");
        if (center != null)
        {
            // If ZD_01_005 is not in the scene, vec keeps its previous value and positions are
            // built from that.
            vec = new Vector2(center.transform.position.x, center.transform.position.y);
        }
        BuildPos();
        // 龙创建时要挂头像, 战斗界面必须先在
        battleUICs = UI_2DManagerCs.SP.getUICs(BattleUICs.NAME) as BattleUICs;
        if (battleUICs == null)
        {
            UI_2DManagerCs.SP.ShowUIByName2(BattleUICs.NAME, true, 4, false);
            battleUICs = UI_2DManagerCs.SP.getUICs(BattleUICs.NAME) as BattleUICs;
            if (battleUICs != null)
            {
                // The battle UI is shown only so that it gets created, and is hidden again
                // immediately. battleUIIsloss records whether creation failed.
                UI_2DManagerCs.SP.HidenUIByName3(battleUICs);
            }
        }
        battleUIIsloss = battleUICs == null;
        allGameObjs.Clear();
        foreach (DragonVo dv in Team.Values)
        {
            dv.cgameobjid = dv.Id;
            // Each dragon uses its Team key as both its object id and its cgameobjid, so
            // GetObject2D(dv.Id) finds it later. Pos must already hold every key, or the lookup
            // throws.
            allGameObjs.Add(CObjectManager.SP.CreateObject2D(dv.Id, dv.Id, dv.Config.Resource_code, Pos[dv.Id], new Vector3(1, 1, 1),
                -1, true, dv.Id, true, EObject2DKind.kind_dragon, true, "r"));
        }
    }

    // 站位(推测): 双方沿 26.57° 斜线相对, 中心为 vec; 每排 3 个, 第 4 个起排在后面
    private void BuildPos()
    {
        Pos.Clear();
        foreach (int id in Team.Keys)
        {
            // k is the zero-based slot, and key 0 is treated like key 1. Slots 0 to 2 form the
            // front row and slots 3 to 5 the next row, which sits 2.6 farther back.
            int k = Math.Max(Math.Abs(id) - 1, 0);
            float dis = (id > 0 ? -1f : 1f) * (3.4f + (k / 3) * 2.6f);
            float lane = (k % 3 - 1) * 2.2f;
            // For key 2 (our side), k=1, dis=-3.4 and lane=0, giving vec plus (-3.04, -1.52); key
            // -2 mirrors this to (+3.04, +1.52). The pair 0.894 and 0.447 is the unit direction of
            // slope 0.5.
            Pos[id] = new Vector3(vec.x + 0.894f * (dis + lane), vec.y + 0.447f * (dis - lane), 0);
        }
    }

    public Vector3 getPosByIndex(int id)
    {
        return Pos[id];
    }

    public GameObject GetTargetObj(int id)
    {
        CGameObject2D obj = CObjectManager.SP.GetObject2D(id);
        return obj == null ? null : obj.m_MainObject;
    }

    /// <summary>
    /// 过 p 点、倾角为 angle 度的直线的截距
    /// </summary>
    public float doFormula_001(Vector2 p, float angle)
    {
        // For example, p=(2,3) with angle 45 gives 3 - 1*2 = 1.
        return (float)(p.y - Math.Tan(angle * Math.PI / 180) * p.x);
    }

    /// <summary>
    /// 两直线 y = k1 x + b1 与 y = k2 x + b2 的交点
    /// </summary>
    public Vector3 doFormula_002(float k1, float b1, float k2, float b2)
    {
        // For example, y=x and y=-x+2 meet at (1,1). Parallel lines (k1 == k2) divide by zero in
        // float math, which gives infinity or NaN instead of throwing.
        float x = (b2 - b1) / (k1 - k2);
        return new Vector3(x, k1 * x + b1, 0);
    }

    #region 播放
    /// <summary>开场动画后开始播放</summary>
    public void StartBattle()
    {
        isPlaying = true;
        if (battleUICs != null && cmds.Count > 0)
        {
            battleUICs.changeCdCount(cmds[0].Round);
        }
    }

    /// <summary>
    /// 心跳: 没有命令在播放时开始下一条; 一方死光或脚本播完就结算
    /// </summary>
    public void Breathe()
    {
        if (isEnd)
        {
            // After the battle ends, the first heartbeat clears skills exactly once, and every
            // later call returns immediately.
            if (!isCleared)
            {
                isCleared = true;
                SkillManager.SP.Clear();
            }
            return;
        }
        if (!isPlaying || isPause || isSkip || running > 0)
        {
            return;
        }
        // Results are synced before the isOver test, so a side killed by the last finished command
        // ends the battle before another command starts.
        Sync(false);
        if (isOver || cursor >= cmds.Count)
        {
            EndBattle();
            return;
        }
        PlayCmd(cmds[cursor++]);
    }

    /// <summary>
    /// 攻击命中时: 开始与它同时发生的后续命令
    /// </summary>
    public void PlayFightMeanwhile()
    {
        // Only a consecutive run of Meanwhile commands starts here. The first command without
        // Meanwhile waits for Breathe and for running to reach 0.
        while (isPlaying && !isEnd && cursor < cmds.Count && cmds[cursor].Meanwhile)
        {
            PlayCmd(cmds[cursor++]);
        }
    }

    /// <summary>
    /// 一条命令播完; 攻击播完后援护的龙回位
    /// </summary>
    public void OnDoFight(bool isAttack = false, FightCmd cmd = null)
    {
        if (running > 0)
        {
            running--;
        }
        if (isAttack && cmd != null && isHaveAid)
        {
            isHaveAid = false;
            CGameObject2D obj = CObjectManager.SP.GetObject2D(aidID);
            Skill_bd_017Aid aid = obj == null || obj.m_MainObject == null ? null : obj.m_MainObject.GetComponent<Skill_bd_017Aid>();
            if (aid != null)
            {
                // The aid's return counts as a running command, so Breathe waits until OnAidBack
                // calls OnDoFight again.
                running++;
                aid.SetDelegate(OnAidBack);
                aid.StartBackHideColorA();
            }
        }
    }

    private void OnAidBack()
    {
        OnDoFight();
    }

    private void PlayCmd(FightCmd cmd)
    {
        running++;
        if (battleUICs != null)
        {
            battleUICs.changeCdCount(cmd.Round);
        }
        string key = cmd.Id.ToString();
        BattleDragonConfig config = Team[cmd.MasterId].Config;
        SkillTitleCs title = battleUICs == null ? null : battleUICs.getTitle();
        if (cmd.Active == 1 && config.skill_title > 0 && title != null)
        {
            // 大招横幅, 播完由横幅开始技能
            title.InitEffectCs(config.skill_title, cmd.MasterId > 0 ? 1 : 2, 1f, key, cmd);
            // running stays incremented on this path, so Breathe starts nothing further until
            // OnDoFight is called.
            return;
        }
        // count and size snapshot running and the skill count. If DoSkill changed neither, the
        // increment is undone so that Breathe is not blocked forever.
        int count = running;
        int size = SkillManager.SP.GetSkillSize();
        SkillManager.SP.DoSkill(key, cmd);
        // 没有对应的技能, 也没有回调
        if (running == count && SkillManager.SP.GetSkillSize() == size)
        {
            running--;
        }
    }

    // 把已播命令的结果写进 Team; show 时也刷新头像
    private void Sync(bool show)
    {
        // Only commands between synced and cursor are applied, and each is applied exactly once.
        // HP below zero is stored as 0.
        for (; synced < cursor; synced++)
        {
            foreach (int[] t in cmds[synced].Targets)
            {
                DragonVo dv = Team[t[0]];
                dv.Hp = Math.Max(t[1], 0);
                dv.Mp = t[3];
                CGameObject2D obj = CObjectManager.SP.GetObject2D(dv.Id);
                if (obj == null || obj.m_MainObject == null)
                {
                    continue;
                }
                if (show && obj.headCs != null && obj.Die == 0)
                {
                    obj.headCs.SetHp(dv.Hp, dv);
                    obj.headCs.SetPower(dv.Mp, dv.MaxMp);
                }
                if (dv.Hp <= 0 && obj.Die == 0)
                {
                    // Our dragons die facing right and enemy dragons facing left. The Die == 0
                    // check keeps a dragon from dying twice.
                    obj.Death(dv.Index > 0 ? (int)EDirType.enum_DirRight : (int)EDirType.enum_DirLeft);
                }
            }
        }
    }

    /// <summary>暂停/继续(按钮两种状态都调用)</summary>
    public void FightPause()
    {
        isPause = !isPause;
        Time.timeScale = isPause ? 0 : speed;
    }

    public bool GetIsPause()
    {
        return isPause;
    }

    public void FightAddSpeed(int speed)
    {
        this.speed = speed;
        if (!isPause)
        {
            Time.timeScale = speed;
        }
    }

    /// <summary>
    /// 跳过: 直接用脚本的最终结果结算
    /// </summary>
    public void FightSkip()
    {
        isSkip = true;
        SkillManager.SP.Clear();
        running = 0;
        // Moving cursor to the end lets Sync(true) apply every remaining target in one pass and
        // refresh the heads with the final HP.
        cursor = cmds.Count;
        Sync(true);
        if (battleUICs != null)
        {
            battleUICs.changeAllHp(1, mnAllHp, mAllHp);
            battleUICs.changeAllHp(2, mnAllHp, eAllHp);
        }
        foreach (int id in Team.Keys)
        {
            EffectManager.SP.DelEffectDic(id);
        }
        EndBattle();
    }

    /// <summary>
    /// 结算: 副本/抢夺/复仇显示 BttleOverCs, 竞技场/好友/占领/生死关显示胜负弹框
    /// </summary>
    public void EndBattle()
    {
        // isEnd makes sure the result is shown only once, even if both Breathe and FightSkip reach
        // this point.
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        isShowWin = true;
        isPlaying = false;
        if (isPause)
        {
            isPause = false;
            Time.timeScale = speed;
        }
        float mode = PvpBattleValue.x;
        string name = BttleOverCs.NAME;
        // Modes -1, 1, 2 and 3 pick the win or loss popup by starLevel, where any star above 0
        // counts as a win. All other modes, including 0, show BttleOverCs.
        if (mode == -1 || mode == 1 || mode == 2 || mode == 3)
        {
            name = starLevel > 0 ? PopPvpUp.NAME : PopPvpDown.NAME;
        }
        UI_2DManagerCs.SP.ShowUIByName2(name, true, 10, false);
    }

    /// <summary>
    /// 失败后重打: 重新进入战斗场景, BattleCs 恢复血量并重发请求
    /// </summary>
    public void Refight()
    {
        isRefight = true;
        // isRefight is set before the scene reloads so the next battle setup can read it. The old
        // dragon objects are removed by CGameObjID.
        foreach (CGameObject2D obj in allGameObjs)
        {
            CObjectManager.SP.RemoveObject2D(obj.CGameObjID);
        }
        allGameObjs.Clear();
        UI_2DManagerCs.SP.HidenUIByName2(BttleOverCs.NAME);
        GameAppCs.SP.GotoBattle();
    }
    #endregion

    /// <summary>
    /// 由奖励经验算经验条: x 战后, y 战前(0..1), 是否升级
    /// </summary>
    public void SetGiftExp()
    {
        UserVo user = CacheManager.SP.userVo;
        RoleConfig role = null;
        CacheManager.roleConfigMap.TryGetValue(user.Rolecode, out role);
        // With no role config the threshold defaults to 600. Otherwise it reads Battle_lvl_exp at
        // Battlelevel - 1, so level 1 reads index 0.
        int need = role == null ? 600 : role.Battle_lvl_exp[user.Battlelevel - 1];
        int exp = user.Pvpexp + (fightGift == null ? 0 : fightGift.pvp_exp);
        isUpgrade = exp >= need;
        if (isUpgrade)
        {
            exp -= need;
        }
        // With need 600, Pvpexp 500 and a 200 reward, exp reaches 700 and levels up, leaving 100,
        // so x is about 0.17 and y about 0.83. Only one level's need is subtracted, and both
        // values are capped at 1.
        expBarVec = new Vector2(Math.Min((float)exp / need, 1f), Math.Min((float)user.Pvpexp / need, 1f));
        expBarValue = expBarVec.x;
    }
}
