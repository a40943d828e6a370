using System.Linq;
using UnityEngine;
using Xunit;

// Store jobs H1–H3, run as the start program runs the game (StartRun).
public class StoreJobTests
{
    static void OpenStore(StartRun run)
    {
        PackageTests.EnterWorld(run);
        run.Click("MainUI(Clone)/downBtns/right/Button4");
        Assert.True(run.Until(() => !run.Shown("LoginProgress(Clone)") && run.Shown("ShopUI(Clone)")), "store did not open");
    }

    [Fact] public void H1_buy_two_battle_dinos_for_diamonds() { StartRun.Fresh(typeof(StoreJobTests), nameof(H1)); }
    static void H1()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            OpenStore(run);
            Assert.Equal("500", run.Label("ShopUI(Clone)/money_2_num"));
            run.Click("grid_dino/dino_2/Background");
            Assert.Equal("Battle dino", run.Label("Shop_PopUI(Clone)/item_name"));
            run.Click("Shop_PopUI(Clone)/Btn_Num_Right");
            Assert.Equal("2", run.Label("Shop_PopUI(Clone)/Input/input_num"));
            run.Click("Shop_PopUI(Clone)/Btn_Buy");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            var buy = run.Server.RequestsNamed("buyGoods").Single();
            Assert.Equal("2", (string)buy.Json["id"]);
            Assert.Equal("2", (string)buy.Json["num"]);
            Assert.EndsWith("Battle dino*2", run.Label("popForForma(Clone)/detail"));
            Assert.Equal("400", run.Label("ShopUI(Clone)/money_2_num"));
            Assert.Equal(3, run.Server.State.RoleByName("Rex").BattleDragons.Count);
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
            run.Click("ChargeUI(Clone)/grid_tiem/item_0000/btn_buy");
            // the store stand-in answers unpaid: the game shows the store's message, sends no order and keeps no receipt
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["15135"].Desc, run.Label("popForForma(Clone)/detail"));
            Assert.Equal(0, run.Sent("android_order"));
            Assert.Empty(LocalDataManager.GetAllRechargeRecord());
            Assert.False(run.Shown("ProtocolBack"));
            Assert.Equal(500, run.Server.State.RoleByName("Rex").Diamond);
            Assert.Equal("500", run.Label("ChargeUI(Clone)/label_diamond"));
        }
    }
}
