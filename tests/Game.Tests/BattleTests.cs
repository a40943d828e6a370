using LitJson;
using UnityEngine;
using Xunit;

// The battle as the client plays it: a reply is read into the team and the script (FightManager.ParseCmds,
// as HttpSystemDecoder.discoverBattle calls it), then GameAppCs's battle tick (SkillManager, FightManager,
// EffectManager) replays the script; the end shows the result screen through UI_2DManagerCs.
public class BattleTests
{
    // Stage 1001: our dragon 1 (500 HP) against enemy -1 (300 HP); layout in the README.
    const string Reply = @"[1001,
        [[1, 101, 500, 100, 300], [-1, 102, 300, 100, 200]],
        [[1, 1, 1, 2, 101, 2, 0, [[1, 500, 0, 10, 0]]],
         [2, 1, -1, 2, 102, 2, 1, [[-1, 300, 0, 10, 0]]],
         [3, 2, 1, 2, 103, 2, 0, [[1, 500, 0, 20, 0]]],
         [4, 2, 1, 2, 999, 0, 0, [[-1, 0, 0, 40, -300]]],
         [5, 3, -1, 2, 101, 2, 0, [[1, 123, 0, 0, -377]]]],
        3,
        {""gold"": 100, ""pvp_exp"": 60, ""DNA"": ""5,a,2/6,b,1""},
        [""friend-ucode"", ""Friend""]]";

    public class ResultScreen : UIBaiscCs
    {
    }

    static FightManager Read(string reply)
    {
        CacheManager.battleDragonConfigMap[101] = new BattleDragonConfig { code = 101, pt_code = 1, bs_code = 2 };
        CacheManager.battleDragonConfigMap[102] = new BattleDragonConfig { code = 102, pt_code = 1, bs_code = 2 };
        FightManager.SP.setDefault();
        FightManager.SP.ParseCmds(JsonMapper.ToObject(reply));
        return FightManager.SP;
    }

    // One battle tick, in GameAppCs.Breath's order.
    static void Tick()
    {
        SkillManager.SP.Breathe();
        FightManager.SP.Breathe();
        EffectManager.SP.Breathe();
    }

    [Fact]
    public void BattleReplyIsReadIntoTeamAndResult()
    {
        FightManager fm = Read(Reply);

        Assert.Equal(2, fm.Team.Count);
        Assert.Equal(500, fm.Team[1].MaxHp);
        Assert.Equal(300, fm.Team[-1].Hp);
        Assert.Equal(102, fm.Team[-1].Config.code);
        Assert.Equal(500f, fm.mAllHp);
        Assert.Equal(300f, fm.eAllHp);
        Assert.Equal(1001, fm.httpCmd["guancode"]);
        Assert.True(fm.isBattleDef);
        Assert.Equal("friend-ucode", fm.requestFriendCode);
        Assert.Equal(3, fm.starLevel);
        Assert.Equal(100, fm.fightGift.gold);
        Assert.Equal(3, fm.fightGift.count);
        Assert.Null(fm.fightGift.equipList);
        Assert.False(fm.isOver);
    }

    [Fact]
    public void ScriptIsReplayedUntilOneSideIsDead()
    {
        EngineHost.Reset();
        GameObject.CreatePlaceholder("GameApp", typeof(GameAppCs));
        UI_2DManagerCs ui = UI_2DManagerCs.SP;
        DependUI depend = new DependUI { name = BttleOverCs.NAME };
        depend.list.Add(new Source { name = BttleOverCs.NAME, type = 2 });
        ui.uidependMap[BttleOverCs.NAME] = depend;
        ui.uiMap[BttleOverCs.NAME] = new CAsset { name = BttleOverCs.NAME, type = 2, obj = GameObject.CreatePlaceholder("BttleOverCs", true, typeof(ResultScreen)) };

        FightManager fm = Read(Reply);
        fm.PvpBattleValue.x = 0;
        fm.StartBattle();

        Tick();
        Tick();
        Assert.Equal(1, SkillManager.SP.GetSkillSize());
        // The attack's impact: the command flagged "meanwhile" starts while the first still runs.
        fm.PlayFightMeanwhile();
        Assert.Equal(2, SkillManager.SP.GetSkillSize());
        // The first command ends; the next one waits for the second (two were in flight).
        Tick();
        Assert.Equal(2, SkillManager.SP.GetSkillSize());
        Assert.False(fm.isOver);
        Tick();
        Assert.Equal(2, SkillManager.SP.GetSkillSize());

        for (int i = 0; i < 10 && !fm.isShowWin; i++)
        {
            Tick();
        }

        Assert.True(fm.isOver);
        Assert.True(fm.isShowWin);
        Assert.Equal(0, fm.Team[-1].Hp);
        Assert.Equal(500, fm.Team[1].Hp);   // the command after the kill is not played
        Assert.True(ui.getUICs(BttleOverCs.NAME).IsVisible());
    }
}
