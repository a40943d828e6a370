using System.Linq;
using UnityEngine;
using Xunit;

// Package jobs G1–G7, run as the start program runs the game (StartRun).
public class PackageTests
{
    // A person with an account "rex" (password "secret1") and a role "Rex" on the server.
    public static void SeedRex(GameServerStandIn.GameServer s)
    {
        // StartRun.Account returns the role, whose Gold and Diamond are then overwritten so later
        // asserts can count from known totals, e.g. 5000 gold becomes 5010 after a sale worth 10.
        var r = StartRun.Account(s, "rex", "Rex");
        r.Gold = 5000; r.Diamond = 500;
    }

    /// <summary>Logs in as rex and waits for the main screen.</summary>
    public static void EnterWorld(StartRun run)
    {
        // The hook is added only when the GAME_STACK environment variable exists, whatever its
        // value. It then prints exception stack traces from Unity's log, each line indented with "
        // @ ". Each call adds one more handler, so entering the world twice in one process prints
        // every trace twice.
        if (System.Environment.GetEnvironmentVariable("GAME_STACK") != null)
            Application.logMessageReceived += (t, st, ty) => { if (ty == LogType.Exception) System.Console.WriteLine("  @ " + st.Replace("\n", "\n  @ ")); };
        run.LogIn("rex");
        run.Wait(1f);
        // A reward window may cover the world after login; it is closed only when it is shown, so
        // later taps reach the main screen.
        if (run.Shown("RewardUI(Clone)")) run.Click("RewardUI(Clone)/closeBtn");
    }

    /// <summary>Taps the main base (building type 7) and waits for the package screen.</summary>
    public static void OpenPackage(StartRun run)
    {
        EnterWorld(run);
        run.Click("build_7");
        // Both conditions are needed: the package screen must be shown and the login progress
        // overlay gone before clicks start. The message is what the assert reports when the wait
        // fails.
        Assert.True(run.Until(() => run.Shown(Pkg) && !run.Shown("LoginProgress(Clone)")), "package did not open");
        run.Wait(0.3f);
    }

    /// <summary>
    /// Root path of the package screen; Center is its centre window, and the two prefix every
    /// package click and label lookup below.
    /// </summary>
    public const string Pkg = "UIContainer/PackageCs_New(Clone)";
    const string Center = Pkg + "/Windows/Center/";

    /// <summary>
    /// The [Fact] passes only its class and the name of the static body; nameof keeps that string
    /// in step if the body is renamed.
    /// </summary>
    [Fact] public void G1_open_the_package_and_browse_tabs() { StartRun.Fresh(typeof(PackageTests), nameof(G1)); }
    static void G1()
    {
        using (var run = new StartRun(SeedRex))
        {
            OpenPackage(run);
            // From all recorded getPackage requests, those whose from field is 2 or 95 are
            // dropped. The last three that remain must be 92, 94, 91 in that order, so opening the
            // screen is checked by the order of loads it sends, not by their count.
            Assert.Equal(new[] { "92", "94", "91" }, run.Server.RequestsNamed("getPackage").Select(r => (string)r.Json["from"]).Where(f => f != "2" && f != "95").TakeLast(3).ToArray());
            Assert.Equal("package", EngineHost.LoadedLevelName);
            // The gold label shows the 5000 seeded by SeedRex with a thousands separator.
            Assert.Equal("5,000", run.Label(Pkg + "/label_Gold"));
            Assert.Equal("Trade dino", run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>().objName);
            // Switching to the equip tab must mark it selected and refill the first grid slot with
            // an EquipVo in place of the dino shown on the default tab.
            run.Click(Center + "Btn_Tabs/Btn_Tabs_Equip");
            run.Wait(0.2f);
            Assert.True(run.Shown(Center + "Btn_Tabs/Btn_Tabs_Equip/Selected"));
            Assert.IsType<EquipVo>(run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>().Data);
            Assert.Equal("Label desc (15119):", run.Label(Pkg + "/label_desc"));
            run.Click(Center + "Btn_Close");
            // Closing must bring back both the main UI and the World2DScene level, since the
            // package screen runs in its own level ("package").
            Assert.True(run.Until(() => run.Shown("MainUI(Clone)") && EngineHost.LoadedLevelName == "World2DScene"));
        }
    }

    // Rex with a battle dino kept in the package (not in the formation).
    static void SeedSpareDino(GameServerStandIn.GameServer s)
    {
        // Adds a second battle dragon, so G2 can read it at index 1 and sell it while the first
        // one remains.
        SeedRex(s);
        var r = s.State.RoleByName("Rex");
        r.BattleDragons.Add(s.State.BattleDragon(r, 1, 0));
    }

