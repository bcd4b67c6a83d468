/*
 * Moves a rack through five positions as colour-tagged objects are cleared in the order Blue,
 * Green, Red, Yellow, and hides the Fire button during each move. Start hides the button, plays
 * the machine sound, saves UnlockTank2 as 1 and shows the button again after 8 s. Update slides
 * the rack toward the position of the set phase flag. When a colour's tag count reaches zero after
 * the previous colour's, the phase advances and waitToPlay runs a 5 s pause with the button
 * hidden; clearing Yellow shows the Power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage3Script : MonoBehaviour {
	[Header("Stage 3")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject YellowRack;
	public GameObject GreenRack;
	public GameObject BlueRack;

	private bool isStart;
	private bool isFirst;
	private bool isSecond;
	private bool isThird;
	private bool isForth;

	/// <summary>
	/// Each int turns to 1 when its colour clears. This stops that block from running again and
	/// unlocks the next colour's check.
	/// </summary>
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
		// Written on every Start, so the saved value stays 1 however often the stage loads.
		PlayerPrefs.SetInt("UnlockTank2",1);
		Invoke("ShowFireButton", 8);
		Power = GameObject.Find("Power").GetComponent<Image>();
		Power.enabled = false;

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

		// FindGameObjectsWithTag counts only active objects, so a colour whose objects are all
		// inactive or absent counts as cleared.
		if(((GameObject.FindGameObjectsWithTag("Blue").Length == 0) && (First == 0)))
		{
			print("Blue Label");
			First = 1;
			isStart = false;
			isFirst = true;
			// No earlier pause is stopped here. If Green clears within 5 s of Blue, two pauses
			// overlap, and the first to finish shows the button and stops the sound.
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
		if(((GameObject.FindGameObjectsWithTag("Yellow").Length == 0) && (Forth == 0) && (Third == 1)))
		{
			print("Yellow Label");
			Forth = 1;
			isThird = false;
			isForth = true;
			StartCoroutine(waitToPlay());
			Power.enabled = true;
		}
	}

	IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        
        yield return new WaitForSeconds(5);
        
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
