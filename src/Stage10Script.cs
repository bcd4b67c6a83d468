/*
 * Runs a stage in which a rack steps through seven positions as coloured targets are cleared. The
 * rack first moves to Phase1Position while the fire button stays hidden for eight seconds. Update
 * then watches six tags in a fixed order, Voilet, LightGreen, Blue, Green, Red, Yellow; when every
 * object of the current tag is gone, it points the rack at the next position and starts
 * waitToPlay, which hides the fire button and plays the machine sound for three seconds. After
 * Yellow the Power image is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage10Script : MonoBehaviour {

    [Header("Stage 10")]

    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;
    public GameObject LightGreenRack;
    public GameObject VoiletRack;

    /// <summary>
    /// Only one of these move flags is true at a time; each transition clears the previous one, and
    /// the true flag marks which phase position the rack is heading to.
    /// </summary>
    bool isStart;
    bool isFirst;
    bool isSecond;
    bool isThird;
    bool isForth;
    bool isFifth;
    bool isSixth;

    /// <summary>
    /// Latch values: each goes from 0 to 1 once so its stage change runs a single time, and each
    /// later check needs the previous one at 1.
    /// </summary>
    int First;
    int Second;
    int Third;
    int Forth;
    int Fifth;
    int Sixth;

    public Transform Phase1Position;
    public Transform Phase2Position;
    public Transform Phase3Position;
    public Transform Phase4Position;
    public Transform Phase5Position;
    public Transform Phase6Position;
    public Transform Phase7Position;

    GameObject FireButton;

    public AudioSource Machine_Sound;

    Image Power;

    private void Awake()
    {
        // Looked up in Awake so the sound is ready before Start plays it.
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
    }

    void Start()
    {
        FireButton = GameObject.Find("Fire");
        isStart = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        Invoke("ShowFireButton", 8f);
        Power = GameObject.Find("Power").GetComponent<Image>();
        // Power stays hidden until the last colour is cleared.
        Power.gameObject.GetComponent<Image>().enabled = false;
    }

    void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    void Update()
    {
        if(isStart)
        {
            // MoveTowards never overshoots, so the rack stops at the target; at 1.8 units per
            // second and 60 frames per second it moves 0.03 units per frame, while later phases
            // use 0.5.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.8f * Time.deltaTime);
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
        if (isFifth)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase6Position.position, 0.5f * Time.deltaTime);
        }
        if (isSixth)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase7Position.position, 0.5f * Time.deltaTime);
        }
        // Tags are counted every frame; if the next colour is already empty as well, its branch
        // also passes in this same frame, since the latch it waits on was just set.
        if (GameObject.FindGameObjectsWithTag("Voilet").Length == 0 && First == 0)
        {
            print("Voilet Label");
            First = 1;
            isStart = false;
            isFirst = true;
            StartCoroutine(waitToPlay());
        }
        if (GameObject.FindGameObjectsWithTag("LightGreen").Length == 0 && Second == 0 && First == 1)
        {
            print("LightGreen Label");
            Second = 1;
            isFirst = false;
            isSecond = true;
            StartCoroutine(waitToPlay());
        }
        if (GameObject.FindGameObjectsWithTag("Blue").Length == 0 && Third == 0 && Second == 1)
        {
            print("Blue Label");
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
        if (GameObject.FindGameObjectsWithTag("Yellow").Length == 0 && Sixth == 0 && Fifth == 1)
        {
            print("Yellow Label");
            Sixth = 1;
            isFifth = false;
            isSixth = true;
            StartCoroutine(waitToPlay());
            Power.gameObject.GetComponent<Image>().enabled = true;
        }
    }

    IEnumerator waitToPlay()
    {
        // Resets BallShooting.data.isPressed, then hides the fire button for three seconds while
        // the machine sound plays, and afterwards brings the button back and stops the sound.
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        yield return new WaitForSeconds(3);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
