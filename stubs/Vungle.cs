// Stand-in for the video-ads plug-in: nothing plays a video here, so nothing raises its events.
using System;

public static class Vungle
{
    public static Action onAdStartedEvent;
    public static Action onAdFinishedEvent;

    public static void init(string androidAppId, string iosAppId, string windowsAppId)
    {
    }
}