    [Fact] public void G2_sell_a_battle_dino() { StartRun.Fresh(typeof(PackageTests), nameof(G2)); }
    static void G2()
    {
        using (var run = new StartRun(SeedSpareDino))
        {
            OpenPackage(run);
            // The spare is captured from server state before selling, because the sale removes it
            // from the list.
            var spare = run.Server.State.RoleByName("Rex").BattleDragons[1];
            Assert.IsType<BattledragonVo>(run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>().Data);
            run.Click(Pkg + "/grid/item_00000");
            Assert.True(run.Until(() => run.Shown("PackagePopDino_BattleCs_New(Clone)")));
            run.Click("PackagePopDino_BattleCs_New(Clone)/btn_Sell");
            Assert.True(run.Until(() => run.Shown("PackagePopSellConfirmCs(Clone)")));
            run.Click("PackagePopSellConfirmCs(Clone)/btn_ok");
            Assert.True(run.Until(() => run.Shown("PackageInfoDialogCs(Clone)")));
            // Exactly one destoryDragon request must go out, naming the spare's battledragonid
            // with type 2.
            var sell = run.Server.RequestsNamed("destoryDragon").Single();
            Assert.Equal("" + spare["battledragonid"], (string)sell.Json["dragonid"]);
            Assert.Equal("2", (string)sell.Json["type"]);
            Assert.Equal("Sb pop info (15044)CSb pop info (15045): 100", run.Label("PackageInfoDialogCs(Clone)/label_info"));
            // After the sale one battle dragon remains and DNA slot 0 rises by exactly 100. The
            // first grid slot then holds an EcondragonVo instead of the sold dino.
            Assert.Single(run.Server.State.RoleByName("Rex").BattleDragons);
            Assert.Equal(2000 + 100, run.Server.State.RoleByName("Rex").Dna[0]);   // the 100 DNA of its quality (C) promised
            Assert.IsType<EcondragonVo>(run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>().Data);
        }
    }

    [Fact] public void G4_sell_one_piece_of_gear() { StartRun.Fresh(typeof(PackageTests), nameof(G4)); }
    static void G4()
    {
        using (var run = new StartRun(SeedRex))
        {
            OpenPackage(run);
            // Equip tab first, then the first slot, whose pop-up offers the sell button.
            run.Click(Center + "Btn_Tabs/Btn_Tabs_Equip");
            run.Wait(0.2f);
            run.Click(Pkg + "/grid/item_00000");
            Assert.True(run.Until(() => run.Shown("PackagePopEquipmentCs(Clone)")));
            run.Click("PackagePopEquipmentCs(Clone)/btn_sell");
            Assert.True(run.Until(() => run.Shown("PackageInfoDialogCs(Clone)")));
            // A single tap sells one piece: exactly one saleequip request is sent and the pop-up
            // closes behind the result dialog.
            Assert.Single(run.Server.RequestsNamed("saleequip"));
            Assert.Equal("Sb pop info (15043): 10", run.Label("PackageInfoDialogCs(Clone)/label_info"));
            Assert.False(run.Shown("PackagePopEquipmentCs(Clone)"));
            Assert.Empty(run.Server.State.RoleByName("Rex").Equips);
            // Gold is read from the client's cached userVo, so the reply must have updated it:
            // 5000 plus the 10 shown in the dialog gives 5010.
            Assert.Equal(5010, CacheManager.SP.userVo.Gold);
            // With the server's Equips list empty, the first slot reports State false.
            Assert.False(run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>().State);   // the slot is empty again
        }
    }

    // Rex with a C and a B piece of gear.
    static void SeedGear(GameServerStandIn.GameServer s)
    {
        SeedRex(s);
        var r = s.State.RoleByName("Rex");
        // Adds one piece of equipcode 4 on top of what SeedRex gives, so G4All has two pieces to
        // choose between.
        r.Equips.Add(s.State.Equip(r, 4));
    }

    [Fact] public void G4_sell_all_gear_of_the_ticked_qualities_only() { StartRun.Fresh(typeof(PackageTests), nameof(G4All)); }
    static void G4All()
    {
        using (var run = new StartRun(SeedGear))
        {
            OpenPackage(run);
            var r = run.Server.State.RoleByName("Rex");
            run.Click(Center + "Btn_Tabs/Btn_Tabs_Equip");
            run.Click(Center + "Btn_One_Sell");
            Assert.True(run.Shown(Center + "dialog_select_quality"));
            // Clicking 2_Checked toggles that quality off; the next line proves its Check mark is
            // hidden before the sale is confirmed.
            run.Click(Center + "dialog_select_quality/2_Checked");   // B unticked: only C is sold
            Assert.False(run.Shown(Center + "dialog_select_quality/2_Checked/Check"));
            run.Click(Center + "dialog_select_quality/Btn_One_Sell_OK");
            Assert.True(run.Until(() => run.Shown("PackageInfoDialogCs(Clone)")));
            // One piece survives, and it is the equipcode 4 piece SeedGear added. The dialog and
            // gold show only 10 earned, so exactly one piece was sold.
            Assert.Equal("" + r.Equips.Count, "1");
            Assert.Equal(4, (int)r.Equips[0]["equipcode"]);
            Assert.Equal("Sb pop info (15043): 10", run.Label("PackageInfoDialogCs(Clone)/label_info"));
            Assert.Equal(5010, CacheManager.SP.userVo.Gold);
        }
    }

