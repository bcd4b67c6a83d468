/*
 * Moves a rack through three positions as Red and then Blue tagged objects are cleared, hiding the
 * Fire button and playing the machine sound during each move. Start shows the button after 3 s.
 * Update slides the rack toward the active phase's position and advances the phase once a colour's
 * tag count is zero. Each advance runs waitToPlay, a 2 s pause, and clearing Blue shows the Power
 * image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Stage4Script : MonoBehaviour {
	[Header("Stage 4")]
	public GameObject MainRack;
	public GameObject RedRack;
	public GameObject BlueRack;

	private bool isStart;
	private bool isFirst;
	private bool isSecond;

	/// <summary>
	/// Each int becomes 1 when its colour clears, so its block runs only once. Blue's check also
	/// needs First to be 1.
	/// </summary>
	private int First = 0;
	private int Second = 0;
	public Transform Phase1Position;
	public Transform Phase2Position;
	public Transform Phase3Position;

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
			// At 1 unit/s, a rack 3 units from Phase1Position arrives in about 3 s, the same delay
			// as ShowFireButton.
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

		if(((GameObject.FindGameObjectsWithTag("Red").Length == 0) && (First == 0)))
		{
			print("Red Label");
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
			Power.gameObject.GetComponent<Image>().enabled = true;
		}
	}

	IEnumerator waitToPlay()
    {
        BallShooting.data.isPressed = false;
        Machine_Sound.Play();
        FireButton.SetActive(false);
        
        // At 0.5 units/s, the rack moves up to 1 unit toward the next position before the button
        // returns.
        yield return new WaitForSeconds(2);
        
        FireButton.SetActive(true);
        Machine_Sound.Stop();
    }
}
