/*
 * Theory tests run every stage script in Stages. Each saves the stage number from the type name,
 * registers the script with Scenes and loads GamePlay. It then clears colours by destroying their
 * tagged objects, and checks the fire button, machine sound, MainRack's z, power image and tank
 * unlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests : PlayTest
{
    /// <summary>
    /// Each row holds the stage script, the tank a full clear unlocks (0 for none), and the colour
    /// tags in the order the rack takes them.
    /// </summary>
    public static readonly object[][] Stages =
    {
        new object[] { typeof(Stage1Script), 0, "Red Yellow" },
        new object[] { typeof(Stage2Script), 0, "Green Red Yellow" },
        new object[] { typeof(Stage3Script), 2, "Blue Green Red Yellow" },
        new object[] { typeof(Stage3AScript), 0, "Blue Green Red Yellow" },
        new object[] { typeof(Stage4Script), 0, "Red Blue" },
        new object[] { typeof(Stage5Script), 0, "Green Red Blue" },
        new object[] { typeof(Stage6Script), 3, "Yellow Green Red Blue" },
        new object[] { typeof(Stage7Script), 0, "LightGreen Blue Green Red Yellow" },
        new object[] { typeof(Stage8Script), 4, "Voilet Yellow Green Red Blue" },
        new object[] { typeof(Stage9Script), 0, "LightGreen Voilet Yellow Green Red Blue" },
        new object[] { typeof(Stage10Script), 0, "Voilet LightGreen Blue Green Red Yellow" },
        new object[] { typeof(Stage11Script), 2, "Blue Green Red Yellow" },
        new object[] { typeof(Stage11AScript), 0, "Blue Green Red Yellow" },
        new object[] { typeof(Stage12Script), 2, "Blue Green Red Yellow" },
        new object[] { typeof(Stage12AScript), 0, "Blue Green Red Yellow" },
        new object[] { typeof(Stage13Script), 0, "LightGreen Voilet Yellow Green Red Blue" },
        new object[] { typeof(Stage13AScript), 0, "LightGreen Voilet Yellow Green Red Blue" },
        new object[] { typeof(Stage14Script), 0, "LightGreen Voilet Yellow Green Red Blue" },
        new object[] { typeof(Stage14AScript), 0, "LightGreen Voilet Yellow Green Red Blue" },
        new object[] { typeof(Stage15Script), 2, "Blue Green Red Yellow" },
        new object[] { typeof(Stage15AScript), 0, "Blue Green Red Yellow" },
    };

    /// <summary>
    /// Orders drops the tank column for the test that takes only script and colours.
    /// </summary>
    public static IEnumerable<object[]> Orders => Stages.Select(row => new[] { row[0], row[2] });

    [Theory]
    [MemberData(nameof(Stages))]
    public void ClearingEachColourStepsTheRackToItsLastPhase(Type script, int unlockedTank, string colours)
    {
        GameObject fire = Play(script);
        AudioSource machine = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        Assert.False(machine.isPlaying);

        string[] order = colours.Split(' ');
        for (int i = 0; i < order.Length; i++)
        {
            Clear(order[i]);
            Wait(2 * Frame);
            Assert.False(fire.activeSelf);
            Assert.True(machine.isPlaying);
            Wait(5.1f);
            Assert.True(fire.activeSelf);
            Assert.False(machine.isPlaying);
            // Each clear hides the fire button and plays the machine sound for about 5 seconds
            // while the rack moves one phase; for i = 0, MainRack reaches Phase2Position's z.
            Assert.Equal(Z("Phase" + (i + 2) + "Position"), Z("MainRack"), 3);
        }
        Wait(3f);

        // For n colours the rack ends at phase n + 1; for Red Yellow that is Phase3Position.
        Assert.Equal(Z("Phase" + (order.Length + 1) + "Position"), Z("MainRack"), 3);
        Assert.True(PowerShown());
        // Only the row's tank is saved as unlocked; a 0 in the row leaves tanks 2 to 4 all at 0.
        for (int tank = 2; tank <= 4; tank++)
        {
            Assert.Equal(tank == unlockedTank ? 1 : 0, PlayerPrefs.GetInt("UnlockTank" + tank));
        }
    }

    [Theory]
    [MemberData(nameof(Orders))]
    public void AColourClearedAheadOfItsTurnWaitsForTheOneBefore(Type script, string colours)
    {
        GameObject fire = Play(script);
        string[] order = colours.Split(' ');
        // Every colour but the first is cleared, last first, and neither the rack nor the power
        // image may move on until the first colour goes.
        foreach (string colour in order.Skip(1).Reverse())
        {
            Clear(colour);
            Wait(1f);
        }
        Assert.True(fire.activeSelf);
        Assert.False(PowerShown());

        Clear(order[0]);
        Wait(15f);
        Assert.Equal(Z("Phase" + (order.Length + 1) + "Position"), Z("MainRack"), 3);
        Assert.True(PowerShown());
    }

    static GameObject Play(Type script)
    {
        // The digits after Stage are read up to the first non-digit, so Stage11AScript gives 11
        // and lettered variants share their stage number.
        PlayerPrefs.SetInt("Stage", int.Parse(new string(script.Name.Substring(5).TakeWhile(char.IsDigit).ToArray())));
        Scenes.Register(script);
        Load("GamePlay");
        Wait(9f);
        Assert.True(GameScript.data.Fire_Button.activeSelf);
        return GameScript.data.Fire_Button;
    }

    static void Clear(string colour)
    {
        foreach (GameObject target in GameObject.FindGameObjectsWithTag(colour))
        {
            // Destroy only queues the object for the end of the frame, so callers wait before
            // checking. Only active tagged objects are found.
            Object.Destroy(target);
        }
    }

    static float Z(string name)
    {
        // Find sees only active objects, so a name that is missing or inactive throws on the null
        // result.
        return GameObject.Find(name).transform.position.z;
    }

    static bool PowerShown()
    {
        // FindObjectsOfType skips inactive objects, so a Power image counts only while its object
        // is active and the Image is enabled.
        return Object.FindObjectsOfType<UnityEngine.UI.Image>().Any(image => image.gameObject.name.StartsWith("Power") && image.enabled);
    }
}
