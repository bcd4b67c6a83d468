/*
 * Runs a stage that hides the previous rack, destroys the old hurdles, slides the cannon group to
 * (0, 0, -5), then steps a new rack through positions as coloured targets are cleared in the order
 * Blue, Green, Red, Yellow. Awake finds the sound, the cannon parent and the Level1 image, shows
 * that image and stores Waiting as 0; Start hides the fire button for six seconds and destroys the
 * old hurdles after one second. Each cleared colour redirects the rack and starts waitToPlay,
 * which hides the fire button for five seconds; after Yellow the Power image is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage11AScript : MonoBehaviour {

    [Header("Stage 11A")]

    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;

    bool isStart;
    bool isFirst;
    bool isSecond;
    bool isThird;
    bool isForth;

    /// <summary>
    /// Same latch chain as the other stage: each int moves to 1 once and gates the next colour.
    /// </summary>
    int First;
    int Second;
    int Third;
    int Forth;

    public Transform Phase1Position;
    public Transform Phase2Position;
    public Transform Phase3Position;
    public Transform Phase4Position;
    public Transform Phase5Position;

    GameObject FireButton;
    public AudioSource Machine_Sound;
    Image Power;

    [Header("MoveNew")]
    public GameObject Cannons;
    public GameObject old_hurdles;
    public GameObject old_rack;
    public GameObject Level_1_Photo;

    private void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        Cannons = GameObject.FindGameObjectWithTag("CannonParent");
        Level_1_Photo = GameObject.Find("Level1");
        Level_1_Photo.GetComponent<Image>().enabled = true;
        PlayerPrefs.SetInt("Waiting", 0);
    }

    void Start()
    {
        FireButton = GameObject.Find("Fire");
        // The stage begins in the isSecond phase, heading for Phase3Position at 1.2 units per
        // second while also moving the cannons.
        isSecond = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        Invoke("ShowFireButton", 6f);
        Power = GameObject.Find("Power").GetComponent<Image>();
        Power.enabled = false;
        Destroy(old_hurdles, 1f);
        old_rack.SetActive(false);
    }

    void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    void Update()
    {
        if (isStart)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.3f * Time.deltaTime);
        }

        if (isFirst)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 0.5f * Time.deltaTime);
        }
        if (isSecond)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase3Position.position, 1.2f * Time.deltaTime);

            // Runs whenever isSecond is set, including after Green is cleared, but does nothing
            // once the cannons sit at (0, 0, -5); they move 2 units per second.
            Cannons.transform.position = Vector3.MoveTowards(Cannons.transform.position, new Vector3(0f, 0f, -5f), 2f * Time.deltaTime);
        }
        if (isThird)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase4Position.position, 0.5f * Time.deltaTime);
        }
        if (isForth)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase5Position.position, 0.5f * Time.deltaTime);
        }
        // Clearing Blue sends the rack toward Phase2Position at 0.5 units per second; clearing
        // Green then returns it to the isSecond phase, which again uses 1.2 units per second.
        if (GameObject.FindGameObjectsWithTag("Blue").Length == 0 && First == 0)
        {
            print("Blue Label");
            First = 1;
            isStart = false;
            isSecond = false;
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
            Power.enabled = true;
        }
    }

    IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        // Five-second pause here, against the six-second delay in Start.
        yield return new WaitForSeconds(5);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
