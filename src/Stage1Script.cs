/*
 * Runs the two-colour stage: the main rack moves to its start position, then advances once when
 * all Red targets are gone and again when all Yellow ones are. Start hides the Fire button under
 * the machine sound for 5 s. Each step starts waitToPlay, which hides it for another 5 s, and the
 * Yellow step also reveals the Power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage1Script : MonoBehaviour
{
    [Header("Stage 1")]
    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    bool isStart, isFirst, isSecond;
    /// <summary>
    /// Each is 0 until its step has run, then 1. The second block also needs First at 1, so Yellow
    /// cannot step before Red.
    /// </summary>
    int First, Second;
    public Transform Phase1Position, Phase2Position, Phase3Position;
    GameObject FireButton;
    public AudioSource Machine_Sound;
    Image Power;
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
        Invoke("ShowFireButton", 5f);

        Power = GameObject.Find("Power").GetComponent<Image>();
        Power.enabled = false;
    }

    void ShowFireButton() {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart) {
            // The opening move runs at 1 unit/s, twice the speed of the two later phases.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1 * Time.deltaTime);
        }

        if (isFirst) {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 0.5f * Time.deltaTime);
        }

        if (isSecond)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase3Position.position, 0.5f * Time.deltaTime);
        }

        // An empty tag search counts as cleared, so with no Red targets present this step runs on
        // the first frame.
        if (GameObject.FindGameObjectsWithTag("Red").Length == 0 && First == 0)
        {
            print("Red Label");
            First = 1;
            isStart = false;
            isFirst = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Yellow").Length == 0 && Second == 0 && First == 1)
        {
            print("Yellow Label");
            Second = 1;
            isFirst = false;
            isSecond = true;
            StartCoroutine(waitToPlay());
            Power.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Clears the shared pressed flag, then keeps Fire hidden with the sound on for 5 s.
    /// </summary>
    IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        yield return new WaitForSeconds(5f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
