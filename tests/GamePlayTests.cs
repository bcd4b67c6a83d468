/*
 * Tests of the GamePlay scene. Each test saves a stage and tank, loads the scene and calls
 * GameScript's handlers directly. It then moves time on with Wait and checks panels, texts, saved
 * values and printed lines.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class GamePlayTests : PlayTest
{
    /// <summary>
    /// The stage and tank must be saved before Load, because the built scene is checked against
    /// them.
    /// </summary>
    static GameScript Play(int stage, int tank)
    {
        PlayerPrefs.SetInt("Stage", stage);
        PlayerPrefs.SetInt("Tank", tank);
        Load("GamePlay");
        return GameScript.data;
    }

    [Fact]
    public void StageIsBuiltFromTheSavedStageAndTank()
    {
        // Tank 2 turns on index 1 of Tank and waiting_cannon: saved tanks count from 1, the arrays
        // from 0.
        GameScript game = Play(5, 2);
        Assert.Equal("Stage5(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("Stage")).name);
        Assert.True(game.Tank[1].activeSelf);
        Assert.False(game.Tank[0].activeSelf);
        Assert.True(game.waiting_cannon[1].activeSelf);
        Assert.Equal("Stage 5", game.Stage_Text.text);
        Assert.False(game.Error_Panel.activeSelf);
        Assert.False(game.Levels_Image.activeSelf);

        // Tank 1 on stage 5 is expected to open Error_Panel, and tank 4 on stage 12 to show
        // Levels_Image.
        Assert.True(Play(5, 1).Error_Panel.activeSelf);
        Assert.True(Play(12, 4).Levels_Image.activeSelf);
    }

    [Fact]
    public void FireLaunchesOneBallButNoneWhileTheClockRuns()
    {
        GameScript game = Play(1, 1);
        BallShooting.data.Fire();
        Wait(Frame);
        Rigidbody ball = Assert.Single(Object.FindObjectsOfType<Rigidbody>());
        Assert.Equal(20f, ball.velocity.z);

        // While the waiting clock runs, Fire adds no ball, so only the first ball is found.
        game.WaitToEnd();
        BallShooting.data.Fire();
        Wait(Frame);
        Assert.Single(Object.FindObjectsOfType<Rigidbody>());
    }

    [Fact]
    public void WaitingClockEndsInGameOverAndCoinsBuyTheWayOut()
    {
        GameScript game = Play(1, 1);
        game.WaitToEnd();
        game.Pause();
        // Pause sets Time.timeScale to 0, so these 4 seconds must not run the clock. After Resume
        // the clock has not ended at 199 frames but has ended by 202.
        Wait(4f);
        game.Resume();
        Wait(199 * Frame);
        Assert.False(game.CoinsUseButton.activeSelf);
        Assert.False(game.GameOverPanel.activeSelf);
        Wait(3 * Frame);
        Assert.True(game.GameOverPanel.activeSelf);
        Assert.False(game.WaitToEndPanel.activeSelf);
        Assert.DoesNotContain("level fail", Printed(() => Wait(4f)));

        game = Play(1, 1);
        // 150 coins saved after the load are enough to show the coins button. Continuing leaves 0
        // coins, closes the panel and refills the clock.
        PlayerPrefs.SetInt("GameScore", 150);
        game.WaitToEnd();
        Wait(Frame);
        Assert.True(game.CoinsUseButton.activeSelf);
        game.UseCoinsToContinue();
        Wait(Frame);
        Assert.Equal(0, PlayerPrefs.GetInt("GameScore"));
        Assert.False(game.WaitToEndPanel.activeSelf);
        Assert.Equal(1f, game.Clock_Image.fillAmount);
    }

    [Fact]
    public void VideoRestartsTheClockOrSaysItIsNotAvailable()
    {
        GameScript game = Play(1, 1);
        game.WaitToEnd();
        Wait(1f);
        game.ContinueGame();
        Assert.Equal(1f, game.Clock_Image.fillAmount);
        Assert.True(game.WaitToEndPanel.activeSelf);
        Assert.True(game.isTimer);

        // With no video ready, the not-available text shows within a frame and is hidden again
        // within 1.1 seconds.
        Advertisement.Ready = false;
        game.ContinueGame();
        Wait(Frame);
        Assert.True(game.VideoNotAvailText.activeSelf);
        Wait(1.1f);
        Assert.False(game.VideoNotAvailText.activeSelf);
    }

    [Fact]
    public void PauseAndResumeKeepTheSoundSetting()
    {
        // Sounds 1 means muted. Resume reads the setting again, so the volume stays 0 until Sounds
        // is saved as 0.
        PlayerPrefs.SetInt("Sounds", 1);
        GameScript game = Play(1, 1);
        Assert.Equal(0f, AudioListener.volume);
        game.Pause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.PausePanel.activeSelf);
        game.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.PausePanel.activeSelf);
        Assert.Equal(0f, AudioListener.volume);

        PlayerPrefs.SetInt("Sounds", 0);
        game.Pause();
        game.Resume();
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void CompleteCountsTenCoinsAndShowsSuccessWithNextUntilTheLastStage()
    {
        PlayerPrefs.SetInt("GameScore", 40);
        GameScript game = Play(2, 1);
        game.Complete();
        Assert.False(game.Fire_Button.activeSelf);
        // Success shows between 2 and 3 seconds after Complete, with 10 coins added: 40 + 10 = 50.
        Wait(2f);
        Assert.False(game.GameSuccessPanel.activeSelf);
        Wait(1f);
        Assert.Equal(50, PlayerPrefs.GetInt("GameScore"));
        Assert.Equal("You Scored 50", game.GameCompleteScoreTexting.text);
        Assert.True(game.GameSuccessPanel.activeSelf);
        Assert.True(game.nextStageButton.activeSelf);

        game = Play(15, 4);
        game.Complete();
        Wait(3f);
        Assert.False(game.nextStageButton.activeSelf);
    }

    [Fact]
    public void NextRestartAndHome()
    {
        // Next saves stage 4 + 1 = 5 and reloads the scene. Restart keeps 5 and leaves just one
        // Stage object.
        Play(4, 1).Next();
        Wait(2 * Frame);
        Assert.Equal(5, PlayerPrefs.GetInt("Stage"));
        Assert.Equal("Stage 5", GameScript.data.Stage_Text.text);

        GameScript.data.Restart();
        Wait(2 * Frame);
        Assert.Equal(5, PlayerPrefs.GetInt("Stage"));
        Assert.Equal("Stage5(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("Stage")).name);

        GameScript.data.Home();
        Wait(Frame);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void FailsTakeTurnsBetweenTheInterstitialAndTheUnityAd()
    {
        GameScript game = Play(1, 1);
        string printed = Printed(() =>
        {
            // Two fails in a row print one interstitial and one Unity Ads line, so the two adverts
            // take turns.
            game.Fail();
            game.Fail();
        });
        Assert.Single(Regex.Matches(printed, "interstitial shown"));
        Assert.Single(Regex.Matches(printed, @"\[Unity Ads\]"));
        Assert.Contains("native banner defaultNativeBanner (YOUR_NATIVE_BANNER_AD_UNIT_ID) 300x100 at BOTTOM_CENTER", Printed(game.ShowNativeBanner));
    }

    [Fact]
    public void AnalyticsReportTheStageNumber()
    {
        PlayerPrefs.SetInt("Stage", 7);
        // Load runs inside Printed so that the level start line is caught; each report carries the
        // saved stage 7.
        Assert.Contains("level start 7", Printed(() => Load("GamePlay")));
        Assert.Contains("level fail 7", Printed(GameScript.data.Fail));
        Assert.Contains("level complete 7", Printed(GameScript.data.Complete));
    }
}
