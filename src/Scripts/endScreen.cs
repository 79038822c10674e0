/*
 * Shows the end-of-level result. Start shows a loading panel for two seconds before ShowResult
 * picks the win or lose panel from Player.winlose, and it applies the music, skip-button and
 * banner settings from PlayerPrefs. The static EndingBool tells MenuScreen to open either the
 * level list (restart, skip) or the main menu (menu). SkipBtn spends 2500 coins to advance
 * LevelNumber, and a loss sends an analytics event with LockNumber.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class endScreen : MonoBehaviour
{
    public GameObject Loading;
    public GameObject winpanel;
    public GameObject losepanel;
    public GameObject QuitSetting;
    /// <summary>
    /// Static, so it outlives the scene load; MenuScreen reads it in Start and resets it to false.
    /// </summary>
    public static bool EndingBool;
    public GameObject SkipLevelBtn;
    public AudioSource backgrndMusic;

    private string adUnitBanner = "ca-app-pub-0000000000000000/0000000002";
    private BannerView bannerView;
    void Start()
    {
        Time.timeScale = 1;
        Loading.SetActive(true);
        // Invoke runs on scaled time, so the timeScale reset above keeps this delay at two
        // seconds.
        Invoke("ShowResult", 2);
        if (PlayerPrefs.GetInt("Music") == 0)
        {

            backgrndMusic.gameObject.SetActive(false);
        }
        else
        {

            backgrndMusic.gameObject.SetActive(true);
        }

        // Same skip rule as the level screen: levels 1..35 with at least 2500 coins show the
        // button.
        if (PlayerPrefs.GetInt("LevelNumber") != 0)
        {
            if (PlayerPrefs.GetInt("LevelNumber") < 36)
            {
                if (PlayerPrefs.GetInt("coins") >= 2500)
                {
                    SkipLevelBtn.SetActive(true);

                }
                else
                {
                    SkipLevelBtn.SetActive(false);
                }
            }
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 0)
        {
            SkipLevelBtn.SetActive(false);
        }

        // A centred medium-rectangle banner is requested only past level 2 while RemoveAds is 0.
        if (PlayerPrefs.GetInt("LevelNumber") > 2)
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                RequestBanner();
            }
        }


    }

    public void ShowBannerbtn()//Banner Show Button.
    {
        RequestBanner();
    }
    public void RemoveBannerbtn()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    private void RequestBanner()
    {
        // Destroys the earlier banner before the reference is replaced, so repeated calls leave
        // one banner.
        if (bannerView != null)
            bannerView.Destroy();

        bannerView = new BannerView(adUnitBanner, AdSize.MediumRectangle, AdPosition.Center);

        bannerView.LoadAd(this.CreateAdRequest());
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            QuitSetting.SetActive(true);
        }

    }
    /// <summary>
    /// E.g. LevelNumber 5 with 3000 coins leaves 500 coins and LevelNumber 6, and the menu opens on
    /// the level list.
    /// </summary>
    public void SkipBtn()
    {
        if (PlayerPrefs.GetInt("LevelNumber") != 0)
        {
            if (PlayerPrefs.GetInt("LevelNumber") < 36)
            {
                if (PlayerPrefs.GetInt("coins") >= 2500)
                {

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 2500);
                    PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
                    SceneManager.LoadScene("Menu");
                    // LoadScene does not finish until later in the frame, so setting the flag
                    // after the call still reaches MenuScreen's Start.
                    EndingBool = true;
                    RemoveBannerbtn();


                }
            }
        }
    }
    void ShowResult()
    {
        Loading.SetActive(false);
        // winlose 0 means a loss, and any other value shows the win panel.
        if (Player.winlose == 0)
        {
            losepanel.SetActive(true);
            winpanel.SetActive(false);






        // Loss analytics: the LevelNumber event carries one parameter holding LockNumber.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Levels :" , PlayerPrefs.GetInt("LockNumber" ));
        Analytics.CustomEvent("LevelNumber", parameters);


        }
        else
        {
            losepanel.SetActive(false);
            winpanel.SetActive(true);
      
        }
    }
    /// <summary>
    /// EndingBool true makes MenuScreen open the level list rather than the main menu.
    /// </summary>
    public void RestartBtn()
    {
        SceneManager.LoadScene("Menu");
        Loading.SetActive(true);
        EndingBool = true;
        RemoveBannerbtn();


    }
    public void MenuBtn()
    {
        SceneManager.LoadScene("Menu");
        Loading.SetActive(true);
        // False sends MenuScreen to its main menu panel.
        EndingBool = false;
        RemoveBannerbtn();
    }

    /// <summary>
    /// Opens the store page, then sends a RateUs event whose one parameter joins the stored rating,
    /// the review text and LockNumber with tabs.
    /// </summary>
    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.offroad.police.car.simulator&search?q=police%20car&c=apps");


        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Stars : ", PlayerPrefs.GetInt("rateus") + "\tReview : " + PlayerPrefs.GetString("info") + "\tlevel : " + PlayerPrefs.GetInt("LockNumber"));
        Analytics.CustomEvent("RateUs", parameters);


    }


}
