using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//Main Admob Class 
public class admobdemo : MonoBehaviour
{
    //here add your banner Id find it in Admob account under (Ad Units) 
    private string appId = "ca-app-pub-0000000000000000~0000000000";
    private string adUnitBanner = "ca-app-pub-0000000000000000/0000000000";
    private string adUnitInterstitial = "ca-app-pub-0000000000000000/0000000001";

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardedAd rewardedAd;
    public Text coinstxt;

    /// <summary>
    /// Runs before Start on scene load, so ads are set up before the buttons can call the
    /// UnityAdmob methods.
    /// </summary>
    void Awake() //Awake() Called when the script instance is being loaded.
    {
        //Initilize the banner and interstaitial ad
        initAdmob();
    }

    void Update()
    {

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

    #region initilize Admob Banner and Interstial Ad

    //this function will be call from the Awake(); it will initilize the admob Banner and InterstitialAd 
    private void initAdmob()
    {
        // On iOS, pauses the app while a full-screen ad is displayed.
        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);

        // With RemoveAds set, no banner or interstitial is requested, and interstitial stays null.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            RequestBanner();

            RequestInterstitial();
        }



        // Unity Ads is initialised regardless of RemoveAds. It serves as the fallback when no
        // interstitial is loaded.
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
    }
    /// <summary>
    /// Tries the interstitial, then a Unity ad, and always removes the banner. No new interstitial
    /// is requested here.
    /// </summary>
    public void UnityAdmobLevels()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
        RemoveBannerbtn();
    }
    /// <summary>
    /// Same fallback order, but a fresh interstitial is requested afterwards because each one can
    /// be shown only once.
    /// </summary>
    public void UnityAdmobAds()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }

            RequestInterstitial();
        }
    }

    /// <summary>
    /// Awards 2500 coins as soon as either ad is shown, ignoring RemoveAds. Nothing is awarded when
    /// neither network has an ad ready.
    /// </summary>
    public void UnityAdmobCoinsAds()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") +2500);
            coinstxt.text = PlayerPrefs.GetInt("coins").ToString();


        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
          
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 2500);
            coinstxt.text = PlayerPrefs.GetInt("coins").ToString();
        }

        RequestInterstitial();
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }
    //This function will Create Banner View with Banner Id and call ad request.
    private void RequestBanner()
    {
        // Destroys the previous view first so only one banner exists at a time.
        if (bannerView != null)
        bannerView.Destroy();

        bannerView = new BannerView(adUnitBanner, AdSize.Banner, AdPosition.TopLeft);

        bannerView.LoadAd(this.CreateAdRequest());
    }

    //This function will Create InterStitial Ad with Interstitial Id and call ad request.
    private void RequestInterstitial()
    {
        // Destroys the previous interstitial before creating the next, discarding it even if it
        // had loaded.
        if (interstitial != null)
            interstitial.Destroy();

        interstitial = new InterstitialAd(adUnitInterstitial);

        interstitial.LoadAd(this.CreateAdRequest());
    }
    #endregion
}
