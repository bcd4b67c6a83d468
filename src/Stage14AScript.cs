/*
 * Drives a stage in which a cannon turns, then the main rack and the cannons slide into place, and
 * the rack then steps through six more positions as each colour of target is cleared. Awake looks
 * up the shared scene objects by name and tag. Start hides the Fire button under the machine sound
 * for 6 s. Update runs the movement flags and the clear checks every frame. Each cleared colour
 * latches its counter to 1, swaps the active movement flag to the next phase and starts
 * waitToPlay, which blocks firing again for 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage14AScript : MonoBehaviour
{
    [Header("Stage 14A")]
    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    public GameObject BlueRack;
    public GameObject LightGreenRack;
    public GameObject VoiletRack;
    /// <summary>
    /// Each clear block turns off the previous phase flag as it turns on the next one.
    /// </summary>
    bool isStart, isFirst, isSecond, isThird, isForth, isFifth, isSixth;
    /// <summary>
    /// Step latches are 0 until that colour's block has run, then 1. Each block also needs the
    /// latch before it at 1, which fixes the order LightGreen, Voilet, Yellow, Green, Red, Blue.
    /// </summary>
    int First, Second, Third, Forth, Fifth, Sixth;
    /// <summary>
    /// Phase1Position is the target before any colour is cleared, and PhaseN+1Position is the
    /// target after step N.
    /// </summary>
    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position, Phase5Position, Phase6Position, Phase7Position;
    GameObject FireButton;
    public AudioSource Machine_Sound;
    Image Power;
    [Header("MoveNew")]
    public GameObject Cannons;
    public GameObject Cannons_1_Child;
    public GameObject old_hurdles;
    public GameObject old_rack;
    public GameObject Level_1_Photo;
    bool isRotateCannon;
    void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        Cannons = GameObject.FindGameObjectWithTag("CannonParent");
        Cannons_1_Child = GameObject.FindGameObjectWithTag("CannonChild");

        Level_1_Photo = GameObject.Find("Level1");
        Level_1_Photo.GetComponent<Image>().enabled = true;
        // Resets the stored Waiting value to 0 whenever this stage object wakes.
        PlayerPrefs.SetInt("Waiting", 0);
    }
    void Start()
    {
        FireButton = GameObject.Find("Fire");
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // Fire returns and the machine stops 6 s later on their own timer, regardless of any
        // waitToPlay still running then.
        Invoke("ShowFireButton", 6f);

        Power = GameObject.Find("Power").GetComponent<Image>();
        Power.enabled = false;

        old_hurdles.SetActive(false);
        old_rack.SetActive(false);

        // Rotation runs first, and Move_After_Rotate later hands over to the rack movement.
        isRotateCannon = true;
    }

    void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    void Move_After_Rotate()
    {
        // Switches from the turning cannon to the slide that carries the rack to Phase1Position
        // and the cannons toward (-9, 0, 0.08).
        isStart = true;
        isRotateCannon = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (isRotateCannon)
        {
            // Slerp with t = deltaTime × 5 closes a fixed share of the remaining angle each frame.
            // At 0.02 s per frame t is 0.1, so a 90° gap shrinks by about 9° in the first frame,
            // and the turn approaches 90° without a step that lands exactly on it.
            Cannons_1_Child.transform.rotation = Quaternion.Slerp(Cannons_1_Child.transform.rotation, Quaternion.Euler(0, 90f, 0), Time.deltaTime * 5f);
            // A new Invoke is queued on every frame this flag is set, so Move_After_Rotate runs
            // once for each such frame, the first call coming 1.5 s after turning began.
            Invoke("Move_After_Rotate", 1.5f);
            
        }
        if (isStart)
        {
            // MoveTowards never overshoots, so the rack stops exactly on the target; at 1.8
            // units/s a 3.6-unit trip takes 2 s.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.8f * Time.deltaTime);
            Cannons.transform.position = Vector3.MoveTowards(Cannons.transform.position, new Vector3(-9, 0, 0.08f), 2f * Time.deltaTime);

            
        }

        if (isFirst)
        {
            // Later phases move at 0.5 units/s, so a 1-unit gap takes 2 s, the same span for which
            // waitToPlay hides the Fire button.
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

        // An empty tag search counts as cleared. A colour with no targets in the scene fires its
        // step as soon as the colour before it, and several blocks can fire in the same frame in
        // source order.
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
            // Clearing the last colour also shows the Power image that Start hid.
            Power.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Blocks firing for 2 s after each step: it clears the shared pressed flag, plays the machine
    /// sound and hides Fire. Overlapping runs each show the button again and stop the sound when
    /// their own wait ends.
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
