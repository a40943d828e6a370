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
            run.Click("ShopUI(Clone)/grid_dino/dino_2/Background");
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
}
