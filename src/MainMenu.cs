/*
 * Drives the main menu: on load it restores time and volume, shows Continue only when a saved
 * stage exists, applies the saved sound setting, and arranges banner and native ads according to
 * GameManager.Instance.store. Each button handler plays the shared ButtonSound object, then
 * toggles panels, writes PlayerPrefs settings or starts a delayed scene load. Starting or
 * continuing shows the loading screen, swaps the ads and loads GamePlay two seconds later through
 * Invoke, so the game scene reads the Stage and GameScore values written here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AdmobAds;
using admob;

public class MainMenu : MonoBehaviour {

    Admob ad;

    public GameObject Continue_Btn;
    public GameObject TanksPanel;
    public GameObject SettingsPanel;
    public GameObject Loading_Screen;
    public GameObject SoundOn;
    public GameObject SoundOff;
    public GameObject ShakeOn;
    public GameObject ShakeOff;

    void Start () {
        // Global time scale and listener volume are reset so the menu runs normally whatever
        // values the previous scene left; the Sounds check below may mute it again.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // GetInt returns 0 for a missing key, so a fresh install hides Continue; Btn_StartNewGame
        // writes Stage 1, which shows it on the next visit.
        if (PlayerPrefs.GetInt("Stage") > 0)
        {
            Continue_Btn.SetActive(true);
        }
        else
        {
            Continue_Btn.SetActive(false);
        }

        // Sounds uses 0 for on and 1 for off, so a missing key means sound on; any other value
        // leaves both icons as they were placed in the scene.
        if (PlayerPrefs.GetInt("Sounds") == 0)
        {
            AudioListener.volume = 1;
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Sounds") == 1)
        {
            AudioListener.volume = 0;
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }
        // When store is 1 the tanks panel opens straight away instead of the normal menu ads;
        // otherwise the native banner is removed by name before being shown, giving the top smart
        // banner plus a 100x100 native ad at middle left.
        if (GameManager.Instance.store == 1)
        {
            TanksButton();
            Admob.Instance().removeNativeBanner("defaultNativeBanner");
        }
        else
        {
            Ads.ShowTopSmartBanner();
            Admob.Instance().removeNativeBanner("defaultNativeBanner");
            Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID, new AdSize(100, 100), AdPosition.MIDDLE_LEFT, 0, "defaultNativeBanner");
        }
    }
	
	void Update () {

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            Ads.RemoveTopSmartBanner();
            Ads.RemoveTopSmallBanner();
        }
    }

    public void Btn_ContinueGame()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Loading_Screen.SetActive(true);
        // The string must match Continue_Function exactly; the two-second delay keeps the loading
        // screen visible before GamePlay loads.
        Invoke("Continue_Function", 2f);
        Ads.RemoveTopSmartBanner();
        Ads.ShowTopLargePortraitBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }

    void Continue_Function()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void Btn_StartNewGame()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Invoke("Start_New_Function", 2f);
        // Stage 1 and score 0 are saved now, before the delayed load, so GamePlay starts fresh and
        // Continue appears on the next visit.
        PlayerPrefs.SetInt("Stage", 1);
        PlayerPrefs.SetInt("GameScore", 0);
        Loading_Screen.SetActive(true);
        Ads.RemoveTopSmartBanner();
        Ads.ShowTopLargePortraitBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }

    void Start_New_Function()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void TanksButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        TanksPanel.SetActive(true);
        Ads.RemoveTopSmartBanner();
        Ads.ShowTopSmallBanner();
        Ads.ShowBottomSmallBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }

    public void SoundOnButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Sounds", 0);
        AudioListener.volume = 1;
        SoundOn.SetActive(true);
        SoundOff.SetActive(false);
    }

    public void SoundOffButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Sounds", 1);
        AudioListener.volume = 0;
        SoundOn.SetActive(false);
        SoundOff.SetActive(true);
    }

    public void ShakeOnButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        // Shake uses 1 for on, the reverse of Sounds; the vibration gives immediate feedback.
        PlayerPrefs.SetInt("Shake", 1);
        ShakeOn.SetActive(true);
        ShakeOff.SetActive(false);
        Handheld.Vibrate();
    }

    public void ShakeOffButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Shake", 0);
        ShakeOn.SetActive(false);
        ShakeOff.SetActive(true);
    }

    public void SettingsOpen()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        SettingsPanel.SetActive(true);
        Ads.RemoveTopSmartBanner();
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
        // Replaces the middle-left 100x100 native ad with a 350x100 one at the top while settings
        // are open; SettingsClose puts the original back.
        Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID, new AdSize(350, 100), AdPosition.TOP_CENTER, 0, "defaultNativeBanner");
    }

    public void SettingsClose()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        SettingsPanel.SetActive(false);
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
        Ads.ShowTopSmartBanner();
        Admob.Instance().showNativeBannerRelative(AdmobNative.data.nativeBannerID, new AdSize(100, 100), AdPosition.MIDDLE_LEFT, 0, "defaultNativeBanner");
    }

    public void RateButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ballshooter");
    }

    public void MorButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
}
