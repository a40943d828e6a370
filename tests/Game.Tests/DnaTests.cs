/*
 * Drives the DNA lab screens through StartRun. Each [Fact] hands StartRun.Fresh its class and the
 * name of a static body. Each body opens a StartRun in a using block, enters the world through
 * ArmyTests.EnterWorld with a seeded eight-slot Dna array, then calls OpenLab before clicking tabs
 * and buttons by object path. Checks compare on-screen labels with the Role's fields, so every
 * amount is verified both on the UI and on the server's role. The labels count the other way from
 * the array: dnaN shows Dna[4 − N], so dna4 is slot 0 and dna1 is slot 3.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// DNA lab jobs F1–F4, run as the start program runs the game (StartRun).
public class DnaTests
{
    /// <summary>
    /// Root path of the lab; most paths in this class are built on it. Popup paths such as
    /// "tipPop/green" are not built on it and stand on their own.
    /// </summary>
    const string Book = "UIContainer/DNABook(Clone)";

    /// <summary>
    /// Callers must already be on the main screen. This clicks the DNA button there, then polls
    /// until the book is shown; the assertion message names the failure if it never opens. The 0.3
    /// s wait comes before any caller clicks a tab.
    /// </summary>
    static void OpenLab(StartRun run)
    {
        run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/down/DNABtn");
        Assert.True(run.Until(() => run.Shown(Book)), "DNA lab did not open");
        run.Wait(0.3f);
    }

    [Fact] public void F1_open_the_dna_lab() { StartRun.Fresh(typeof(DnaTests), nameof(F1)); }
    static void F1()
    {
        using (var run = new StartRun())
        {
            // Slot 0 (2000) and slot 3 (7) are seeded with distinct values so each can be found on
            // its own label.
            ArmyTests.EnterWorld(run, r => r.Dna = new[] { 2000, 500, 100, 7, 0, 0, 0, 0 });
            OpenLab(run);
            Assert.Equal("DNA", EngineHost.LoadedLevelName);
            // Exactly two getDnaandbookData requests are expected by the time the lab is open, so
            // a change in how often the lab fetches its data fails here.
            Assert.Equal(2, run.Sent("getDnaandbookData"));
            run.Click(Book + "/tabs/collect");
            // Amounts above 999 carry a thousands separator, so 2000 reads "2,000".
            Assert.Equal("2,000", run.Label(Book + "/DnaCollectCs/dna/dna4"));
            Assert.Equal("7", run.Label(Book + "/DnaCollectCs/dna/dna1"));
            // Nothing has been charged yet, so the first bottle is hidden.
            Assert.False(run.Shown(Book + "/DnaCollectCs/bottles/bottle1"));
        }
    }

    [Fact] public void F4_charge_collect_and_convert_dna() { StartRun.Fresh(typeof(DnaTests), nameof(F4)); }
    static void F4()
    {
        using (var run = new StartRun())
        {
            Role r = ArmyTests.EnterWorld(run, x => x.Dna = new[] { 2000, 500, 100, 10, 0, 0, 0, 0 });
            OpenLab(run);
            run.Click(Book + "/tabs/collect");
            // Charging costs gold: the role's gold and the money label drop to 4950. The wait is
            // on bottle12 so that the whole row is shown before bottle1's "50" is read.
            run.Click(Book + "/DnaCollectCs/chargeBtn");
            Assert.True(run.Until(() => run.Shown(Book + "/DnaCollectCs/bottles/bottle12")));
            Assert.Equal("50", run.Label(Book + "/DnaCollectCs/bottles/bottle1/num"));
            Assert.Equal(4950, r.Gold);
            Assert.Equal("4,950", run.Label(Book + "/DnaCollectCs/money"));

            // Collecting empties the bottles into the Dna slots: slot 0 goes 2000 → 2200 (the 200
            // shown as green), slot 1 goes 500 → 600, slot 2 goes 100 → 164 (the 64 shown as
            // purle), and slot 3 stays at 10.
            run.Click(Book + "/DnaCollectCs/collectBtn");
            Assert.True(run.Until(() => run.Shown(Book + "/DnaCollectCs/tipPop")));
            Assert.Equal("200", run.Label("tipPop/green"));
            Assert.Equal("64", run.Label("tipPop/purle"));
            Assert.Equal("2,200", run.Label(Book + "/DnaCollectCs/dna/dna4"));
            Assert.False(run.Shown(Book + "/DnaCollectCs/bottles/bottle1"));
            Assert.Equal(new[] { 2200, 600, 164, 10, 0, 0, 0, 0 }, r.Dna);
            // Closing the tip hides it again, and the tab clicks that follow run with it closed.
            run.Click("tipPop/close");
            Assert.False(run.Shown(Book + "/DnaCollectCs/tipPop"));

            run.Click(Book + "/tabs/convert");
            // convert1 turns 1000 of slot 0 into 100 of slot 1: 2200 → 1200 and 600 → 700. These
            // show as "+100" and on labels dna4 and dna3.
            run.Click(Book + "/DnaTransformCs/convert1");
            Assert.True(run.Until(() => run.Shown(Book + "/DnaTransformCs/resultPanel")));
            Assert.Equal("+100", run.Label(Book + "/DnaTransformCs/resultPanel/resultLabel"));
            Assert.Equal("1,200", run.Label(Book + "/DnaTransformCs/dna/dna4"));
            Assert.Equal("700", run.Label(Book + "/DnaTransformCs/dna/dna3"));
            Assert.Equal(new[] { 1200, 700, 164, 10, 0, 0, 0, 0 }, r.Dna);

            // a fill with diamonds counts down today's fills; once the server has none left it refuses (10086)
            run.Click(Book + "/tabs/collect");
            // A diamond fill drops FillsToday from 10 to 9. The confirm popup's detail puts that 9
            // between two text entries.
            run.Click(Book + "/DnaCollectCs/fillinBtn");
            Assert.True(run.Until(() => run.Shown(Book + "/DnaCollectCs/bottles/bottle12")));
            Assert.Equal(9, r.FillsToday);
            Assert.Equal("Single pop (5250) 9 Single pop (5251)", run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            r.FillsToday = 0;   // used up elsewhere
            // Diamonds are noted here so the refused fill can be shown to cost nothing.
            int diamonds = r.Diamond;
            run.Click(Book + "/DnaCollectCs/fillinBtn");
            // The wait is on the second fillin request and the popup together, so the label read
            // next is the refusal and not the earlier confirm.
            Assert.True(run.Until(() => run.Sent("fillin") == 2 && run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Equal("Tip (5245)", run.Label("popForForma(Clone)/detail"));
            Assert.Equal(diamonds, r.Diamond);
        }
    }

    [Fact] public void F2_hatch_a_dinosaur() { StartRun.Fresh(typeof(DnaTests), nameof(F2)); }
    static void F2()
    {
        const string Sub = Book + "/DnaDinosSubCs";
        using (var run = new StartRun())
        {
            // Slot 4 holds 30 here. The hatch below uses all of it along with 70 of slot 0.
            Role r = ArmyTests.EnterWorld(run, x => x.Dna = new[] { 2000, 500, 100, 10, 30, 0, 0, 0 });
            OpenLab(run);
            run.Click(Book + "/DnaDinosCs/cat1");
            // cat1 opens the first category's dino list; the wait is for its first grid item to be
            // built.
            Assert.True(run.Until(() => run.Shown(Sub + "/CenterAnchor/ScrollPanel/UIGrid/DnaDinosSubItemCs(Clone)_0")));
            Assert.Equal("Dino book", run.Label("DnaDinosSubItemCs(Clone)_0/FirstPage/NameLabel"));
            Assert.Equal("4/4", run.Label(Sub + "/dinoNumLabel"));
            run.Click(Sub + "/CenterAnchor/ScrollPanel/UIGrid/DnaDinosSubItemCs(Clone)_0");
            // do1 opens the hatch popup for the selected item.
            run.Click(Sub + "/btns/do1");
            Assert.True(run.Until(() => run.Shown("UIContainer/DinoPop(Clone)")));
            Assert.Equal("Battle dino", run.Label("DinoPop(Clone)/dragName"));
            // The hatch's cost, 100, is what leaves the Dna below: 70 from slot 0 plus 30 from
            // slot 4.
            Assert.Equal("100", run.Label("DinoPop(Clone)/dnaNum"));
            run.Click("DinoPop(Clone)/Incubation");
            // Polling on BattleDragons.Count == 2 waits until the hatch has reached the server's
            // role.
            Assert.True(run.Until(() => r.BattleDragons.Count == 2));
            var q = run.Server.RequestsNamed("hatchDino").Single();
            // Single() also proves that exactly one hatchDino request went out. The Incubation
            // button sends isFighter as "1".
            Assert.Equal("1", q.Json["isFighter"].ToString());
            // 2000 − 70 = 1930 in slot 0, and slot 4's 30 goes to 0; the other slots are
            // untouched.
            Assert.Equal(new[] { 1930, 500, 100, 10, 0, 0, 0, 0 }, r.Dna);
            Assert.True(run.Until(() => run.Label(Sub + "/dna/dna4") == "1,930"));
            // The popup closes on its own, so this waits up to 10 s for it to go.
            Assert.True(run.Until(() => !run.Shown("UIContainer/DinoPop(Clone)"), 10f));
        }
    }

    [Fact] public void F3_dna_extraction_for_a_chosen_profession() { StartRun.Fresh(typeof(DnaTests), nameof(F3)); }
    static void F3()
    {
        const string Ext = Book + "/dinoextract/selectExt";
        using (var run = new StartRun())
        {
            Role r = ArmyTests.EnterWorld(run);
            OpenLab(run);
            run.Click(Book + "/tabs/extract");
            // With no dino chosen, a single draw costs 3000. Choosing one further down raises the
            // cost to 3400.
            Assert.Equal("3,000", run.Label(Ext + "/singleMoney"));
            // sel1 opens the everydino picker. Its icons preview dinos (icon1 and icon8 are
            // checked), and icon2 is labelled Guard.
            run.Click(Ext + "/sel1");
            Assert.True(run.Shown(Book + "/dinoextract/everydino"));
            Assert.Equal("Guard", run.Label("everydino/icon2/Label"));
            Assert.True(run.Shown("everydino/icon1/IconSprite/dino_70_r") && run.Shown("everydino/icon8/IconSprite/dino_107_r"), "no preview dinos");
            // Choosing icon2 closes the picker and puts dino_61_r into slot sel1.
            run.Click("everydino/icon2");
            Assert.False(run.Shown(Book + "/dinoextract/everydino"));
            Assert.True(run.Until(() => run.Shown(Ext + "/sel1/tex/dino_61_r")), "the chosen dino is not in its slot");
            // the slot changed to the last icon (no dino) and back: the dino shows again
            run.Click(Ext + "/sel1");
            // icon9 is the last icon and puts no dino in the slot.
            run.Click("everydino/icon9");
            Assert.True(run.Until(() => !run.Shown(Ext + "/sel1/tex/dino_61_r")));
            run.Click(Ext + "/sel1");
            run.Click("everydino/icon2");
            Assert.True(run.Until(() => run.Shown(Ext + "/sel1/tex/dino_61_r")), "the dino chosen again is not in its slot");
            // Find can return null while the drawing is built. The ?. and the "" fallback make
            // StartsWith return false until an Icon sprite exists, and 5 s is allowed for that.
            Assert.True(run.Until(() => (run.Find(Book + "/dinoextract/handset/dragSprite/Icon")?.GetComponent<UISprite>().spriteName ?? "").StartsWith("dino_"), 5f), "the drawing shows no dino");
            Assert.Equal("3,400", run.Label(Ext + "/singleMoney"));
            run.Click(Ext + "/singleBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/ShowGoods(Clone)")), "the draw was not shown");
            var q = run.Server.RequestsNamed("lotteryDnaBook").Single();
            // dnaType1 carries the chosen icon's number, 2, and type is 0 for this single draw.
            Assert.Equal("2", q.Json["dnaType1"].ToString());
            Assert.Equal("0", q.Json["type"].ToString());
            // The drawn item's name must be one of the names in identifyConfigMap.
            Assert.Contains(run.Label("ShowGoods(Clone)/back/item(Clone)/name"), CacheManager.identifyConfigMap.Values.Select(b => b.name));   // a drawn book
            Assert.False(run.Shown("ShowGoods(Clone)/item"));
            // After the 3400 draw the role holds 1600 gold, and the coin label shows the same
            // amount.
            Assert.Equal(1600, r.Gold);
            Assert.Equal("1,600", run.Label(Book + "/dinoextract/coin"));
            // Any errors collected during the run are joined into the failure message.
            Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    // Rule: charging the bottles with less gold than the charge costs is refused: the player is told (5193) and nothing changes.
    [Fact] public void Charging_without_enough_gold_is_refused() { StartRun.Fresh(typeof(DnaTests), nameof(ChargeShort)); }
    static void ChargeShort()
    {
        using (var run = new StartRun())
        {
            // 20 gold is less than the charge costs.
            Role r = ArmyTests.EnterWorld(run, x => x.Gold = 20);
            OpenLab(run);
            run.Click(Book + "/tabs/collect");
            run.Click(Book + "/DnaCollectCs/chargeBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            // The message is compared with language entry 5193 instead of a literal, so the check
            // follows whatever language table is loaded.
            Assert.Equal(CacheManager.languageConfigMap["5193"].Desc, run.Label("popForForma(Clone)/detail"));
            // Nothing changed: no bottle is shown, and the gold stays at 20 both on the role and
            // on the label.
            Assert.False(run.Shown(Book + "/DnaCollectCs/bottles/bottle1"));
            Assert.Equal(20, r.Gold);
            Assert.Equal("20", run.Label(Book + "/DnaCollectCs/money"));
        }
    }
}
