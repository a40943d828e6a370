/*
 * Plays city and building jobs. Each Fact runs a static scenario through StartRun.Fresh, and the
 * scenario hands the StartRun constructor a seed that edits the test server's state for Carl
 * before EnterWorld logs him in. Checks combine what is shown, how many requests of a name were
 * sent, and the building and product records the server then holds. SeedProducing sets a factory's
 * times relative to GameState.Now, so one seed gives either a finished or a running job.
 * Exceptions lets the later tests demand that the game logged no exception along the way.
 */
using System.Linq;
using UnityEngine;
using GameHost;
using Xunit;

// City and building jobs C1–C8, run as the start program runs the game (StartRun).
public class CityTests
{
    internal static void SeedCarl(GameServerStandIn.GameServer s)
    {
        // Only creates Carl's account; the seeds below call this first and then edit his role.
        StartRun.Account(s, "carl", "Carl");
    }

    /// <summary>Logs in as carl and waits for the main screen.</summary>
    internal static void EnterWorld(StartRun run)
    {
        run.LogIn("carl");
        run.Wait(1f);
    }

    [Fact] public void C4_open_a_factory_and_start_production() { StartRun.Fresh(typeof(CityTests), nameof(C4)); }
    static void C4()
    {
        using (var run = new StartRun(SeedCarl))
        {
            EnterWorld(run);
            run.Click("build_2");
            Assert.True(run.Until(() => run.Shown("UIContainer/FactoryUI(Clone)")));
            // Opening the factory sends one showBulid, and the stars show one of three lit.
            Assert.Equal(1, run.Sent("showBulid"));
            Assert.True(run.Shown("FactoryUI(Clone)/Stars/star1"));   // star 1 of 3
            Assert.False(run.Shown("FactoryUI(Clone)/Stars/star2"));
            run.Click("FactoryItem1/BtnProduction");
            // Starting production sends startProduct and also radomProduct, and swaps the factory
            // window for FactoryConfirm. It leaves the server's factory in state 3 with the
            // product code the request carried.
            Assert.True(run.Until(() => run.Sent("startProduct") == 1 && run.Shown("UIContainer/FactoryConfirm(Clone)")));
            Assert.False(run.Shown("UIContainer/FactoryUI(Clone)"));
            var start = run.Server.RequestsNamed("startProduct").Single();
            Assert.Equal(1, run.Sent("radomProduct"));
            var factory = run.Server.State.RoleByName("Carl").Buildings.First(b => (int)b["bulidingcode"] == 2);
            Assert.Equal(3, (int)factory["bulidstate"]);
            Assert.Equal((string)start.Json["productcode"], "" + factory["currentproductid"]);
        }
    }

    [Fact] public void C7_warehouse_shows_its_stock_and_capacity() { StartRun.Fresh(typeof(CityTests), nameof(C7)); }
    static void C7()
    {
        using (var run = new StartRun(s => { SeedCarl(s); s.State.RoleByName("Carl").Products[0]["currentvolume"] = 7; }))
        {
            EnterWorld(run);
            run.Click("build_8");
            Assert.True(run.Shown("UIContainer/StorageUI(Clone)"));
            // labNumber is the capacity of warehouse entry 1 in the client's table; Wood is the
            // first product, shown as X7 from the seeded 7.
            Assert.Equal(CacheManager.warehouseConfigMap[1].Volume.ToString(), run.Label("StorageUI(Clone)/labNumber"));
            Assert.Equal("Wood", run.Label("storageItem1(Clone)_0/labGoodsName"));
            Assert.Equal("X7", run.Label("storageItem1(Clone)_0/labGoodsNumber"));
            run.Click("StorageUI(Clone)/btnClose");
            Assert.False(run.Shown("UIContainer/StorageUI(Clone)"));
        }
    }

    /// <summary>Carl's factory (building code 2) producing goods 3 by rule 1, finished (secondsLeft 0) or still running.</summary>
    internal static void SeedProducing(GameServerStandIn.GameServer s, int secondsLeft)
    {
        SeedCarl(s);
        s.State.RoleByName("Carl").IsSign = 0;   // signed in today: no sign-in window over the town
        var f = s.State.RoleByName("Carl").Buildings.First(b => (int)b["bulidingcode"] == 2);
        f["bulidstate"] = 3; f["currentproductid"] = 3; f["rulecode"] = 1;
        // The job ends at startsec + waitsec = Now + secondsLeft. With 600 it began 100 s ago and
        // waits 700 s, ending 600 s from now; with 0 it ends now, so it is already finished.
        f["startsec"] = GameServerStandIn.GameState.Now - 100; f["waitsec"] = 100 + secondsLeft;
    }

