/*
 * Base for the play tests, which share static state, so parallel runs are turned off. Each test's
 * constructor clears PlayerPrefs, the store flag and ad readiness, then registers the scenes.
 * Helpers load scenes, advance time, find scripts and capture console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no PlayerPrefs, the example's scene builders and the player's side of
/// the game as a fresh launch leaves it.
/// </summary>
public abstract class PlayTest
{
    protected const float Frame = 1f / 60f;

    protected PlayTest()
    {
        PlayerPrefs.DeleteAll();
        GameManager.Instance.store = 0;
        Advertisement.Ready = true;
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Runs two frames' worth of time (2 × 1/60 s) after the load before the test goes on.
        Host.Run(2 * Frame);
    }

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static T Script<T>() where T : Object
    {
        // Single throws unless exactly one instance exists.
        return Object.FindObjectsOfType<T>().Single();
    }

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            // Restoring the writer in finally brings the console back even when the action throws.
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
