/*
 * Runs one stage of a tank shooting game. On load it reads the saved stage and tank choices from
 * PlayerPrefs, spawns the stage prefab, turns on the matching tank and waiting cannon, and sets
 * the audio volume. Update keeps the score labels current and, while isTimer is set, drains the
 * clock image until the wait ends in Fail. Complete starts CoinCollection, which counts the score
 * up by ten on screen, shows the success panel and saves the new score. Fail, ShowCompletePanel
 * and Pause swap banner ads, and Fail and ShowCompletePanel call Ads, which alternates between an
 * AdMob interstitial and a Unity Ads video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using admob;
using UnityEngine.Advertisements;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class GameScript : MonoBehaviour
{
    Admob ad;

    /// <summary>
    /// Set in Awake to the newest instance, so other scripts reach the running stage controller
    /// through it.
    /// </summary>
    public static GameScript data;

    public GameObject Fire_Button;
    public Text GameScoreText;
    public Text Waiting_ScoreText;
    public GameObject WaitToEndPanel;

    public GameObject[] waiting_cannon;
   
    public Image Clock_Image;

    public GameObject GameOverPanel;
    public GameObject GameSuccessPanel;

    public GameObject nextStageButton;
    public Text GameCompleteScoreTexting;

    public GameObject PausePanel;

    public Text Stage_Text;

    public GameObject VideoNotAvailText;

    public GameObject CoinsUseButton;

    public GameObject Error_Panel;

    public GameObject Levels_Image, Levels_1_Photo, Levels_2_Photo;

    public GameObject[] Tank;

    public GameObject[] Stage;

    private GameObject activeStage;

    public bool isVideoNot;

    public bool isTimer;

    

    /// <summary>
    /// Becomes true when CoinCollection reaches its target, which ends that coroutine's loop.
    /// </summary>
    private bool isCoinValue = false;

    private int coinCounter;
    /// <summary>
    /// Stays 0 until CoinCollection sets a target, and Update copies the saved score into
    /// GameScoreText only while it is 0, so the count-up is not overwritten.
    /// </summary>
    private int coinsStop;
    /// <summary>
    /// Ads_Counter is static, so its 0/1 alternation in Ads carries over when the scene reloads.
    /// </summary>
    [SerializeField]

    private static int Ads_Counter;

    void Awake()
    {
        data = this;
       // "Stage" is stored 1-based, so stage 1 uses Stage[0]; this expects a saved value of at
       // least 1.
       int stageNumber = PlayerPrefs.GetInt("Stage") - 1;
        Instantiate(Stage[stageNumber] , Vector3.zero, Quaternion.identity);
        PlayerPrefs.SetInt("Waiting", 0);

        // Active Tank
        if (PlayerPrefs.GetInt("Tank") == 0 || PlayerPrefs.GetInt("Tank") == 1)
        {
            // Tank 0 (never chosen) and tank 1 both select index 0. Below, values 2 to 4 select
            // index value minus one, and any other value turns on no tank.
            Tank[0].SetActive(true);
            waiting_cannon[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Tank") == 2)
        {
            Tank[1].SetActive(true);
            waiting_cannon[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Tank") == 3)
        {
            Tank[2].SetActive(true);
            waiting_cannon[2].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Tank") == 4)
        {
            Tank[3].SetActive(true);
            waiting_cannon[3].SetActive(true);
        }

        // 0 means sound on and 1 means muted; any other value leaves the volume unchanged.
        if (PlayerPrefs.GetInt("Sounds") == 0)
        {
            AudioListener.volume = 1f;
        }
        if (PlayerPrefs.GetInt("Sounds") == 1)
        {
            AudioListener.volume = 0f;
        }

        // Each band of stages expects one tank: 1–4 tank 1, 5–8 tank 2, 9–11 tank 3, 12–15 tank 4.
        // For example, stage 6 with tank 3 fails the 5–8 check and opens Error_Panel. Tank 0 on
        // stage 1 also opens it, even though the first tank is shown.
        if(PlayerPrefs.GetInt("Stage") >= 1 && PlayerPrefs.GetInt("Stage") <= 4 && PlayerPrefs.GetInt("Tank") != 1)
        {
            Error_Panel.SetActive(true);
        }
         if (PlayerPrefs.GetInt("Stage") >= 5 && PlayerPrefs.GetInt("Stage") <= 8 && PlayerPrefs.GetInt("Tank") != 2)
        {
            Error_Panel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Stage") >= 9 && PlayerPrefs.GetInt("Stage") <= 11 && PlayerPrefs.GetInt("Tank") != 3)
        {
            Error_Panel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Stage") >= 12 && PlayerPrefs.GetInt("Stage") <= 15 && PlayerPrefs.GetInt("Tank") != 4)
        {
            Error_Panel.SetActive(true);
        }

        // Looked up by tag after Instantiate so that OnDisable can destroy the spawned stage.
        activeStage = GameObject.FindGameObjectWithTag("Stage");

        Analytics.StartStage();

        if(PlayerPrefs.GetInt("Stage") == 11 || PlayerPrefs.GetInt("Stage") == 12 || PlayerPrefs.GetInt("Stage") == 13 || PlayerPrefs.GetInt("Stage") == 14 || PlayerPrefs.GetInt("Stage") == 15)
        {
            Levels_Image.SetActive(true);
        }
        
        
    }
    void Start()
    {

        
       
        // Time.timeScale persists across scene loads, so a stage loaded while paused would
        // otherwise stay frozen.
        Time.timeScale = 1f;

        // For Stage Text
        Stage_Text.text = "Stage " + PlayerPrefs.GetInt("Stage").ToString();
        AdmobAds.Ads.RemoveTopLargePortraitBanner();
        
    }
    void Update()
    {
        // For Game Score Text, until CoinCollection counts it up
        if (coinsStop == 0)
        {
            GameScoreText.text = PlayerPrefs.GetInt("GameScore").ToString();
        }
        // Unlike GameScoreText, this label shows the saved score every frame, even during the
        // count-up.
        Waiting_ScoreText.text = "Points : " + PlayerPrefs.GetInt("GameScore").ToString();

        // The fill drops 0.005 per unpaused frame, which is 200 frames, about 3.3 s at 60 fps, so
        // the wait length depends on frame rate.
        if (isTimer)
        {
            // For Clock down

            Clock_Image.fillAmount -= 0.005f * Time.timeScale;

            // The button appears only with at least 150 points, the amount UseCoinsToContinue
            // takes.
            if(PlayerPrefs.GetInt("GameScore") >= 150)
            {
                CoinsUseButton.SetActive(true);
            }
            else
            {
                CoinsUseButton.SetActive(false);
            }

            // Holds BallShooting's press flag off on every frame of the wait.
            BallShooting.data.isPressed = false;
        }
        else if (!isTimer)
        {
            // Outside a wait the clock is held full, so the fill check below cannot fire and any
            // later wait starts from full.
            Clock_Image.fillAmount = 1f;
            WaitToEndPanel.SetActive(false);
        }

        // For Checking if time Ended then Fail the Stage
        if (Clock_Image.fillAmount <= 0)
        {
            WaitToEndPanel.SetActive(false);

            Fail();

            // Stopping and refilling the clock keeps Fail from running again.
            isTimer = false;
            Clock_Image.fillAmount = 1f;
        }

        // Check Video is Available or not
        if (isVideoNot)
        {
            VideoNotAvailText.SetActive(true);
            // HideVideoNotAvailText also clears isVideoNot, which hides the text again.
            Invoke("HideVideoNotAvailText", 1f);
        }
        
    }

    /// <summary>
    /// Called one second after the Invoke in Update. Clearing isVideoNot stops Update from showing
    /// the text again.
    /// </summary>
    void HideVideoNotAvailText()
    {
        VideoNotAvailText.SetActive(false);
        isVideoNot = false;
    }

    /// <summary>
    /// Starts a fresh wait with a full clock, unlike WaitToEnd this leaves the native banner in
    /// place.
    /// </summary>
    public void Bonus_Time()
    {
        WaitToEndPanel.SetActive(true);
        Clock_Image.fillAmount = 1f;
        isTimer = true;
    }

    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevelName);
        Time.timeScale = 1f;
        AdmobAds.Ads.RemoveTopSmallBanner();
        AdmobAds.Ads.RemoveBottomSmallBanner();
        AdmobAds.Ads.RemoveBottomSmartBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }
    public void Home()
    {
        SceneManager.LoadScene("MainMenu");
        AdmobAds.Ads.RemoveTopSmallBanner();
        AdmobAds.Ads.RemoveBottomSmallBanner();
        AdmobAds.Ads.RemoveBottomSmartBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }

    /// <summary>
    /// Shows the game over panel and replaces the bottom smart banner with a top small banner and a
    /// 300x100 native banner at bottom centre before calling Ads.
    /// </summary>
    public void Fail()
    {
        GameOverPanel.SetActive(true);

        BallShooting.data.isPressed = false;

        AdmobAds.Ads.RemoveBottomSmartBanner();
        AdmobAds.Ads.ShowTopSmallBanner();
        Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID, new AdSize(300,100 ), AdPosition.BOTTOM_CENTER, 0, "defaultNativeBanner");
        Ads();
        Analytics.FailStage();
    }

    /// <summary>
    /// Hiding the fire button stops further shots while the coroutine counts the score up; the
    /// success panel comes from CoinCollection later.
    /// </summary>
    public void Complete()
    {
        BallShooting.data.isPressed = false;
        Analytics.CompleteStage();
        Fire_Button.SetActive(false);
        StartCoroutine(CoinCollection());
    }

    /// <summary>
    /// Stage 15 is the last, so it gets no Next button.
    /// </summary>
    void ShowCompletePanel()
    {
        // Last Stage Complete
        if (PlayerPrefs.GetInt("Stage") == 15)
        {
            nextStageButton.SetActive(false);
        }

        GameCompleteScoreTexting.text = "You Scored " + PlayerPrefs.GetInt("GameScore").ToString();

        GameSuccessPanel.SetActive(true);

        AdmobAds.Ads.RemoveBottomSmartBanner();
        AdmobAds.Ads.ShowTopSmallBanner();
        Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID, new AdSize(300, 100), AdPosition.BOTTOM_CENTER, 0, "defaultNativeBanner");
        Ads();
    }

    /// <summary>
    /// Trace with GameScore 40: the counter starts at 40 and the target is 50. Every 0.05 s the
    /// counter gains one and the CoinCollector sound plays. At 50 the sound stops, isCoinValue is
    /// set and ShowCompletePanel is scheduled 2 s later. The loop then ends and 50 is saved.
    /// </summary>
    IEnumerator CoinCollection()
    {
        coinCounter = PlayerPrefs.GetInt("GameScore");

        coinsStop = PlayerPrefs.GetInt("GameScore")+10;
        


        while (!isCoinValue)
        {
            Debug.Log("Coin counter value is " + coinCounter + "Coin stop value is " + coinsStop);
            if (coinCounter <= coinsStop)
            {
                coinCounter++;
                Debug.Log("CoinsCounterWorking" + coinCounter);

                GameScoreText.text = " " + coinCounter.ToString();
                // Needs a scene object named CoinCollector with an AudioSource, looked up again on
                // every step.
                GameObject.Find("CoinCollector").GetComponent<AudioSource>().Play();

                if (coinCounter >= coinsStop)
                {
                    GameObject.Find("CoinCollector").GetComponent<AudioSource>().Stop();
                    isCoinValue = true;
                    Invoke("ShowCompletePanel", 2f);
                }
            }            
           
                yield return new WaitForSeconds(0.05f);

           
        }        

          // The saved score changes only after the loop ends, about 0.05 s before
          // ShowCompletePanel runs, so the panel reads the new total.
          PlayerPrefs.SetInt("GameScore", PlayerPrefs.GetInt("GameScore") + 10);

    }


    /// <summary>
    /// The stage number is raised before the reload so that Awake spawns the next stage prefab.
    /// </summary>
    public void Next()
    {
        PlayerPrefs.SetInt("Stage", PlayerPrefs.GetInt("Stage") + 1);
        // For Game ScoreText when Game Load in New Stage
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        AdmobAds.Ads.RemoveTopSmallBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }

    /// <summary>
    /// The clock is not refilled here, but Update keeps it at 1 while isTimer is false, so the wait
    /// still starts full.
    /// </summary>
    public void WaitToEnd()
    {
        WaitToEndPanel.SetActive(true);
        isTimer = true;
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }

    public void ContinueGame()
    {
        RewardVideo.data.ShowAd();
    }

    /// <summary>
    /// Setting timeScale to 0 also stops the clock, because Update scales its drain by
    /// Time.timeScale.
    /// </summary>
    public void Pause()
    {
        AudioListener.volume = 0f;

        Time.timeScale = 0f;

        PausePanel.SetActive(true);
        AdmobAds.Ads.RemoveBottomSmartBanner();
        AdmobAds.Ads.ShowTopSmallBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
        Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID,new AdSize(300,100),AdPosition.BOTTOM_CENTER,0,"defaultNativeBanner");
    }

    public void Resume()
    {
        // Volume comes back from the Sounds setting, so a muted player stays muted after resuming.
        AudioListener.volume = PlayerPrefs.GetInt("Sounds") == 1 ? 0f : 1f;

        Time.timeScale = 1f;

        PausePanel.SetActive(false);
        AdmobAds.Ads.RemoveTopSmallBanner();
        AdmobAds.Ads.RemoveBottomSmallBanner();
        AdmobAds.Ads.RemoveBottomSmartBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");

    }

    public void CoinsButtonActive()
    {
        CoinsUseButton.SetActive(true);
    }
    public void CoinsButtonDeActive()
    {
        CoinsUseButton.SetActive(false);
    }

    /// <summary>
    /// Clearing isTimer makes Update refill the clock and hide the wait panel on the next frame.
    /// The 150 is taken without a check, since Update shows the button only at 150 points or more.
    /// </summary>
    public void UseCoinsToContinue()
    {
        isTimer = false;
        PlayerPrefs.SetInt("GameScore", PlayerPrefs.GetInt("GameScore") - 150);
    }

    /// <summary>
    /// Loads the main menu and sets store to 1 on GameManager.Instance.
    /// </summary>
    public void Go_To_Store()
    {
        SceneManager.LoadScene("MainMenu");
        GameManager.Instance.store = 1;
        AdmobAds.Ads.RemoveTopSmallBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
        AdmobAds.Ads.RemoveBottomSmallBanner();
    }

    /// <summary>
    /// The first call shows an interstitial and the next shows a Unity Ads video if one is ready.
    /// The counter flips back to 0 even when no video is ready.
    /// </summary>
    void Ads()
    {
        if(Ads_Counter == 0)
        {
            Ads_Counter = 1;
            AdmobAds.Ads.ShowInterstitial();
        }
        else if (Ads_Counter == 1)
        {
            Ads_Counter = 0;

            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }

    public void ShowNativeBanner()
    {
        Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID, new AdSize(300, 100), AdPosition.BOTTOM_CENTER, 0, "defaultNativeBanner");
    }

    /// <summary>
    /// Destroys the stage object that Awake found by tag.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine(CoinCollection());
        Destroy(activeStage);
    }

}