    [Fact] public void C5_speed_up_production_with_diamonds() { StartRun.Fresh(typeof(CityTests), nameof(C5)); }
    static void C5()
    {
        using (var run = new StartRun(s => SeedProducing(s, 600)))
        {
            EnterWorld(run);
            run.Click("build_2");
            Assert.True(run.Until(() => run.Shown("UIContainer/FactoryAccu(Clone)")));
            Assert.Matches("^00:(09:..|10:00)$", run.Label("FactoryAccu(Clone)/timeLabel"));   // the countdown from the 600 s left
            run.Click("FactoryAccu(Clone)/accuBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/FactoryConsumptionUI(Clone)")));
            Assert.EndsWith("5", run.Label("FactoryConsumptionUI(Clone)/labCount"));   // the cost the server asked
            run.Click("FactoryConsumptionUI(Clone)/btnSure");
            Assert.True(run.Until(() => run.Sent("qucickDoBuliding") == 1 && !run.Shown("UIContainer/FactoryAccu(Clone)")));
            // The diamond label falls to 195 after the 5 paid, and the server's role holds the
            // same.
            Assert.True(run.Until(() => run.Label("MainUI(Clone)/tokenLabel") == "195"));
            Assert.Equal(195, run.Server.State.RoleByName("Carl").Diamond);
            Assert.True(run.Until(() => run.Shown("build_2/BubbleGoods(Clone)")));   // goods ready to collect
            Assert.Empty(Exceptions(run));
        }
    }

    [Fact] public void C6_collect_finished_goods() { StartRun.Fresh(typeof(CityTests), nameof(C6)); }
    static void C6()
    {
        using (var run = new StartRun(s => SeedProducing(s, 0)))
        {
            EnterWorld(run);
            run.Click("build_2");
            // A finished job is collected by the click itself: endProduct is sent and ShowInfo
            // lists what came in.
            Assert.True(run.Until(() => run.Sent("endProduct") == 1 && run.Shown("ShowInfo/item(Clone)")));
            Assert.Contains("Fruit *10", run.Label("ShowInfo/item(Clone)/labCont"));
            var role = run.Server.State.RoleByName("Carl");
            Assert.Equal(10, (int)role.Products.Single(p => (int)p["productcode"] == 3)["currentvolume"]);
            // Goods 3 is now stored as 10, and the factory moves from state 3 to 2.
            Assert.Equal(2, (int)role.Buildings.First(b => (int)b["bulidingcode"] == 2)["bulidstate"]);
            Assert.Empty(Exceptions(run));
        }
    }

    [Fact] public void C6_a_full_warehouse_keeps_the_goods_in_the_factory() { StartRun.Fresh(typeof(CityTests), nameof(C6Full)); }
    static void C6Full()
    {
        using (var run = new StartRun(s => { SeedProducing(s, 0); s.State.RoleByName("Carl").Products[2]["currentvolume"] = 95; }))
        {
            EnterWorld(run);
            run.Click("build_2");
            // Opening still sends showBulid; the extra second gives the client time to send
            // endProduct, which must not happen.
            Assert.True(run.Until(() => run.Sent("showBulid") == 1));
            run.Wait(1f);
            Assert.Equal(0, run.Sent("endProduct"));   // 95 + 10 would pass the warehouse's 100
            // Instead, the text StartScene.Show gives for some root object must contain Content
            // (10257).
            Assert.Contains(EngineHost.RootObjects().Select(StartScene.Show), t => t.Contains("Content (10257)"));
        }
    }

    /// <summary>The exceptions the game logged (its own dev messages go through Debug.LogError too).</summary>
    internal static string[] Exceptions(StartRun run) { lock (run.Errors) return run.Errors.Where(e => e.StartsWith("Exception")).ToArray(); }

    [Fact] public void C8_badges_and_a_goods_bubble_tapped_on_the_world() { StartRun.Fresh(typeof(CityTests), nameof(C8)); }
    static void C8()
    {
        using (var run = new StartRun(s =>
        {
            SeedProducing(s, 0);
            // An unread mail (readable 0) gives the mail button's badge a count of 1.
            s.State.RoleByName("Carl").Mails.Add(GameServerStandIn.Commands.O("roleid", 1, "title", "Hi", "text", "hello", "readable", "0", "date", "2026-01-01 00:00:00", "mailid", 7L, "istag", "0"));
        }))
        {
            EnterWorld(run);
            Assert.True(run.Until(() => run.Shown("MailButton/pop")));
            Assert.Equal("1", run.Label("MailButton/pop/Label"));   // one unread mail
            // The finished job puts a goods bubble over the factory and no sleep bubble; tapping
            // the bubble collects just as clicking the building does in C6.
            Assert.True(run.Shown("build_2/BubbleGoods(Clone)"));
            Assert.False(run.Shown("BubbleSleep(Clone)"));
            run.Click("build_2/BubbleGoods(Clone)");
            Assert.True(run.Until(() => run.Sent("endProduct") == 1 && run.Shown("ShowInfo/item(Clone)")));
            Assert.Empty(Exceptions(run));
        }
    }
}
