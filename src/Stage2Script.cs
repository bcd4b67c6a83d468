/*
 * Runs a three-colour stage in which the main rack moves to its start position, then steps to
 * three more as the Green, Red and Yellow targets are cleared in that order. Start hides the Fire
 * button under the machine sound for 8 s and hides the Power image. Update moves the rack toward
 * whichever phase flag is on and checks the tags every frame. Each step latches its counter, swaps
 * the movement flag and starts waitToPlay, and the Yellow step shows Power.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage2Script : MonoBehaviour
{
    [Header("Stage 2")]
    public GameObject MainRack;
    public GameObject RedRack;
    public GameObject YellowRack;
    public GameObject GreenRack;
    bool isStart, isFirst, isSecond, isThird;
    /// <summary>
    /// Each latch turns to 1 once, and a step also waits for the one before it. So if Red is
    /// cleared before Green, nothing happens until Green is cleared, and then both steps run in the
    /// same frame.
    /// </summary>
    int First, Second, Third;
    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position;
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
        // This 8 s hold is the longest opening of these stages. A 5 s waitToPlay started by a
        // clear at 4 s would end at 9 s, after Fire has already been shown at 8 s.
        Invoke("ShowFireButton", 8f);

        Power = GameObject.Find("Power").GetComponent<Image>();
        Power.GetComponent<Image>().enabled = false;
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
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1 * Time.deltaTime);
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

        // A Green tag with no objects counts as cleared, so this step can run on the first frame.
        if (GameObject.FindGameObjectsWithTag("Green").Length == 0 && First == 0)
        {
            print("Green Label");
            First = 1;
            isStart = false;
            isFirst = true;
            StartCoroutine(waitToPlay());
        }

        if (GameObject.FindGameObjectsWithTag("Red").Length == 0 && Second == 0 && First == 1)
        {
            print("Red Label");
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
            // Clearing the last colour reveals the Power image hidden in Start.
            Power.GetComponent<Image>().enabled = true;
        }
    }

    IEnumerator waitToPlay()
    {
        // Resets the shared pressed flag before hiding Fire for the 5 s pause.
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        yield return new WaitForSeconds(5f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
