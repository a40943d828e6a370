using System.Linq;
using UnityEngine;
using Xunit;

// Trade routes with friends, jobs J1–J5, run as the start program runs the game (StartRun).
public class TradeTests
{
    const string FriendTrade = "UIContainer/FriendTradeUI(Clone)";
    const string Knapsack = "UIContainer/TradeKnapsackUI(Clone)";

    // J1 up to the choice of the trade dino: tap the free outer trade point on the map, pick the friend, go on to the
    // trade dinos. (Sending the dino needs the knapsack's prefab structure: ScrollView/UIGrid holding the items.)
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
            Assert.True(run.Until(() => run.Shown(Knapsack + "/scrollView/Item1(Clone)_0")), "trade dinos did not open");
            Assert.False(run.Shown(FriendTrade));
            Assert.Equal(run.Server.State.RoleByName("Bob").Ucode, TraderManager.SP.friend_ucode);
        }
    }
}
