using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as Unity would load them from their scene files: the objects the scripts
/// use, under the names they look up, with the public fields wired as in the Inspector.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("MainMenu", BuildMainMenu);
        Host.AddScene("GamePlay", () => BuildGamePlay());
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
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
        menu.Continue_Btn = Make("Continue");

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
        menu.SoundOn = Make("SoundOn", settings.transform);
        menu.SoundOff = Make("SoundOff", settings.transform, false);
        menu.ShakeOn = Make("ShakeOn", settings.transform, false);
        menu.ShakeOff = Make("ShakeOff", settings.transform);

        GameObject tanks = Make("TanksPanel", null, false);
        TankSelection selection = tanks.AddComponent<TankSelection>();
        selection.Tank2 = Make<Button>("Tank2", tanks.transform);
        selection.Tank3 = Make<Button>("Tank3", tanks.transform);
        selection.Tank4 = Make<Button>("Tank4", tanks.transform);
        selection.Tank2.interactable = selection.Tank3.interactable = selection.Tank4.interactable = false;
        selection.Red_Bar1 = Make("Red_Bar1", tanks.transform, false);
        selection.Red_Bar2 = Make("Red_Bar2", tanks.transform, false);
        selection.Red_Bar3 = Make("Red_Bar3", tanks.transform, false);
        selection.Red_Bar4 = Make("Red_Bar4", tanks.transform, false);
        selection.TankPanel = tanks;
        selection.LoadingScreen = loading;
        menu.TanksPanel = tanks;

        Make<AudioSource>("ButtonSound");
        Make<AdmobNative>("AdmobNative");
    }

    public static GameScript BuildGamePlay()
    {
        GameScript game = Make<GameScript>("GameScript");
        game.Fire_Button = Make("Fire");
        game.GameScoreText = Make<Text>("GameScore");
        game.Stage_Text = Make<Text>("StageText");

        GameObject waiting = Make("WaitToEndPanel", null, false);
        game.WaitToEndPanel = waiting;
        game.Waiting_ScoreText = Make<Text>("WaitingScore", waiting.transform);
        game.Clock_Image = Make<Image>("Clock", waiting.transform);
        game.CoinsUseButton = Make("CoinsUseButton", waiting.transform, false);
        game.waiting_cannon = Enumerable.Range(1, 4).Select(i => Make("WaitingCannon" + i, waiting.transform, false)).ToArray();
        Text videoNot = Make<Text>("VideoNotAvailable", null, false);
        videoNot.text = "Video not available";
        game.VideoNotAvailText = videoNot.gameObject;

        game.GameOverPanel = Make("GameOverPanel", null, false);
        GameObject success = Make("GameSuccessPanel", null, false);
        game.GameSuccessPanel = success;
        game.GameCompleteScoreTexting = Make<Text>("CompleteScore", success.transform);
        game.nextStageButton = Make("Next", success.transform);
        game.PausePanel = Make("PausePanel", null, false);
        game.Error_Panel = Make("Error_Panel", null, false);
        game.Levels_Image = Make("Levels_Image", null, false);
        game.Levels_1_Photo = Make("Levels_1_Photo", game.Levels_Image.transform);
        game.Levels_2_Photo = Make("Levels_2_Photo", game.Levels_Image.transform);

        GameObject prefabs = Make("Prefabs", null, false);
        GameObject ball = Make("Ball", prefabs.transform);
        ball.AddComponent<Rigidbody>();
        GameObject cannons = Make("Cannons");
        cannons.tag = "CannonParent";
        Make("Cannon", cannons.transform).tag = "CannonChild";
        game.Tank = Enumerable.Range(1, 4).Select(i =>
        {
            BallShooting shooting = Make<BallShooting>("Tank" + i, cannons.transform, false);
            shooting.Muzzle = Make("Muzzle", shooting.transform).transform;
            shooting.Muzzle.position = new Vector3(0f, 1f, 1f);
            shooting.Ball = ball;
            shooting.Speed = 20f;
            return shooting.gameObject;
        }).ToArray();
        game.Stage = Enumerable.Range(1, 15).Select(n => StagePrefab(typeof(GameScript).Assembly.GetType("Stage" + n + "Script"), prefabs.transform)).ToArray();

        Make<RewardVideo>("RewardVideo");
        Make<AdmobNative>("AdmobNative");
        Make<AudioSource>("MachineSound");
        Make<AudioSource>("CoinCollector");
        Make<Image>("Power").enabled = false;
        Make<Image>("Power2").enabled = false;
        Make<Image>("Level1").enabled = false;
        return game;
    }

    /// <summary>
    /// A stage prefab for any stage script: MainRack ten units out holding a rack of two targets for
    /// each colour field, a phase position one unit nearer than the one before, and the old hurdles
    /// and rack where the script has them.
    /// </summary>
    public static GameObject StagePrefab(Type script, Transform holder)
    {
        GameObject root = Make(script.Name.Replace("Script", ""), holder);
        root.tag = "Stage";
        object stage = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(root, null);
        GameObject mainRack = Make("MainRack", root.transform);
        mainRack.transform.position = new Vector3(0f, 0f, 10f);
        foreach (FieldInfo field in script.GetFields())
        {
            if (field.Name == "MainRack")
            {
                field.SetValue(stage, mainRack);
            }
            else if (field.Name.EndsWith("Rack"))
            {
                GameObject rack = Make(field.Name, mainRack.transform);
                string colour = field.Name.Substring(0, field.Name.Length - 4);
                Make(colour + "1", rack.transform).tag = colour;
                Make(colour + "2", rack.transform).tag = colour;
                field.SetValue(stage, rack);
            }
            else if (field.Name.StartsWith("Phase"))
            {
                Transform phase = Make(field.Name, root.transform).transform;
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
