/*
 * Runs a stage in which the main rack advances through its positions as six colours of targets are
 * cleared in a fixed order: LightGreen, Voilet, Yellow, Green, Red, Blue. Start hides the Fire
 * button under the machine sound for 3.5 s and sets the rack moving. Update moves the rack toward
 * whichever phase flag is on and checks each colour's tag every frame. A cleared colour latches
 * its counter, hands movement to the next phase and starts waitToPlay; the last one also reveals
 * the Power2 image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage14Script : MonoBehaviour
{
    [Header("Stage 14")]
    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;
    public GameObject LightGreenRack;
    public GameObject VoiletRack;
    bool isStart, isFirst, isSecond, isThird, isForth, isFifth, isSixth;
    /// <summary>
    /// Step latches each go from 0 to 1 once, and a block runs only when the latch before it is
    /// already 1.
    /// </summary>
    int First, Second, Third, Forth, Fifth, Sixth;
    public Transform Phase1Position, Phase2Position, Phase3Position,Phase4Position, Phase5Position, Phase6Position, Phase7Position;
    GameObject FireButton;
    public AudioSource Machine_Sound;
    Image Power2;
    void Awake()
    {
        // Looked up in Awake so the reference is set before Start plays it.
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>(); 
    }
    void Start()
    {
        FireButton = GameObject.Find("Fire");
        // Start raises isFirst, not isStart, so the rack begins by heading to Phase2Position at
        // 1.7 units/s. The LightGreen block later sets isFirst again, which keeps that same
        // target.
        isFirst = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // Fire appears and the sound stops 3.5 s after Start, even if a waitToPlay started by an
        // early clear is still waiting.
        Invoke("ShowFireButton", 3.5f);

        Power2 = GameObject.Find("Power2").GetComponent<Image>();
        // Stays hidden until the Blue block enables it.
        Power2.enabled = false;

    }

    void ShowFireButton() {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart) {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.8f * Time.deltaTime);
        }

        if (isFirst) {
            // This first phase moves at 1.7 units/s, more than three times the 0.5 units/s of the
            // later phases.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 1.7f * Time.deltaTime);
        }

        if (isSecond)
        {
            // At 0.5 units/s a 1-unit gap takes 2 s, the length of the waitToPlay pause.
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
        if (isFifth)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase6Position.position, 0.5f * Time.deltaTime);
        }
        if (isSixth)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase7Position.position, 0.5f * Time.deltaTime);
        }

        // An empty search counts as cleared, and the blocks are checked in source order every
        // frame. A colour absent from the scene triggers its step as soon as the one before it.
        if (GameObject.FindGameObjectsWithTag("LightGreen").Length == 0 && First == 0)
        {
            print("LightGreen Label");
            First = 1;
            isStart = false;
            isFirst = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Voilet").Length == 0 && Second == 0 && First == 1)
        {
            print("Voilet Label");
            Second = 1;
            isFirst = false;
            isSecond = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Yellow").Length == 0 && Third == 0 && Second == 1)
        {
            print("Yellow Label");
            Third = 1;
            isSecond = false;
            isThird = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Green").Length == 0 && Forth == 0 && Third == 1)
        {
            print("Green Label");
            Forth = 1;
            isThird = false;
            isForth = true;
            StartCoroutine(waitToPlay());
        }
        if (GameObject.FindGameObjectsWithTag("Red").Length == 0 && Fifth == 0 && Forth == 1)
        {
            print("Red Label");
            Fifth = 1;
            isForth = false;
            isFifth = true;
            StartCoroutine(waitToPlay());
        }
        if (GameObject.FindGameObjectsWithTag("Blue").Length == 0 && Sixth == 0 && Fifth == 1)
        {
            print("Blue Label");
            Sixth = 1;
            isFifth = false;
            isSixth = true;
            StartCoroutine(waitToPlay());
            // The final step reveals the Power2 image hidden in Start.
            Power2.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Pauses input for 2 s per step: it clears the shared pressed flag, hides Fire and plays the
    /// machine sound, then restores both. Concurrent runs each end on their own timer.
    /// </summary>
    IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        yield return new WaitForSeconds(2f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
