/*
 * Runs the same colour-ordered rack sequence (Blue, Green, Red, Yellow), and also changes the
 * scene set-up when it loads. Awake shows the Level1 image, resets the Waiting preference and
 * finds the cannon group by its CannonParent tag. Start hides the Fire button for 6 seconds,
 * queues the old hurdles for destruction and hides the old rack. During the first leg, the cannons
 * glide to a fixed world point beside the rack, and the Power image appears once Yellow is
 * cleared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage12AScript : MonoBehaviour
{
    [Header("Stage 12A")]
    public GameObject MainRack, RedRack, YellowRack, GreenRack, BlueRack;
    private bool isStart, isFirst, isSecond, isThird, isForth;
    private int First,Second,Third,Forth;

    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position,Phase5Position;

    private GameObject FireButton;
    public AudioSource Machine_Sound;

    private Image Power;

    [Header("MoveNew")]
    public GameObject Cannons,old_hurdles,old_rack;

    public GameObject Level_1_Photo;

    private void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        // This is found by tag, so the scene must hold an active object tagged CannonParent, or
        // the Update move fails.
        Cannons = GameObject.FindGameObjectWithTag("CannonParent");

        Level_1_Photo = GameObject.Find("Level1");
        Level_1_Photo.GetComponent<Image>().enabled = true;
        // This stores 0 under Waiting through PlayerPrefs each time the stage loads.
        PlayerPrefs.SetInt("Waiting", 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        FireButton = GameObject.Find("Fire");
        // The opening leg starts on isFirst, so the rack heads for Phase2Position and the cannons
        // move right away.
        isFirst = true;
        FireButton.SetActive(false);
        Machine_Sound.Play();
        Invoke("ShowFireButton", 6f);

        
        Power = GameObject.Find("Power").GetComponent<Image>();        
        Power.enabled = false;

        // Destroy with a delay removes old_hurdles one second later, not on this frame.
        Destroy(old_hurdles, 1f);
        old_rack.SetActive(false);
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
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 1.3f * Time.deltaTime);
            // The cannons move toward world point (0, 0, -5) at 2 units per second only while
            // isFirst is set, so they stop wherever they are once Green is cleared.
            Cannons.transform.position = Vector3.MoveTowards(Cannons.transform.position, new Vector3(0,0,-5), 2f * Time.deltaTime);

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
            // The image is hidden in Start and enabled only at this last transition.
            Power.enabled = true;
        }
        
      
    }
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
