/*
 * Plays army, formation and gear jobs through the game's own UI. Each Fact passes its static
 * scenario to StartRun.Fresh by type and name. The scenario opens a StartRun, seeds and logs in a
 * role with EnterWorld, then clicks object paths and polls with Until, because windows and server
 * replies arrive over several frames. Checks compare three things that must agree: labels on
 * screen, requests the test server recorded, and the Role the server holds, often also the
 * client's CacheManager.SP.userVo copy. The numbers assume a new role's defaults: 5000 gold, one
 * gear named Gear 1 and one battle dino with 1000 HP.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Army, formation and equipment jobs E1–E6, run as the start program runs the game (StartRun).
public class ArmyTests
{
    /// <summary>
    /// Path of the army window as its clone is named under UIContainer; most army checks append a
    /// child path to it.
    /// </summary>
    const string Army = "UIContainer/Army(Clone)";

    /// <summary>
    /// Seeds a role "Alice" (signed in today, level 20, past the guide tasks: every function unlocked by level) and logs
    /// in up to the main screen; returns the role.
    /// </summary>
    public static Role EnterWorld(StartRun run, System.Action<Role> seed = null)
    {
        Role r = StartRun.Account(run.Server, "alice", "Alice");
        r.IsSign = 0; r.Level = 20; r.Tasks[0]["taskcode"] = 0;
        // The seed runs after the defaults above and before LogIn, so whatever it adds is already
        // in the data the client receives at login.
        if (seed != null) seed(r);
        run.LogIn("alice");
        run.CloseNotice();
        // The half-second wait after closing the notice lets the main screen finish before callers
        // click on it.
        run.Wait(0.5f);
        return r;
    }

    static void OpenArmy(StartRun run)
    {
        // Button7 on the main screen's bottom-right bar opens the army. Until polls because the
        // window arrives after a scene change, and the extra half second lets its contents fill
        // in.
        run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/right/Button7");
        Assert.True(run.Until(() => run.Shown(Army)), "army did not open");
        run.Wait(0.5f);
    }

    /// <summary>
    /// Every Fact here has this shape: the body is the static method named beside it, run by
    /// StartRun.Fresh from type and name, so the Fact itself holds no logic.
    /// </summary>
    [Fact] public void E1_open_the_army_shows_the_battle_dino_and_its_gear() { StartRun.Fresh(typeof(ArmyTests), nameof(E1)); }
    static void E1()
    {
        using (var run = new StartRun())
        {
            Role r = EnterWorld(run);
            OpenArmy(run);
            Assert.Equal("Army", EngineHost.LoadedLevelName);
            // Of all getPackage requests, the last one sent with from 2 is taken, and its type
            // must be 2. Last throws if none was sent, which fails the test.
            var pkg = run.Server.RequestsNamed("getPackage").Last(q => (string)q.Json["from"] == "2");
            Assert.Equal("2", (string)pkg.Json["type"]);
            // Battle dino and 1000 HP are the default role's first dino; opening the bag then
            // lists the default gear as item_0.
            Assert.Equal("Battle dino", run.Label(Army + "/dragonName"));
            Assert.Equal("1000", run.Label(Army + "/hpLabel"));
            run.Click(Army + "/bagBtn");
            Assert.True(run.Shown(Army + "/Equip/Scroll View/UIGrid/item_0"));
        }
    }

    [Fact] public void E2_upgrade_a_battle_dino() { StartRun.Fresh(typeof(ArmyTests), nameof(E2)); }
    static void E2()
    {
        using (var run = new StartRun())
        {
            Role r = EnterWorld(run);
            OpenArmy(run);
            // Until waits for the upgrade preview to load; its first figure, 1100, is the HP the
            // dino shows after the upgrade below.
            Assert.True(run.Until(() => run.Label(Army + "/nextLabel") == "1100/110/110/110"));
            Assert.Equal("100", run.Label(Army + "/costLabel"));
            run.Click(Army + "/upgradeBtn");
            Assert.True(run.Until(() => run.Label(Army + "/levelLabel") == "2"));
            Assert.Equal("1100", run.Label(Army + "/hpLabel"));
            // The server-side role pays the 100 shown as cost: 5000 − 100 = 4900. The following
            // Until waits for the client's own copy of the gold to reach the same value.
            Assert.Equal(4900, r.Gold);
            Assert.True(run.Until(() => CacheManager.SP.userVo.Gold == 4900));
        }
    }

    [Fact] public void E3_equip_then_sell_gear() { StartRun.Fresh(typeof(ArmyTests), nameof(E3)); }
    static void E3()
    {
        using (var run = new StartRun())
        {
            // The role already owns Gear 1; the seed adds a second gear made with 2, so the bag
            // shows item_0 and item_1.
            Role r = EnterWorld(run, x => x.Equips.Add(run.Server.State.Equip(x, 2)));
            OpenArmy(run);
            run.Click(Army + "/bagBtn");
            run.Click("UIGrid/item_0");
            Assert.True(run.Shown(Army + "/Equip/RightEqp"));
            Assert.Equal("Gear 1", run.Label("Equip_Info/equip_name"));
            run.Click("Equip_Info/Btn_Equip");
            // Equipping puts Gear 1 in slot epq_1, closes the gear panel and ties the gear to the
            // dino's id. Gear 2 then moves up to item_0, so item_1 disappears.
            Assert.True(run.Until(() => run.Label(Army + "/Dragon/bottomContainer/epq_1/Label") == "Gear 1"));
            Assert.False(run.Shown(Army + "/Equip/RightEqp"));
            Assert.Equal(r.BattleDragons[0]["battledragonid"], r.Equips[0]["battledragonid"]);
            Assert.True(run.Until(() => run.Find("UIGrid/item_1") == null));

            run.Click("UIGrid/item_0");
            Assert.Equal("Gear 2", run.Label("Equip_Info/equip_name"));
            run.Click("Equip_Info/btn_sell");
            Assert.True(run.Until(() => run.Find("UIGrid/item_0") == null));
            // Selling Gear 2 pays 10 gold, 5000 + 10 = 5010, and only the worn Gear 1 is left in
            // the role's list.
            Assert.Equal(5010, r.Gold);
            Assert.Single(r.Equips);
            Assert.True(run.Until(() => CacheManager.SP.userVo.Gold == 5010));
        }
    }

    [Fact] public void E4_unlock_an_equipment_slot() { StartRun.Fresh(typeof(ArmyTests), nameof(E4)); }
    static void E4()
    {
        using (var run = new StartRun())
        {
            Role r = EnterWorld(run);
            OpenArmy(run);
            Assert.True(run.Shown(Army + "/Dragon/bottomContainer/epq_0/Lock"));
            run.Click(Army + "/Dragon/bottomContainer/epq_0");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            // The prompt names the slot to unlock, which the request later sends as slotNum 2 and
            // the role stores as slotnum 2.
            Assert.Equal("解锁第2个装备栏？", run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(run.Until(() => !run.Shown(Army + "/Dragon/bottomContainer/epq_0/Lock")));
            // After the unlock only epq_0 loses its lock while epq_2 stays locked, so one slot
            // opens per unlock.
            Assert.True(run.Shown(Army + "/Dragon/bottomContainer/epq_2/Lock"));
            var q = run.Server.RequestsNamed("unlockSlot").Single();
            Assert.Equal("2", (string)q.Json["slotNum"]);
            Assert.Equal(2, (int)r.BattleDragons[0]["slotnum"]);
            // 190 is 10 below the 200 diamonds a new role has (CityTests' 5-diamond speed-up ends
            // at 195), so the unlock cost 10.
            Assert.Equal(190, r.Diamond);
        }
    }

    [Fact] public void E6_equipment_shop_buy_and_refresh() { StartRun.Fresh(typeof(ArmyTests), nameof(E6)); }
    static void E6()
    {
        const string Shop = "UIContainer/EquipBuy(Clone)";
        using (var run = new StartRun())
        {
            Role r = EnterWorld(run);
            run.Click("build_11");
            Assert.True(run.Until(() => run.Shown(Shop + "/eqpPanel/threePage/item1")), "shop did not open");
            Assert.Equal("equipment", EngineHost.LoadedLevelName);
            // freeTime shows the free refreshes left: 3 for a new role, and 2 after the refresh
            // below.
            Assert.Equal("3", run.Label(Shop + "/freeTime"));
            // A shop entry is split on '|'. Its second field is the equipment code offered, and
            // after buying the entry gains a third field 1 while the first two stay as they were.
            string[] hit = r.ShopHits[0].Split('|');
            run.Click(Shop + "/eqpPanel/threePage/item1");
            Assert.True(run.Until(() => run.Shown("UIContainer/EquipPop(Clone)")));
            run.Click("EquipPop(Clone)/btn_buy");
            Assert.True(run.Until(() => r.Equips.Count == 2));
            Assert.Equal(hit[1], "" + r.Equips[1]["equipcode"]);
            Assert.Equal(hit[0] + "|" + hit[1] + "|1", r.ShopHits[0]);
            // The expected gold comes from the client's equipment table: 5000 minus that code's
            // buy_gold. The money label must show it through the game's own gold formatting.
            int gold = 5000 - (int)CacheManager.equipConfigMap[int.Parse(hit[1])].buy_gold;
            Assert.Equal(gold, r.Gold);
            Assert.True(run.Until(() => run.Label(Shop + "/money") == ConvertGoldLabel.GetConvertedGoldStr(gold)));
            // The stamp marks item1 as bought.
            Assert.True(run.Shown(Shop + "/eqpPanel/threePage/item1/stamp"));

            run.Click("EquipPop(Clone)/btn_Close");
            run.Click(Shop + "/refreshBtn");
            // Opening the shop already sent one refleshequip, so the refresh button's request is
            // the second, with buyType 0 for a free refresh.
            Assert.True(run.Until(() => run.Server.RequestsNamed("refleshequip").Count == 2));
            Assert.Equal("0", (string)run.Server.RequestsNamed("refleshequip")[1].Json["buyType"]);
            Assert.True(run.Until(() => run.Label(Shop + "/freeTime") == "2"));
            Assert.Equal(2, r.EquipRefreshes);
        }
    }

    [Fact] public void E5_place_a_dino_and_make_it_captain() { StartRun.Fresh(typeof(ArmyTests), nameof(E5)); }
    static void E5()
    {
        using (var run = new StartRun())
        {
            // The seed adds a second battle dino that starts outside the formation, which is why
            // the bag count reads 1.
            Role r = EnterWorld(run, x => x.BattleDragons.Add(run.Server.State.BattleDragon(x, 1, 0)));
            var second = r.BattleDragons[1];
            string dino = "dragon" + second["battledragonid"];
            run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/right/Button6");
            Assert.True(run.Until(() => run.Shown("UIContainer/warMessage(Clone)")), "arena did not open");
            run.Click("adjustBtn");
            Assert.True(run.Until(() => run.Shown(dino) && run.Shown("UIContainer/FormationUI(Clone)")), "formation did not open");
            Assert.Equal("1", run.Label("Formation/bagCountLable"));

            // Clicking a dino selects it and shows its name. Clicking Pos2 then places it: the bag
            // count drops to 0, the server stores battleorder 2 and the dino moves onto Pos2's
            // position.
            run.Click(dino);
            Assert.Equal("Battle dino", run.Label("FormationUI(Clone)/chooseName"));
            run.Click("Formation/Pos2");
            Assert.True(run.Until(() => run.Label("Formation/bagCountLable") == "0"));
            Assert.Equal(2, (int)second["battleorder"]);
            Assert.Equal(run.Find("Formation/Pos2").transform.position, run.Find(dino).transform.position);

            // Two more clicks on the placed dino make it captain. The flag moves to it (leader 1)
            // and leaves the first dino (leader 0), whose Captain mark is hidden.
            run.Click(dino);
            run.Click(dino);
            Assert.True(run.Until(() => run.Find(dino) != null && run.Shown(dino + "/Captain")));
            Assert.Equal(1, (int)second["leader"]);
            Assert.Equal(0, (int)r.BattleDragons[0]["leader"]);
            Assert.False(run.Shown("dragon" + r.BattleDragons[0]["battledragonid"] + "/Captain"));

            // RefreshBtn in the formation's top-left area leads to the army window.
            run.Click("FormationUI(Clone)/TopLeftArea/Area/RefreshBtn");
            Assert.True(run.Until(() => run.Shown(Army)), "army did not open");
        }
    }

    // Rule: a dino wears one piece of gear of each type; a second of the same type is not sent to the server.
    [Fact] public void A_second_gear_of_the_same_type_is_refused() { StartRun.Fresh(typeof(ArmyTests), nameof(SameType)); }
    static void SameType()
    {
        using (var run = new StartRun())
        {
            Role r = EnterWorld(run, x =>
            {
                x.Equips.Add(run.Server.State.Equip(x, 1));
                // Index 0 is the gear the role starts with, so that one is worn by the first dino,
                // in both the gear record and the dino's equips list. The gear added here with 1
                // is index 1 and stays in the bag as item_0.
                x.Equips[0]["isbind"] = 1; x.Equips[0]["battledragonid"] = x.BattleDragons[0]["battledragonid"];
                x.BattleDragons[0]["equips"] = new System.Collections.Generic.List<object> { x.Equips[0]["equipid"] };
            });
            OpenArmy(run);
            Assert.Equal("Gear 1", run.Label(Army + "/Dragon/bottomContainer/epq_1/Label"));
            run.Click(Army + "/bagBtn");
            run.Click("UIGrid/item_0");
            Assert.True(run.Shown(Army + "/Equip/RightEqp"));
            run.Click("Equip_Info/Btn_Equip");
            // The panel closes just as after a real equip, but no bindequip request goes out, and
            // the bag gear stays unbound and listed.
            Assert.False(run.Shown(Army + "/Equip/RightEqp"));
            run.Wait(0.5f);
            Assert.Equal(0, run.Sent("bindequip"));
            Assert.Equal(0, (int)r.Equips[1]["isbind"]);
            Assert.True(run.Shown("UIGrid/item_0"));
        }
    }

    // Rule: with no free refresh left the shop asks to pay diamonds (5192) and a confirmed refresh is paid.
    [Fact] public void Refresh_without_free_refreshes_is_paid_after_asking() { StartRun.Fresh(typeof(ArmyTests), nameof(PaidRefresh)); }
    static void PaidRefresh()
    {
        const string Shop = "UIContainer/EquipBuy(Clone)";
        using (var run = new StartRun())
        {
            // With no free refresh left, the shop shows nextTime 10, the diamond price, which the
            // prompt then repeats through language entry 5192.
            Role r = EnterWorld(run, x => x.EquipRefreshes = 0);
            run.Click("build_11");
            Assert.True(run.Until(() => run.Shown(Shop + "/eqpPanel/threePage/item1")), "shop did not open");
            Assert.Equal("10", run.Label(Shop + "/nextTime"));
            run.Click(Shop + "/refreshBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Equal(string.Format(CacheManager.languageConfigMap["5192"].Desc, 10), run.Label("popForForma(Clone)/detail"));
            // The one refleshequip so far is the one sent on opening the shop; the paid one only
            // follows sureBtn, with buyType 1.
            Assert.Equal(1, run.Sent("refleshequip"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(run.Until(() => run.Sent("refleshequip") == 2));
            Assert.Equal("1", (string)run.Server.RequestsNamed("refleshequip")[1].Json["buyType"]);
            // 200 − 10 = 190 on both the server role and the client copy, and the shop's power
            // label shows the diamonds.
            Assert.True(run.Until(() => r.Diamond == 190 && CacheManager.SP.userVo.Diamond == 190));
            Assert.True(run.Until(() => run.Label(Shop + "/power") == "190"));
        }
    }
}
