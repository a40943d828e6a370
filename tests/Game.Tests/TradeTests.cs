using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

// Trade routes with friends, jobs J1–J5, run as the start program runs the game (StartRun).
public class TradeTests
{
    const string FriendTrade = "UIContainer/FriendTradeUI(Clone)";
    const string Knapsack = "UIContainer/TradeKnapsackUI(Clone)";

    // J1: tap the free outer trade point on the map, pick the friend, pick the trade dino and confirm: the route is bound
    // to the friend's free inner trade point and the dino waits to be loaded.
    [Fact] public void J1_open_a_trade_route_with_a_friend() { StartRun.Fresh(typeof(TradeTests), nameof(J1)); }
    static void J1()
    {
        using (var run = new StartRun(WarTests.SeedFriends))
        {
            run.LogIn("alice");
            run.Wait(1f);   // the map shows the open trade points only (WorldCs.GetPark)
            run.Click("build_17");
            Assert.True(run.Until(() => run.Shown(FriendTrade + "/WinDef/ScrollView/UIGrid/FriendItems1(Clone)_0")), "friend trade screen did not open");
            Assert.Equal("Bob", run.Label(FriendTrade + "/WinDef/ScrollView/UIGrid/FriendItems1(Clone)_0/friends_name"));
            Assert.Equal("1", run.Label(FriendTrade + "/WinDef/ScrollView/UIGrid/FriendItems1(Clone)_0/friends_position"));
            Assert.True(run.Sent("refleshEconDragon") > 0 && run.Sent("radomProductPrice") > 0 && run.Sent("showFriend") > 0);
            Assert.False(run.Shown(FriendTrade + "/WinDef/BtnTrade"));
            Assert.False(run.Shown(FriendTrade + "/WinDef/FriendItems1"));
            run.Click(FriendTrade + "/WinDef/ScrollView/UIGrid/FriendItems1(Clone)_0");
            run.Click(FriendTrade + "/WinDef/BtnTrade");
            Assert.True(run.Until(() => run.Shown(Knapsack + "/ScrollView/UIGrid/Item1(Clone)_0")), "trade dinos did not open");
            Assert.False(run.Shown(FriendTrade));
            run.Wait(0.2f);
            Assert.False(run.Shown(Knapsack + "/Item1"));
            run.Click(Knapsack + "/ScrollView/UIGrid/Item1(Clone)_0");
            run.Click(Knapsack + "/child/BtnYes");
            Assert.True(run.Until(() => run.Sent("bindEconLine") == 1 && run.Shown("UIContainer/TradeUI(Clone)")), "route not bound: " + string.Join("\n", run.Errors));
            var bob = run.Server.State.RoleByName("Bob");
            var bind = run.Server.RequestsNamed("bindEconLine").Single();
            Assert.Equal(bob.Ucode, (string)bind.Json["frienducode"]);
            Assert.Equal(1, (int)bob.Inparkings[0]["isbusy"]);
            Assert.Equal(2, CacheManager.SP.worldVo.ecDragonDataMap.Values.Single().dragonstate);
            // (The reward panel that opens by itself meanwhile logs its own errors: not this job's.)
            lock (run.Errors) Assert.DoesNotContain(run.Errors, e => e.Contains("Trade") || e.Contains("Friend") || e.Contains("Knapsack"));
        }
    }

    const string Trade = "UIContainer/TradeUI(Clone)";
    const string Goods = Trade + "/StorageScrollView/StorageUIGrid/StorageGoods1(Clone)_";

    /// <summary>Logs in as Alice, closes the daily sign-in and taps her trade dino on the map.</summary>
    static void TapDino(StartRun run)
    {
        run.LogIn("alice");
        Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/closeBtn"), 10f), "the sign-in window did not open");
        run.Click("RewardUI(Clone)/closeBtn");
        run.Click("dino_2_s");
    }

