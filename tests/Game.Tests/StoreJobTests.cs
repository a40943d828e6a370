using System.Linq;
using UnityEngine;
using Xunit;

// Store jobs H1–H3, run as the start program runs the game (StartRun).
public class StoreJobTests
{
    [Fact] public void H1_buy_in_the_store() { StartRun.Fresh(typeof(StoreJobTests), nameof(H1)); }
    static void H1()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            PackageTests.EnterWorld(run);
            GameAppCs.SP.GotoStore();
            System.Console.WriteLine("HIDDEN " + run.Until(() => !run.Shown("LoginProgress(Clone)"), 10f));
            System.Console.WriteLine(GameHost.StartScene.Show(run.Find("GameApp/UIContainer")));
        }
    }
}
