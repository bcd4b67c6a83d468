/*
 * Resolves each argument to a stage script by reflection, registers the scenes, loads MainMenu and
 * runs it for two frames, then reads one command a line until quit or end of input. Command
 * changes the game by tapping a button, calling a script method, destroying a tagged object,
 * pressing Escape or waiting. It then runs frames so the change takes effect. After each command,
 * Report compares a path-to-description map of every object with the map kept in seen, and prints
 * what was added, changed or removed. Report also prints a line when the active scene's handle
 * differs from sceneHandle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the Unity player's part: loads MainMenu, then takes the player's taps one a line from
/// standard input and prints what each one changed. Each argument, such as 11A, names a stage script
/// that takes its stage's slot.
/// </summary>
public static class Program
{
    /// <summary>
    /// Host.Run multiplies by 60 and rounds, so OneFrame runs exactly one frame and 2 * OneFrame
    /// runs two.
    /// </summary>
    const float OneFrame = 1f / 60f;

    static readonly string[] Prefs = { "Stage", "Tank", "GameScore", "Sounds", "Shake", "UnlockTank2", "UnlockTank3", "UnlockTank4", "Waiting" };

    /// <summary>
    /// Starts at 0, and the first Load makes a scene with handle 0 + 1 = 1, so the first Report
    /// prints the MainMenu load.
    /// </summary>
    static int sceneHandle;
    /// <summary>
    /// Starts empty, so the first Report lists every object with a plus sign.
    /// </summary>
    static Dictionary<string, string> seen = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        var stageScripts = new List<Type>();
        foreach (string name in args)
        {
            // For the argument 11A this looks up Stage11AScript in the game's assembly.
            Type script = typeof(GameScript).Assembly.GetType("Stage" + name + "Script");
            if (script == null)
            {
                Console.WriteLine("There is no Stage" + name + "Script; its stage keeps its own script.");
                continue;
            }
            stageScripts.Add(script);
        }
        // The scenes must be registered before LoadScene takes effect, because Load throws for a
        // name that has no builder.
        Scenes.Register(stageScripts.ToArray());
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("MainMenu");
        // LoadScene only sets pendingScene. The first frame loads and wakes MainMenu at its end,
        // and the second sends Start and the first Update.
        Host.Run(2 * OneFrame);
        Console.WriteLine("Type a button's method (Btn_StartNewGame, TanksButton, Fire, ...), wait S, hit TAG, escape, show or quit.");
        Report();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // A bad number, a missing second word or an exception from the game is printed, and
            // the loop goes on to Report.
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Report();
        }
    }

    static void Command(string[] words)
    {
        // wait and show return at once, as do the paths that find nothing. hit, escape and a
        // tapped button break out to the extra frame at the end.
        switch (words[0])
        {
            case "wait":
                // Parsed with the invariant culture, so 0.5 means half a second anywhere; it
                // rounds to 30 frames.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "hit":
                GameObject target = GameObject.FindGameObjectWithTag(words[1]);
                if (target == null)
                {
                    Console.WriteLine("Nothing tagged " + words[1] + " is left.");
                    return;
                }
                Console.WriteLine("hit " + target.name);
                // hit runs one frame here and one more after the break, so two frames pass in all.
                Object.Destroy(target);
                Host.Run(OneFrame);
                break;
            case "escape":
                // The key is copied to down at the start of the next frame, so GetKeyDown sees it
                // during that one frame only.
                Host.Press(KeyCode.Escape);
                break;
            case "show":
                Show();
                return;
            default:
                // Inactive buttons are included so that a hidden button can be told apart from a
                // locked one; a button matches by the method names of its persistent listeners.
                Button[] buttons = Object.FindObjectsOfType<Button>(true).Where(b => Calls(b, words[0])).ToArray();
                if (buttons.Length > 0)
                {
                    Button shown = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable);
                    if (shown == null)
                    {
                        // If some matching button is active, none of them was interactable, so it
                        // counts as locked; if none is active, it counts as hidden.
                        Console.WriteLine("The button for " + words[0] + (buttons.Any(b => b.gameObject.activeInHierarchy) ? " is locked." : " is hidden."));
                        return;
                    }
                    shown.onClick.Invoke();
                    break;
                }
                foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    // This is the fallback when no button matches. It takes the first script with
                    // a public, parameterless instance method of that name declared on its own
                    // type; inherited methods don't count.
                    MethodInfo method = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                    if (method != null)
                    {
                        // DoNotWrapExceptions lets the method's own exception reach the catch in
                        // Main, so its message is printed rather than a
                        // TargetInvocationException's.
                        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                        Host.Run(OneFrame);
                        return;
                    }
                }
                Console.WriteLine("No button here calls " + words[0] + ".");
                return;
        }
        Host.Run(OneFrame);
    }

    static bool Calls(Button button, string method)
    {
        return Enumerable.Range(0, button.onClick.GetPersistentEventCount()).Any(i => button.onClick.GetPersistentMethodName(i) == method);
    }

    static string Path(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        // Builds the name chain from the root, for example LoadingScreen/Tip1; objects sharing a
        // path share one entry in State.
        return parent == null ? gameObject.name : Path(parent.gameObject) + "/" + gameObject.name;
    }

    static string Describe(GameObject gameObject)
    {
        // Objects with none of these components get an empty string, so they are still reported by
        // their path alone.
        string state = "";
        Text text = gameObject.GetComponent<Text>();
        if (text != null)
        {
            state += " \"" + text.text + "\"";
        }
        Image image = gameObject.GetComponent<Image>();
        if (image != null)
        {
            // The format 0.## prints 0.5 as 0.5 and 1 as 1.
            state += image.enabled ? " image on, fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : " image off";
        }
        Button button = gameObject.GetComponent<Button>();
        if (button != null)
        {
            state += button.interactable ? " interactable" : " not interactable";
        }
        return state;
    }

    static Dictionary<string, string> State()
    {
        var state = new Dictionary<string, string>();
        foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
        {
            state[Path(gameObject)] = Describe(gameObject);
        }
        return state;
    }

    /// <summary>
    /// Prints a scene load and every object shown, hidden or changed since the last report.
    /// </summary>
    static void Report()
    {
        Scene scene = SceneManager.GetActiveScene();
        // The handle grows by one on every load, so reloading the same scene is still reported.
        if (scene.handle != sceneHandle)
        {
            sceneHandle = scene.handle;
            Console.WriteLine("= scene " + scene.name + " loaded");
        }
        Dictionary<string, string> now = State();
        foreach (KeyValuePair<string, string> entry in now)
        {
            if (!seen.TryGetValue(entry.Key, out string before))
            {
                Console.WriteLine("+ " + entry.Key + entry.Value);
            }
            else if (before != entry.Value)
            {
                Console.WriteLine("~ " + entry.Key + entry.Value);
            }
        }
        // Paths in the previous map that are missing now belong to destroyed objects, or to
        // objects that State no longer finds.
        foreach (string path in seen.Keys.Except(now.Keys))
        {
            Console.WriteLine("- " + path);
        }
        // Keeps this map, so the next Report compares against it.
        seen = now;
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (KeyValuePair<string, string> entry in State())
        {
            Console.WriteLine("  " + entry.Key + entry.Value);
        }
        // Only the MainRack that Find returns is printed, although each stage prefab has its own.
        GameObject mainRack = GameObject.Find("MainRack");
        if (mainRack != null)
        {
            Console.WriteLine("MainRack at " + mainRack.transform.position);
        }
        Console.WriteLine("PlayerPrefs " + string.Join(" ", Prefs.Select(key => key + "=" + PlayerPrefs.GetInt(key))));
        Console.WriteLine("volume " + AudioListener.volume + ", timeScale " + Time.timeScale);
    }
}
