using GameHost;
using System.Linq;
using UnityEngine;
using Xunit;

// Store jobs H1–H3, run as the start program runs the game (StartRun).
public class StoreJobTests
{
    static void OpenStore(StartRun run)
    {
        PackageTests.EnterWorld(run);
        run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/right/Button4");
        // The store counts as open only once LoginProgress is gone and ShopUI shows, so later
        // clicks land on a settled screen.
        Assert.True(run.Until(() => !run.Shown("LoginProgress(Clone)") && run.Shown("ShopUI(Clone)")), "store did not open");
    }

    [Fact] public void H1_buy_a_typed_number_of_battle_dinos_for_diamonds() { StartRun.Fresh(typeof(StoreJobTests), nameof(H1)); }
    static void H1()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            OpenStore(run);
            // Rex's seeded 500 diamonds show on the store's money_2_num label.
            Assert.Equal("500", run.Label("ShopUI(Clone)/money_2_num"));
            run.Click("grid_dino/dino_2/Background");
            Assert.Equal("Battle dino", run.Label("Shop_PopUI(Clone)/item_name"));
            // The count starts at 1; Right raises it to 2, and the two Lefts below bring it to 0,
            // where Buy's collider is turned off.
            run.Click("Shop_PopUI(Clone)/Btn_Num_Right");
            Assert.Equal("2", run.Label("Shop_PopUI(Clone)/Input/input_num"));
            run.Click("Shop_PopUI(Clone)/Btn_Num_Left");
            run.Click("Shop_PopUI(Clone)/Btn_Num_Left");
            Assert.False(run.Find("Shop_PopUI(Clone)/Btn_Buy").GetComponent<BoxCollider>().enabled);
            // Typing 3 and then 0 leaves the count at 0, so Buy stays disabled; typing 3 again
            // enables it.
            run.Type("Shop_PopUI(Clone)/Input", "3");
            run.Type("Shop_PopUI(Clone)/Input", "0");
            Assert.False(run.Find("Shop_PopUI(Clone)/Btn_Buy").GetComponent<BoxCollider>().enabled);
            run.Type("Shop_PopUI(Clone)/Input", "3");
            Assert.Equal("3", run.Label("Shop_PopUI(Clone)/Input/input_num"));
            run.Click("Shop_PopUI(Clone)/Btn_Buy");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            var buy = run.Server.RequestsNamed("buyGoods").Single();
            Assert.Equal("2", (string)buy.Json["id"]);
            Assert.Equal("3", (string)buy.Json["num"]);
            Assert.EndsWith("Battle dino*3", run.Label("popForForma(Clone)/detail"));
            // Three dinos take 150 diamonds, 50 each: 500 − 150 = 350.
            Assert.Equal("350", run.Label("ShopUI(Clone)/money_2_num"));
            // The server role holds 4 battle dragons afterwards, the 3 bought plus 1 it had
            // before.
            Assert.Equal(4, run.Server.State.RoleByName("Rex").BattleDragons.Count);
        }
    }

    [Fact] public void H2_recharge_runs_up_to_the_stores_unpaid_answer() { StartRun.Fresh(typeof(StoreJobTests), nameof(H2)); }
    static void H2()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            OpenStore(run);
            run.Click("ShopUI(Clone)/PlusButton");
            Assert.True(run.Until(() => run.Shown("ChargeUI(Clone)")));
            Assert.Equal("500", run.Label("ChargeUI(Clone)/label_diamond"));
            // Clicking the charge item's button below is what starts the recharge.
            Assert.False(run.Shown("ChargeUI(Clone)/chargeItem"));
            run.Click("ChargeUI(Clone)/grid_tiem/item_0000/btn_buy");
            // the store stand-in answers unpaid: the game shows the store's message, sends no order and keeps no receipt
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["15135"].Desc, run.Label("popForForma(Clone)/detail"));
            // No android_order, no kept receipt and no ProtocolBack, and the balance stays 500 on
            // both the server and the screen.
            Assert.Equal(0, run.Sent("android_order"));
            Assert.Empty(LocalDataManager.GetAllRechargeRecord());
            Assert.False(run.Shown("ProtocolBack"));
            Assert.Equal(500, run.Server.State.RoleByName("Rex").Diamond);
            Assert.Equal("500", run.Label("ChargeUI(Clone)/label_diamond"));
        }
    }

    /// <summary>
    /// Paths below are relative to this node; H3Owned shows a second group using demo3 instead.
    /// </summary>
    const string Buy = "MedalBuyUI(Clone)/demo2/";   // the buy screen's node, named for the group it shows (A1)

    /// <summary>
    /// Opens the medal screen, then group A1's buy screen, and waits for its GOLD_30D entry.
    /// </summary>
    static void OpenMedals(StartRun run)
    {
        PackageTests.EnterWorld(run);
        run.Click("MainUI(Clone)/TopLeftAnchor/Medals");
        Assert.True(run.Until(() => run.Shown("MedalUI(Clone)")), "medal screen did not open");
        run.Click("MedalUI(Clone)/A1");
        Assert.True(run.Until(() => run.Shown(Buy + "GOLD_30D")), "medal buy screen did not open");
    }

    /// <summary>
    /// These keys take the current locale prefix from GetLocalizeStr, unlike the plain keys used
    /// elsewhere.
    /// </summary>
    static string Lang(string key) { return CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + key].Desc; }

    [Fact] public void H3_buy_a_medal_from_the_main_screens_badges() { StartRun.Fresh(typeof(StoreJobTests), nameof(H3)); }
    static void H3()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            OpenMedals(run);
            Assert.Equal("300", run.Label(Buy + "GOLD_30D/price"));
            Assert.Equal("900", run.Label(Buy + "GOLD_Forever/price"));
            run.Click(Buy + "GOLD_30D/btn");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            // Clicking a price only opens a confirm pop-up; buyVip is sent after sureBtn.
            Assert.Equal(Lang("5208"), run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(run.Until(() => run.Sent("buyVip") > 0 && run.Shown("popForForma(Clone)")));
            // The medal name joins the group and the entry node name with an underscore; 300
            // diamonds are taken, so 500 becomes 200 on the server and in userVo alike.
            Assert.Equal("A1_GOLD_30D", (string)run.Server.RequestsNamed("buyVip").Single().Json["medal"]);
            Assert.Equal(Lang("5397"), run.Label("popForForma(Clone)/detail"));
            Assert.Equal(200, run.Server.State.RoleByName("Rex").Diamond);
            Assert.Equal(200, CacheManager.SP.userVo.Diamond);
            run.Click("popForForma(Clone)/sureBtn");
            run.Click("MedalBuyUI(Clone)/Close");
            // Back on the medal list only A1 is marked owned.
            Assert.True(run.Until(() => run.Shown("MedalUI(Clone)/A1/owned")));
            Assert.False(run.Shown("MedalUI(Clone)/A2/owned"));
            run.Click("MedalUI(Clone)/close");
            // the main screen's A1 badge shows gold (image 1 of 4)
            Assert.True(run.Until(() => run.Shown("MainUI(Clone)/TopLeftAnchor/Medals/M/1")));
            Assert.False(run.Shown("MainUI(Clone)/TopLeftAnchor/Medals/E/1"));
        }
    }

    [Fact] public void H3_too_few_diamonds_sends_no_purchase() { StartRun.Fresh(typeof(StoreJobTests), nameof(H3Lack)); }
    static void H3Lack()
    {
        // Seeds Rex and then lowers the diamonds to 250, below GOLD_30D's 300 price.
        using (var run = new StartRun(s => { PackageTests.SeedRex(s); s.State.RoleByName("Rex").Diamond = 250; }))
        {
            OpenMedals(run);
            run.Click(Buy + "GOLD_30D/btn");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            // The pop-up shows the shortage text, and its button sends nothing, so the balance
            // stays 250.
            Assert.Equal(Lang("5367"), run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.Equal(0, run.Sent("buyVip"));
            Assert.Equal(250, run.Server.State.RoleByName("Rex").Diamond);
        }
    }

    [Fact] public void H3_an_owned_forever_gold_medal_locks_its_group() { StartRun.Fresh(typeof(StoreJobTests), nameof(H3Owned)); }
    static void H3Owned()
    {
        using (var run = new StartRun(s =>
        {
            PackageTests.SeedRex(s);
            // Gives Rex's server record an A1_GOLD_Forever medal priced 900 before the game
            // starts.
            s.State.RoleByName("Rex").Medals.Add(GameServerStandIn.Commands.O("duesec", 0, "price", 900, "state", 1, "medal", "A1_GOLD_Forever", "startsec", 0));
        }))
        {
            OpenMedals(run);
            // With that medal held, A1's other buttons have their colliders off and the forever
            // button shows sprite HY_01_004; a Tap on the disabled button returns false and opens
            // no pop-up.
            Assert.False(run.Find(Buy + "COPPER_30D/btn").GetComponent<BoxCollider>().enabled);
            Assert.Equal("HY_01_004", run.Find(Buy + "GOLD_Forever/btn/Background").GetComponent<UISprite>().spriteName);
            Assert.False(StartScene.Tap(run.Find(Buy + "COPPER_30D/btn")));
            Assert.False(run.Shown("popForForma(Clone)"));
            // the next group's buy screen, on the same node, can be bought from
            run.Click("MedalBuyUI(Clone)/Close");
            run.Click("MedalUI(Clone)/A2");
            Assert.True(run.Until(() => run.Shown("MedalBuyUI(Clone)/demo3/COPPER_30D")));
            Assert.True(run.Find("MedalBuyUI(Clone)/demo3/COPPER_30D/btn").GetComponent<BoxCollider>().enabled);
        }
    }
}