    // Rex with two energy packs (propConfig 12: energy + 5) and 20 energy.
    static void SeedEnergyPacks(GameServerStandIn.GameServer s)
    {
        SeedRex(s);
        var r = s.State.RoleByName("Rex");
        // Adds a prop of config 12 with amount 2 and sets Explore to 20, so one use should give 25
        // and leave one pack.
        r.Props.Add(s.State.Prop(r, 12, 2));
        r.Explore = 20;
    }

    /// <summary>
    /// Shared by G5 and G6: opens the other tab, checks that the first slot is the energy pack,
    /// taps it and waits for its pop-up. It returns the client's PropVo so callers can watch its
    /// num change after the server replies.
    /// </summary>
    static PropVo OpenOtherTabItem(StartRun run)
    {
        OpenPackage(run);
        run.Click(Center + "Btn_Tabs/Btn_Tabs_Other");
        run.Wait(0.2f);
        var item = run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>();
        Assert.Equal("Energy pack", ((PropVo)item.Data).Config.name);
        run.Click(Pkg + "/grid/item_00000");
        Assert.True(run.Until(() => run.Shown("PackagePopPropOtherCs(Clone)")));
        return (PropVo)item.Data;
    }

    [Fact] public void G5_use_an_energy_pack() { StartRun.Fresh(typeof(PackageTests), nameof(G5)); }
    static void G5()
    {
        using (var run = new StartRun(SeedEnergyPacks))
        {
            var pack = OpenOtherTabItem(run);
            run.Click("PackagePopPropOtherCs(Clone)/btn_Use");
            Assert.True(run.Until(() => run.Shown("PackageInfoDialogCs(Clone)")));
            var use = run.Server.RequestsNamed("useProp").Single();
            // The request must name the same PropVo id the client showed.
            Assert.Equal("" + pack.id, (string)use.Json["propid"]);
            Assert.Equal("Message (15061)Message (15095) + 5", run.Label("PackageInfoDialogCs(Clone)/label_info"));
            // Explore goes from 20 to 25 on the server and the client's pack count drops from 2 to
            // 1, so exactly one unit was used.
            Assert.Equal(25, run.Server.State.RoleByName("Rex").Explore);
            Assert.Equal(1, pack.num);
            Assert.False(run.Shown("PackagePopPropOtherCs(Clone)"));
        }
    }

    [Fact] public void G6_sell_an_item() { StartRun.Fresh(typeof(PackageTests), nameof(G6)); }
    static void G6()
    {
        using (var run = new StartRun(SeedEnergyPacks))
        {
            var pack = OpenOtherTabItem(run);
            run.Click("PackagePopPropOtherCs(Clone)/btn_Sell");
            Assert.True(run.Until(() => run.Shown("PackageInfoDialogCs(Clone)")));
            // This pop-up sells a single unit: count 1 is sent, gold goes from 5000 to 5010 on
            // both server and client cache, and the pack count drops from 2 to 1.
            Assert.Equal("1", (string)run.Server.RequestsNamed("sellProp").Single().Json["count"]);
            Assert.Equal("Sb pop info (15043): 10", run.Label("PackageInfoDialogCs(Clone)/label_info"));
            Assert.Equal(5010, run.Server.State.RoleByName("Rex").Gold);
            Assert.Equal(5010, CacheManager.SP.userVo.Gold);
            Assert.Equal(1, pack.num);
        }
    }

    [Fact] public void G7_combine_handbook_pieces() { StartRun.Fresh(typeof(PackageTests), nameof(G7)); }
    static void G7()
    {
        // three pieces of material 1 make handbook 20 (propConfig Material1 "1,3")
        using (var run = new StartRun(s => { SeedRex(s); s.State.RoleByName("Rex").Props[0]["count"] = 3; }))
        {
            OpenPackage(run);
            var r = run.Server.State.RoleByName("Rex");
            // The seed above set Props[0] count to 3, which is what the handbook tab lists in its
            // first slot.
            run.Click(Center + "Btn_Tabs/Btn_Tabs_Handbook");
            run.Wait(0.2f);
            run.Click(Pkg + "/grid/item_00000");
            Assert.True(run.Until(() => run.Shown("PackageHandbookCs(Clone)")));
            Assert.Equal("Handbook A", run.Label("PackageHandbookCs(Clone)/label_Handbook_Name"));
            // The material label shows the 3 pieces the seed put on Props[0].
            Assert.Equal("* 3", run.Label("PackageHandbookCs(Clone)/label_Material_Num"));
            run.Click("PackageHandbookCs(Clone)/btn_Combine");
            Assert.True(run.Until(() => run.Shown("PackageInfoDialogCs(Clone)")));
            // Combining consumes all three pieces: a single prop is left, with propcode 20. The
            // first handbook slot then shows it by name.
            Assert.Equal((string)r.Props.Count.ToString(), "1");
            Assert.Equal(20, (int)r.Props[0]["propcode"]);
            Assert.Equal("Message (15061)Handbook A * 1", run.Label("PackageInfoDialogCs(Clone)/label_info"));
            Assert.False(run.Shown("PackageHandbookCs(Clone)"));
            Assert.Equal("Handbook A", ((PropVo)run.Find(Pkg + "/grid/item_00000").GetComponent<PageItemCs>().Data).Config.name);
        }
    }
}
