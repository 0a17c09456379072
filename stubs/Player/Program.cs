// The start (stands in for the Unity player's host): it makes what the boot scene holds for AppEnter and runs the frame loop.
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

            if (order) OrderScenes.Start();
            GameObject stage = order ? null : BuildBootScene();

            Stopwatch clock = Stopwatch.StartNew();
            double frameSeconds = EngineLoop.FrameDeltaTime;
            for (int i = 0; (frames <= 0 || i < frames) && !EngineLoop.QuitRequested; i++)
            {
                EngineLoop.Tick();
                // keep simulated time with real time, so that waits and network replies line up as in the player
                double ahead = (i + 1) * frameSeconds - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
            // what the player shows at the end: the views on the Stage, as a look at the scene's hierarchy would
            UnityEngine.Debug.Log(order ? OrderScenes.Shown() : "Stage: " + string.Join(", ", Array.ConvertAll(stage.GetComponents<MonoBehaviour>(), v => v.GetType().Name)));
            EngineLoop.Shutdown();
            return 0;
        }

        /// <summary>
        /// The boot scene's objects: "InitPath" (it sets the local folders that App.Init reads), "ShareSdk" (CCShareSDK,
        /// with the ShareSDK plug-in component it looks up beside it), "AppEnter" (AppEnter, handed the ShareSdk object)
        /// and FairyGUI's "Stage". As in a scene load, every object exists with its fields set before AppEnter wakes.
        /// </summary>
        static GameObject BuildBootScene()
        {
            new GameObject("InitPath").AddComponent<InitPath>();

            GameObject shareSdk = new GameObject("ShareSdk");
            shareSdk.SetActive(false);
            shareSdk.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
            shareSdk.AddComponent<CCShareSDK>();

            GameObject appEnter = new GameObject("AppEnter");
            appEnter.SetActive(false);
            appEnter.AddComponent<AppEnter>().ShareSdk = shareSdk;

            GameObject stage = new GameObject("Stage");
            UnityEngine.Object.DontDestroyOnLoad(stage);
            FairyGUI.Stage.inst.ToString();

            shareSdk.SetActive(true);
            appEnter.SetActive(true);
            return stage;
        }
    }
}
