/*
 * Runs the main menu from PlayerPrefs and the static endScreen.EndingBool flag. Start resets the
 * time scale, shows the quad at selectedIndex, highlights the stored controller, then branches on
 * the onlyone counter. The first visit opens settings and language with helper hands; the second
 * hides them; later visits may enable purchase panels once LevelNumber passes 2. NextQuad and
 * PreviousQuad cycle selectedIndex through 0..4 and call QuadFunction then QuadChanger, so the
 * buttons and the shown model match. QuadPurchaser spends coins and sets the quadN flags, and the
 * music and sound toggles save their state and apply it at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour
{
    /// <summary>
    /// Index 0..4 into Quads and QuadSpecs; Start never sets it, so it begins at 0 each time the
    /// scene loads.
    /// </summary>
    int selectedIndex;
    public GameObject SelectBtn, BuyBtn;
    public Text BuyPrice;
    public Text CoinsTxt;
    public GameObject MusicON;
    public GameObject MusicOFF, SoundON, SoundOFF;
    /// <summary>
    /// Both arrays need five entries, since QuadChanger addresses indices 0..4 directly.
    /// </summary>
    public GameObject[] Quads, QuadSpecs;
    /// <summary>
    /// Needs four entries, indexed 0..3 by ControlerNumber.
    /// </summary>
    public GameObject[] ContBtn;
    public GameObject MenuScr, LevelScr, SettingScr, QuitScr, LanguageScr;
    /// <summary>
    /// All are shown on the first visit and hidden on the second; firstfunc swaps handLang and
    /// hand1 for hand2.
    /// </summary>
    public GameObject hand1, hand2, hand3, hand4, hand5, handLang;
    /// <summary>
    /// Purchase offer panels, enabled only in the later-visit branch of Start.
    /// </summary>
    public GameObject InappAds, InappLevels, InappTrucks;
    public AudioSource backgrndMusic;


    void Start()
    {
        // Time.timeScale persists across scene loads, so it is set back to 1 here.
        Time.timeScale = 1;
        // QuadFunction sets the buy or select button for selectedIndex, and QuadChanger then shows
        // the matching model and specs.
        QuadFunction();
        QuadChanger();
        // Applies the saved controller choice again, which also writes it back; an unset controlN
        // reads as 0.
        ControlerNumber(PlayerPrefs.GetInt("controlN"));
        // onlyone counts visits to this menu: 0 (unset) is the first, 1 the second, and any other
        // value a later one.
        if (PlayerPrefs.GetInt("onlyone") == 0)
        {


            // Written first so that the next load takes the second branch.
            PlayerPrefs.SetInt("onlyone", 1);
            MenuScr.SetActive(false);
            SettingScr.SetActive(true);
            LanguageScr.SetActive(true);
            handLang.SetActive(true);
            hand1.SetActive(true);
            hand3.SetActive(true);
            hand4.SetActive(true);
            hand5.SetActive(true);
            // After six seconds, firstfunc hides handLang and hand1 and shows hand2.
            Invoke("firstfunc", 6f);
            InappAds.SetActive(false);
            InappLevels.SetActive(false);
            InappTrucks.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("onlyone") == 1)
        {
            PlayerPrefs.SetInt("onlyone", 2);

            handLang.SetActive(false);
            hand1.SetActive(false);
            hand2.SetActive(false);
            hand3.SetActive(false);
            hand4.SetActive(false);
            hand5.SetActive(false);
            // EndingBool is set by endScreen when it returns here; true opens the level list and
            // is cleared, so later loads show the main menu.
            if (endScreen.EndingBool == false)
            {
                MenuScr.SetActive(true);
                LevelScr.SetActive(false);

            }
            else if (endScreen.EndingBool == true)
            {
                MenuScr.SetActive(false);
                LevelScr.SetActive(true);
                endScreen.EndingBool = false;

            }
            InappAds.SetActive(false);
            InappLevels.SetActive(false);
            InappTrucks.SetActive(false);
        }
        else
        {
            // The same EndingBool routing as in the second-visit branch.
            if (endScreen.EndingBool == false)
            {
                MenuScr.SetActive(true);
                LevelScr.SetActive(false);

            }
            else if (endScreen.EndingBool == true)
            {
                MenuScr.SetActive(false);
                LevelScr.SetActive(true);
                endScreen.EndingBool = false;

            }
            // Past level 2, the ad panel shows while RemoveAds is 0 and the levels panel while
            // LockNumber is under 35. The trucks panel shows unless all of quad2..quad5 are owned.
            if (PlayerPrefs.GetInt("LevelNumber") > 2)
            {
                if (PlayerPrefs.GetInt("RemoveAds") == 0)
                {
                    InappAds.SetActive(true);

                }

                if (PlayerPrefs.GetInt("LockNumber") < 35)
                {
                    InappLevels.SetActive(true);

                }
                if (PlayerPrefs.GetInt("quad2") == 1 && PlayerPrefs.GetInt("quad3") == 1
                    && PlayerPrefs.GetInt("quad4") == 1 && PlayerPrefs.GetInt("quad5") == 1)
                {
                    InappTrucks.SetActive(false);

                }
                else
                {
                    InappTrucks.SetActive(true);

                }

            }
        }

        CoinsTxt.text = PlayerPrefs.GetInt("coins").ToString();
        // Music 0 means off: the icons and the background music object both follow it, and an
        // unset key reads as off.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            MusicOFF.SetActive(true);
            MusicON.SetActive(false);

            backgrndMusic.gameObject.SetActive(false);
        }
        else
        {
            MusicOFF.SetActive(false);
            MusicON.SetActive(true);

            backgrndMusic.gameObject.SetActive(true);
        }
        // Sound uses the opposite rule, where 0 means on and any other value pauses the global
        // AudioListener, so an unset key means sound on.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundOFF.SetActive(false);
            SoundON.SetActive(true);

            AudioListener.pause = false;
        }
        else
        {
            SoundOFF.SetActive(true);
            SoundON.SetActive(false);

            AudioListener.pause = true;
        }
    }
    public void firstfunc()
    {
        handLang.SetActive(false);
        hand1.SetActive(false);
        hand2.SetActive(true);
    }
    void Update()
    {
        // GetKey is true on every frame the key is held, so QuitScr is activated again each frame
        // while Escape is down.
        if (Input.GetKey(KeyCode.Escape))
            QuitScr.SetActive(true);
    }
    /// <summary>
    /// Whitens all four controller buttons, saves i and tints button i green; i must be 0..3.
    /// </summary>
    public void ControlerNumber(int i)
    {
        ContBtn[0].GetComponent<Image>().color = Color.white;
        ContBtn[1].GetComponent<Image>().color = Color.white;
        ContBtn[2].GetComponent<Image>().color = Color.white;
        ContBtn[3].GetComponent<Image>().color = Color.white;

        PlayerPrefs.SetInt("controlN", i);

        ContBtn[i].GetComponent<Image>().color = Color.green;

    }

    /// <summary>
    /// Steps forward 0 to 1 to 2 to 3 to 4 and back to 0; a value outside 0..4 is left unchanged.
    /// </summary>
    public void NextQuad()
    {
        if (selectedIndex == 0)
            selectedIndex = 1;
        else if (selectedIndex == 1)
            selectedIndex = 2;
        else if (selectedIndex == 2)
            selectedIndex = 3;
        else if (selectedIndex == 3)
            selectedIndex = 4;
        else if (selectedIndex == 4)
            selectedIndex = 0;
        QuadFunction();
        QuadChanger();
    }
    /// <summary>
    /// Steps backward, with 0 wrapping to 4.
    /// </summary>
    public void PreviousQuad()
    {
        if (selectedIndex == 0)
            selectedIndex = 4;
        else if (selectedIndex == 4)
            selectedIndex = 3;
        else if (selectedIndex == 3)
            selectedIndex = 2;
        else if (selectedIndex == 2)
            selectedIndex = 1;
        else if (selectedIndex == 1)
            selectedIndex = 0;
        QuadFunction();
        QuadChanger();
    }
    /// <summary>
    /// Activates only the model and spec panel at selectedIndex and deactivates the other four of
    /// each.
    /// </summary>
    public void QuadChanger()
    {

        if (selectedIndex == 0)
        {
            Quads[0].SetActive(true);
            Quads[1].SetActive(false);
            Quads[2].SetActive(false);
            Quads[3].SetActive(false);
            Quads[4].SetActive(false);

            QuadSpecs[0].SetActive(true);
            QuadSpecs[1].SetActive(false);
            QuadSpecs[2].SetActive(false);
            QuadSpecs[3].SetActive(false);
            QuadSpecs[4].SetActive(false);

        }
        else if (selectedIndex == 1)
        {
            Quads[0].SetActive(false);
            Quads[1].SetActive(true);
            Quads[2].SetActive(false);
            Quads[3].SetActive(false);
            Quads[4].SetActive(false);

            QuadSpecs[0].SetActive(false);
            QuadSpecs[1].SetActive(true);
            QuadSpecs[2].SetActive(false);
            QuadSpecs[3].SetActive(false);
            QuadSpecs[4].SetActive(false);
        }
        else if (selectedIndex == 2)
        {
            Quads[0].SetActive(false);
            Quads[1].SetActive(false);
            Quads[2].SetActive(true);
            Quads[3].SetActive(false);
            Quads[4].SetActive(false);

            QuadSpecs[0].SetActive(false);
            QuadSpecs[1].SetActive(false);
            QuadSpecs[2].SetActive(true);
            QuadSpecs[3].SetActive(false);
            QuadSpecs[4].SetActive(false);
        }
        else if (selectedIndex == 3)
        {
            Quads[0].SetActive(false);
            Quads[1].SetActive(false);
            Quads[2].SetActive(false);
            Quads[3].SetActive(true);
            Quads[4].SetActive(false);

            QuadSpecs[0].SetActive(false);
            QuadSpecs[1].SetActive(false);
            QuadSpecs[2].SetActive(false);
            QuadSpecs[3].SetActive(true);
            QuadSpecs[4].SetActive(false);
        }
        else if (selectedIndex == 4)
        {
            Quads[0].SetActive(false);
            Quads[1].SetActive(false);
            Quads[2].SetActive(false);
            Quads[3].SetActive(false);
            Quads[4].SetActive(true);


            QuadSpecs[0].SetActive(false);
            QuadSpecs[1].SetActive(false);
            QuadSpecs[2].SetActive(false);
            QuadSpecs[3].SetActive(false);
            QuadSpecs[4].SetActive(true);
        }



    }
    /// <summary>
    /// Index 0 needs no purchase; indices 1..4 read the flags quad2..quad5 (flag number is index
    /// plus one) and show the price while the flag is 0.
    /// </summary>
    public void QuadFunction()
    {

        if (selectedIndex == 0)
        {
            SelectBtn.SetActive(true);
            BuyBtn.SetActive(false);
        }
        else if (selectedIndex == 1)
        {
            if (PlayerPrefs.GetInt("quad2") == 0)
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Buy in 25,000 coins";
            }
            else
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (selectedIndex == 2)
        {
            if (PlayerPrefs.GetInt("quad3") == 0)
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Buy in 50,000 coins";
            }
            else
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (selectedIndex == 3)
        {
            if (PlayerPrefs.GetInt("quad4") == 0)
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Buy in 75,000 coins";
            }
            else
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
        else if (selectedIndex == 4)
        {
            if (PlayerPrefs.GetInt("quad5") == 0)
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Buy in 100,000 coins";
            }
            else
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Saves selectedIndex under player; QuadFunction shows this button only for index 0 or an
    /// owned quad.
    /// </summary>
    public void SelectBrn()
    {
        PlayerPrefs.SetInt("player", selectedIndex);
    }
    /// <summary>
    /// Index 1 costs 25000, 2 costs 50000, 3 costs 75000 and 4 costs 100000. E.g. at index 2 with
    /// 60000 coins, coins become 10000 and quad3 becomes 1; with 40000, only the price text
    /// changes. Index 0 only refreshes the coin label.
    /// </summary>
    public void QuadPurchaser()
    {
        if (selectedIndex == 1)
        {
            if (PlayerPrefs.GetInt("coins") >= 25000)
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 25000);
                PlayerPrefs.SetInt("quad2", 1);

            }
            else
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Not Enough Coins! Buy in 25,000 coins";
            }


        }
        else if (selectedIndex == 2)
        {
            if (PlayerPrefs.GetInt("coins") >= 50000)
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50000);
                PlayerPrefs.SetInt("quad3", 1);

            }
            else
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Not Enough Coins! Buy in 50,000 coins";
            }
        }
        else if (selectedIndex == 3)
        {
            if (PlayerPrefs.GetInt("coins") >= 75000)
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 75000);
                PlayerPrefs.SetInt("quad4", 1);

            }
            else
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Not Enough Coins! Buy in 75,000 coins";
            }
        }
        else if (selectedIndex == 4)
        {
            if (PlayerPrefs.GetInt("coins") >= 100000)
            {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
                PlayerPrefs.SetInt("quad5", 1);

            }
            else
            {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
                BuyPrice.text = "Not Enough Coins! Buy in 100,000 coins";
            }
        }
        CoinsTxt.text = PlayerPrefs.GetInt("coins").ToString();

    }

    /// <summary>
    /// Flips Music between 0 and 1 and updates the icons and music object to match, following the
    /// rule Start reads.
    /// </summary>
    public void MusicBtn()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            MusicOFF.SetActive(false);
            MusicON.SetActive(true);

            PlayerPrefs.SetInt("Music", 1);

            backgrndMusic.gameObject.SetActive(true);
        }
        else
        {
            MusicOFF.SetActive(true);
            MusicON.SetActive(false);

            PlayerPrefs.SetInt("Music", 0);

            backgrndMusic.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Flips Sound: writing 1 pauses AudioListener and writing 0 resumes it, the reverse of the
    /// Music flag.
    /// </summary>
    public void SoundBtn()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundOFF.SetActive(true);
            SoundON.SetActive(false);

            PlayerPrefs.SetInt("Sound", 1);

            AudioListener.pause = true;
        }
        else
        {
            SoundOFF.SetActive(false);
            SoundON.SetActive(true);

            PlayerPrefs.SetInt("Sound", 0);

            AudioListener.pause = false;
        }
    }
}
