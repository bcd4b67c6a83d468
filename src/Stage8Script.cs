/*
 * Moves a rack through six positions as Voilet, Yellow, Green, Red and Blue tagged objects are
 * cleared in turn, and hides the Fire button around each move. Start hides the button, plays the
 * machine sound, saves UnlockTank4 as 1 and shows the button after 3 s. Update moves the rack
 * toward the position of the set phase flag, then checks each colour only once its predecessor's
 * int is 1. Each advance starts waitToPlay, which hides the button with the sound on for 2 s;
 * clearing Blue shows the Power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage8Script : MonoBehaviour {
	[Header("Stage 8")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject YellowRack;
	public GameObject GreenRack;
	public GameObject BlueRack;
	public GameObject VoiletRack;

	/// <summary>
	/// From Start on, exactly one of these is true. Each colour block turns the current one off and
	/// the next one on.
	/// </summary>
	private bool isStart;
	private bool isFirst;
	private bool isSecond;
	private bool isThird;
	private bool isForth;
	private bool isFifth;

	/// <summary>
	/// Each is 0 until its colour has cleared and 1 afterwards. None is ever reset, so the sequence
	/// runs once per component instance.
	/// </summary>
	private int First = 0;
	private int Second = 0;
	private int Third = 0;
	private int Forth = 0;
	private int Fifth = 0;
	public Transform Phase1Position;
	public Transform Phase2Position;
	public Transform Phase3Position;
	public Transform Phase4Position;
	public Transform Phase5Position;
	public Transform Phase6Position;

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
		PlayerPrefs.SetInt("UnlockTank4",1);
		Invoke("ShowFireButton", 3);
		Power = GameObject.Find("Power").GetComponent<Image>();
		// Power is hidden at start and shown only in the Blue block.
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
			// At 1.3 units/s the rack covers 3.9 units in 3 s, the same delay used for
			// ShowFireButton.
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

		if (isFifth)
		{
			MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase6Position.position, 0.5f * Time.deltaTime);
		}

		// In a scene with no active Voilet objects, this check passes on the first frame.
		if(((GameObject.FindGameObjectsWithTag("Voilet").Length == 0) && (First == 0)))
		{
			print("Voilet Label");
			First = 1;
			isStart = false;
			isFirst = true;
			// Each check waits for the one before it. If several colours are already empty, their
			// blocks all run in one frame and the rack jumps ahead to the latest phase.
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Yellow").Length == 0) && (Second == 0) && (First == 1)))
		{
			print("Yellow Label");
			Second = 1;
			isFirst = false;
			isSecond = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Green").Length == 0) && (Third == 0) && (Second == 1)))
		{
			print("Green Label");
			Third = 1;
			isSecond = false;
			isThird = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Red").Length == 0) && (Forth == 0) && (Third == 1)))
		{
			print("Red Label");
			Forth = 1;
			isThird = false;
			isForth = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Blue").Length == 0) && (Fifth == 0) && (Forth == 1)))
		{
			print("Blue Label");
			Fifth = 1;
			isForth = false;
			isFifth = true;
			StartCoroutine(waitToPlay());
			Power.gameObject.GetComponent<Image>().enabled = true;
		}
	}

	IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        
        // During this 2 s pause, at 0.5 units/s, the rack moves up to 1 unit.
        yield return new WaitForSeconds(2);
        
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