    // J2: tap the waiting trade dino, pick wood, add a load and send the dino: the server takes the goods from the store,
    // the loading screen closes and the dino, back from walking off, shows its trip's countdown.
    [Fact] public void J2_load_goods_and_send_the_trade_dino() { StartRun.Fresh(typeof(TradeTests), nameof(J2)); }
    static void J2()
    {
        using (var run = new StartRun(s => SeedRoute(s, 2)))
        {
            TapDino(run);
            Assert.True(run.Until(() => run.Shown(Goods + "0")), "loading screen did not open");
            Assert.Equal("Wood", run.Label(Goods + "0/labGoodsName"));
            Assert.Equal("*500", run.Label(Goods + "0/labGoodsNumber"));
            Assert.Equal("/100", run.Label(Trade + "/volumeValue2"));
            run.Click(Goods + "0/btnMy");
            run.Click(Trade + "/BackUp/BtnAdd");
            Assert.True(run.Until(() => run.Label(Trade + "/volumeValue1") == "100"), "no goods loaded");
            Assert.Equal("*400", run.Label(Goods + "0/labGoodsNumber"));
            Assert.Equal("1,100", run.Label(Trade + "/profitValue"));   // 100 × price 10, +10 % for the dino
            run.Click(Trade + "/BackUp/BtnDeparture");
            Assert.True(run.Until(() => run.Shown("dino_2_s/BubbleTime(Clone)")), "no trip countdown: " + string.Join("\n", run.Errors));
            Assert.False(run.Shown(Trade));
            var send = run.Server.RequestsNamed("dragonLoadAndSend").Single().Json;
            Assert.Equal("1", (string)send["productarr"][0]["productcode"]);
            Assert.Equal("100", (string)send["productarr"][0]["productnum"]);
            Assert.Equal("1100", (string)send["gain"]);
            var alice = run.Server.State.RoleByName("Alice");
            Assert.Equal(400, (int)alice.Products[0]["currentvolume"]);
            Assert.Equal(4, (int)alice.EconDragons[0]["dragonstate"]);
            lock (run.Errors) Assert.Empty(run.Errors);
        }
    }

    // J2, an empty load: sending without goods asks for goods (key 10556) and sends nothing.
    [Fact] public void J2_an_empty_dino_is_not_sent() { StartRun.Fresh(typeof(TradeTests), nameof(J2Empty)); }
    static void J2Empty()
    {
        using (var run = new StartRun(s => SeedRoute(s, 2)))
        {
            TapDino(run);
            Assert.True(run.Until(() => run.Shown(Goods + "0")), "loading screen did not open");
            run.Click(Trade + "/BackUp/BtnDeparture");
            Assert.True(run.Until(() => StartScene.Show().Contains("Notice (10556)")), "no notice: " + string.Join("\n", run.Errors));
            Assert.True(run.Shown(Trade));
            Assert.Equal(0, run.Sent("dragonLoadAndSend"));
        }
    }

    // J3: on the loading screen, cancel the route: the server frees Bob's inner trade point and the outer point, the dino
    // leaves the map, and the outer point opens the friend list again.
    [Fact] public void J3_cancel_a_trade_route() { StartRun.Fresh(typeof(TradeTests), nameof(J3)); }
    static void J3()
    {
        using (var run = new StartRun(s => SeedRoute(s, 2)))
        {
            TapDino(run);
            Assert.True(run.Until(() => run.Shown(Trade + "/BackUp/BtnCancel")), "loading screen did not open");
            run.Click(Trade + "/BackUp/BtnCancel");
            Assert.True(run.Until(() => run.Sent("removeEconLine") == 1 && run.Find("dino_2_s") == null), "route not removed: " + string.Join("\n", run.Errors));
            Assert.False(run.Shown(Trade));
            var alice = run.Server.State.RoleByName("Alice"); var bob = run.Server.State.RoleByName("Bob");
            Assert.Equal(0, (int)bob.Inparkings[0]["isbusy"]);
            Assert.Equal(0, (int)alice.Outparkings[0]["isbusy"]);
            Assert.Equal(0, (int)alice.EconDragons[0]["dragonstate"]);
            run.Click("build_17");
            Assert.True(run.Until(() => run.Shown(FriendTrade + "/WinDef/ScrollView/UIGrid/FriendItems1(Clone)_0")), "the free outer point did not open the friend list");
            lock (run.Errors) Assert.Empty(run.Errors);
        }
    }

