// Stand-in for Unity Analytics' level events (UnityEngine.Analytics): each prints the event.
using System;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void LevelStart(int levelIndex) => Console.WriteLine("[Analytics] level start " + levelIndex);

        public static void LevelFail(int levelIndex) => Console.WriteLine("[Analytics] level fail " + levelIndex);

        public static void LevelComplete(int levelIndex) => Console.WriteLine("[Analytics] level complete " + levelIndex);
    }
}
