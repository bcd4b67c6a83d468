/*
 * Moves a rack through five positions as Yellow, Green, Red and Blue tagged objects are cleared in
 * turn, and hides the Fire button around each move. Start hides the button, plays the machine
 * sound, saves UnlockTank3 as 1 and shows the button after 3 s. Update moves the rack toward the
 * target of the current phase flag. Each colour that empties after its predecessor advances the
 * flag and starts waitToPlay, which keeps the button hidden and the sound on for 2 s; clearing
 * Blue, the last colour, shows the Power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage6Script : MonoBehaviour {
	[Header("Stage 6")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject YellowRack;
	public GameObject GreenRack;
	public GameObject BlueRack;

	/// <summary>
	/// Start sets isStart, and the colour blocks pass the true value along one flag at a time,
	/// ending at isForth.
	/// </summary>
	private bool isStart;
	private bool isFirst;
	private bool isSecond;
	private bool isThird;
	private bool isForth;

	private int First = 0;
	private int Second = 0;
	private int Third = 0;
	private int Forth = 0;
	public Transform Phase1Position;
	public Transform Phase2Position;
	public Transform Phase3Position;
	public Transform Phase4Position;
	public Transform Phase5Position;

	private GameObject FireButton;

	public AudioSource Machine_Sound;

	private Image Power;

	private void Awake()
	{

		Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();

	}

	// Use this for initialization
	void Start () {
		FireButton = GameObject.Find("Fire");
		isStart = true;
		FireButton.SetActive(false);
		Machine_Sound.Play();
		// The saved UnlockTank3 value is set as soon as the stage starts, before any colour is
		// cleared.
		PlayerPrefs.SetInt("UnlockTank3",1);
		Invoke("ShowFireButton", 3);
		Power = GameObject.Find("Power").GetComponent<Image>();
		Power.gameObject.GetComponent<Image>().enabled = false;
	}

	void ShowFireButton()
	{
		FireButton.SetActive(true);
		Machine_Sound.Stop();
	}
	// Update is called once per frame
	void Update () {
		if(isStart)
		{
			// Once Yellow clears, the rack heads for Phase2Position from wherever it stopped, even
			// if it never reached Phase1Position.
			MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.3f * Time.deltaTime);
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

		if (isForth)
		{
			MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase5Position.position, 0.5f * Time.deltaTime);
		}

		// Each colour check runs every frame once the colour before it is cleared. The int flags
		// stop a transition from repeating after its colour is gone.
		if(((GameObject.FindGameObjectsWithTag("Yellow").Length == 0) && (First == 0)))
		{
			print("Yellow Label");
			First = 1;
			isStart = false;
			isFirst = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Green").Length == 0) && (Second == 0) && (First == 1)))
		{
			print("Green Label");
			Second = 1;
			isFirst = false;
			isSecond = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Red").Length == 0) && (Third == 0) && (Second == 1)))
		{
			print("Red Label");
			Third = 1;
			isSecond = false;
			isThird = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Blue").Length == 0) && (Forth == 0) && (Third == 1)))
		{
			print("Blue Label");
			Forth = 1;
			isThird = false;
			isForth = true;
			StartCoroutine(waitToPlay());
			Power.gameObject.GetComponent<Image>().enabled = true;
		}
	}

	IEnumerator waitToPlay()
    {
        // Each pause resets BallShooting.data.isPressed and hides the button, and the machine
        // sound runs until the 2 s wait ends.
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        
        yield return new WaitForSeconds(2);
        
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
