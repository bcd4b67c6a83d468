/*
 * Runs a four-colour stage in which the main rack slides to its start position and then steps
 * through four more positions as the Blue, Green, Red and Yellow targets are cleared in that
 * order. Start hides the Fire button under the machine sound for 7 s, stores the UnlockTank2 flag
 * and hides Power2. Update moves the rack toward the active phase and checks the tags. Each
 * cleared colour latches its counter, hands movement to the next phase and starts waitToPlay, and
 * the Yellow step also reveals Power2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage15Script : MonoBehaviour
{
    [Header("Stage 15")]
    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;
    bool isStart, isFirst, isSecond, isThird, isForth;
    /// <summary>
    /// The latches go from 0 to 1 once each, which limits every step to a single run.
    /// </summary>
    int First, Second, Third, Forth;
    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position, Phase5Position;
    GameObject FireButton;
    public AudioSource Machine_Sound;
    Image Power2;
    void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
    }
    void Start()
    {
        FireButton = GameObject.Find("Fire");
        isStart = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // Writes 1 each time this stage starts; repeated writes leave the same value.
        PlayerPrefs.SetInt("UnlockTank2", 1);
        // The 7 s timer runs apart from waitToPlay, so after an early clear Fire can return before
        // that step's own pause ends.
        Invoke("ShowFireButton", 7f);

        Power2 = GameObject.Find("Power2").GetComponent<Image>();
        Power2.enabled = false;
    }

    void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // At 1.3 units/s a 2.6-unit run to Phase1Position takes 2 s, and MoveTowards stops on
            // the target without overshooting.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.3f * Time.deltaTime);
        }

        if (isFirst)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 0.5f * Time.deltaTime);
        }

        if (isSecond)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase3Position.position, 0.5f * Time.deltaTime);
        }

        if (isThird)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase4Position.position, 0.5f * Time.deltaTime);
        }

        if (isForth)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase5Position.position, 0.5f * Time.deltaTime);
        }

        // An empty tag search counts as cleared. A colour absent from the scene triggers as soon as
        // the colour before it.
        if (GameObject.FindGameObjectsWithTag("Blue").Length == 0 && First == 0)
        {
            print("Blue Label");
            First = 1;
            isStart = false;
            isFirst = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Green").Length == 0 && Second == 0 && First == 1)
        {
            print("Green Label");
            Second = 1;
            isFirst = false;
            isSecond = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Red").Length == 0 && Third == 0 && Second == 1)
        {
            print("Red Label");
            Third = 1;
            isSecond = false;
            isThird = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Yellow").Length == 0 && Forth == 0 && Third == 1)
        {
            print("Yellow Label");
            Forth = 1;
            isThird = false;
            isForth = true;
            StartCoroutine(waitToPlay());
            Power2.GetComponent<Image>().enabled = true;
        }
    }

    IEnumerator waitToPlay()
    {
        // Resets the shared pressed flag, then keeps Fire hidden with the machine sound playing
        // for 5 s before restoring both.
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        yield return new WaitForSeconds(5f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
