/*
 * Moves a main rack through seven points as six colour groups are cleared in the order LightGreen,
 * Voilet, Yellow, Green, Red, Blue. The opening leg uses isSecond, so the rack first heads for
 * Phase3Position at 1.6 units per second. It then drops back to Phase2Position before continuing.
 * Start hides the Fire button for 3.5 seconds, and each later change runs a 2-second waitToPlay
 * pause. The final change shows Power2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage13Script : MonoBehaviour
{
    [Header("Stage 13")]
    public GameObject MainRack, RedRack, YellowRack, GreenRack, BlueRack, LightGreenRack, VoiletRack;
    private bool isStart, isFirst, isSecond, isThird, isForth, isFifth,  isSixth;
    private int First,Second,Third,Forth,Fifth,Sixth;

    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position,Phase5Position,Phase6Position,Phase7Position;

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
        FireButton = GameObject.Find("Fire");
        // isSecond serves two legs here: the opening move and the leg after Voilet, and both head
        // for Phase3Position.
        isSecond = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        // This shows the button after 3.5 seconds, the shortest opening wait among these stages.
        Invoke("ShowFireButton", 3.5f);

        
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
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.8f * Time.deltaTime);

        }
        if (isFirst)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 0.5f * Time.deltaTime);

        }
        if (isSecond)
        {
            // At 1.6 units per second this leg covers about 0.027 units per frame at 60 fps, and
            // the speed applies both times isSecond is set.
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase3Position.position, 1.6f * Time.deltaTime);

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

        // Clearing LightGreen ends the opening Phase3 leg and starts the Phase2 leg.
        if (GameObject.FindGameObjectsWithTag("LightGreen").Length == 0 && First == 0)
        {
            print("LightGreen Label");
            First = 1;
            isStart = false;
            isSecond = false;
            isFirst = true;
            StartCoroutine(waitToPlay());
        }

        // Clearing Voilet turns isSecond back on, so the rack returns toward Phase3Position at the
        // faster 1.6 speed.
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
            // Power2 starts hidden in Start and is shown only after the sixth group, Blue, is
            // cleared.
            Power2.enabled = true;
        }
    }
    IEnumerator waitToPlay()
    {
      
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        // A leg cleared within 2 seconds of the previous one starts an overlapping coroutine, and
        // the earlier one shows the button first.
        yield return new WaitForSeconds(2f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    


}
