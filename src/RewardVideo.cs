using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Plays the rewarded video that lets the player go on waiting; a video watched to the end restarts
/// the clock.
/// </summary>
public class RewardVideo : MonoBehaviour
{
    public static RewardVideo data;

    void Awake()
    {
        data = this;
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            GameScript.data.isVideoNot = true;
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameScript.data.Bonus_Time();
        }
    }
}
