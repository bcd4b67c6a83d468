/*
 * Moves a main rack through five legs toward set points, advancing one leg each time every object
 * with one colour tag is gone, in the order Blue, Green, Red, Yellow. Here the opening leg is
 * isStart, so the rack first heads quickly for Phase1Position. Start hides the Fire button for 7
 * seconds and stores the UnlockTank2 preference. Every later change pauses play through
 * waitToPlay, and the last change shows Power2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage12Script : MonoBehaviour
{
    [Header("Stage 12")]
    public GameObject MainRack, RedRack, YellowRack, GreenRack, BlueRack;
    private bool isStart, isFirst, isSecond, isThird, isForth;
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
        FireButton = GameObject.Find("Fire");
        // Unlike the other legs, isStart moves at 1.3 units per second, so the rack reaches
        // Phase1Position faster than the later 0.5 legs.
        isStart = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        PlayerPrefs.SetInt("UnlockTank2", 1);
        // The Fire button stays hidden for 7 seconds while the opening leg plays.
        Invoke("ShowFireButton", 7f);

        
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
            // After Blue is cleared, the rack slows to 0.5 units per second, about 0.0083 units
            // per frame at 60 fps.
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
      
        // Clearing the pressed state on the shared BallShooting.data keeps a press held during one
        // leg from carrying into the next.
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        // Coroutines that overlap share the button, so the one that ends first shows it again.
        yield return new WaitForSeconds(5f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }


}
