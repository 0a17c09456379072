// Stand-in for Tencent MTA's MtaService analytics API (the SDK and its service can't be had here).
using System.Collections.Generic;

/// <summary>Analytics calls are accepted and dropped: there is no analytics service here.</summary>
public static class MtaService
{
    public enum MTAStatReportStrategy
    {
        INSTANT
    }

    public static void SetDebugEnable(bool enable)
    {
    }

    public static void SetCustomUserId(string userId)
    {
    }

    public static void SetStatSendStrategy(MTAStatReportStrategy strategy)
    {
    }

    public static void StartStatServiceWithAppKey(string appKey)
    {
    }

    public static void TrackBeginPage(string pageName)
    {
    }

    public static void TrackEndPage(string pageName)
    {
    }

    public static void TrackCustomKVEvent(string eventId, Dictionary<string, string> properties)
    {
    }
}
