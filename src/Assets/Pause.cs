/*
 * Runs a level scene's state from start to end. On wake it applies the saved sound, music and
 * control choices, lights the scene for the saved level number and loads an interstitial ad unless
 * ads were removed. A call delayed by 0.2 seconds then hides the loading canvas and shows either
 * the first-run instructions or the countdown panel. Each frame counts the level clock down from
 * 160 seconds; when it runs out, Lose loads the Ending scene. Button handlers change the time
 * scale, cycle control schemes and load scenes, and Player also calls UnityAdmobAds after a win or
 * loss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
public class Pause : MonoBehaviour
{
	public GameObject PauseSetting;
	public GameObject[] level;
	public Canvas LoadingPanl;
	public RCC_MobileButtons RMB;
	public AudioSource backgrndMusic;
	public Text timer;
	/// <summary>
	/// When true, Update stops decreasing totalTime and holds the clock display at 00:00.
	/// </summary>
	private bool timeroff = false;
	public GameObject TimesText;
    /// <summary>
    /// Set once the clock runs out, so the lose sequence is scheduled only once. It is separate
    /// from Player's flag of the same name.
    /// </summary>
    bool levelOver;

    public Material SkyboxSunny;
    public Material SkyboxRainy;
    public Material SkyboxNight;
    public Light sun;
    public GameObject RainStart;
    string adUnitInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public GameObject InstructionPanel;
	public GameObject TransparentPanel;
	public GameObject CounterPanel;
	public GameObject Quad1;
	public GameObject Quad2;
	public GameObject Quad3;
	public GameObject Quad4;
	public GameObject Quad5;
	private InterstitialAd interstitial;
	void Awake()
    {
        // Time scale carries across scene loads, so this clears the 0.001 pause speed that
        // PauseBtn may have left set before MenuBtn or RestartBtn loaded a scene.
        Time.timeScale = 1;
        LoadingPanl.enabled = true;
        // A Sound preference of 0 means sound on. Any other value pauses the global audio
        // listener.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
        // Music works the other way round: 0 hides the background music object and any other value
        // shows it.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            backgrndMusic.gameObject.SetActive(false);
        }
        else
        {
            backgrndMusic.gameObject.SetActive(true);
        }

        // Level 0 has no entry in the level array, and level n activates level[n - 1]. Player.Win
        // caps the saved number at 36, so the array needs 36 objects.
        if (PlayerPrefs.GetInt("LevelNumber") == 0)
        {
            RenderSettings.skybox = SkyboxSunny;
            sun.intensity = 1.6f;
        }
        else
        {
            level[PlayerPrefs.GetInt("LevelNumber") - 1].SetActive(true);
        }
        // LevelStarter sets the skybox and sun for every level from 0 to 36, including level 0
        // again.
        LevelStarter();
        // Re-applies the saved control scheme to the mobile buttons. A missing preference reads as
        // 0.
        ControlerNumber(PlayerPrefs.GetInt("controlN"));
        // The loading canvas stays up for the first 0.2 seconds of scaled time until functhree
        // hides it.
        this.Invoke("functhree", 0.2f);
        // The interstitial is only created here. UnityAdmobAds repeats the same RemoveAds check
        // before it touches the ad.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        { RequestInterstitial(); }

    }

    public void functhree()
    {
        LoadingPanl.enabled = false;
        // The gameplaystart flag is saved on the first play, so the instruction screen shows only
        // once. Later plays go straight to the countdown panel and its five quads.
        if (PlayerPrefs.GetInt("gameplaystart") == 0)
        {
            PlayerPrefs.SetInt("gameplaystart", 1);
            InstructionPanel.SetActive(true);
            TransparentPanel.SetActive(true);
        }
        else
        {
            CounterPanel.SetActive(true);
            Quad1.SetActive(true);
            Quad2.SetActive(true);
            Quad3.SetActive(true);
            Quad4.SetActive(true);
            Quad5.SetActive(true);
        }
    }
    public void UnityAdmobAds()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            // Shows the Google Mobile Ads interstitial if it has loaded. Otherwise it falls back
            // to a Unity Ads video if one is ready, and shows nothing if neither is.
            if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
                .Build();
    }
    private void RequestInterstitial()
    {
        // Clean up the old ad before loading a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitInterstitial);

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }
    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so the pause panel and the near-zero time
        // scale are reapplied each frame. ResumeBtn restores normal speed.
        if (Input.GetKey(KeyCode.Escape))
        {
            PauseSetting.SetActive(true);
            Time.timeScale = 0.001f;
        }
        if (!timeroff)
        {
            // This uses scaled delta time, so at the pause speed of 0.001 one real second removes
            // only 0.001 seconds from the clock.
            totalTime -= Time.deltaTime;
            UpdateLevelTimer(totalTime);
        }
        else
            timer.text = "00:00";
    }
    /// <summary>
    /// Level length in seconds. Update subtracts from it every frame until it drops below zero.
    /// </summary>
    private float totalTime = 160;
    /// <summary>
    /// Formats seconds as mm:ss, with seconds rounded rather than floored. Example: 125.7 gives
    /// minutes floor(2.095) = 2 and seconds round(5.7) = 6, shown as 02:06.
    /// </summary>
    public void UpdateLevelTimer(float totalSeconds)
    {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);

        // Rounding can reach 60. For example, 119.6 gives minutes 1 and seconds round(59.6) = 60,
        // which this carries over to show 02:00.
        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        // This tests the totalTime field, not the parameter, so only the real clock can end the
        // level. levelOver limits it to the first time the clock drops below zero.
        if (totalTime < 0 && !levelOver)
        {
            levelOver = true;
            // Lose runs two seconds later in scaled time, and the timeout text stays on screen
            // meanwhile.
            this.Invoke("Lose", 2);
            TimesText.SetActive(true);
            timer.text = "00:00";
        }
        else
            timer.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
    /// <summary>
    /// Cycles the saved scheme 0, 1, 2, 3 and back to 0. Any other stored value leaves the scheme
    /// unchanged.
    /// </summary>
    public void ControlGameply()
    {
        if (PlayerPrefs.GetInt("controlN") == 0)
        {
            ControlerNumber(1);
        }
        else if (PlayerPrefs.GetInt("controlN") == 1)
        {
            ControlerNumber(2);
        }
        else if (PlayerPrefs.GetInt("controlN") == 2)
        {
            ControlerNumber(3);
        }
        else if (PlayerPrefs.GetInt("controlN") == 3)
        {
            ControlerNumber(0);
        }
    }
    /// <summary>
    /// Saves the choice before applying it, so the next scene's Awake restores the same scheme.
    /// </summary>
    public void ControlerNumber(int i)
    {
        PlayerPrefs.SetInt("controlN", i);
        RMB.SetMobileController(i);
    }
    public void PauseBtn()
    {
        // Slows time to 0.001 rather than stopping it, so scaled time and delayed Invoke calls
        // still advance very slowly.
        Time.timeScale = 0.001f;
    }

    public void ResumeBtn()
    {
        Time.timeScale = 1;
    }

    public void RestartBtn()
    {
        // LoadScene takes effect on the next frame, so the ad call below still runs in this scene.
        SceneManager.LoadScene("extra");
        UnityAdmobAds();
    }
    public void Lose()
    {
        // winlose is a static shared with Player. Setting it to 0 records a loss before the Ending
        // scene loads.
        Player.winlose = 0;
        LoadingPanl.enabled = true;
        // The loading canvas covers the two-second wait before Ending loads, while the ad is asked
        // to show at once.
        this.Invoke("LoadSceneJun", 2);
        UnityAdmobAds();
    }
    public void LoadSceneJun()
    {
        SceneManager.LoadScene("Ending");
    }
    public void RestartTwoBtn()
    {
        SceneManager.LoadScene("extra");
    }
    public void MenuBtn()
    {
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Picks one of three looks by level number: sunny with the sun at 1.6, rainy with the sun at
    /// 0.6 and rain on, or night with the sun at 0.2. Levels 7, 9, 16, 27 and 35 are night with
    /// rain. Numbers outside 0 to 36 leave the skybox, sun and rain unchanged, and rain is only
    /// ever turned on here, never off.
    /// </summary>
    public void LevelStarter()
    {
		if (PlayerPrefs.GetInt("LevelNumber") == 0)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 1)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 2)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 3)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 4)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 5)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 6)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 7)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 8)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 9)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 10)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 11)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 12)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 13)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 14)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 15)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 16)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 17)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 18)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 19)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 20)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 21)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 22)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 23)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 24)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 25)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 26)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 27)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 28)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 29)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 30)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 31)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 32)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 33)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 34)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 35)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 36)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
	}
}
