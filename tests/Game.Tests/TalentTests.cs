using System.Linq;
using UnityEngine;
using Xunit;

// Talent tree jobs M1–M3, run as the start program runs the game (StartRun).
public class TalentTests
{
    [Fact] public void M1_open_the_talent_tree_from_the_warehouse() { StartRun.Fresh(typeof(TalentTests), nameof(M1)); }
    static void M1()
    {
        using (var run = new StartRun(s => { CityTests.SeedCarl(s); s.State.RoleByName("Carl").Level = 9; }))
        {
            CityTests.EnterWorld(run);
            int asked = run.Sent("talenttree");   // once at log-in (the warehouse level)
            run.Click("build_8");
            run.Click("StorageUI(Clone)/btnSkills");
            Assert.True(run.Until(() => run.Shown("UIContainer/geniusTree(Clone)")));
            Assert.Equal("talent", EngineHost.LoadedLevelName);
            Assert.Equal(asked + 1, run.Sent("talenttree"));

        }
    }
}
