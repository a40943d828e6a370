using System.Linq;
using UnityEngine;
using Xunit;

// Trade routes with friends, jobs J1–J5, run as the start program runs the game (StartRun).
public class TradeTests
{
    [Fact] public void Explore() { StartRun.Fresh(typeof(TradeTests), nameof(ExploreBody)); }
    static void ExploreBody()
    {
        using (var run = new StartRun(WarTests.SeedFriends))
        {
            WarTests.LogIn(run);
            run.Wait(2f);
            var seen = new System.Collections.Generic.HashSet<string>();
            Application.logMessageReceived += (t, st, ty) => { if (ty == LogType.Exception && seen.Add(t + st)) System.IO.File.AppendAllText("/tmp/jk-exc.txt", t + "\n" + st + "\n----\n"); };
            run.Click("build_17");
            run.Wait(2f);
            run.Click("FriendTradeUI(Clone)/defScrollView/defFriendItem(Clone)_0");
            run.Click("FriendTradeUI(Clone)/btnTrade");
            run.Wait(1f);
            System.IO.File.WriteAllText("/tmp/jk-show.txt", GameHost.StartScene.Screen() + "\n" + GameHost.StartScene.Show(GameObject.Find("GameApp/UIContainer")));
        }
    }
}
