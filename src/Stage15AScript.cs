/*
 * Runs a four-colour stage in which the main rack and the cannons slide into place, then the rack
 * steps through four more positions as the Blue, Green, Red and Yellow targets are cleared in that
 * order. Awake finds the shared sound, the cannon parent and the Level1 image. Start hides the
 * Fire button for 7 s, removes the previous stage's hurdles and rack, and begins the opening
 * slide. Update moves toward the active phase and checks the tags, and each cleared colour starts
 * waitToPlay, which blocks firing for 5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage15AScript : MonoBehaviour
{
    [Header("Stage 15A")]
    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;
    bool isStart, isFirst, isSecond, isThird, isForth;
    int First, Second, Third, Forth;
    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position, Phase5Position;
    GameObject FireButton;
    public AudioSource Machine_Sound;
    Image Power;
    [Header("MoveNew")]
    public GameObject Cannons;
    public GameObject old_hurdles;
    public GameObject old_rack;
    public GameObject Level_1_Photo;
    void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        Cannons = GameObject.FindGameObjectWithTag("CannonParent");

        Level_1_Photo = GameObject.Find("Level1");
        Level_1_Photo.GetComponent<Image>().enabled = true;
        // Resets the stored Waiting value each time this stage wakes.
        PlayerPrefs.SetInt("Waiting", 0);
        
    }
    void Start()
    {
        FireButton = GameObject.Find("Fire");
        isStart = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // ShowFireButton runs on its own 7 s timer. If Blue clears at 3 s, its 5 s waitToPlay ends
        // at 8 s, but Fire reappears at 7 s.
        Invoke("ShowFireButton", 7f);

        Power = GameObject.Find("Power").GetComponent<Image>();
        Power.enabled = false;
        // The old hurdles are destroyed after a 1 s delay, while the old rack is only deactivated
        // at once.
        Destroy(old_hurdles, 1f);
        old_rack.SetActive(false);

    }

    void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
    // Update is called once per frame
    void Update()
    {
        if (isStart) {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.3f * Time.deltaTime);
            // The cannons glide at 2 units/s toward a fixed world point and stop moving once the
            // Blue step clears isStart.
            Cannons.transform.position = Vector3.MoveTowards(Cannons.transform.position, new Vector3(0, 0, -5f), 2f * Time.deltaTime);
        }

        if (isFirst) {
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

        // A tag with no objects left counts as cleared, and the steps can only run in order
        // because each needs the latch before it.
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
            // The last step shows the Power image hidden in Start.
            Power.GetComponent<Image>().enabled = true;
        }
    }

    IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        // Fire stays hidden for 5 s per step here, longer than the 2 s of the six-colour stages.
        yield return new WaitForSeconds(5f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
