// Stand-in for UnityEngine's Application (the engine can't be had here): platform, paths under the folder the host sets, Quit, log event.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    [Flags]
    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>The platform the code sees; a desktop Windows player unless the host says otherwise (EngineLoop.Platform).</summary>
        public static RuntimePlatform platform { get { return EngineLoop.Platform; } }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; }
        }

        public static bool isPlaying { get { return !EngineLoop.HasShutDown; } }

        public static bool isFocused { get { return true; } }

        public static string version { get; internal set; } = "1.0";
        public static string productName { get { return "SunHouse"; } }
        public static string companyName { get { return "DefaultCompany"; } }
        public static string identifier { get { return "com.DefaultCompany.SunHouse"; } }
        public static string unityVersion { get { return "2019.4.0f1"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; } = true;

        static string Dir(params string[] parts)
        {
            string path = Path.Combine(EngineLoop.DataRoot, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string dataPath { get { return Dir("SunHouse_Data"); } }
        public static string streamingAssetsPath { get { return Dir("SunHouse_Data", "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }

        public static NetworkReachability internetReachability
        {
            get
            {
                try { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
                catch (Exception) { return NetworkReachability.ReachableViaLocalAreaNetwork; }
            }
        }

        /// <summary>No browser here: the URL is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>Ends the frame loop at the end of the current frame.</summary>
        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }

        public static void Quit(int exitCode)
        {
            ExitCode = exitCode;
            Quit();
        }

        internal static int ExitCode;

        public static event Action quitting;
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        [Obsolete("Application.RegisterLogCallback is deprecated. Use Application.logMessageReceived instead.")]
        public static void RegisterLogCallback(LogCallback handler)
        {
            logMessageReceived += handler;
        }

        internal static void RaiseQuitting()
        {
            Action q = quitting;
            if (q != null) q();
        }

        [ThreadStatic] static bool t_InLog;

        internal static void RaiseLog(string message, string stackTrace, LogType type)
        {
            if (t_InLog) return;
            t_InLog = true;
            try
            {
                LogCallback threaded = logMessageReceivedThreaded;
                if (threaded != null) threaded(message, stackTrace, type);
                LogCallback cb = logMessageReceived;
                if (cb != null)
                {
                    // as in Unity, logMessageReceived runs on the main thread only
                    if (EngineLoop.IsMainThread) cb(message, stackTrace, type);
                    else EngineLoop.Post(() => cb(message, stackTrace, type));
                }
            }
            catch (Exception) { }
            finally { t_InLog = false; }
        }

        /// <summary>A desktop player has every authorization; the request finishes at once.</summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return true;
        }
    }
}
