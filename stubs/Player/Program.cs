// The start (stands in for the Unity player's host): it makes the scenes of the sunroom app (SunroomScenes) or of the order app (OrderScenes) and runs the frame loop.
//
//   dotnet run --project stubs/Player -- [order] [frames] [dataFolder]
//
// order: start the order app (LoginIdentify's scenes, OrderScenes.cs) instead of the sunroom app; frames: how many frames
// to run (none or 0: until the program quits); dataFolder: the folder under which Application.persistentDataPath and the
// other paths lie (default: <temp>/SunHouse-Player). The log goes to stdout.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool order = args.Length > 0 && args[0] == "order";
            if (order) args = args[1..];
            int frames = 0;
            if (args.Length > 0 && !int.TryParse(args[0], out frames))
            {
                Console.Error.WriteLine("usage: Player [order] [frames] [dataFolder]");
                return 2;
            }
            EngineLoop.DataRoot = args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(Path.GetTempPath(), "SunHouse-Player");
            Directory.CreateDirectory(EngineLoop.DataRoot);

            GameObject stage = order ? null : SunroomScenes.Start();
            if (order) OrderScenes.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double frameSeconds = EngineLoop.FrameDeltaTime;
            for (int i = 0; (frames <= 0 || i < frames) && !EngineLoop.QuitRequested; i++)
            {
                EngineLoop.Tick();
                // keep simulated time with real time, so that waits and network replies line up as in the player
                double ahead = (i + 1) * frameSeconds - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
            if (order) UnityEngine.Debug.Log(OrderScenes.Shown());
            else SunroomScenes.LogViews(stage);
            EngineLoop.Shutdown();
            return 0;
        }
    }
}
