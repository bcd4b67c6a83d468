/*
 * Moves a rack through six positions as LightGreen, Blue, Green, Red and Yellow tagged objects are
 * cleared in that order, hiding the Fire button during each move. Awake finds the machine sound.
 * Start hides the button, plays the sound and shows the button after 8 s. Update steps the rack
 * toward the position chosen by the set phase flag, then checks each colour against its
 * predecessor's int flag. Each cleared colour starts waitToPlay, a 3 s pause with the button
 * hidden and the sound on, and clearing Yellow shows the Power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage7Script : MonoBehaviour {
	[Header("Stage 7")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject YellowRack;
	public GameObject GreenRack;
	public GameObject BlueRack;
	public GameObject LightGreenRack;

	private bool isStart;
	private bool isFirst;
	private bool isSecond;
	private bool isThird;
	private bool isForth;
	private bool isFifth;

	/// <summary>
	/// These are five once-only markers, one per colour. A colour's check needs the previous marker
	/// to be 1.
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
		// In these 8 s, at 1.6 units/s, the rack covers up to 12.8 units toward Phase1Position
		// before the button shows.
		Invoke("ShowFireButton", 8);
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
			// The entry slide runs at 1.6 units/s, and every later phase moves at 0.5 units/s.
			MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.6f * Time.deltaTime);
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

		// Each tag lookup runs every frame; a block waits for the colour before it. Only the int
		// flag prevents a block from repeating.
		if(((GameObject.FindGameObjectsWithTag("LightGreen").Length == 0) && (First == 0)))
		{
			print("LightGreen Label");
			First = 1;
			isStart = false;
			isFirst = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Blue").Length == 0) && (Second == 0) && (First == 1)))
		{
			print("Blue Label");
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
		if(((GameObject.FindGameObjectsWithTag("Yellow").Length == 0) && (Fifth == 0) && (Forth == 1)))
		{
			print("Yellow Label");
			Fifth = 1;
			// Turning isForth off stops the Phase5 move, so from the next frame only the Phase6
			// move runs.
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
        
        // During this 3 s pause, at 0.5 units/s, the rack moves up to 1.5 units before the button
        // returns.
        yield return new WaitForSeconds(3);
        
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