    /// <summary>Alice and Bob are friends; Alice's trade dino holds a route to Bob's inner trade point in the given state,
    /// and Alice's store holds 500 wood and 300 stone.</summary>
    static void SeedRoute(GameServerStandIn.GameServer s, int state)
    {
        WarTests.SeedFriends(s);
        var a = s.State.RoleByName("Alice"); var b = s.State.RoleByName("Bob");
        var d = a.EconDragons[0]; var op = a.Outparkings[0]; var ip = b.Inparkings[0];
        ip["isbusy"] = 1; ip["econdragonid"] = d["econdragonid"];
        op["isbusy"] = 1; op["econdragonid"] = d["econdragonid"]; op["frienducode"] = b.Ucode;
        d["outparkingid"] = op["outparkingid"]; d["inparkingid"] = ip["inparkingid"]; d["dragonstate"] = state;
        a.Products[0]["currentvolume"] = 500; a.Products[1]["currentvolume"] = 300;
    }

    // J4: tap the trade dino on its trip: the trip screen counts down the time left and names both players; closing it
    // goes back to the map.
    [Fact] public void J4_watch_a_trade_trip() { StartRun.Fresh(typeof(TradeTests), nameof(J4)); }
    static void J4()
    {
        using (var run = new StartRun(s => { SeedRoute(s, 4); var d = s.State.RoleByName("Alice").EconDragons[0]; d["waitsec"] = d["duesec"] = 3600; d["startsec"] = GameServerStandIn.GameState.Now; }))
        {
            TapDino(run);
            const string Route = "UIContainer/TradeRouteUI(Clone)";
            Assert.True(run.Until(() => run.Shown(Route + "/timeLab")), "trip screen did not open: " + string.Join("\n", run.Errors));
            Assert.Matches(@"^(1 : 0 : 0|0 : 59 : \d+)$", run.Label(Route + "/timeLab"));   // an hour, counting down
            Assert.Equal("Bob", run.Label(Route + "/nameFriend"));
            Assert.Equal("Alice", run.Label(Route + "/nameMy"));
            Assert.True(run.Shown("dino_2_s/BubbleTime(Clone)"));
            Assert.False(run.Shown(Trade));
            run.Click(Route + "/dino_close");
            Assert.False(run.Shown(Route));
            lock (run.Errors) Assert.Empty(run.Errors);
        }
    }

    // J5: tap the trade dino whose income waits at Bob's: Bob's home opens with the dino and its money bubble; tapping the
    // dino collects the income: the server pays the gain, the notice tells it and the dino starts home.
    [Fact] public void J5_collect_trade_income_at_the_friends_home() { StartRun.Fresh(typeof(TradeTests), nameof(J5)); }
    static void J5()
    {
        using (var run = new StartRun(s => { SeedRoute(s, 3); s.State.RoleByName("Alice").EconDragons[0]["gain"] = 1100L; }))
        {
            TapDino(run);
            Assert.True(run.Until(() => run.Shown("FriendHomeUI(Clone)") && run.Shown("dino_2_s/BubbleMoney(Clone)")), "Bob's home did not open with the income: " + string.Join("\n", run.Errors));
            Assert.Equal("Bob", run.Label("FriendHomeUI(Clone)/friends_name"));
            run.Click("dino_2_s");
            Assert.True(run.Until(() => run.Sent("dragonCollectCoin") == 1 && StartScene.Show().Contains("Tishi2 (10266): 1100")), "no income: " + string.Join("\n", run.Errors));
            var alice = run.Server.State.RoleByName("Alice");
            Assert.Equal(51100, alice.Gold);
            Assert.Equal(4, (int)alice.EconDragons[0]["dragonstate"]);
            Assert.True(run.Until(() => run.Find("dino_2_s/BubbleMoney(Clone)") == null));
            // (Entering a home logs the trade points' own slot error: see the report.)
            lock (run.Errors) Assert.DoesNotContain(run.Errors, e => e.Contains("Trade") || e.Contains("Bubble") || e.Contains("KeyNotFound"));
        }
    }
}
