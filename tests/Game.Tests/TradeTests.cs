using System.Linq;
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
            WarTests.LogIn(run);
            run.Click("build_17");
            Assert.True(run.Until(() => run.Shown(FriendTrade + "/defScrollView/defFriendItem(Clone)_0")), "friend trade screen did not open");
            Assert.Equal("Bob", run.Label(FriendTrade + "/defScrollView/defFriendItem(Clone)_0/friends_name"));
            Assert.Equal("1", run.Label(FriendTrade + "/defScrollView/defFriendItem(Clone)_0/friends_position"));
            Assert.True(run.Sent("refleshEconDragon") > 0 && run.Sent("radomProductPrice") > 0 && run.Sent("showFriend") > 0);
            Assert.False(run.Shown(FriendTrade + "/btnTrade"));
            run.Click(FriendTrade + "/defScrollView/defFriendItem(Clone)_0");
            run.Click(FriendTrade + "/btnTrade");
            Assert.True(run.Until(() => run.Shown(Knapsack + "/ScrollView/UIGrid/Item1(Clone)_0")), "trade dinos did not open");
            Assert.False(run.Shown(FriendTrade));
            run.Wait(0.2f);
            run.Click(Knapsack + "/ScrollView/UIGrid/Item1(Clone)_0");
            run.Click(Knapsack + "/child/btnSure");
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
        a.Products.Add(GameServerStandIn.Commands.O("productid", 1, "productcode", 1, "currentvolume", 500));
        a.Products.Add(GameServerStandIn.Commands.O("productid", 2, "productcode", 2, "currentvolume", 300));
    }

    [Fact] public void Explore() { StartRun.Fresh(typeof(TradeTests), nameof(ExploreBody)); }
    static void ExploreBody()
    {
        using (var run = new StartRun(s => SeedRoute(s, 2)))
        {
            try { WarTests.LogIn(run); } finally { System.IO.File.WriteAllText("/tmp/j2-err.txt", string.Join("\n", run.Errors)); }
            run.Until(() => run.Shown("RewardUI(Clone)/closeBtn"), 10f);
            run.Click("RewardUI(Clone)/closeBtn");
            run.Click("dino_2_s");
            run.Until(() => run.Shown("UIContainer/TradeUI(Clone)"), 5f);
            run.Wait(0.5f);
            run.Click("TradeUI(Clone)/StorageScrollView/StorageUIGrid/StorageGoods1(Clone)_0/btnMy");
            run.Click("TradeUI(Clone)/BackUp/BtnAdd");
            run.Wait(0.3f);
            System.IO.File.WriteAllText("/tmp/j2-scene0.txt", GameHost.StartScene.Show() + "\nERR:\n" + string.Join("\n", run.Errors));
            run.Click("TradeUI(Clone)/BackUp/BtnDeparture");
            run.Wait(12f);
            System.IO.File.WriteAllText("/tmp/j2-scene.txt", GameHost.StartScene.Show() + "\nERR:\n" + string.Join("\n", run.Errors));
        }
    }
}
