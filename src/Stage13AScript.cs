/*
 * Turns a cannon child into place, then moves a main rack through seven points as six colour
 * groups are cleared in the order LightGreen, Voilet, Yellow, Green, Red, Blue. Awake shows the
 * Level1 image, resets the Waiting preference and finds the cannon parent and child by tag. Start
 * hides the old hurdles and old rack and starts the rotation. The rack stays still during the
 * rotation, because no leg flag is set until Move_After_Rotate sets isFirst. After that, each
 * cleared group switches the leg and runs a 2-second waitToPlay pause, and the last one shows
 * Power.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage13AScript : MonoBehaviour
{
    [Header("Stage 13A")]
    public GameObject MainRack, RedRack, YellowRack, GreenRack, BlueRack, LightGreenRack, VoiletRack;
    private bool isStart, isFirst, isSecond, isThird, isForth, isFifth,  isSixth;
    private int First,Second,Third,Forth,Fifth,Sixth;

    public Transform Phase1Position, Phase2Position, Phase3Position, Phase4Position,Phase5Position,Phase6Position,Phase7Position;

    private GameObject FireButton;
    public AudioSource Machine_Sound;

    private Image Power;
    [Header("MoveNew")]
    public GameObject Cannons;
    public GameObject Cannons_1_Child,old_hurdles,old_rack;

    public GameObject Level_1_Photo;
    /// <summary>
    /// This gates the rotation step in Update and is set only by Start and cleared only by
    /// Move_After_Rotate.
    /// </summary>
    private bool isRotateCannon = false;

    private void Awake()
    {
        Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();
        Cannons = GameObject.FindGameObjectWithTag("CannonParent");
        Cannons_1_Child = GameObject.FindGameObjectWithTag("CannonChild");

        Level_1_Photo = GameObject.Find("Level1");
        Level_1_Photo.GetComponent<Image>().enabled = true;
        PlayerPrefs.SetInt("Waiting", 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        FireButton = GameObject.Find("Fire");
        FireButton.SetActive(false);
        Machine_Sound.Play();
        Invoke("ShowFireButton", 5f);

        
        Power = GameObject.Find("Power").GetComponent<Image>();        
        Power.enabled = false;

        old_hurdles.SetActive(false);
        old_rack.SetActive(false);

        isRotateCannon = true;
    }

    private void ShowFireButton()
    {
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    /// <summary>
    /// This ends the rotation phase and starts the first leg, which moves both the rack and the
    /// cannons.
    /// </summary>
    void Move_After_Rotate()
    {
        isFirst = true;
        isRotateCannon = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isRotateCannon)
        {
            // Slerp with t equal to deltaTime times 5 covers a share of the remaining angle each
            // frame, about 8 percent at 60 fps. The child therefore eases toward 90 degrees around
            // Y and slows as it nears the target.
            Cannons_1_Child.transform.rotation = Quaternion.Slerp(Cannons_1_Child.transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 5);
            // This is scheduled again on every rotating frame, so the first call lands 1.5 seconds
            // after the rotation starts. Calls queued on later frames keep arriving for up to
            // another 1.5 seconds, and each one sets isFirst to true again.
            Invoke("Move_After_Rotate",1.5f);
        }


        if (isStart)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.8f * Time.deltaTime);

        }
        if (isFirst)
        {
            MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase2Position.position, 1.6f * Time.deltaTime);

            // The cannon parent moves toward world point (-9, 0, 0.08) at 2 units per second only
            // during this leg.
            Cannons.transform.position = Vector3.MoveTowards(Cannons.transform.position, new Vector3(-9,0,0.08f), 2f * Time.deltaTime);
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

        // If LightGreen is already empty on the first frame, this sets isFirst before the
        // rotation's own call does.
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
            // Power already holds the Image component, so this enables the same image that Start
            // disabled.
            Power.gameObject.GetComponent<Image>().enabled = true;
        }
    }
    IEnumerator waitToPlay()
    {
      
        BallShooting.data.isPressed = false;
       
        Machine_Sound.Play();
        FireButton.SetActive(false);
        // The pause here is 2 seconds, shorter than the 5 seconds in the four-group stages.
        yield return new WaitForSeconds(2f);
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }

    


}
