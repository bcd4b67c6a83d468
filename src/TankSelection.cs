/*
 * Runs the tank selection panel. Awake marks the current stage band with a red bar, and Start
 * enables the tank buttons unlocked in PlayerPrefs. When GameManager's store value is 1, Start
 * also preselects the tank tied to that band. The tank buttons only record a choice, which
 * SelectButton saves under the Tank key before a three-second loading delay. BackBySelect then
 * either loads GamePlay and clears the store value, or closes the panel and restores the menu
 * banners; BackButton takes the same route without saving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TankSelection : MonoBehaviour
{
    admob.Admob ad;
    #region Tank UI Button
    public Button Tank2;
    public Button Tank3;
    public Button Tank4;

    #endregion
    //Tank Count
    int tank;
    //Red Bar
    public GameObject Red_Bar1;
    public GameObject Red_Bar2;
    public GameObject Red_Bar3;
    public GameObject Red_Bar4;
    //Tank Panel
    public GameObject TankPanel;
    public GameObject LoadingScreen;

    private string nativeBannerID = string.Empty;

    private void Awake()
    {
        // Stage bands are 1-4, 5-8, 9-11 and 12-15; a stage of 0 or above 15 shows no red bar. For
        // example, stage 10 lights Red_Bar3.
        if (PlayerPrefs.GetInt("Stage") >= 1 && PlayerPrefs.GetInt("Stage") <= 4)
        {
            Red_Bar1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Stage") >= 5 && PlayerPrefs.GetInt("Stage") <= 8)
        {
            Red_Bar2.SetActive(true); 
        }
        if (PlayerPrefs.GetInt("Stage") >= 9 && PlayerPrefs.GetInt("Stage") <= 11)
        {
            Red_Bar3.SetActive(true); 
        }
        if (PlayerPrefs.GetInt("Stage") >= 12 && PlayerPrefs.GetInt("Stage") <= 15)
        {
            Red_Bar4.SetActive(true);
        }
        // Stored for the native banner shown when BackBySelect returns to the menu.
        nativeBannerID = "YOUR_NATIVE_BANNER_AD_UNIT_ID";
    }
    void Start()
    {

        if (PlayerPrefs.GetInt("UnlockTank2") == 1)
        {
            Tank2.interactable = true;
        }
        if (PlayerPrefs.GetInt("UnlockTank3") == 1)
        {
            Tank3.interactable = true;
        }
        if (PlayerPrefs.GetInt("UnlockTank4") == 1)
        {
            Tank4.interactable = true;
        }
        // Uses the same stage bands as Awake, so stage 6 preselects tank 2; outside the store
        // case, tank starts at 0.
        if (GameManager.Instance.store == 1)
        {
            if (PlayerPrefs.GetInt("Stage") >= 1 && PlayerPrefs.GetInt("Stage") <= 4)
            {
                tank = 1;
            }
            if (PlayerPrefs.GetInt("Stage") >= 5 && PlayerPrefs.GetInt("Stage") <= 8)
            {
                tank = 2;
            }
            if (PlayerPrefs.GetInt("Stage") >= 9 && PlayerPrefs.GetInt("Stage") <= 11)
            {
                tank = 3;
            }
            if (PlayerPrefs.GetInt("Stage") >= 12 && PlayerPrefs.GetInt("Stage") <= 15)
            {
                tank = 4;
            }
        }
    }
    public void Tank1Button()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        tank = 1;
    }
    public void Tank2Button()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        tank = 2;
    }
    public void Tank3Button()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        tank = 3;
    }
    public void Tank4Button()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        tank = 4;
    }
    public void SelectButton()//Select the tank
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        // A tank of 0 means no button was pressed and no preselection was made, so it saves tank
        // 1.
        if (tank == 0 || tank == 1)
        {
            PlayerPrefs.SetInt("Tank", 1);
        }
        if (tank == 2)
        {
            PlayerPrefs.SetInt("Tank", 2);
        }
        if (tank == 3)
        {
            PlayerPrefs.SetInt("Tank", 3);
        }
        if (tank == 4)
        {
            PlayerPrefs.SetInt("Tank", 4);
        }
        // The loading screen covers the three seconds before BackBySelect runs, while the small
        // banners are swapped for the large one.
        LoadingScreen.SetActive(true);


        AdmobAds.Ads.RemoveTopSmallBanner();
        AdmobAds.Ads.RemoveBottomSmallBanner();
        AdmobAds.Ads.ShowTopLargePortraitBanner();

        Invoke("BackBySelect", 3f);
    }
    void BackBySelect()//back to menu
    {
        // Plays the button sound again, since this runs on a timer rather than from a click.
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        if (GameManager.Instance.store == 1)
        {
            GameManager.Instance.store = 0;
            SceneManager.LoadScene("GamePlay");
            // Scene loading finishes on a later frame, so this removal still runs after the
            // LoadScene call.
            AdmobAds.Ads.RemoveTopLargePortraitBanner();
        }
        else
        {
            TankPanel.SetActive(false);
            LoadingScreen.SetActive(false); //Loading Screen make False

            //Stop The Selection Banner after click Back button   
            AdmobAds.Ads.RemoveTopLargePortraitBanner();

            //SHow Small Banner after back to menu
            AdmobAds.Ads.ShowTopSmartBanner();//Show Smart Banner As Default Banner
            // Native banner placed middle-left at 100 by 100, using the ID set in Awake.
            admob.Admob.Instance().showNativeBannerRelative(nativeBannerID, new admob.AdSize(100, 100), admob.AdPosition.MIDDLE_LEFT,0,"defaultNativeBanner");


        }

    }
    public void BackButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        // From the store the scene loads at once with no loading screen; otherwise the same timed
        // route as SelectButton runs, without saving a tank.
        if (GameManager.Instance.store == 1)
        {
            GameManager.Instance.store = 0;
            SceneManager.LoadScene("GamePlay");
            AdmobAds.Ads.RemoveTopSmallBanner();
            AdmobAds.Ads.RemoveBottomSmallBanner();
            
        }
        else
        {
            LoadingScreen.SetActive(true);

            //Stop The Selection Banner after click Back button   
            AdmobAds.Ads.RemoveTopSmallBanner();
            AdmobAds.Ads.RemoveBottomSmallBanner();
            AdmobAds.Ads.ShowTopLargePortraitBanner();

            //Delay going back so the large banner shows during the loading screen
            Invoke("BackBySelect", 3f);
        }

    }
}
