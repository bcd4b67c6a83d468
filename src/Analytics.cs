using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Reports the saved Stage as a level event when it starts, fails and completes.
/// </summary>
public static class Analytics
{
    public static void StartStage()
    {
        AnalyticsEvent.LevelStart(PlayerPrefs.GetInt("Stage"));
    }

    public static void FailStage()
    {
        AnalyticsEvent.LevelFail(PlayerPrefs.GetInt("Stage"));
    }

    public static void CompleteStage()
    {
        AnalyticsEvent.LevelComplete(PlayerPrefs.GetInt("Stage"));
    }
}
