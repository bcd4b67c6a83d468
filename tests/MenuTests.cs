/*
 * Tests of the main menu and tank store. Each test loads MainMenu, finds scripts with Script<T>
 * and calls button handlers directly. It checks PlayerPrefs, AudioListener.volume, active objects,
 * printed lines and, after Wait, the loaded scene. Delayed scene changes are checked on both sides
 * of the delay, such as 1.9 and 2.1 seconds for a two-second load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : PlayTest
{
    [Fact]
    public void MenuStartShowsContinueOnlyForASavedStageAndAppliesSoundOff()
    {
        Load("MainMenu");
        // Continue is expected hidden while no Stage is saved, which GetInt reads as 0.
        Assert.False(Script<MainMenu>().Continue_Btn.activeSelf);

        PlayerPrefs.SetInt("Stage", 2);
        // Sounds 1 means sound off, so the menu sets the volume to 0 and shows the SoundOff icon.
        PlayerPrefs.SetInt("Sounds", 1);
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        Assert.True(menu.Continue_Btn.activeSelf);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(menu.SoundOff.activeSelf);
        Assert.False(menu.SoundOn.activeSelf);
    }

    [Fact]
    public void NewGameSavesStageOneAndNoScoreThenLoadsGamePlayAfterTwoSeconds()
    {
        PlayerPrefs.SetInt("Stage", 7);
        PlayerPrefs.SetInt("GameScore", 40);
        Load("MainMenu");
        // A new game saves Stage 1 and GameScore 0 at once; only the scene change waits, landing
        // between 1.9 and 2.1 seconds.
        Script<MainMenu>().Btn_StartNewGame();
        Assert.Equal(1, PlayerPrefs.GetInt("Stage"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameScore"));
        Wait(1.9f);
        Assert.Equal("MainMenu", Scene);
        Wait(0.2f);
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void ContinueLoadsTheSavedStage()
    {
        PlayerPrefs.SetInt("Stage", 4);
        Load("MainMenu");
        Script<MainMenu>().Btn_ContinueGame();
        Wait(2.1f);
        Assert.Equal("GamePlay", Scene);
        Assert.Equal("Stage 4", GameScript.data.Stage_Text.text);
        Assert.Equal("Stage4(Clone)", GameObject.FindGameObjectWithTag("Stage").name);
    }

    [Fact]
    public void SoundOffAndOnSaveTheSettingAndSetTheVolume()
    {
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        // The saved value is inverted: SoundOffButton saves 1 and SoundOnButton saves 0.
        menu.SoundOffButton();
        Assert.Equal(1, PlayerPrefs.GetInt("Sounds"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(menu.SoundOff.activeSelf);
        menu.SoundOnButton();
        Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(menu.SoundOn.activeSelf);
        Assert.False(menu.SoundOff.activeSelf);
    }

    [Fact]
    public void ShakeOnVibratesAndShakeOffSavesOff()
    {
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        // ShakeOnButton prints a Vibrate line as it saves Shake 1.
        Assert.Contains("Vibrate", Printed(menu.ShakeOnButton));
        Assert.Equal(1, PlayerPrefs.GetInt("Shake"));
        Assert.True(menu.ShakeOn.activeSelf);
        menu.ShakeOffButton();
        Assert.Equal(0, PlayerPrefs.GetInt("Shake"));
        Assert.True(menu.ShakeOff.activeSelf);
        Assert.False(menu.ShakeOn.activeSelf);
    }

    [Fact]
    public void SettingsOpenAndClose()
    {
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        menu.SettingsOpen();
        Assert.True(menu.SettingsPanel.activeSelf);
        menu.SettingsClose();
        Assert.False(menu.SettingsPanel.activeSelf);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheirPages()
    {
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        // Each button prints an Open URL line for its store page.
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=", Printed(menu.RateButton));
        Assert.Contains("Open URL https://play.google.com/store/apps/developer?id=", Printed(menu.MorButton));
    }

    [Fact]
    public void EscapeQuits()
    {
        Load("MainMenu");
        // The Escape press is handled in the next frame, which prints the quit line.
        Host.Press(KeyCode.Escape);
        Assert.Contains("Application.Quit", Printed(() => Wait(Frame)));
    }

    [Fact]
    public void TankStoreShowsTheStageBarAndSavesTheChosenTank()
    {
        PlayerPrefs.SetInt("Stage", 6);
        PlayerPrefs.SetInt("UnlockTank2", 1);
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        menu.TanksButton();
        Wait(Frame);
        TankSelection store = Script<TankSelection>();
        // With stage 6 saved, the second red bar shows; tank 2 is saved as unlocked and tank 3 is
        // not, so only tank 2's button is interactable.
        Assert.True(store.Red_Bar2.activeSelf);
        Assert.False(store.Red_Bar1.activeSelf);
        Assert.True(store.Tank2.interactable);
        Assert.False(store.Tank3.interactable);

        // Calling the handler directly skips the Button's interactable check, so tank 3 is still
        // chosen and saved.
        store.Tank3Button();
        store.SelectButton();
        Assert.Equal(3, PlayerPrefs.GetInt("Tank"));
        Assert.True(store.LoadingScreen.activeSelf);
        // After the 3-second loading screen, both the tanks panel and the menu's loading screen
        // are hidden.
        Wait(3.1f);
        Assert.False(menu.TanksPanel.activeSelf);
        Assert.False(menu.Loading_Screen.activeSelf);

        Load("MainMenu");
        Script<MainMenu>().TanksButton();
        Wait(Frame);
        // Opened from the menu with no tank chosen, Select saves tank 1.
        Script<TankSelection>().SelectButton();
        Assert.Equal(1, PlayerPrefs.GetInt("Tank"));
    }

    [Fact]
    public void StoreFromTheGamePreselectsTheStageTankAndGoesBackToPlay()
    {
        PlayerPrefs.SetInt("Stage", 6);
        PlayerPrefs.SetInt("Tank", 1);
        Load("GamePlay");
        // From the game, the store opens in MainMenu with the tanks panel up and stage 6's tank 2
        // preselected over the saved 1. GamePlay returns between 2.9 and 3.1 seconds later, with
        // store back at 0.
        GameScript.data.Go_To_Store();
        Wait(0.1f);
        Assert.Equal("MainMenu", Scene);
        Assert.True(Script<MainMenu>().TanksPanel.activeSelf);

        Script<TankSelection>().SelectButton();
        Assert.Equal(2, PlayerPrefs.GetInt("Tank"));
        Wait(2.9f);
        Assert.Equal("MainMenu", Scene);
        Wait(0.2f);
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(0, GameManager.Instance.store);
    }

    [Fact]
    public void LoadingScreenShowsOneTipAndTurnsItsIcon()
    {
        Load("MainMenu");
        MainMenu menu = Script<MainMenu>();
        menu.Btn_StartNewGame();
        Wait(Frame);
        // Exactly one tip of TextShow is active one frame after the loading screen opens.
        Assert.Equal(1, menu.Loading_Screen.GetComponent<RandomTextShow>().TextShow.Count(tip => tip.activeSelf));

        Transform icon = Script<Rotate>().transform;
        var side = new Vector3(1f, 0f, 0f);
        Vector3 before = icon.rotation * side;
        Wait(3 * Frame);
        Vector3 after = icon.rotation * side;
        // The x axis is turned by the icon's rotation before and after three frames. The change of
        // its Atan2 angle in the x-y plane, times 180/π, gives the turn about z in degrees,
        // expected to be -15 to three decimals.
        double turned = (System.Math.Atan2(after.y, after.x) - System.Math.Atan2(before.y, before.x)) * 180.0 / System.Math.PI;
        Assert.Equal(-15.0, turned, 3);
    }
}
