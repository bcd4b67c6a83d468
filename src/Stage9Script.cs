/*
 * Drives a stage's rack through seven positions as colored targets are cleared. Update moves
 * MainRack toward the position of whichever phase flag is set. Each frame it also counts the
 * remaining objects of one color tag, and once that color is gone the next phase starts. The
 * colors must clear in a fixed order: LightGreen, Voilet, Yellow, Green, Red, Blue. Every phase
 * change runs waitToPlay, which hides the fire button and plays the machine sound for two seconds
 * while the rack moves; the last change also shows the power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage9Script : MonoBehaviour
{
    [Header("Stage 9")]
    //Level93 Rack Animation
    public GameObject MainRack;//Rack 
    public GameObject RedRack;//Top-Red Rack
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;
    public GameObject LightGreenRack;
    public GameObject VoiletRack;
    /// <summary>
    /// Only one of these phase flags is true at a time; each phase change clears the previous flag
    /// and sets the next.
    /// </summary>
    bool isStart, isFirst, isSecond, isThird, isForth, isFifth, isSixth;
    /// <summary>
    /// One-shot latches: each goes from 0 to 1 once, so a phase fires a single time. Each check
    /// also needs the previous latch to be 1, which enforces the color order.
    /// </summary>
    int First, Second, Third, Forth, Fifth, Sixth;
    public Transform Phase1Position;
    public Transform Phase2Position;
    public Transform Phase3Position;
    public Transform Phase4Position;
    public Transform Phase5Position;
    public Transform Phase6Position;
    public Transform Phase7Position;
    GameObject FireButton;

    public AudioSource Machine_Sound;

    UnityEngine.UI.Image Power;
    private void Awake()
    {
        // Looked up in Awake so the source exists before Start plays it.
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();  
    }
    private void Start()
    {

        FireButton = GameObject.Find("Fire");     
        isStart = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // Fire stays hidden for the first 3 seconds while the rack makes its opening move at the
        // faster speed.
        Invoke("ShowFireButton",3f); 
        Power = GameObject.Find("Power").GetComponent<UnityEngine.UI.Image>();
 

        Power.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;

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
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.8f * Time.deltaTime);

        if (isFirst)
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 0.5f * Time.deltaTime);

        if (isSecond)
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase3Position.position, 0.5f * Time.deltaTime);

        if (isThird)
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase4Position.position, 0.5f * Time.deltaTime);

        if (isForth)
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase5Position.position, 0.5f * Time.deltaTime);

        if (isFifth)
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase6Position.position, 0.5f * Time.deltaTime);

        if (isSixth)
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase7Position.position, 0.5f * Time.deltaTime);

        // A color counts as cleared when no object with its tag is left; if none existed at load,
        // this phase starts on the first frame.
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

            // Blue is the last color, so clearing it reveals the power image hidden in Start.
            Power.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;//Get power ball
        }
    }

    IEnumerator waitToPlay()
    {
        // Clears the shared press flag on BallShooting before the fire button is hidden for the
        // move.
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        yield return new WaitForSeconds(2f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
