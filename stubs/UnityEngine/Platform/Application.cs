// Stand-in for UnityEngine's Application (the engine can't be had here): platform, paths under the folder the host sets, the log event, Quit.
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

    public static class Application
    {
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

        public static string version { get; internal set; } = "1.0";

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised by Debug.Log* with the message, its stack trace (empty for a plain log) and its type.</summary>
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace ?? "", type);
        }

        static string Dir(params string[] parts)
        {
            string path = Path.Combine(EngineLoop.DataRoot, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string dataPath { get { return Dir("SunHouse_Data"); } }
        public static string streamingAssetsPath { get { return Dir("SunHouse_Data", "StreamingAssets"); } }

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
