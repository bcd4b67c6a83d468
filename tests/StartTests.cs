/*
 * Tests run Program.Main with scripted standard input and captured printed output, then check the
 * resulting scene, stage object and PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as a player types into it: Program.Main with its arguments and its standard input.
/// </summary>
public class StartTests : PlayTest
{
    static string Play(string taps, params string[] args)
    {
        TextReader input = Console.In;
        // Each ", " becomes a line break, so every tap is typed as its own line, and a final quit
        // line is appended after the taps.
        Console.SetIn(new StringReader(taps.Replace(", ", "\n") + "\nquit\n"));
        try
        {
            return Printed(() => Program.Main(args));
        }
        finally
        {
            // This runs even if Main throws, so later tests read the original input.
            Console.SetIn(input);
        }
    }

    [Fact]
    public void ATapReachesOnlyAShownUnlockedButton()
    {
        string printed = Play("Btn_ContinueGame, wait 3, TanksButton, Tank1Button, Tank3Button, SelectButton, wait 4");
        Assert.Contains("The button for Btn_ContinueGame is hidden.", printed);
        Assert.Contains("The button for Tank3Button is locked.", printed);
        Assert.Equal("MainMenu", Scene);
        // The Tank3Button tap was refused as locked, so the stored tank is expected to stay 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Tank"));
    }

    [Fact]
    public void AStageArgumentPlaysItsScriptInItsSlot()
    {
        PlayerPrefs.SetInt("Stage", 11);
        PlayerPrefs.SetInt("Tank", 3);
        string printed = Play("Btn_ContinueGame, wait 3", "7A", "11A");
        // Stage 7A has no script, so the test expects a message saying so.
        Assert.Contains("There is no Stage7AScript", printed);
        Assert.Equal("Stage11A(Clone)", GameObject.FindGameObjectWithTag("Stage").name);
    }
}
