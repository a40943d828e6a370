// The start program: what the engine does when the game starts. It starts the server stand-in, loads the start
// scene (build index 0) and runs the frame loop in real time (30 frames a second). A person's taps and typing come
// as lines on standard input (see StartScene.Execute); end of input quits. Options: --persistent DIR, --log.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string persistent = null;
            EngineHost.LogToConsole = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--persistent" && i + 1 < args.Length) persistent = args[++i];
                else if (args[i] == "--log") EngineHost.LogToConsole = true;
            }
            StartScene.Start(persistent);
            Console.WriteLine("server " + StartScene.Server.BaseUrl + ", data " + EngineHost.DataPath + ", persistent " + EngineHost.PersistentDataPath);
            bool running = true;   // the game's socket thread reports the server's end after quit: not shown
            if (!EngineHost.LogToConsole)
                Application.logMessageReceived += (text, stack, type) =>
                {
                    if (running && (type == LogType.Error || type == LogType.Exception))
                        Console.WriteLine(type + ": " + text + (string.IsNullOrEmpty(stack) ? "" : " @ " + stack.Trim().Split('\n')[0].Trim()));
                };

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string l;
                while ((l = Console.ReadLine()) != null) lines.Add(l);
                lines.Add("quit");
            }) { IsBackground = true, Name = "stdin" }.Start();

            EngineHost.LoadScene(0);
            var clock = Stopwatch.StartNew();
            double next = 0, waitUntil = 0;
            string seen = null;
            while (!EngineHost.QuitRequested)
            {
                string line;
                while (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryTake(out line))
                {
                    Console.WriteLine("> " + line);
                    // A person's next tap comes some frames later (scripts shown by this one start first).
                    waitUntil = clock.Elapsed.TotalSeconds + Math.Max(0.2f, StartScene.Execute(line, Console.Out));
                    if (EngineHost.QuitRequested) break;
                }
                if (EngineHost.QuitRequested) break;
                EngineHost.Tick(EngineHost.Step);
                string screen = StartScene.Screen();
                if (screen != seen) Console.WriteLine(seen = screen);
                next += EngineHost.Step;
                double sleep = next - clock.Elapsed.TotalSeconds;
                if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
                else if (sleep < -1) next = clock.Elapsed.TotalSeconds;
            }
            running = false;
            StartScene.Stop();
            return 0;
        }
    }
}
