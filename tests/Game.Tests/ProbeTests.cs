using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

public class ProbeTests
{
    [Fact] public void Probe() { StartRun.Fresh(typeof(ProbeTests), nameof(P)); }
    static void P()
    {
        var log = new System.Text.StringBuilder();
        string script = Environment.GetEnvironmentVariable("PROBE") ?? "/tmp/dn-probe.txt";
        using (var run = new StartRun(s => ExplorationTests.SeedExplorer(s)))
        {
            Application.logMessageReceived += (t, st, ty) => { if (ty == LogType.Exception || ty == LogType.Error) log.AppendLine(ty + ": " + t + "\n  " + st.Trim().Replace("\n", "\n  ")); else log.AppendLine(t.Length > 300 ? t.Substring(0, 300) : t); };
            try {
            ExplorationTests.EnterWorld(run);
            foreach (string line in File.ReadAllLines(script))
            {
                log.AppendLine(">>> " + line);
                if (line.StartsWith("call map")) GameAppCs.SP.GotoMap();
                else if (line.StartsWith("screen")) log.AppendLine(StartScene.Screen());
                else { float w = StartScene.Execute(line, new StringWriter(log)); if (w > 0) run.Wait(w); else run.Wait(0.3f); }
            }
            } finally { File.WriteAllText("/tmp/dn-probe-out.txt", log.ToString()); }
        }
    }
}
