using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests : PlayTest
{
    [Theory]
    [InlineData(typeof(Stage1Script), 0, "Red Yellow")]
    [InlineData(typeof(Stage2Script), 0, "Green Red Yellow")]
    [InlineData(typeof(Stage3Script), 2, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage3AScript), 0, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage4Script), 0, "Red Blue")]
    [InlineData(typeof(Stage5Script), 0, "Green Red Blue")]
    [InlineData(typeof(Stage6Script), 3, "Yellow Green Red Blue")]
    [InlineData(typeof(Stage7Script), 0, "LightGreen Blue Green Red Yellow")]
    [InlineData(typeof(Stage8Script), 4, "Voilet Yellow Green Red Blue")]
    [InlineData(typeof(Stage9Script), 0, "LightGreen Voilet Yellow Green Red Blue")]
    [InlineData(typeof(Stage10Script), 0, "Voilet LightGreen Blue Green Red Yellow")]
    [InlineData(typeof(Stage11Script), 2, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage11AScript), 0, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage12Script), 2, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage12AScript), 0, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage13Script), 0, "LightGreen Voilet Yellow Green Red Blue")]
    [InlineData(typeof(Stage13AScript), 0, "LightGreen Voilet Yellow Green Red Blue")]
    [InlineData(typeof(Stage14Script), 0, "LightGreen Voilet Yellow Green Red Blue")]
    [InlineData(typeof(Stage14AScript), 0, "LightGreen Voilet Yellow Green Red Blue")]
    [InlineData(typeof(Stage15Script), 2, "Blue Green Red Yellow")]
    [InlineData(typeof(Stage15AScript), 0, "Blue Green Red Yellow")]
    public void ClearingEachColourStepsTheRackToItsLastPhase(Type script, int unlockedTank, string colours)
    {
        int stage = int.Parse(new string(script.Name.Substring(5).TakeWhile(char.IsDigit).ToArray()));
        PlayerPrefs.SetInt("Stage", stage);
        Scenes.Register(script);
        Load("GamePlay");
        GameObject fire = GameScript.data.Fire_Button;
        AudioSource machine = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        Wait(9f);
        Assert.True(fire.activeSelf);
        Assert.False(machine.isPlaying);

        string[] order = colours.Split(' ');
        foreach (string colour in order)
        {
            foreach (GameObject target in GameObject.FindGameObjectsWithTag(colour))
            {
                Object.Destroy(target);
            }
            Wait(2 * Frame);
            Assert.False(fire.activeSelf);
            Assert.True(machine.isPlaying);
            Wait(5.1f);
            Assert.True(fire.activeSelf);
            Assert.False(machine.isPlaying);
        }
        Wait(3f);

        Vector3 rack = GameObject.Find("MainRack").transform.position;
        Vector3 last = GameObject.Find("Phase" + (order.Length + 1) + "Position").transform.position;
        Assert.Equal(last.z, rack.z, 3);
        Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Image>(), image => image.gameObject.name.StartsWith("Power") && image.enabled);
        for (int tank = 2; tank <= 4; tank++)
        {
            Assert.Equal(tank == unlockedTank ? 1 : 0, PlayerPrefs.GetInt("UnlockTank" + tank));
        }
    }
}
