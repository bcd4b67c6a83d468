/*
 * Adds one builder per scene to the engine; the engine runs a builder inside Load with building
 * set, and WakeAll returns early while it is set. Public fields can therefore be wired here before
 * any Awake runs, and scripts wake only after the whole scene exists. The Make helpers create
 * named objects under a parent, with an active flag. Tap attaches a button that calls a script
 * method. BuildGamePlay fills the 15 stage slots through StagePrefab, taking a given script over
 * the default for its number.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as Unity would load them from their scene files: the objects the scripts
/// use, under the names they look up, with the public fields wired as in the Inspector.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers both scenes; each stage script given takes its stage's slot in GamePlay, as a
    /// scene file would put a second-level stage there.
    /// </summary>
    public static void Register(params Type[] stageScripts)
    {
        Host.AddScene("MainMenu", BuildMainMenu);
        // The lambda keeps stageScripts, so every load of GamePlay rebuilds the stages with the
        // same scripts.
        Host.AddScene("GamePlay", () => BuildGamePlay(stageScripts));
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        // An inactive object, and everything under it, is not active in the hierarchy, so WakeAll
        // skips its scripts until it is shown.
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Button Tap(GameObject gameObject, UnityAction call)
    {
        Button button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    static GameObject Tip(int number, string text, Transform parent)
    {
        Text tip = Make<Text>("Tip" + number, parent, false);
        tip.text = text;
        return tip.gameObject;
    }

    public static void BuildMainMenu()
    {
        MainMenu menu = Make<MainMenu>("MainMenu");
        Tap(Make("NewGame"), menu.Btn_StartNewGame);
        menu.Continue_Btn = Make("Continue");
        // Kept in a field, so the menu can show or hide the Continue button.
        Tap(menu.Continue_Btn, menu.Btn_ContinueGame);
        Tap(Make("Tanks"), menu.TanksButton);
        Tap(Make("Settings"), menu.SettingsOpen);
        Tap(Make("Rate"), menu.RateButton);
        Tap(Make("More"), menu.MorButton);

        GameObject loading = Make("LoadingScreen", null, false);
        loading.AddComponent<RandomTextShow>().TextShow = new[]
        {
            Tip(1, "Each colour knocked down moves the rack forward.", loading.transform),
            Tip(2, "When the clock runs out, 150 points buy more time.", loading.transform),
            Tip(3, "Each tank is made for its own stages.", loading.transform)
        };
        Make<Rotate>("LoadingIcon", loading.transform).rotation = new Vector3(0f, 0f, -5f);
        menu.Loading_Screen = loading;

        GameObject settings = Make("SettingsPanel", null, false);
        menu.SettingsPanel = settings;
        // Each settings button is the one shown in one state and calls the method for the other
        // state. SoundOn shows at first and turns sound off, and ShakeOff shows at first and turns
        // shake on.
        menu.SoundOn = Tap(Make("SoundOn", settings.transform), menu.SoundOffButton).gameObject;
        menu.SoundOff = Tap(Make("SoundOff", settings.transform, false), menu.SoundOnButton).gameObject;
        menu.ShakeOn = Tap(Make("ShakeOn", settings.transform, false), menu.ShakeOffButton).gameObject;
        menu.ShakeOff = Tap(Make("ShakeOff", settings.transform), menu.ShakeOnButton).gameObject;
        Tap(Make("Close", settings.transform), menu.SettingsClose);

        GameObject tanks = Make("TanksPanel", null, false);
        TankSelection selection = tanks.AddComponent<TankSelection>();
        Tap(Make("Tank1", tanks.transform), selection.Tank1Button);
        selection.Tank2 = Tap(Make("Tank2", tanks.transform), selection.Tank2Button);
        selection.Tank3 = Tap(Make("Tank3", tanks.transform), selection.Tank3Button);
        selection.Tank4 = Tap(Make("Tank4", tanks.transform), selection.Tank4Button);
        Tap(Make("Select", tanks.transform), selection.SelectButton);
        Tap(Make("Back", tanks.transform), selection.BackButton);
        // Only Tank1 starts selectable; the other three start locked.
        selection.Tank2.interactable = selection.Tank3.interactable = selection.Tank4.interactable = false;
        selection.Red_Bar1 = Make("Red_Bar1", tanks.transform, false);
        selection.Red_Bar2 = Make("Red_Bar2", tanks.transform, false);
        selection.Red_Bar3 = Make("Red_Bar3", tanks.transform, false);
        selection.Red_Bar4 = Make("Red_Bar4", tanks.transform, false);
        selection.TankPanel = tanks;
        // The same loading screen is shared by the menu and the tank selection.
        selection.LoadingScreen = loading;
        menu.TanksPanel = tanks;

        Make<AudioSource>("ButtonSound");
        Make<AdmobNative>("AdmobNative");
    }

    static void BuildGamePlay(Type[] stageScripts)
    {
        GameScript game = Make<GameScript>("GameScript");
        // The Fire button gets one listener per tank below, so a tap sets isPressed on all four
        // tanks. Only a tank whose object is active runs Update and launches a ball.
        Button fire = Make<Button>("Fire");
        game.Fire_Button = fire.gameObject;
        Tap(Make("Pause"), game.Pause);
        game.GameScoreText = Make<Text>("GameScore");
        game.Stage_Text = Make<Text>("StageText");

        GameObject waiting = Make("WaitToEndPanel", null, false);
        game.WaitToEndPanel = waiting;
        game.Waiting_ScoreText = Make<Text>("WaitingScore", waiting.transform);
        game.Clock_Image = Make<Image>("Clock", waiting.transform);
        Tap(Make("Video", waiting.transform), game.ContinueGame);
        game.CoinsUseButton = Make("CoinsUseButton", waiting.transform, false);
        Tap(game.CoinsUseButton, game.UseCoinsToContinue);
        // Builds WaitingCannon1 to WaitingCannon4, each hidden under the waiting panel.
        game.waiting_cannon = Enumerable.Range(1, 4).Select(i => Make("WaitingCannon" + i, waiting.transform, false)).ToArray();
        Text videoNot = Make<Text>("VideoNotAvailable", null, false);
        videoNot.text = "Video not available";
        game.VideoNotAvailText = videoNot.gameObject;

        game.GameOverPanel = Make("GameOverPanel", null, false);
        GameObject success = Make("GameSuccessPanel", null, false);
        game.GameSuccessPanel = success;
        game.GameCompleteScoreTexting = Make<Text>("CompleteScore", success.transform);
        game.nextStageButton = Make("Next", success.transform);
        Tap(game.nextStageButton, game.Next);
        game.PausePanel = Make("PausePanel", null, false);
        Tap(Make("Resume", game.PausePanel.transform), game.Resume);
        // Each of the three panels gets its own Restart and Home, and their paths differ by
        // parent.
        foreach (GameObject panel in new[] { game.PausePanel, game.GameOverPanel, success })
        {
            Tap(Make("Restart", panel.transform), game.Restart);
            Tap(Make("Home", panel.transform), game.Home);
        }
        game.Error_Panel = Make("Error_Panel", null, false);
        Tap(Make("Store", game.Error_Panel.transform), game.Go_To_Store);
        game.Levels_Image = Make("Levels_Image", null, false);
        game.Levels_1_Photo = Make("Levels_1_Photo", game.Levels_Image.transform);
        game.Levels_2_Photo = Make("Levels_2_Photo", game.Levels_Image.transform);

        // The inactive holder keeps the Ball template and every stage root out of the active
        // hierarchy, so their scripts get no Awake, Start or Update where they sit.
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject ball = Make("Ball", prefabs.transform);
        ball.AddComponent<Rigidbody>();
        GameObject cannons = Make("Cannons");
        cannons.tag = "CannonParent";
        // The tags CannonParent and CannonChild are the ones scripts can find with
        // FindGameObjectWithTag.
        Make("Cannon", cannons.transform).tag = "CannonChild";
        game.Tank = Enumerable.Range(1, 4).Select(i =>
        {
            BallShooting shooting = Make<BallShooting>("Tank" + i, cannons.transform, false);
            shooting.Muzzle = Make("Muzzle", shooting.transform).transform;
            shooting.Muzzle.position = new Vector3(0f, 1f, 1f);
            shooting.Ball = ball;
            shooting.Speed = 20f;
            fire.onClick.AddListener(shooting.Fire);
            return shooting.gameObject;
        }).ToArray();
        // For slot n from 1 to 15, the first given script whose first run of digits equals n wins.
        // Stage11AScript gives 11 and goes to slot 11; Stage01Script gives 01, which matches no
        // slot. Otherwise the slot gets the script Stage{n}Script.
        game.Stage = Enumerable.Range(1, 15).Select(n => StagePrefab(stageScripts.FirstOrDefault(script => Regex.Match(script.Name, "[0-9]+").Value == n.ToString())
            ?? typeof(GameScript).Assembly.GetType("Stage" + n + "Script"), prefabs.transform)).ToArray();

        Make<RewardVideo>("RewardVideo");
        Make<AdmobNative>("AdmobNative");
        Make<AudioSource>("MachineSound");
        Make<AudioSource>("CoinCollector");
        Make<Image>("Power").enabled = false;
        Make<Image>("Power2").enabled = false;
        Make<Image>("Level1").enabled = false;
    }

    /// <summary>
    /// A stage prefab for any stage script: MainRack ten units out holding a rack of two targets for
    /// each colour field, a phase position one unit nearer than the one before, and the old hurdles
    /// and rack where the script has them.
    /// </summary>
    public static GameObject StagePrefab(Type script, Transform holder)
    {
        // Stage11AScript makes a root named Stage11A.
        GameObject root = Make(script.Name.Replace("Script", ""), holder);
        root.tag = "Stage";
        // The script type is known only at run time, so the generic AddComponent is closed over it
        // by reflection.
        object stage = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(root, null);
        GameObject mainRack = Make("MainRack", root.transform);
        mainRack.transform.position = new Vector3(0f, 0f, 10f);
        // Only public fields are seen. A field whose name ends in Rack takes the rack branch even
        // if it also starts with old_.
        foreach (FieldInfo field in script.GetFields())
        {
            if (field.Name == "MainRack")
            {
                field.SetValue(stage, mainRack);
            }
            else if (field.Name.EndsWith("Rack"))
            {
                GameObject rack = Make(field.Name, mainRack.transform);
                // RedRack gives the colour Red, with two targets named Red1 and Red2 tagged Red.
                string colour = field.Name.Substring(0, field.Name.Length - 4);
                Make(colour + "1", rack.transform).tag = colour;
                Make(colour + "2", rack.transform).tag = colour;
                field.SetValue(stage, rack);
            }
            else if (field.Name.StartsWith("Phase"))
            {
                Transform phase = Make(field.Name, root.transform).transform;
                // Only the one character after Phase is read, as a digit offset: Phase3 sits at z
                // = 10 - 3 = 7, and Phase12 at z = 9.
                phase.position = new Vector3(0f, 0f, 10f - (field.Name[5] - '0'));
                field.SetValue(stage, phase);
            }
            else if (field.Name.StartsWith("old_"))
            {
                field.SetValue(stage, Make(field.Name, root.transform));
            }
        }
        return root;
    }
}
