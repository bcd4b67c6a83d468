/*
 * Moves a rack through five set positions as colour-tagged objects are cleared in the order Blue,
 * Green, Red, Yellow, and hides the Fire button during each move. Awake finds the machine sound,
 * the cannon parent and the Level1 image. Start hides the button, plays the sound and schedules
 * ShowFireButton after 8 s. Update slides the rack toward the position of whichever phase flag is
 * set. Each colour that empties sets the next flag and starts waitToPlay, which hides the button
 * with the sound on for 5 s, and clearing Yellow also shows the Power image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage3AScript : MonoBehaviour {
	[Header("Stage 3")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject YellowRack;
	public GameObject GreenRack;
	public GameObject BlueRack;

	/// <summary>
	/// These flags pick the rack's target in Update. Each transition turns one flag off and the
	/// next on, so at most one is true at a time.
	/// </summary>
	private bool isStart;
	private bool isFirst;
	private bool isSecond;
	private bool isThird;
	private bool isForth;

	/// <summary>
	/// Set to 1 once a colour's transition has run. Each later colour check also needs the previous
	/// int to be 1.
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

	[Header("MoveNew")]

	public GameObject Cannons;
	public GameObject old_hurdles;
	public GameObject old_rack;
	public GameObject Level_1_Photo;

	private void Awake()
	{

		// This runs in Awake, so Machine_Sound is assigned before Start plays it. If no
		// MachineSound object exists, this throws a NullReferenceException.
		Machine_Sound = GameObject.Find("MachineSound").GetComponent<AudioSource>();

		Cannons = GameObject.FindGameObjectWithTag("CannonParent");
		Level_1_Photo = GameObject.Find("Level1");
		Level_1_Photo.GetComponent<Image>().enabled = true;

		PlayerPrefs.SetInt("Waiting", 0);

	}

	// Use this for initialization
	void Start () {
		FireButton = GameObject.Find("Fire");
		isStart = true;
		FireButton.SetActive(false);
		Machine_Sound.Play();
		// Invoke is not a coroutine, so StopAllCoroutines leaves it running. If Blue clears first,
		// this still fires at 8 s and shows the button during that pause.
		Invoke("ShowFireButton", 8);
		Power = GameObject.Find("Power").GetComponent<Image>();
		Power.enabled = false;

		// The hurdles go after a 1 s delay, while the old rack is hidden at once.
		Destroy(old_hurdles, 1f);
		old_rack.SetActive(false);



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
			// MoveTowards caps each step at speed × deltaTime. At 1.3 units/s, a rack 2.6 units
			// away arrives in about 2 s and then holds there.
			MainRack.transform.position = Vector3.MoveTowards(MainRack.transform.position, Phase1Position.position, 1.3f * Time.deltaTime);
			// The cannons move only while isStart holds; once Blue clears, they stop wherever they
			// are.
			Cannons.transform.position = Vector3.MoveTowards(Cannons.transform.position, new Vector3(0f, 0f, -5f), 2f * Time.deltaTime);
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

		// Each colour is checked on every frame once the colour before it is cleared. The int flag
		// makes each block run only once. If two colours empty in the same frame, both blocks run,
		// and the later phase flag wins.
		if(((GameObject.FindGameObjectsWithTag("Blue").Length == 0) && (First == 0)))
		{
			print("Blue Label");
			First = 1;
			isStart = false;
			isFirst = true;
			// A colour that clears within the 5 s pause cancels the earlier pause and starts its own.
			StopAllCoroutines();
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Green").Length == 0) && (Second == 0) && (First == 1)))
		{
			print("Green Label");
			Second = 1;
			isFirst = false;
			isSecond = true;
			StopAllCoroutines();
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Red").Length == 0) && (Third == 0) && (Second == 1)))
		{
			print("Red Label");
			Third = 1;
			isSecond = false;
			isThird = true;
			StopAllCoroutines();
			StartCoroutine(waitToPlay());
		}
		if(((GameObject.FindGameObjectsWithTag("Yellow").Length == 0) && (Forth == 0) && (Third == 1)))
		{
			print("Yellow Label");
			Forth = 1;
			isThird = false;
			isForth = true;
			StopAllCoroutines();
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
