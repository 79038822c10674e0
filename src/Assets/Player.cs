/*
 * Ends the level from the player vehicle's contacts. Touching a Finish trigger wins; a WorldBounds
 * trigger or health below 10 loses. Either outcome disables the camera script and acts after two
 * seconds, and the levelOver flag lets only the first outcome count. Cube triggers are collected
 * and counted. Win and Lose store the result in the static winlose, load the Ending scene and ask
 * the Pause component to show an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
public class Player : MonoBehaviour
{
    public RCC_Camera RccPlayer;
	bool levelOver;

	private float health = 100;
	public Text Healthtxt;

	public static int winlose;
    public GameObject WinTxt;
    public GameObject FailTxt;
    public Text RemainCk, TotalCk;
    int totalcubes = 0, collectedcubes;
    public AudioSource CubeAud;

    public Pause pauseAds;
    // Start is called before the first frame update
    void Start()
    {
        winlose = 0;
        // The total counts the objects tagged cube that are active when the level starts.
        totalcubes = GameObject.FindGameObjectsWithTag("cube").Length;
        TotalCk.text = totalcubes.ToString();


    }

    // Update is called once per frame
    void Update()
    {


    }
  

    void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Finish")
		{
            if (!levelOver)
            {
                levelOver = true;
                RccPlayer.enabled = false;
                this.Invoke("Win", 2);
                WinTxt.SetActive(true);
            }
            
		}
		else if (other.gameObject.tag == "WorldBounds")
        {
            if (!levelOver)
            {
                levelOver = true;
                RccPlayer.enabled = false;
                this.Invoke("Lose", 2);
                FailTxt.SetActive(true);
            }
		}
        // This is a separate if, not an else-if, so cubes are still collected after the level is
        // over. Hiding the cube stops it from triggering again.
        if (other.gameObject.tag == "cube")
        {
            other.gameObject.SetActive(false);
            CubeAud.Play();
            collectedcubes++;
            // RemainCk shows the collected count, counting up from 0.
            RemainCk.text = collectedcubes.ToString();
        }
    }
	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag=="damage")
		{
			health -= 10;
			Healthtxt.text = health.ToString();
	    }
		// Checked on every collision, not only damage hits. Health starts at 100 and drops 10 per
		// hit, so the tenth hit (health 0) starts the loss, while 10 after nine hits does not.
		if (health<10 && !levelOver)
		{
			levelOver = true;
			RccPlayer.enabled = false ;
			
			this.Invoke("Lose", 2);
			FailTxt.SetActive(true);
		}
	}
	public void Win()
    {
        // Advances the saved level and adds 500 coins only below level 36, so winning level 36
        // again changes neither.
        if (PlayerPrefs.GetInt("LevelNumber") < 36)
        {
            PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 500);
        }
        winlose = 1;
        SceneManager.LoadScene("Ending");
        pauseAds.UnityAdmobAds();
    }
    public void Lose()
	{
        winlose = 0;
        SceneManager.LoadScene("Ending");
        pauseAds.UnityAdmobAds();
    }
}
