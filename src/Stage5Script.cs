/*
 * Moves a rack through four positions as Green, Red and Blue tagged objects are cleared in that
 * order, hiding the Fire button during each move. Start hides the button, plays the machine sound
 * and shows the button 3 s later. Update slides the rack toward the set phase's position each
 * frame. When a colour's count reaches zero after its predecessor's, the phase advances and
 * waitToPlay keeps the button hidden with the sound on for 2 s; clearing Blue shows the Power
 * image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage5Script : MonoBehaviour {
	[Header("Stage 5")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject BlueRack;
	public GameObject GreenRack;

	/// <summary>
	/// Phase flags choose the rack's target. Each transition turns one off and the next on, so at
	/// most one is true.
	/// </summary>
	private bool isStart;
	private bool isFirst;
	private bool isSecond;
	private bool isThird;

	private int First = 0;
	private int Second = 0;
	private int Third = 0;
	public Transform Phase1Position;
	public Transform Phase2Position;
	public Transform Phase3Position;
	public Transform Phase4Position;

	private GameObject FireButton;

	public AudioSource Machine_Sound;

	private Image Power;

	private void Awake()
	{

		Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();

	}

	// Use this for initialization
	void Start () {
		// GameObject.Find returns only active objects, so the Fire object must be active in the
		// scene when Start runs.
		FireButton = GameObject.Find("Fire");
		isStart = true;
		FireButton.SetActive(false);
		Machine_Sound.Play();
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
			// The entry slide runs at 1 unit/s, and each later phase at 0.5 units/s, so a 1.5-unit
			// phase step takes 3 s.
			MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1f * Time.deltaTime);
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


		// Each colour fires its block once its tag count reaches zero and the colour before it
		// has fired, once only because of its int flag.
		if(((GameObject.FindGameObjectsWithTag("Green").Length == 0) && (First == 0)))
		{
			print("Green Label");
			First = 1;
			isStart = false;
			isFirst = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Red").Length == 0) && (Second == 0) && (First == 1)))
		{
			print("Red Label");
			Second = 1;
			isFirst = false;
			isSecond = true;
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Blue").Length == 0) && (Third == 0) && (Second == 1)))
		{
			print("Blue Label");
			Third = 1;
			isSecond = false;
			isThird = true;
			StartCoroutine(waitToPlay());
			// Power appears only after the last colour, Blue, clears.
			Power.gameObject.GetComponent<Image>().enabled = true;
		}
	}

	IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        
        yield return new WaitForSeconds(2);
        
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
