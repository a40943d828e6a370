using System.Linq;
using UnityEngine;
using Xunit;

// City and building jobs C1–C8, run as the start program runs the game (StartRun).
public class CityTests
{
    const string Login = "UIContainer/Login_UI(Clone)";

    internal static void SeedCarl(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.Register("carl", md5, "carl@example.com", "device-carl");
        s.State.CreateRole(a.UserId, "Carl", 1);
    }

    /// <summary>Logs in as carl and waits for the main screen.</summary>
    internal static void EnterWorld(StartRun run)
    {
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "carl");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not open");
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
            Assert.Equal(1, run.Sent("showBulid"));
            Assert.True(run.Shown("FactoryUI(Clone)/Stars/star1"));   // star 1 of 3
            Assert.False(run.Shown("FactoryUI(Clone)/Stars/star2"));
            run.Click("FactoryItem1/btnProduction");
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
        using (var run = new StartRun(s => { SeedCarl(s); s.State.RoleByName("Carl").Products.Add(GameServerStandIn.Commands.O("productid", 1, "productcode", 1, "currentvolume", 7)); }))
        {
            EnterWorld(run);
            run.Click("build_8");
            Assert.True(run.Shown("UIContainer/StorageUI(Clone)"));
            Assert.Equal(CacheManager.warehouseConfigMap[1].Volume.ToString(), run.Label("StorageUI(Clone)/labNumber"));
            Assert.Equal("Wood", run.Label("storageItem1(Clone)_0/labGoodsName"));
            Assert.Equal("X7", run.Label("storageItem1(Clone)_0/labGoodsNumber"));
            run.Click("StorageUI(Clone)/btnClose");
            Assert.False(run.Shown("UIContainer/StorageUI(Clone)"));
        }
    }
}
