using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchEF
{
    [Fact] public void S1() { StartRun.Fresh(typeof(ScratchEF), nameof(S1Body)); }
    static void S1Body()
    {
        var log = new System.Text.StringBuilder();
        Application.logMessageReceived += (t, s, ty) => { if (ty == LogType.Error || ty == LogType.Exception) log.AppendLine(ty + ": " + t + " @ " + s); };
        using (var run = new StartRun(s => { var a = s.State.Register("alice", "x", "a@x", "d"); var r = s.State.CreateRole(a.UserId, "Alice", 1); r.IsSign = 0; r.Level = 20; r.Tasks[0]["taskcode"] = 0; r.BattleDragons.Add(s.State.BattleDragon(r, 1, 0)); }))
        {
            run.ToLoginScreen();
            run.Click("UIContainer/Login_UI(Clone)/BtnAccount");
            run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
            run.Type("login/login_name_input", "alice");
            run.Type("login/login_passwd_input", "secret1");
            typeof(ScratchEF).GetMethod("Dummy");
            run.Server.State.AccountByName("alice").Password = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
            run.Click("login/StartLoginBtn");
            Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not open");
            run.Wait(2); EngineHost.LogToConsole = false; Application.logMessageReceived += (t, s, ty) => { if (ty == LogType.Error || ty == LogType.Exception) log.AppendLine(ty + ": " + t + " @ " + s); };
            log.AppendLine("==== MAIN");
            var script = File.Exists("/tmp/efscript.txt") ? File.ReadAllLines("/tmp/efscript.txt") : new string[0];
            foreach (var line in script)
            {
                if (line.StartsWith("call ")) { var n = line.Substring(5); if (n=="army") HttpSendManager.SP.SendGotoArmy(true); if (n=="dna") HttpSendManager.SP.SendGoDna(true); if (n=="equip") HttpSendManager.SP.SendRefleshequip(); if (n=="formation") GameAppCs.SP.GotoFormation(); if (n=="fdbg") { log.AppendLine("formationUI=" + (FormationCs.Instance == null ? "noinst" : (FormationCs.Instance.formationUI == null ? "null" : FormationCs.Instance.formationUI.name))); } if (n=="dbg") { var pe = GameObject.Find("PopEqpCs(Clone)"); if (pe != null) { var pc = pe.GetComponent<PopEqpCs>(); log.AppendLine("eqpBtn=" + (pc.eqpBtn == null ? "null" : GameHost.StartScene.PathOf(pc.eqpBtn.gameObject)) + " listener=" + (GameObject.Find("PopEqpCs(Clone)/btns/eqpBtn").GetComponent<UIEventListener>() != null)); } foreach (var g in EngineHost.RootObjects()) log.AppendLine("root " + g.name + " " + g.activeSelf); var ui = GameObject.Find("GameApp/UIContainer"); foreach (Transform t in ui.transform) log.AppendLine(t.name + " active=" + t.gameObject.activeSelf + " scale=" + t.localScale.x); } run.Wait(2); log.AppendLine(GameHost.StartScene.Screen()); continue; }
                log.AppendLine("> " + line);
                var sw = new StringWriter();
                float w = GameHost.StartScene.Execute(line, sw);
                log.Append(sw.ToString());
                run.Wait(System.Math.Max(0.3f, w));
                log.AppendLine(GameHost.StartScene.Screen());
            }
            log.AppendLine("REQ: " + string.Join(" ", run.Server.Requests.Select(r => r.Name))); log.AppendLine("LEVEL " + EngineHost.LoadedLevelName); File.WriteAllText("/tmp/efscratch.out", log.ToString());
        }
    }
}
