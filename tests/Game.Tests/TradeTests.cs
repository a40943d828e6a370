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
}
