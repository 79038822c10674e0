/*
 * Handles the rating, quit and promotion buttons. Star taps save a rating number and the review
 * box saves text, both in PlayerPrefs. Submit or rate then sends both, with the saved LockNumber,
 * as one Unity Analytics custom event. Quit sends a similar event with the minutes since startup,
 * and the other buttons each open a fixed store or policy page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
public class RateUs : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Stores the star rating that SubmitBtn and rateus later read. Each call replaces the previous
    /// value.
    /// </summary>
    public void RateUsInt(int i)
    {
        PlayerPrefs.SetInt("rateus", i);
    }
    /// <summary>
    /// A fill amount of 1 draws the whole star image, and GameStarLess's 0 hides it.
    /// </summary>
    public void GameStar(Image img)
    {
        img.fillAmount = 1;
    }
    public void GameStarLess(Image img)
    {
        img.fillAmount = 0;
    }
    /// <summary>
    /// Each edit overwrites the saved review text, which stays in PlayerPrefs until it is read on
    /// submit.
    /// </summary>
    public void InputFields(string review)
    {
        PlayerPrefs.SetString("info", review);
    }
    public void SubmitBtn()
    {
        print("Rate Int    :  "+PlayerPrefs.GetInt("rateus"));
        print("Rate String :  "+ PlayerPrefs.GetString("info"));
        // Sends one parameter whose value is a single tab-separated string. Example: a rating of
        // 4, a review of ok and a LockNumber of 3 give 4, tab, Review : ok, tab, level : 3.
        Analytics.CustomEvent("RateUs", new Dictionary<string, object>
          {
               { "Stars : ",PlayerPrefs.GetInt("rateus")+"\tReview : "+PlayerPrefs.GetString("info")+"\tlevel : "+PlayerPrefs.GetInt("LockNumber")},
          });
    }
    public void QuitBtn()
    {
        Application.Quit();
        // Reports time in minutes: 90 real seconds since startup gives 1.5.
        Analytics.CustomEvent("Quit", new Dictionary<string, object>
          {
               { "Time : ",Time.realtimeSinceStartup/60+"\tlevel : "+PlayerPrefs.GetInt("LockNumber")},
          });
    }
    public void rateus()
    {
        // Opens the store page and records the same event as SubmitBtn.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policecar&search?q=police%20car&c=apps");
        Analytics.CustomEvent("RateUs", new Dictionary<string, object>
          {
               { "Stars : ",PlayerPrefs.GetInt("rateus")+"\tReview : "+PlayerPrefs.GetString("info")+"\tlevel : "+PlayerPrefs.GetInt("LockNumber")},
          });
    }
    /// <summary>
    /// This and the buttons below only open a fixed page and record no analytics.
    /// </summary>
    public void JeepSimBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.jeepsim&search?q=jeep%20simulator&c=apps");
    }
    public void AmericanTruckBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policejeep&search?q=police%20jeep&c=apps");
    }
    public void RickshawBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rickshaw&search?q=rickshaw%20driving&c=apps");
    }
    public void Hummerbtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hummer&search?q=prado%20jeep&c=apps");
    }
    public void Pradobtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.prado&search?q=prado%20jeep&c=apps");
    }

    public void PoliceJeepBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policejeep&search?q=police%20jeep&c=apps");
    }

    public void CybertruckBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cybertruck&search?q=cyber%20truck&c=apps");
    }

    public void ArmyTruckBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.armytruck&search?q=army%20truck&c=apps");   
    }

    public void PoliceVanBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policevan&search?q=police%20van&c=apps");
    }
    public void BuggyCarBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.buggycar&search?q=buggy%20car&c=apps");
    }
    public void CentipedeBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.centipede&search?q=centipede%20truck&c=apps");
    }
    public void QuadBikeBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.quadbike&search?q=atv%20quad%20bike&c=apps");
    }
    public void MonsterTruckBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.monstertruck&search?q=monster%20truck&c=apps");
    }
    public void TractorBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractor&search?q=tractor%20trolley&c=apps");
    }
    public void PickupBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.pickup&search?q=raptor%20truck&c=apps");
    }
    public void EuroTruckBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.eurotruck&search?q=euro%20truck&c=apps");
    }
    public void Privacypolicy()
    {
        Application.OpenURL("https://games.example/privacy-policy.html");
    }

}
