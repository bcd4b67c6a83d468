/*
 * Moves a main rack through five legs, one target point per leg, and advances a leg each time
 * every object with one colour tag is gone, in the order Blue, Green, Red, Yellow. Start hides the
 * Fire button and plays the machine sound, then shows the button and stops the sound after 6
 * seconds. Each leg change runs waitToPlay for another 5-second pause, and the final change
 * reveals the Power2 image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage11Script : MonoBehaviour
{
    [Header("Stage 11")]
    public GameObject MainRack, RedRack, YellowRack, GreenRack, BlueRack;
    /// <summary>
    /// Each transition clears the old flag before setting the next, so at most one leg moves the
    /// rack in a frame.
    /// </summary>
    private bool isStart, isFirst, isSecond, isThird, isForth;
    /// <summary>
    /// These stay 0 until their colour group is handled and then become 1, so each transition fires
    /// only once although Update checks every frame.
    /// </summary>
    private int First,Second,Third,Forth;

    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position,Phase5Position;

    private GameObject FireButton;
    public AudioSource Machine_Sound;

    private Image Power2;

    private void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, so the button must be found before it is
        // hidden.
        FireButton = GameObject.Find("Fire");
        isFirst = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // This unlock flag is stored through PlayerPrefs as soon as the stage starts.
        PlayerPrefs.SetInt("UnlockTank2", 1);
        // This timer runs apart from waitToPlay, so if Blue is cleared within 6 seconds, this call
        // can show the button before that pause ends.
        Invoke("ShowFireButton", 6f);

        
        Power2 = GameObject.Find("Power2").GetComponent<Image>();        
        Power2.enabled = false;
    }

    private void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.3f * Time.deltaTime);

        }
        if (isFirst)
        {
            // MoveTowards steps at most speed times deltaTime and stops exactly on the target; at
            // 1.2 units per second and 60 fps that is 0.02 units per frame.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 1.2f * Time.deltaTime);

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

        // Each check waits for the one before it. If several groups are already empty in the same
        // frame, all of them trigger and the last flag set decides the phase.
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
            Power2.enabled = true;
        }
        
      
    }
    IEnumerator waitToPlay()
    {
      
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        // If a second leg change starts another coroutine inside these 5 seconds, the first one to
        // finish shows the button and stops the sound early.
        yield return new WaitForSeconds(5f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }


}
